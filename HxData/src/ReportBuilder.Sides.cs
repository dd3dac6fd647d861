/*
 * Turns report measurements into a display value and a unit label, reformats numeric text, and
 * defines the side and conversion helpers used to read per-side values. ConvertToDisplayUnits
 * reads the shared OutputUnits and ActiveUnitSystem settings, so both must be set before it runs.
 * ReportState holds the converter delegates, form, options and exchanger that its methods read,
 * and for each side it picks one of its two converter delegates. The two location-and-thickness
 * classes are predicates over tightening dimensions, and their fields must be assigned before use.
 */
using System;
using System.Windows.Forms;
using CustomCommon;
using HxData.Model;

public static partial class ReportBuilder
{
	
	/// <summary>
	/// Returns the number in a1 and the unit label in a2. Both start at 0.0 and empty, so every
	/// path leaves them assigned.
	/// </summary>
	private static void ConvertToDisplayUnits(Measurements.IMeasurement a, out double a1, out string a2)
	{
		a1 = 0.0;
		a2 = string.Empty;
		// In AsIs mode the stored value is kept unconverted. Its label comes from the
		// measurement's own ToString, using a format taken from the string table.
		if (OutputUnits == IxdeTec.OutputReport.OutputUnitSystem.AsIs)
		{
			a1 = a.Value;
			a2 = a.ToString(StringTable.tne(2848));
			return;
		}
		// Each branch converts to the active unit system's default for that quantity and labels
		// the result with the same unit. The first matching type test wins, so reordering matters
		// if any of these types derive from one another.
		if (a is Measurements.MassFlow)
		{
			a1 = (a as Measurements.MassFlow).Convert(ActiveUnitSystem.DefaultMassFlow);
			a2 = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
		}
		else if (a is Measurements.VolumeFlow)
		{
			a1 = (a as Measurements.VolumeFlow).Convert(ActiveUnitSystem.DefaultVolumeFlow);
			a2 = Measurements.Measurement<Measurements.VolumeFlowType, Measurements.VolumeFlow>.ToString(ActiveUnitSystem.DefaultVolumeFlow);
		}
		else if (a is Measurements.Temperature)
		{
			a1 = (a as Measurements.Temperature).Convert(ActiveUnitSystem.DefaultTemperature);
			a2 = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
		}
		else if (a is Measurements.TemperatureInterval)
		{
			// A temperature interval is converted with the default temperature unit and labelled
			// by TemperatureInterval's own ToString.
			a1 = (a as Measurements.TemperatureInterval).Convert(ActiveUnitSystem.DefaultTemperature);
			a2 = Measurements.TemperatureInterval.ToString(ActiveUnitSystem.DefaultTemperature);
		}
		else if (a is Measurements.Area)
		{
			a1 = (a as Measurements.Area).Convert(ActiveUnitSystem.DefaultArea);
			a2 = Measurements.Measurement<Measurements.AreaType, Measurements.Area>.ToString(ActiveUnitSystem.DefaultArea);
		}
		else if (a is Measurements.HeatCoefficient)
		{
			a1 = (a as Measurements.HeatCoefficient).Convert(ActiveUnitSystem.DefaultHeatCoefficient);
			a2 = Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
		}
		else if (a is Measurements.HeatUnit)
		{
			a1 = (a as Measurements.HeatUnit).Convert(ActiveUnitSystem.DefaultHeatUnit);
			a2 = Measurements.Measurement<Measurements.HeatUnitType, Measurements.HeatUnit>.ToString(ActiveUnitSystem.DefaultHeatUnit);
		}
		else if (a is Measurements.Energy)
		{
			// Energy is shown in the batch heat load default unit.
			a1 = (a as Measurements.Energy).Convert(ActiveUnitSystem.DefaultBatchHeatLoad);
			a2 = Measurements.Measurement<Measurements.EnergyType, Measurements.Energy>.ToString(ActiveUnitSystem.DefaultBatchHeatLoad);
		}
		else if (a is Measurements.Volume)
		{
			a1 = (a as Measurements.Volume).Convert(ActiveUnitSystem.DefaultVolume);
			a2 = Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.ToString(ActiveUnitSystem.DefaultVolume);
		}
		else if (a is Measurements.Mass)
		{
			a1 = (a as Measurements.Mass).Convert(ActiveUnitSystem.DefaultMass);
			a2 = Measurements.Measurement<Measurements.MassType, Measurements.Mass>.ToString(ActiveUnitSystem.DefaultMass);
		}
		else if (a is Measurements.Time)
		{
			a1 = (a as Measurements.Time).Convert(ActiveUnitSystem.DefaultTime);
			a2 = Measurements.Measurement<Measurements.TimeType, Measurements.Time>.ToString(ActiveUnitSystem.DefaultTime);
		}
		else if (a is Measurements.Density)
		{
			a1 = (a as Measurements.Density).Convert(ActiveUnitSystem.DefaultDensity);
			a2 = Measurements.Measurement<Measurements.DensityType, Measurements.Density>.ToString(ActiveUnitSystem.DefaultDensity);
		}
		else if (a is Measurements.ThermalConductivity)
		{
			a1 = (a as Measurements.ThermalConductivity).Convert(ActiveUnitSystem.DefaultThermalConductivity);
			a2 = Measurements.Measurement<Measurements.ThermalConductivityType, Measurements.ThermalConductivity>.ToString(ActiveUnitSystem.DefaultThermalConductivity);
		}
		else if (a is Measurements.Viscosity)
		{
			a1 = (a as Measurements.Viscosity).Convert(ActiveUnitSystem.DefaultViscosity);
			a2 = Measurements.Measurement<Measurements.ViscosityType, Measurements.Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);
		}
		else if (a is Measurements.LatentHeat)
		{
			// Latent heat uses the specific heat default unit.
			a1 = (a as Measurements.LatentHeat).Convert(ActiveUnitSystem.DefaultSpecificHeat);
			a2 = Measurements.LatentHeat.ToString(ActiveUnitSystem.DefaultSpecificHeat);
		}
		else if (a is Measurements.SpecificHeat)
		{
			a1 = (a as Measurements.SpecificHeat).Convert(ActiveUnitSystem.DefaultSpecificHeat);
			a2 = Measurements.Measurement<Measurements.SpecificHeatType, Measurements.SpecificHeat>.ToString(ActiveUnitSystem.DefaultSpecificHeat);
		}
		else if (a is Measurements.Velocity)
		{
			a1 = (a as Measurements.Velocity).Convert(ActiveUnitSystem.DefaultVelocity);
			a2 = Measurements.Measurement<Measurements.VelocityType, Measurements.Velocity>.ToString(ActiveUnitSystem.DefaultVelocity);
		}
		else
		{
			// Inverted test: values that are not resistances fall through to the length check. Any
			// type matched nowhere ends with 0.0 and an empty label.
			if (!(a is Measurements.HxResistance))
			{
				if (a is Measurements.Length)
				{
					a1 = (a as Measurements.Length).Convert(ActiveUnitSystem.DefaultLength);
					a2 = Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength);
					return;
				}
				a1 = 0.0;
				a2 = string.Empty;
				return;
			}
			a1 = (a as Measurements.HxResistance).Convert(ActiveUnitSystem.DefaultFoulingResistance);
			a2 = Measurements.Measurement<Measurements.HxResistanceType, Measurements.HxResistance>.ToString(ActiveUnitSystem.DefaultFoulingResistance);
		}
	}

	
	/// <summary>
	/// True for any answer type other than NoSet.
	/// </summary>
	private static bool HasAnswer(AnswerDetailModel a)
	{
		return a.AnswerType != Common.AnswerType.NoSet;
	}




	
	/// <summary>
	/// Parses a with the current culture and reformats it with the format string a1. Text that does
	/// not parse is returned unchanged. For example, "2.5" with "F2" gives "2.50" where the culture
	/// uses a dot, while "n/a" comes back as is.
	/// </summary>
	private static string FormatNumericString(string a, string a1)
	{
		double num;
		if (double.TryParse(a, out num))
		{
			return num.ToString(a1);
		}
		return a;
	}


	/// <summary>
	/// BothSides equals SideOne | SideTwo (1 | 2 = 3), so it can be tested bitwise.
	/// </summary>
	[Flags]
	
	private enum SideSelection
	{
		
		NoSides = 0,
		
		SideOne = 1,
		
		SideTwo = 2,
		
		BothSides = 3
	}

	
	/// <summary>
	/// Matches ReportState's conversion methods, so those methods can be stored in its converter
	/// fields. The value and unit come back through the out parameters.
	/// </summary>
	private delegate void SideConversionHandler(Common.HeatExchangerSide side, out double retVal, out string uom);

	
	private delegate void SideTextHandler(Common.HeatExchangerSide side, out string retVal, out string uom);

	/// <summary>
	/// Standard is 0, the empty flag set, so a bitwise test cannot detect it.
	/// </summary>
	[Flags]
	
	private enum ConversionMode
	{
		
		Standard = 0,
		
		Alternate = 1,
		
		Custom = 2
	}

	
	/// <summary>
	/// Both fields must be assigned before IsMatchingDimension is called, or it throws a null
	/// reference.
	/// </summary>
	private sealed class LocationAndThicknessMatcher
	{
		
		public ExchangerModel ExchangerModel;
		
		public ModelOutput ExchangerDesign;

		
		public LocationAndThicknessMatcher()
		{
		}

		
		public bool IsMatchingDimension(HxData.Model.TighteningDimension t)
		{
			// A dimension matches only if it lists the model's production location and its plate
			// thickness id equals the one in the design's answer.
			return t.HasProductionLocation(this.ExchangerModel.ProductionLocation) && t.plateThicknessId == this.ExchangerDesign.Answer.PlateThickness.plateThicknessId;
		}
	}

	
	/// <summary>
	/// The caller assigns these fields, and the methods read them at call time, so a later change
	/// takes effect on the next call.
	/// </summary>
	private sealed class ReportState
	{
		
		public SideConversionHandler SteamConverter;
		
		public SideConversionHandler DefaultConverter;
		
		public FittingFilterForm MeasurementPanels;
		
		public ReportOptions ViewOptions;
		
		public ExchangerModel Exchanger;

		
		public ReportState()
		{
		}

		
		public void ConvertUsingPanelSetA(Common.HeatExchangerSide a, out double a1, out string a2)
		{
			// Passes the side, with the tube and shell volume flow controls, to
			// ReadMeasurementValue.
			ReportBuilder.ReadMeasurementValue(a, this.MeasurementPanels.tubeVolumeFlowControl, this.MeasurementPanels.shellVolumeFlowControl, out a1, out a2);
		}

		
		public void ConvertUsingPanelSetB(Common.HeatExchangerSide a, out double a1, out string a2)
		{
			// Same as set A, but with the mass flow controls.
			ReportBuilder.ReadMeasurementValue(a, this.MeasurementPanels.tubeMassFlowControl, this.MeasurementPanels.shellMassFlowControl, out a1, out a2);
		}

		
		/// <summary>
		/// The mass flow option forces the default converter for every side. Otherwise the steam
		/// converter is used only when the side has neither IsTwoPhase set nor a fluid flagged
		/// IsFluidHackSteam.
		/// </summary>
		public void ConvertWithSteamCheck(Common.HeatExchangerSide a, out double a1, out string a2)
		{
			if (this.ViewOptions.UseMassFlow)
			{
				this.DefaultConverter(a, out a1, out a2);
				return;
			}
			// The side value is used as an index into SideInputs.
			if (this.Exchanger.SideInputs[(int)a].IsTwoPhase || this.Exchanger.SideInputs[(int)a].Fluid.IsFluidHackSteam)
			{
				this.DefaultConverter(a, out a1, out a2);
				return;
			}
			this.SteamConverter(a, out a1, out a2);
		}
	}

	
	/// <summary>
	/// Applies the same test as LocationAndThicknessMatcher, with fields named Design and Model
	/// that must be set before use.
	/// </summary>
	private sealed class LocationAndThicknessFilter
	{
		
		public ModelOutput Design;
		
		public ExchangerModel Model;

		
		public LocationAndThicknessFilter()
		{
		}

		
		public bool IsInSameLocationAndThickness(HxData.Model.TighteningDimension t)
		{
			// Both conditions are required. The thickness id is read through Design.Answer, so a
			// null answer or thickness throws here.
			return t.HasProductionLocation(this.Model.ProductionLocation) && t.plateThicknessId == this.Design.Answer.PlateThickness.plateThicknessId;
		}
	}
}
