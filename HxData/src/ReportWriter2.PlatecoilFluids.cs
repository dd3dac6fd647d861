/*
 * Builds the fluid sections of a plate-coil report by turning calculation results and fluid inputs
 * into rows of display strings, each added to document.Process through AddOption. WriteFluidReport
 * fills the sizing rows, using result.ShellSide as the hot column and result.TubeSide as the cold
 * column. WriteFluidSummary fills the fluid names and a property table, and relies on
 * FormatFluidProperties to evaluate each fluid at two temperatures. Most row arrays start with a
 * label and a unit, followed by the column values, and text 3506 fills cells that have no value.
 * IsValidPlateConfiguration is a standalone check of pressure, shell temperature, plate material
 * and gauge.
 */
using System;
using System.Text;

public static partial class ReportWriter2
{
	/// <summary>
	/// Every value starts as the 3506 text and is overwritten only when its side is non-null. A
	/// missing side therefore leaves its column filled with that text rather than throwing.
	/// </summary>
	private static void WriteFluidReport(PlatecoilDocument document, CalculationResult result, CalculationInput input, ReportOptionsForm options)
	{
		// Tube side becomes the cold column and shell side the hot column in every row below.
		SizingResult cold_side = result.TubeSide;
		SizingResult hot_side = result.ShellSide;
		// Both columns share one unit cell. When both sides exist, the cold call runs last, so its
		// unit is the one shown.
		string heatload_unit = StringTable.GetText2(3506);
		string hot_heatload = StringTable.GetText2(3506);
		string cold_heatload = StringTable.GetText2(3506);
		string heatload_label = Labels.vli;
		if (hot_side != null)
		{
			FormatMeasurementUnits(hot_side.HeatLoad, StringTable.GetText2(45964), out hot_heatload, out heatload_unit);
		}
		if (cold_side != null)
		{
			FormatMeasurementUnits(cold_side.HeatLoad, StringTable.GetText2(45964), out cold_heatload, out heatload_unit);
		}
		string hot_coefficient = StringTable.GetText2(3506);
		string hot_area = StringTable.GetText2(3506);
		string hot_temperaturerise = StringTable.GetText2(3506);
		string hot_flow = StringTable.GetText2(3506);
		string cold_flow = StringTable.GetText2(3506);
		string cold_coefficient = StringTable.GetText2(3506);
		string cold_area = StringTable.GetText2(3506);
		string cold_temperaturerise = StringTable.GetText2(3506);
		// Unit strings default to the active unit system's names, so unit cells are filled even
		// when both sides are null. The hot-side calls below overwrite several of them.
		string coefficient_unit = Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
		string area_unit = Measurements.Measurement<Measurements.AreaType, Measurements.Area>.ToString(ActiveUnitSystem.DefaultArea);
		string temperature_unit = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
		string cold_flow_unit = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
		string hot_flow_unit = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
		string flow_unit = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
		string time_unit = Measurements.Measurement<Measurements.TimeType, Measurements.Time>.ToString(ActiveUnitSystem.DefaultTime);

		if (hot_side != null)
		{
			// The hot side uses FormatMeasurementUnits, which also writes the unit strings. The
			// cold side uses FormatMeasurement for coefficient, temperature rise and area, so
			// those units keep whatever value they had before.
			FormatMeasurementUnits(hot_side.OuterCoefficient, StringTable.GetText2(45964), out hot_coefficient, out coefficient_unit);
			FormatMeasurementUnits(hot_side.TemperatureRise, StringTable.GetText2(24233), out hot_temperaturerise, out temperature_unit);
			// With MetricSelected the required mass flow is shown; otherwise the volume flow rate
			// is shown. In both cases the unit string comes from whichever quantity was formatted.
			if (options.MetricSelected)
			{
				FormatMeasurementUnits(hot_side.RequiredMassFlow, StringTable.GetText2(24233), out hot_flow, out hot_flow_unit);
			}
			else
			{
				FormatMeasurementUnits(hot_side.VolumeFlowRate, StringTable.GetText2(24233), out hot_flow, out hot_flow_unit);
			}
			// If both sides exist, flow_unit ends as the cold unit, because the cold branch
			// assigns it afterwards.
			flow_unit = hot_flow_unit;
			// Area is formatted without a unit output, so area_unit stays the default area name.
			FormatMeasurement(hot_side.RequiredArea, StringTable.GetText2(24233), out hot_area);
		}
		if (cold_side != null)
		{
			FormatMeasurement(cold_side.OuterCoefficient, StringTable.GetText2(45964), out cold_coefficient);
			FormatMeasurement(cold_side.TemperatureRise, StringTable.GetText2(24233), out cold_temperaturerise);
			if (options.MetricSelected)
			{
				FormatMeasurementUnits(cold_side.RequiredMassFlow, StringTable.GetText2(24233), out cold_flow, out cold_flow_unit);
			}
			else
			{
				FormatMeasurementUnits(cold_side.VolumeFlowRate, StringTable.GetText2(24233), out cold_flow, out cold_flow_unit);
			}
			flow_unit = cold_flow_unit;
			FormatMeasurement(cold_side.RequiredArea, StringTable.GetText2(24233), out cold_area);
		}

		string pressuredrop = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(ActiveUnitSystem.DefaultPressureDrops);
		string allowed_pressuredrop;
		string pressuredrop_text;
		string hot_pressuredrop = StringTable.GetText2(3506);
		string cold_pressuredrop = StringTable.GetText2(3506);
		// The allowed pressure drop is a fixed 10 psi absolute, converted to the default
		// pressure-drop unit. It becomes the first part of both pressure-drop cells.
		FormatPressureWithUnit(new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchAbsolute, 10), StringTable.GetText2(24233),
			ActiveUnitSystem.DefaultPressureDrops, out allowed_pressuredrop, out pressuredrop_text);
		// When the cold fluid is IsFluidHackSteam, both columns get text 47284 instead of inlet
		// pressures, even if a side is null.
		if (!input.ColdFluid.IsFluidHackSteam)
		{
			if (hot_side != null)
			{
				FormatPressureWithUnit(hot_side.InletPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressureDrops, out hot_pressuredrop, out pressuredrop_text);
			}
			if (cold_side != null)
			{
				FormatPressureWithUnit(cold_side.InletPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressureDrops, out cold_pressuredrop, out pressuredrop_text);
			}
		}
		else
		{
			hot_pressuredrop = StringTable.GetText2(47284);
			cold_pressuredrop = StringTable.GetText2(47284);
		}
		// Each cell concatenates the allowed value, text 45582 and that side's value. For a null
		// side, the result is the allowed value, then 45582, then the 3506 text.
		string hot_pressuredrop_text = allowed_pressuredrop + StringTable.GetText2(45582) + hot_pressuredrop;
		string cold_pressuredrop_text = allowed_pressuredrop + StringTable.GetText2(45582) + cold_pressuredrop;
		// ColdBelowHot chooses the text for the middle heading cell.
		string grosspacepurgelabel = (input.ColdBelowHot ? StringTable.GetText2(47210) : StringTable.GetText2(47200));
		// Rows are added in display order. The heading row has three cells, and each data row has
		// a label, a unit, a hot value and a cold value.
		document.Process.AddOption(ItemKey.Heading, new string[] {StringTable.GetText2(47679), grosspacepurgelabel, StringTable.GetText2(47691)});
		document.Process.AddOption(ItemKey.HeatLoad, new string[] {heatload_label, heatload_unit, hot_heatload, cold_heatload});
		document.Process.AddOption(ItemKey.OuterCoefficient, new string[] {Labels.vlo, coefficient_unit, hot_coefficient, cold_coefficient});
		document.Process.AddOption(ItemKey.Area, new string[] {Labels.vlj, area_unit, hot_area, cold_area});
		document.Process.AddOption(ItemKey.TemperatureRise, new string[] {Labels.vef, temperature_unit, hot_temperaturerise, cold_temperaturerise});
		document.Process.AddOption(ItemKey.Flow, new string[] {StringTable.GetText2(47700), flow_unit, hot_flow, cold_flow});
		document.Process.AddOption(ItemKey.PressureDrop, new string[] {Labels.vna, pressuredrop, hot_pressuredrop_text, cold_pressuredrop_text});
		// The time row is added only when AltHeat is false. It has a value only in the hot column, and
		// the cold column gets the 3506 text.
		if (!input.AltHeat)
		{
			// The time is converted to the default time unit and printed with ToString and no
			// format string, unlike the other values.
			document.Process.AddOption(ItemKey.Time, new string[] {StringTable.GetText2(47719), time_unit, input.Time.Convert(ActiveUnitSystem.DefaultTime).ToString(), StringTable.GetText2(3506)});
		}
	}

	/// <summary>
	/// Fills the property section in this order: property source, fluid names, a column heading,
	/// then density or specific gravity, specific heat, latent heat for steam, conductivity and
	/// viscosity. Each data row holds the hot inlet and outlet values followed by the cold inlet
	/// and outlet values.
	/// </summary>
	private static void WriteFluidSummary(PlatecoilDocument document, CalculationResult result, CalculationInput input, ReportOptionsForm options)
	{
		string specificheat_unit = Measurements.Measurement<Measurements.SpecificHeatType, Measurements.SpecificHeat>.ToString(ActiveUnitSystem.DefaultSpecificHeat);
		string conductivity_unit = Measurements.Measurement<Measurements.ThermalConductivityType, Measurements.ThermalConductivity>.ToString(ActiveUnitSystem.DefaultThermalConductivity);
		string viscosity_unit = Measurements.Measurement<Measurements.ViscosityType, Measurements.Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);
		string density_unit = Measurements.Measurement<Measurements.DensityType, Measurements.Density>.ToString(ActiveUnitSystem.DefaultDensity);
		Fluids.Fluid hot = input.HotFluid;
		Fluids.Fluid cold = input.ColdFluid;
		bool is_cold_steam = cold.IsFluidHackSteam;
		string hot_display_name = TranslationCache.GetTranslationForLcid(hot.BaseFluidName, Labels.LanguageCode);
		// If no translation is found (an empty string), the fluid's own Name is used.
		if (hot_display_name.Length == 0)
		{
			hot_display_name = hot.Name;
		}
		string cold_display_name = TranslationCache.GetTranslationForLcid(cold.BaseFluidName, Labels.LanguageCode);
		if (cold_display_name.Length == 0)
		{
			cold_display_name = cold.Name;
		}
		// A concentration other than 100 rewrites the name with text 45974 as the format, passing
		// the concentration and then the name as arguments. A concentration of exactly 100 leaves
		// the name unchanged.
		if (hot.Concentration != 100)
		{
			hot_display_name = string.Format(StringTable.GetText2(45974), hot.Concentration, hot_display_name);
		}
		if (cold.Concentration != 100)
		{
			cold_display_name = string.Format(StringTable.GetText2(45974), cold.Concentration, cold_display_name);
		}
		string hot_cp_in, hot_cp_out, hot_k_in, hot_k_out, hot_mu_in, hot_mu_out, hot_rho_in, hot_rho_out, hot_sg_in, hot_sg_out;
		string cold_cp_in, cold_cp_out, cold_k_in, cold_k_out, cold_mu_in, cold_mu_out, cold_rho_in, cold_rho_out, cold_sg_in, cold_sg_out;
		// Hot properties are taken at the tube inlet and outlet temperatures, and cold properties at the shell inlet and outlet ones.
		FormatFluidProperties(hot, input.TubeInletTemperature, input.TubeOutletTemperature, out hot_cp_in, out hot_cp_out, out hot_k_in, out hot_k_out, out hot_mu_in, out hot_mu_out, out hot_rho_in, out hot_rho_out, out hot_sg_in, out hot_sg_out);
		FormatFluidProperties(cold, input.ShellInletTemperature, input.ShellOutletTemperature, out cold_cp_in, out cold_cp_out, out cold_k_in, out cold_k_out, out cold_mu_in, out cold_mu_out, out cold_rho_in, out cold_rho_out, out cold_sg_in, out cold_sg_out);
		// The latent heat unit string is built from the default specific-heat unit.
		string latentheat_string = Measurements.LatentHeat.ToString(ActiveUnitSystem.DefaultSpecificHeat);
		// For a steam cold fluid, both cold conductivity cells become Labels.vfj and the schematic
		// is switched on. The cold specific-heat values are moved to the latent heat row further
		// down.
		if (is_cold_steam)
		{
			cold_k_in = Labels.vfj;
			cold_k_out = Labels.vfj;
			document.Process.IncludeSchematic = true;
		}
		if (input.IsEconocoil)
		{
			document.Process.AddOption(MaterialKey.PropertySource, new string[] {StringTable.GetText2(47732), StringTable.GetText2(47737)});
		}
		else
		{
			document.Process.AddOption(MaterialKey.PropertySource, new string[] {StringTable.GetText2(47732), StringTable.GetText2(47747)});
		}
		document.Process.AddOption(MaterialKey.FluidNames, new string[] {Labels.vcj, hot_display_name, cold_display_name});
		document.Process.AddOption(DetailTable.Heading, new string[] {Labels.vnd.ToUpper(), StringTable.GetText2(47413), StringTable.GetText2(47422), Labels.vdo, Labels.vgj});
		// Landscape layout shows density with its unit. Otherwise specific gravity is shown, which
		// has no unit, so its unit cell gets the 3506 text.
		if (options.LandscapeSelected)
		{
			document.Process.AddOption(DetailTable.Density, new string[] {Labels.vbj, density_unit, hot_rho_in, hot_rho_out, cold_rho_in, cold_rho_out});
		}
		else
		{
			document.Process.AddOption(DetailTable.SpecificGravity, new string[] {Labels.vkg, StringTable.GetText2(3506), hot_sg_in, hot_sg_out, cold_sg_in, cold_sg_out});
		}

		if (!is_cold_steam)
		{
			document.Process.AddOption(DetailTable.SpecificHeat, new string[] {StringTable.GetText2(47757), specificheat_unit, hot_cp_in, hot_cp_out, cold_cp_in, cold_cp_out});
		}
		else
		{
			// For steam, the specific heat row shows the 3506 text in the cold cells. The latent
			// heat row shows the 3506 text in the hot cells and the cold cp strings in the cold
			// cells, with the latent heat unit.
			document.Process.AddOption(DetailTable.SpecificHeat, new string[] {StringTable.GetText2(47757), specificheat_unit, hot_cp_in, hot_cp_out, StringTable.GetText2(3506), StringTable.GetText2(3506)});
			document.Process.AddOption(DetailTable.LatentHeat, new string[] {StringTable.GetText2(47771), latentheat_string, StringTable.GetText2(3506), StringTable.GetText2(3506), cold_cp_in, cold_cp_out});
		}
		document.Process.AddOption(DetailTable.ThermalConductivity, new string[] {Labels.vlb, conductivity_unit, hot_k_in, hot_k_out, cold_k_in, cold_k_out});
		document.Process.AddOption(DetailTable.Viscosity, new string[] {Labels.vmk, viscosity_unit, hot_mu_in, hot_mu_out, cold_mu_in, cold_mu_out});
	}

	/// <summary>
	/// For each of five properties, reads the value at both temperatures and takes the Tertiary
	/// component. It converts that value to the active default unit, except specific gravity, and
	/// formats it with text 24233 as the format string. The outputs come in first/second pairs that
	/// match the first and second temperature.
	/// </summary>
	private static void FormatFluidProperties(Fluids.Fluid fluid, Measurements.Temperature first, Measurements.Temperature second, out string specificheat_first, out string specificheat_second, out string conductivity_first, out string conductivity_second, out string viscosity_first, out string viscosity_second, out string density_first, out string density_second, out string gravity_first, out string gravity_second)
	{
		// Vapor quality is computed once per temperature and passed to all five property calls.
		// This keeps every property at one temperature evaluated at the same quality.
		Measurements.VaporFraction quality_first = fluid.GetVaporQuality(first);
		Measurements.VaporFraction quality_second = fluid.GetVaporQuality(second);

		double specificheat_first_value = fluid.GetSpecificHeat(first, quality_first).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat);
		specificheat_first = specificheat_first_value.ToString(StringTable.GetText2(24233));
		double specificheat_second_value = fluid.GetSpecificHeat(second, quality_second).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat);
		specificheat_second = specificheat_second_value.ToString(StringTable.GetText2(24233));

		double conductivity_first_value = fluid.GetThermalConductivity(first, quality_first).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity);
		conductivity_first = conductivity_first_value.ToString(StringTable.GetText2(24233));
		double conductivity_second_value = fluid.GetThermalConductivity(second, quality_second).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity);
		conductivity_second = conductivity_second_value.ToString(StringTable.GetText2(24233));

		double viscosity_first_value = fluid.GetViscosity(first, quality_first).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity);
		viscosity_first = viscosity_first_value.ToString(StringTable.GetText2(24233));
		double viscosity_second_value = fluid.GetViscosity(second, quality_second).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity);
		viscosity_second = viscosity_second_value.ToString(StringTable.GetText2(24233));

		double density_first_value = fluid.GetDensity(first, quality_first).Tertiary.Convert(ActiveUnitSystem.DefaultDensity);
		density_first = density_first_value.ToString(StringTable.GetText2(24233));
		double density_second_value = fluid.GetDensity(second, quality_second).Tertiary.Convert(ActiveUnitSystem.DefaultDensity);
		density_second = density_second_value.ToString(StringTable.GetText2(24233));

		double gravity_first_value = fluid.GetSpecificGravity(first, quality_first).Tertiary;
		gravity_first = gravity_first_value.ToString(StringTable.GetText2(24233));
		double gravity_second_value = fluid.GetSpecificGravity(second, quality_second).Tertiary;
		gravity_second = gravity_second_value.ToString(StringTable.GetText2(24233));
	}

	/// <summary>
	/// Returns true only when all of these hold: pressure is at most 100 bar absolute, the higher
	/// of the shell inlet and outlet temperatures is at most 350 °C, the plate is 316L, and GaugeThickness is 0.6 or 0.8 mm. Every other
	/// combination returns false.
	/// </summary>
	private static bool IsValidPlateConfiguration(CalculationResult result, CalculationInput input, Measurements.Pressure pressure)
	{
		// Pressure is compared in bar absolute. For example, 10 psia converts to about 0.69 bar
		// and passes, while 101 bar returns false immediately.
		double p = pressure.Convert(Measurements.PressureType.BarAbsolute);
		double maxPressure = 100;

		if (p > maxPressure)
		{
			return false;
		}
		else
		{
			double hdwt = input.ShellInletTemperature.Convert(Measurements.TemperatureType.Celsius);
			double cdwt = input.ShellOutletTemperature.Convert(Measurements.TemperatureType.Celsius);
			Measurements.Temperature temp;
			// Picks the hotter of the shell inlet and outlet temperatures. For example, inlet 120
			// °C and outlet 80 °C selects the inlet; on a tie the outlet is used, which has the
			// same value.
			if (hdwt > cdwt)
			{
				temp = input.ShellInletTemperature;
			}
			else
			{
				temp = input.ShellOutletTemperature;
			}

			if (temp.Convert(Measurements.TemperatureType.Celsius) > 350)
			{
				return false;
			}
			else
			{
				// Any plate material other than 316L falls through to the final false.
				if ((HxData.Model.MetalMatlCodes)result.PlateMatlCode == HxData.Model.MetalMatlCodes.m316L_SS)
				{
					// The converted gauge is compared with ==, so a gauge such as 0.61 mm returns
					// false.
					if (result.GaugeThickness.Convert(Measurements.LengthType.MilliMeter) == 0.6 || (result.GaugeThickness.Convert(Measurements.LengthType.MilliMeter) == 0.8))
					{
						return true;
					}
				}
			}
		}

		return false;
	}
}
