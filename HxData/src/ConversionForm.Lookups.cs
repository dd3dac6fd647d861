/*
 * Builds the form's starting state and turns stored input data into working objects. ClearInputs
 * resets every input control. FluidFromData rebuilds a fluid from one stored input side and uses
 * Conv to turn stored database-unit numbers into typed measurements. GetPlatecoilPlateThicknesses
 * chooses which plate thicknesses to offer, based on material code,
 * ProductionLocation.productionLocationBit and IsRefreshPending. The remaining members keep paired
 * option controls in step, check a fluid concentration, and supply small predicates and selectors
 * for list queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using CustomForms;
using Measurements;
using HxData.Model;
using HxRemoting.Input;

public partial class ConversionForm : PersistStateForm, IConversionView
{
	/// <summary>
	/// Sets everything back to the way it should start.
	/// </summary>
	public void ClearInputs()
	{
		this.resultsGrid.DataSource = null;
		this.notesBox.Text = string.Empty;
		this.lastUserName = string.Empty;
		this.ItemNumber = 0;
		this.immersionRadio.Checked = false;
		this.disableOptionCheckBox.Checked = false;
		this.contextHolder.SelectedItemIndex = 0;
		this.volumeInput.Text = string.Empty;
		this.capHeightInput.Text = string.Empty;
		this.cylinderLengthInput.Focus();
		this.cylinderLengthInput.Text = string.Empty;
		this.diameterInput.Text = string.Empty;
		this.coneHeightInput.Text = string.Empty;
		this.exportCheckBox.Checked = false;
		// The default is 60 degrees Fahrenheit, converted into the current unit system's default
		// temperature unit and stored in that unit; for Celsius this gives about 15.56.
		double defaultTemperature = Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Fahrenheit, CurrentUnitSystem.DefaultTemperature, 60.0);
		this.temperatureInput.SelectedItem = new Temperature(CurrentUnitSystem.DefaultTemperature, defaultTemperature);
		this.velocityInput.Text = string.Empty;
		this.coldTemperatureInput.Text = string.Empty;
		this.alternateTempCheckBox.Checked = false;
		this.timeInput.Text = string.Empty;
		this.alternateTemperatureInput.Text = string.Empty;
		this.altHeatCheck.Checked = false;
		this.flowInput.Text = string.Empty;
		this.altTemperatureInput.Text = string.Empty;
		this.hotTemperatureInput.Text = string.Empty;
		this.inletTemperatureInput.Text = string.Empty;
		this.secondHeatUnitInput.Text = string.Empty;
		this.heatUnitInput.Text = string.Empty;
		this.agitatedCheckBox.Checked = false;
		this.fourthLengthInput.Text = string.Empty;
		this.countInput.Text = string.Empty;
		// Both concentration boxes are reset to a string-table text rather than left empty.
		this.concentrationBInput.Text = StringTable.GetText2(49883);
		this.concentrationAInput.Text = StringTable.GetText2(49883);
		// An index of -1 leaves no fluid selected in either selector.
		this.tankFluidSelector.SelectedIndex = -1;
		this.coldFluidSelector.SelectedIndex = -1;
		this.resistanceInput.Text = string.Empty;
		this.platecoilSource.SelectedItemIndex = 0;
		this.materialBinder.SelectedItemIndex = 0;
		this.certificationComboBox.SelectedIndex = 0;
		// Every item in both lists is unchecked first, then only item 0 is checked, so exactly the
		// first entry ends up checked. Each list must therefore hold at least one item.
		for (int i = 0; i < this.alloyCheckList.Items.Count; i++)
		{
			this.alloyCheckList.SetItemChecked(i, false);
		}
		for (int j = 0; j < this.firstCheckList.Items.Count; j++)
		{
			this.firstCheckList.SetItemChecked(j, false);
		}
		this.firstCheckList.SetItemChecked(0, true);
		this.alloyCheckList.SetItemChecked(0, true);
		this.defaultTemp.Text = string.Empty;
		this.pressureInput.Text = string.Empty;
		this.geometrySlot.SelectedItemIndex = 0;
	}

	/// <summary>
	/// Chooses one source of fluid data for the side, builds a fluid from it, and then applies the
	/// side's concentration. The StringBuilder collects text describing the chosen source.
	/// </summary>
	private Fluids.Fluid FluidFromData(PlatecoilInputSide side, bool useDefaultTemps)
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(string.Format(StringTable.GetText2(55645), useDefaultTemps ? StringTable.GetText2(55656) : StringTable.GetText2(55654)));
		Fluids.Fluid ret = null;
		// Sources are tried in a fixed order: multi-component id, then catalogue number, then the
		// IsSeldalixFluid flag, and only then the custom property table.
		if (side.vmgThermoFluidId.HasValue)
		{
			sb.AppendFormat(StringTable.GetText2(55659), side.vmgThermoFluidId.Value);
			Fluids.MultiComponentFluid2 mc = side.multiComponentFluid;
			// The units come from enum values stored on the multi-component record. The stored
			// numbers are in database units (absolute units for pressure) and are converted into
			// those units.
			Pressure OperPressure = new Pressure((PressureType)mc.OperPressureEnumValue);
			Temperature MaxTemp = new Temperature((TemperatureType)mc.MaxTempEnumValue);
			Temperature MinTemp = new Temperature((TemperatureType)mc.MinTempEnumValue);
			OperPressure.Value = Pressure.Convert(Pressure.DatabaseUOMAbsolute, OperPressure.MeasurementUOM, mc.MultiComponent.OperPressure);
			MaxTemp.Value = Measurement<TemperatureType, Temperature>.Convert(Measurement<TemperatureType, Temperature>.GetDatabaseUOM(), MaxTemp.MeasurementUOM, mc.MultiComponent.MaxTemp);
			MinTemp.Value = Measurement<TemperatureType, Temperature>.Convert(Measurement<TemperatureType, Temperature>.GetDatabaseUOM(), MinTemp.MeasurementUOM, mc.MultiComponent.MinTemp);
			// The CE group stays NotSet when the record has none.
			Fluids.CeFluidGroup ceFluidGroup = Fluids.CeFluidGroup.NotSet;
			if (mc.CeFluidGroup != null)
			{
				ceFluidGroup = (Fluids.CeFluidGroup)mc.CeFluidGroup.Value;
			}
			Fluids.Fluid mcf;
			// The processed result is used when present; otherwise the raw result is passed with
			// the same arguments.
			if (mc.MultiComponentResult != null)
			{
				mcf = Fluids.MultiCompFluid.CreateFluid(mc.MultiComponentResult, mc.FluidName, OperPressure, MinTemp, MaxTemp, mc.MultiComponent.Components, mc.TotalComposition, mc.MultiComponent.IsMolar, mc.MultiComponent.PackageNameLiq, mc.MultiComponent.PackageNameVap, mc.MultiComponent.IsSinglePhase, ceFluidGroup);
			}
			else
			{
				mcf = Fluids.MultiCompFluidRaw.CreateFluid(mc.MultiComponentResultRaw, mc.FluidName, OperPressure, MinTemp, MaxTemp, mc.MultiComponent.Components, mc.TotalComposition, mc.MultiComponent.IsMolar, mc.MultiComponent.PackageNameLiq, mc.MultiComponent.PackageNameVap, mc.MultiComponent.IsSinglePhase, ceFluidGroup);
			}
			// The built fluid takes the multi-component id as its number.
			mcf.FluidNumber = side.vmgThermoFluidId.Value;
			ret = mcf;
		}
		else if (side.ralriroFluidNumber != null)
		{
			sb.AppendFormat(StringTable.GetText2(55681), side.ralriroFluidNumber.Value);
			// List.Find returns the first single-phase fluid whose number matches, or null if none
			// does.
			ret = FluidRepository.FetchSinglePhaseFluids(false).Find((Fluids.Fluid F) => F.FluidNumber == side.ralriroFluidNumber.Value);
		}
		else if (side.IsSeldalixFluid == 1)
		{
			sb.AppendFormat(StringTable.GetText2(55705), side.fluidId.Value);
			// Same lookup as above, but the list is fetched with the flag set to true and matched
			// against fluidId.
			ret = FluidRepository.FetchSinglePhaseFluids(true).Find((Fluids.Fluid F) => F.FluidNumber == side.fluidId.Value);
		}
		else
		{
			bool? IsGas = null;
			Fluids.CustomFluid cf = new Fluids.CustomFluid
			{
				Comment = side.fluid.comment,
				Name = side.fluid.fluidName,
				FluidNumber = side.fluid.fluidId.Value
			};
			// IsGas is always given a value here, so isVapor is simply isGas == 1. One phase is
			// chosen for the whole fluid, and every property row goes into that phase's list.
			IsGas = side.fluid.isGas == 1;
			bool isVapor = IsGas != null && IsGas.Value;
			if (side.fluid.ceFluidGroup != null)
			{
				cf.CeFluidGroup = (Fluids.CeFluidGroup)side.fluid.ceFluidGroup.Value;
			}
			foreach (InputFluidProperty fluidProperty in side.fluid.properties)
			{
				Density density = null;
				// Density uses Conv when a unit is stored; without one, the stored number is kept
				// as-is in the database unit.
				if (fluidProperty.densityEnumValue != null)
				{
					density = ConversionForm.Conv<DensityType, Density>(fluidProperty.densityEnumValue, fluidProperty.density, null);
				}
				else
				{
					density = new Density(Measurement<DensityType, Density>.GetDatabaseUOM(), fluidProperty.density.Value);
				}
				// The remaining properties go through Conv with no explicit database unit, so each
				// uses its type's default database unit.
				SpecificHeat SpecHeat = ConversionForm.Conv<SpecificHeatType, SpecificHeat>(fluidProperty.specificHeatEnumValue, fluidProperty.specificHeat, null);
				if (isVapor)
				{
					cf.VaporProperties.Add(new Fluids.CustomFluidProperty(ConversionForm.Conv<TemperatureType, Temperature>(fluidProperty.temperatureEnumValue, fluidProperty.temperature, null), density, SpecHeat, ConversionForm.Conv<ThermalConductivityType, ThermalConductivity>(fluidProperty.thermalConductivityEnumValue, fluidProperty.thermalConductivity, null), ConversionForm.Conv<ViscosityType, Viscosity>(fluidProperty.viscosityEnumValue, fluidProperty.viscosity, null)));
				}
				else
				{
					cf.LiquidProperties.Add(new Fluids.CustomFluidProperty(ConversionForm.Conv<TemperatureType, Temperature>(fluidProperty.temperatureEnumValue, fluidProperty.temperature, null), density, SpecHeat, ConversionForm.Conv<ThermalConductivityType, ThermalConductivity>(fluidProperty.thermalConductivityEnumValue, fluidProperty.thermalConductivity, null), ConversionForm.Conv<ViscosityType, Viscosity>(fluidProperty.viscosityEnumValue, fluidProperty.viscosity, null)));
				}
			}
			// The access level is a direct cast of the stored integer.
			cf.FluidAccessLevel = (Fluids.FluidAccessLevel)side.fluid.fluidAccessLevel.Value;
			ret = cf;
		}
		// The concentration is applied the same way whichever branch built the fluid.
		ret.Concentration = side.concentration.Value;
		return ret;
	}

	/// <summary>Converts the Data to a measurement</summary>
	/// <param name="EnumValueNullable">The units of measure</param>
	/// <param name="NumberNullable">The number in that unit of measure</param>
	/// <param name="DbUOMNullable">The unit of measure that the database is in</param>
	private static TMeasurement Conv<TMeasurementType, TMeasurement>(int? EnumValueNullable, double? NumberNullable, TMeasurementType? DbUOMNullable = null) where TMeasurementType : struct, IComparable, IConvertible, IFormattable where TMeasurement : IMeasurement, IMeasurement<TMeasurementType>, new()
	{
		// An explicit database unit overrides the type's default.
		TMeasurementType DbUOM;
		if (DbUOMNullable != null)
		{
			DbUOM = DbUOMNullable.Value;
		}
		else
		{
			DbUOM = Measurement<TMeasurementType>.GetDatabaseUOM();
		}
		// The integer is mapped to its enum member by getting its name and parsing that name back.
		TMeasurementType EnumValue = (TMeasurementType)Enum.Parse(typeof(TMeasurementType), Enum.GetName(typeof(TMeasurementType), EnumValueNullable));
		double? Number = NumberNullable;
		// The type's open value is passed through without conversion. For example, if Number
		// equals OpenValue, Value is OpenValue whatever the units.
		double OpenValue = Measurement<TMeasurementType>.GetOpenValue();
		bool isOpenValue = Number.GetValueOrDefault() == OpenValue && Number != null;
		// Any other number is converted from the database unit into the stored unit.
		double Value = isOpenValue ? OpenValue : Measurement<TMeasurementType>.Convert(DbUOM, EnumValue, NumberNullable.Value);
		// The measurement is created in the stored unit, not the database unit.
		return MeasurementConstructor<TMeasurement, TMeasurementType>.Create(EnumValue, Value);
	}

	/// <summary>
	/// Returns the thicknesses offered for a material code. Matches use exact double equality or
	/// inclusive bounds. Codes and locations not listed leave the list empty, apart from the
	/// optional best-fit entry.
	/// </summary>
	internal List<PlateThickness> GetPlatecoilPlateThicknesses(bool includeBestFit, int plateMatlCode)
	{
		List<PlateThickness> ThicknessesUsed = new List<PlateThickness>();
		// Rows are filtered by IsInches and ordered from thickest to thinnest.
		IOrderedEnumerable<PlateThickness> ThicknessesAvailable = this.materialLookup.PlateThicknesses.Where(IsInches).OrderByDescending(GetThicknessValue);
		// When a refresh is pending, location bit 1 with code 21 or 11 keeps only rows equal to
		// 1.5189.
		bool useReplacementPlateThicknesses = ProductionLocation.productionLocationBit == 1 && this.IsRefreshPending;
		if (useReplacementPlateThicknesses)
		{
			if (plateMatlCode == 21 || plateMatlCode == 11)
			{
				ThicknessesUsed = (from pt in ThicknessesAvailable
				where pt.thickness == 1.5189
				select pt).ToList<PlateThickness>();
			}
		}
		// Location bit 4 reads the unfiltered, unordered table, keeping rows equal to 1.5 or 2.0.
		// It would replace the bit-1 result, but both conditions cannot hold at once.
		if (ProductionLocation.productionLocationBit == 4 && this.IsRefreshPending)
		{
			if (plateMatlCode == 21 || plateMatlCode == 11)
			{
				ThicknessesUsed = (from pt in this.materialLookup.PlateThicknesses
				where pt.thickness == 1.5 || pt.thickness == 2.0
				select pt).ToList<PlateThickness>();
			}
		}
		// With no refresh pending, code 70 keeps rows from 1.8974 to 3.4163, and codes 21 and 11
		// keep rows from 1.5189 to 1.8974. Both ranges include 1.8974.
		if (!this.IsRefreshPending)
		{
			if (plateMatlCode == 70)
			{
				ThicknessesUsed = (from pt in ThicknessesAvailable
				where pt.thickness <= 3.4163 && pt.thickness >= 1.8974
				select pt).ToList<PlateThickness>();
			}
			else if (plateMatlCode == 21 || plateMatlCode == 11)
			{
				ThicknessesUsed = (from pt in ThicknessesAvailable
				where pt.thickness <= 1.8974 && pt.thickness >= 1.5189
				select pt).ToList<PlateThickness>();
			}
		}
		// The best-fit entry always goes first. For example, with code 70, no refresh pending and
		// includeBestFit true, the result is the default followed by thicknesses from 3.4163 down
		// to 1.8974.
		if (includeBestFit)
		{
			ThicknessesUsed.Insert(0, new PlateThicknessDefault());
		}
		return ThicknessesUsed;
	}

	/// <summary>
	/// Copies immersion onto custom and imperial onto standard, which is the reverse of the
	/// OptionRadios handlers. It clears errors only on fields holding a real value, not the open
	/// value, then re-runs temperature range checks with a null sender.
	/// </summary>
	private void UnitOptions_CheckedChanged(object sender, EventArgs e)
	{
		this.customRadio.Checked = this.immersionRadio.Checked;
		this.standardRadio.Checked = this.imperialRadio.Checked;
		if (this.defaultTemp.SelectedTemperature.Value != Temperature.OpenValue)
		{
			this.defaultTemp.ClearError();
		}
		if (this.pressureInput.SelectedPressure.Value != Pressure.OpenValue)
		{
			this.pressureInput.ClearError();
		}
		this.ValidateTemperatureRanges(null, new CancelEventArgs());
	}

	/// <summary>
	/// Copies custom onto immersion and standard onto imperial.
	/// </summary>
	private void OptionRadios_CheckedChanged(object sender, EventArgs e)
	{
		this.immersionRadio.Checked = this.customRadio.Checked;
		this.imperialRadio.Checked = this.standardRadio.Checked;
	}

	/// <summary>
	/// Same copying as OptionRadios_CheckedChanged.
	/// </summary>
	private void OptionRadios2_CheckedChanged(object sender, EventArgs e)
	{
		this.immersionRadio.Checked = this.customRadio.Checked;
		this.imperialRadio.Checked = this.standardRadio.Checked;
	}

	/// <summary>
	/// Same copying as OptionRadios_CheckedChanged.
	/// </summary>
	private void OptionRadios3_CheckedChanged(object sender, EventArgs e)
	{
		this.immersionRadio.Checked = this.customRadio.Checked;
		this.imperialRadio.Checked = this.standardRadio.Checked;
	}

	/// <summary>
	/// Predicate form of IsFluidHackSteam, for use in list queries.
	/// </summary>
	private static bool ContainsHackSteamVap(Fluids.Fluid fluid)
	{
		return fluid.IsFluidHackSteam;
	}

	/// <summary>
	/// Refreshes measurements with both flags false. It never sets e.Cancel, so validation does not
	/// block leaving the control.
	/// </summary>
	private void ReloadOnValidating(object sender, CancelEventArgs e)
	{
		this.RefreshMeasurements(false, false);
	}

	/// <summary>
	/// Same refresh as ReloadOnValidating.
	/// </summary>
	private void ReloadOnValidating2(object sender, CancelEventArgs e)
	{
		this.RefreshMeasurements(false, false);
	}

	/// <summary>
	/// Same refresh as ReloadOnValidating.
	/// </summary>
	private void ReloadOnValidating3(object sender, CancelEventArgs e)
	{
		this.RefreshMeasurements(false, false);
	}

	/// <summary>
	/// Material-code predicates for codes 11, 70 and 21. Several differently named members below
	/// have identical bodies.
	/// </summary>
	private static bool IsMaterialCode11(MetalMatlCode m)
	{
		return m.code == 11;
	}

	private static bool IsMaterialCode70(MetalMatlCode m)
	{
		return m.code == 70;
	}

	private static bool IsMaterialCode21(MetalMatlCode m)
	{
		return m.code == 21;
	}

	/// <summary>
	/// Selects engineering standards flagged ShowOnGUI.
	/// </summary>
	private static bool IsShowThermalStressOnTheGUI(EngineeringStandard es)
	{
		return es.ShowOnGUI;
	}

	/// <summary>
	/// Same code test as IsMaterialCode11.
	/// </summary>
	private static bool RetrieveMaterialCode11(MetalMatlCode m)
	{
		return m.code == 11;
	}

	private static bool RetrieveMaterialCode21(MetalMatlCode m)
	{
		return m.code == 21;
	}

	private static bool RetrieveMaterialCode70(MetalMatlCode m)
	{
		return m.code == 70;
	}

	/// <summary>
	/// Same code test as IsMaterialCode11.
	/// </summary>
	private static bool RetriverMaterialCode11(MetalMatlCode m)
	{
		return m.code == 11;
	}

	private static bool RetriverMaterialCode21(MetalMatlCode m)
	{
		return m.code == 21;
	}

	private static bool RetriverMaterialCode70(MetalMatlCode m)
	{
		return m.code == 70;
	}

	/// <summary>
	/// Clears the error first, so passing input leaves none. Checks run in order: a fluid is
	/// selected, the text parses, the value is at most the maximum, and the value is at least the
	/// minimum. The first failure shows its message and returns. For example, with a maximum of 50,
	/// the text "60" shows the maximum, and the fluid keeps its old concentration.
	/// </summary>
	private static void ValidateConcentration(FluidSelector selector, CaptionLabel concentrationLabel)
	{
		selector.ClearError();
		if (selector.SelectedFluid == null)
		{
			selector.ShowError(StringTable.GetText2(53149));
			return;
		}
		// double.TryParse uses the current culture's number format.
		double concentration;
		if (concentrationLabel.Text.Length == 0 || !double.TryParse(concentrationLabel.Text, out concentration))
		{
			selector.ShowError(StringTable.GetText2(55726));
			return;
		}
		if (concentration > selector.SelectedFluid.GetMaxConc())
		{
			selector.ShowError(string.Concat(StringTable.GetText2(55752), selector.SelectedFluid.GetMaxConc(), StringTable.GetText2(22070)));
			return;
		}
		if (concentration < selector.SelectedFluid.GetMinConc())
		{
			selector.ShowError(string.Concat(StringTable.GetText2(55774), selector.SelectedFluid.GetMinConc(), StringTable.GetText2(22070)));
			return;
		}
		// Only a value within both inclusive bounds reaches the fluid.
		selector.SelectedFluid.Concentration = concentration;
	}

	/// <summary>
	/// Matches the currency whose description equals the configured currency setting.
	/// </summary>
	private static bool RetrieveCurrencyPdf(Currency c)
	{
		return c.description == AppSettings2.Currency;
	}

	/// <summary>
	/// Key selector returning the thickness row's id.
	/// </summary>
	private static int RetrievePlateThickness(PlateThickness row)
	{
		return row.plateThicknessId;
	}

	/// <summary>
	/// Projection from a rating to its data point.
	/// </summary>
	private static DataPoint RetrieveDataPoint(PlatecoilRating pl)
	{
		return pl.DataPoint;
	}
}
