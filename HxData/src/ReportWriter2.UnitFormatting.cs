/*
 * Turns the heat-exchanger data behind a report into display values for the report writer: it maps
 * family codes to report flags, sorts the form's nozzles by hot/cold inlet/outlet flow, and
 * formats measurements as number and unit strings. Every conversion routes through the shared
 * static OutputUnitSystem setting, either directly or through ActiveUnitSystem. That setting
 * decides whether values are printed as stored or converted to a US, SI or custom output unit
 * system. Most helpers are thin wrappers that pull SelectedItem or SelectedMeasure off a
 * MeasurementUserControl and pass it to ConvertMeasurement or the pressure formatters.
 */
using System;
using System.Diagnostics;
using System.IO;

using Measurements.UnitSystems;
using Measurements;
using CustomCommon.Conversion;

using iTextSharp.text;

using HxData;
using HxData.Model;
using IxdeTec.OutputReport;

using Common;


public static partial class ReportWriter2
{
	/// <summary>
	/// This function will return the correct model type
	/// enumeration for the HX input given.
	/// </summary>
	public static ReportFlags GetModelType(FamilyCodes familyCode)
	{
		// Each family code matches at most one branch, so the order of checks only affects
		// readability. Any code not listed, for example a plain box family, falls through to
		// Standard.
		if (familyCode == FamilyCodes.SuperMax)
			return ReportFlags.SuperMax;

		if (familyCode == FamilyCodes.Maxchanger)
			return ReportFlags.MaxChanger;

		// Both box UltraMax size classes map to the same UltraMaxChanger flag.
		bool isUltraMaxChanger = (familyCode == FamilyCodes.BoxUltraMaxLargeClass) || (familyCode == FamilyCodes.BoxUltraMaxSmallClass);
		bool isSupplierWetted = (familyCode == FamilyCodes.SPW) || (familyCode == FamilyCodes.DPW) || (familyCode == FamilyCodes.CPW) || (familyCode == FamilyCodes.HPW);
		bool isUltraMax = (familyCode == FamilyCodes.UltraMax);

		if (isUltraMaxChanger)
			return ReportFlags.UltraMaxChanger;

		if (isSupplierWetted)
			return ReportFlags.Wetted;

		if (isUltraMax)
			return ReportFlags.UltraMax;


		return ReportFlags.Standard;
	}

	/// <summary>
	/// True when the current credential user name starts with a fixed prefix, compared
	/// case-insensitively and culture-invariantly.
	/// </summary>
	static bool IsLocaleMatch
	{
		get { return CredentialStore.SharedInstance.UserName.StartsWith("torlafen", StringComparison.InvariantCultureIgnoreCase); }
	}


	public static HeaderFooterStyle HeaderFooter
	{
		// While IsLocaleMatch holds, the getter forces the fixed style and ignores whatever was
		// assigned through the setter. The stored value only shows again once the user name no
		// longer matches.
		get { return IsLocaleMatch ? HeaderFooterStyle.Torlafen : headerFooterStyle; }
		set { headerFooterStyle = value; }
	}

	public static OutputUnitSystem OutputUnitSystem
	{
		get { return outputUnitSystem; }
		set { outputUnitSystem = value; }
	}

	public static UnitSystem ActiveUnitSystem
	{
		// A new UnitSystem instance is built on every read. Callers such as ConvertMeasurement
		// read this property twice per conversion and get two separate instances of the same
		// system.
		get
		{
			// AsIs, and any enum value not handled by the switch, keep the application's active
			// unit system from AppSettings2.
			UnitSystem u = UnitSystem.CreateInstance(AppSettings2.ActiveUnitSystem); // Default value.

			switch (OutputUnitSystem)
			{
				case OutputUnitSystem.AsIs: break;
				case OutputUnitSystem.US: u = UnitSystem.CreateInstance(UnitSystems.US); break;
				case OutputUnitSystem.SI: u = UnitSystem.CreateInstance(UnitSystems.SI); break;
				case OutputUnitSystem.Custom: u = UnitSystem.CreateInstance(UnitSystems.CustomOutput); break;
			}

			return u;
		}
	}


	public static OutputReportPageSize PageSize
	{
		get { return outputPageSize; }
		set { outputPageSize = value; }
	}


	public static Rectangle PageRectangle
	{
		get
		{
			// Any page size other than Letter, not only A4, yields the A4 rectangle.
			return PageSize == OutputReportPageSize.Letter ?
				iTextSharp.text.PageSize.Letter : iTextSharp.text.PageSize.A4;
		}
	}



	static void CollectNozzlesByFlow(ExchangerDataForm p, 
		ref FlangeSpec hi, 
		ref FlangeSpec ho, 
		ref FlangeSpec ci,
		ref FlangeSpec co)
	{
		// Later nozzles with the same flow overwrite earlier ones, so the last match wins. Ref
		// parameters with no matching nozzle keep whatever value the caller passed in, because
		// nothing here resets them.
		for (int i = 0; i < p.EditableControls.Count; i++)
		{
			// Every Nozzle must be a FlowNozzle2<Nozzle2>, or this cast throws
			// InvalidCastException.
			NozzleFlow noz = ((FlowNozzle2<Nozzle2>)p.EditableControls[i].Nozzle).Flow;
			switch (noz)
			{
				case NozzleFlow.HotInlet: hi = p.EditableControls[i].Nozzle; break;
				case NozzleFlow.HotOutlet: ho = p.EditableControls[i].Nozzle; break;
				case NozzleFlow.ColdInlet: ci = p.EditableControls[i].Nozzle; break;
				case NozzleFlow.ColdOutlet: co = p.EditableControls[i].Nozzle; break;
			}
		}
	}


	static void FindFlowNozzles(ExchangerDataForm p, 
		ref FlangeSpec hi, ref FlangeSpec ho,
		ref FlangeSpec ci, ref FlangeSpec co,
		ref FlangeSpec hhi,
		ref FlangeSpec hho,
		ref FlangeSpec hci,
		ref FlangeSpec hco)
	{
		// All eight outputs are reset first so that a flow with no nozzle comes back null. The
		// null checks below also depend on this reset to tell first from later matches.
		hi = null;
		ho = null;
		ci = null;
		co = null;
		hci = null;
		hco = null;
		hhi = null;
		hho = null;


		int i = 0;

		while (i < p.EditableControls.Count)
		{
			// Same cast precondition as in CollectNozzlesByFlow: every nozzle must be a
			// FlowNozzle2<Nozzle2>.
			NozzleFlow noz = ((FlowNozzle2<Nozzle2>)p.EditableControls[i].Nozzle).Flow; 
			switch (noz)
			{
				// The first nozzle of a flow fills the primary slot and every later one overwrites
				// the secondary slot. For example, with three hot inlets A, B, C in order, hi = A
				// and hhi = C.
				case NozzleFlow.HotInlet: if (hi == null) hi = p.EditableControls[i].Nozzle; else hhi = p.EditableControls[i].Nozzle; break;
				case NozzleFlow.HotOutlet: if (ho == null) ho = p.EditableControls[i].Nozzle; else hho = p.EditableControls[i].Nozzle; break;
				case NozzleFlow.ColdInlet: if (ci == null) ci = p.EditableControls[i].Nozzle; else hci = p.EditableControls[i].Nozzle; break;
				case NozzleFlow.ColdOutlet: if (co == null) co = p.EditableControls[i].Nozzle; else hco = p.EditableControls[i].Nozzle; break;
			}

			i++;
		}
	}


	public static string CreateTempFolder()
	{
		// Always the same OutputReport subfolder under the user's temp path, so repeated reports
		// share one folder.
		string dir = Path.Combine(System.IO.Path.GetTempPath(), "OutputReport");
		// Creating a directory that already exists is harmless, so the Exists check only skips a
		// redundant call.
		if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
		return dir;
	}

	static void FormatSelectedItem(MeasurementUserControl u, string format, out string outputValue, out string outputUnits)
	{
		outputValue = string.Empty;
		outputUnits = string.Empty;
		IMeasurement m = u.SelectedItem as IMeasurement;
		FormatMeasurementUnits(m, format, out outputValue, out outputUnits);

		// An empty formatted value pauses execution in an attached debugger. The method returns
		// normally either way.
		if (outputValue.Length == 0)
			Debugger.Break();
	}


	static void FormatMeasurementUnits(IMeasurement i, string format, out string outputValue, out string outputUnits)
	{
		double d;
		outputValue = string.Empty;
		outputUnits = string.Empty;

		// The unit string is filled even when the value is open, so an open value prints as "TBD"
		// beside a real unit.
		ConvertMeasurement(i, out d, out outputUnits);

		if (i.IsValueOpen)
			outputValue = "TBD";
		else
			outputValue = d.ToString(format);
	}



	static void FormatSelectedPressureUnits(MeasurementUserControl u, string format, PressureType pressure, out string outputValue, out string outputUnits)
	{
		outputValue = string.Empty;
		outputUnits = string.Empty;

		// SelectedMeasure is used here, while the sibling helpers read SelectedItem.
		FormatPressureWithUnit(u.SelectedMeasure as Pressure, format, pressure, out outputValue, out outputUnits);
	}



	static void FormatSelectedPressure(MeasurementUserControl u, string format, PressureType pressure, out string outputValue)
	{
		outputValue = string.Empty;
		double d;
		var v = u.SelectedItem;

		// Always converts to the requested pressure type, whatever OutputUnitSystem is, unlike
		// FormatPressureValue. SelectedItem must be a Pressure.
		d = (v as Pressure).Convert(pressure);
		outputValue = d.ToString(format);
	}


	static void FormatPressureValue(Pressure p, string format, PressureType type, out string outputValue)
	{
		// AsIs prints the stored number unchanged. Every other output system converts to the
		// caller-supplied type, not to ActiveUnitSystem's default pressure.
		if (OutputUnitSystem == OutputUnitSystem.AsIs)
		{
			outputValue = p.Value.ToString(format);
		}
		else
			outputValue = p.Convert(type).ToString(format);
	}


	static void FormatPressureWithUnit(Pressure p, string format, PressureType type, out string outputValue, out string outputUnit)
	{
		double y;
		outputValue = string.Empty;
		outputUnit = string.Empty;

		switch (OutputUnitSystem)
		{
			case OutputUnitSystem.AsIs:
				{
					// In AsIs mode the unit text comes from the pressure's own ToString with a
					// format taken from the string table, and the method returns before the
					// converted-unit name is written.
					double z = p.Value;
					outputValue = z.ToString(format);
					outputUnit = p.ToString(StringTable.GetText2(2848));
					return;
				}

			default:
				{
					y = p.Convert(type);
					outputValue = y.ToString(format);
					break;
				}
		}

		// Reached only for non-AsIs systems. The unit name is for the requested type, which
		// matches the converted number.
		outputUnit = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(type);
	}


	/// <summary>
	/// Specifically for single value MeasurementUserControls.
	/// Shortcut to get at the output information.
	/// </summary>
	static void FormatSelectedMeasure(MeasurementUserControl u, string format, out string outputValue)
	{
		outputValue = string.Empty;
		var m = u.SelectedItem as IMeasurement;
		FormatMeasurement(m, format, out outputValue);
	}


	/// <summary>
	/// The unit string is discarded, and open values are printed as the converted number instead of
	/// "TBD".
	/// </summary>
	static void FormatMeasurement(IMeasurement m, string format, out string outputValue)
	{
		double d;
		outputValue = string.Empty;
		string temp;

		ConvertMeasurement(m, out d, out temp);
		outputValue = d.ToString(format);
	}


	static void ConvertPressureValue(Pressure p, PressureType type, out double outputValue, out string outputUnit)
	{
		outputUnit = string.Empty;

		// In AsIs mode the raw stored value is returned even if the value is open. The
		// zero-for-open rule below applies only to converted output.
		if (OutputUnitSystem == OutputUnitSystem.AsIs)
		{
			outputValue = p.Value;
			outputUnit = p.ToString(StringTable.GetText2(2848));
			return;
		}

		outputValue = p.IsValueOpen ? 0 : p.Convert(type);
		outputUnit = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(type);
	}


	/// <summary>
	/// Requires SelectedItem to be an IMeasurement. The result and unit come straight from
	/// ConvertMeasurement.
	/// </summary>
	static void ConvertSelectedMeasure(MeasurementUserControl u, out double outputValue, out string outputUnit)
	{
		outputUnit = string.Empty;
		var m = u.SelectedItem as IMeasurement;
		ConvertMeasurement(m, out outputValue, out outputUnit);
	}


	/// <summary>
	/// Specifically for single value MeasurementUserControls.
	/// Shortcut to get at the output information.
	/// </summary>
	static void ConvertSelectedValue(MeasurementUserControl u, out double outputValue)
	{
		var m = u.SelectedItem as IMeasurement;
		ConvertValue(m, out outputValue);
	}


	/// <summary>
	/// Runs the full conversion and keeps only the number.
	/// </summary>
	static void ConvertValue(IMeasurement m, out double outputValue)
	{
		string buffer;
		ConvertMeasurement(m, out outputValue, out buffer);
	}



	/// <summary>
	/// Core conversion that most helpers here rely on. In AsIs mode it returns the stored value and
	/// a string-table-formatted unit. Otherwise it picks the first matching measurement type and
	/// converts it to that type's default unit in ActiveUnitSystem, returning the number and the
	/// unit name. A measurement of any type not listed keeps the initial 0 and empty unit.
	/// </summary>
	static void ConvertMeasurement(IMeasurement p, out double outputValue, out string outputUnit)
	{
		outputValue = 0;
		outputUnit = string.Empty;

		if (OutputUnitSystem == OutputUnitSystem.AsIs)
		{
			outputValue = p.Value;
			outputUnit = p.ToString(StringTable.GetText2(2848));
			return;
		}

		if (p is MassFlow)
		{
			outputValue = ((MassFlow)p).Convert(ActiveUnitSystem.DefaultMassFlow);
			outputUnit = Measurement<MassFlowType, MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
			return;
		}

		if (p is VolumeFlow)
		{
			outputValue = ((VolumeFlow)p).Convert(ActiveUnitSystem.DefaultVolumeFlow);
			outputUnit = Measurement<VolumeFlowType, VolumeFlow>.ToString(ActiveUnitSystem.DefaultVolumeFlow);
			return;
		}

		if (p is Temperature)
		{
			outputValue = ((Temperature)p).Convert(ActiveUnitSystem.DefaultTemperature);
			outputUnit = Measurement<TemperatureType, Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
			return;
		}

		// TemperatureInterval uses the system's default temperature unit, and the unit name comes
		// from TemperatureInterval's own ToString rather than the generic Measurement helper.
		if (p is TemperatureInterval)
		{
			outputValue = ((TemperatureInterval)p).Convert(ActiveUnitSystem.DefaultTemperature);
			outputUnit = TemperatureInterval.ToString(ActiveUnitSystem.DefaultTemperature);
			return;
		}

		if (p is Area)
		{
			outputValue = ((Area)p).Convert(ActiveUnitSystem.DefaultArea);
			outputUnit = Measurement<AreaType, Area>.ToString(ActiveUnitSystem.DefaultArea);
			return;
		}

		if (p is HeatCoefficient)
		{
			outputValue = ((HeatCoefficient)p).Convert(ActiveUnitSystem.DefaultHeatCoefficient);
			outputUnit = Measurement<HeatCoefficientType, HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
			return;
		}

		if (p is HeatUnit)
		{
			outputValue = ((HeatUnit)p).Convert(ActiveUnitSystem.DefaultHeatUnit);
			outputUnit = Measurement<HeatUnitType, HeatUnit>.ToString(ActiveUnitSystem.DefaultHeatUnit);
			return;
		}

		// Energy values are converted with the system's batch heat load unit.
		if (p is Energy)
		{
			outputValue = ((Energy)p).Convert(ActiveUnitSystem.DefaultBatchHeatLoad);
			outputUnit = Measurement<EnergyType, Energy>.ToString(ActiveUnitSystem.DefaultBatchHeatLoad);
			return;
		}

		if (p is Volume)
		{
			outputValue = ((Volume)p).Convert(ActiveUnitSystem.DefaultVolume);
			outputUnit = Measurement<VolumeType, Volume>.ToString(ActiveUnitSystem.DefaultVolume);
			return;
		}

		if (p is Mass)
		{
			outputValue = ((Mass)p).Convert(ActiveUnitSystem.DefaultMass);
			outputUnit = Measurement<MassType, Mass>.ToString(ActiveUnitSystem.DefaultMass);
			return;
		}

		if (p is Time)
		{
			outputValue = ((Time)p).Convert(ActiveUnitSystem.DefaultTime);
			outputUnit = Measurement<TimeType, Time>.ToString(ActiveUnitSystem.DefaultTime);
			return;
		}

		if (p is Density)
		{
			outputValue = ((Density)p).Convert(ActiveUnitSystem.DefaultDensity);
			outputUnit = Measurement<DensityType, Density>.ToString(ActiveUnitSystem.DefaultDensity);
			return;
		}

		if (p is ThermalConductivity)
		{
			outputValue = ((ThermalConductivity)p).Convert(ActiveUnitSystem.DefaultThermalConductivity);
			outputUnit = Measurement<ThermalConductivityType, ThermalConductivity>.ToString(ActiveUnitSystem.DefaultThermalConductivity);
			return;
		}

		if (p is Viscosity)
		{
			outputValue = ((Viscosity)p).Convert(ActiveUnitSystem.DefaultViscosity);
			outputUnit = Measurement<ViscosityType, Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);
			return;
		}

		// LatentHeat is checked before SpecificHeat, and both use the default specific-heat unit.
		// The latent-heat unit name comes from LatentHeat.ToString.
		if (p is LatentHeat)
		{
			outputValue = ((LatentHeat)p).Convert(ActiveUnitSystem.DefaultSpecificHeat);
			outputUnit = LatentHeat.ToString(ActiveUnitSystem.DefaultSpecificHeat);
			return;
		}

		if (p is SpecificHeat)
		{
			outputValue = ((SpecificHeat)p).Convert(ActiveUnitSystem.DefaultSpecificHeat);
			outputUnit = Measurement<SpecificHeatType, SpecificHeat>.ToString(ActiveUnitSystem.DefaultSpecificHeat);
			return;
		}

		if (p is Velocity)
		{
			outputValue = ((Velocity)p).Convert(ActiveUnitSystem.DefaultVelocity);
			outputUnit = Measurement<VelocityType, Velocity>.ToString(ActiveUnitSystem.DefaultVelocity);
			return;
		}

		// HxResistance is expressed in the system's default fouling-resistance unit.
		if (p is HxResistance)
		{
			outputValue = ((HxResistance)p).Convert(ActiveUnitSystem.DefaultFoulingResistance);
			outputUnit = Measurement<HxResistanceType, HxResistance>.ToString(ActiveUnitSystem.DefaultFoulingResistance);
			return;
		}

		// This is the last branch, so no return is needed after it.
		if (p is Length)
		{
			outputValue = ((Length)p).Convert(ActiveUnitSystem.DefaultLength);
			outputUnit = Measurement<LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength);
		}
	}
}
