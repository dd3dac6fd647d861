/*
 * Builds the fluid property table of a plate coil report for the two exchanger sides.
 * BuildReportTable reads each side's fluid and its design inlet and outlet temperatures and vapor
 * qualities from the model output, passes them to FormatSideProperties to get display strings,
 * then writes a run type row, a fluid name row, a header row chosen by exchanger kind, and rows
 * for density or specific gravity, specific heat, thermal conductivity and viscosity. Each
 * property row has ten cells: a label, a unit string, then liquid and vapor values for main side
 * inlet, main side outlet, other side inlet and other side outlet. BuildSideTitle fills a
 * localized title template through a chain of token helpers.
 */
using System;
using Common;
using Fluids;

public static partial class ReportBuilder
{
	/// <summary>
	/// Writes the fluid property rows of the report.
	/// </summary>
	/// <param name="report">The report being filled</param>
	/// <param name="form">The fitting filter form</param>
	/// <param name="options">The report options</param>
	/// <param name="output">The model output holding the design conditions</param>
	/// <param name="model">The exchanger model</param>
	private static void BuildReportTable(PlatecoilReport report, FittingFilterForm form, ReportOptions options, ModelOutput output, ExchangerModel model)
	{
		// Fluid strings
		string densityIn = Measurements.Measurement<Measurements.DensityType, Measurements.Density>.ToString(ActiveUnitSystem.DefaultDensity);

		// Fluid viscosities
		string viscosityIn = Measurements.Measurement<Measurements.ViscosityType, Measurements.Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);

		// Fluid Specific Heats
		string cpIn = Measurements.Measurement<Measurements.SpecificHeatType, Measurements.SpecificHeat>.ToString(ActiveUnitSystem.DefaultSpecificHeat);

		// Fluid Thermal Conductivities
		string kIn = Measurements.Measurement<Measurements.ThermalConductivityType, Measurements.ThermalConductivity>.ToString(ActiveUnitSystem.DefaultThermalConductivity);

		// Main side property strings
		string msCpIn, msCpOut, msVaporCpIn, msVaporCpOut;
		// Every main side property string is assigned only through the out parameters of
		// FormatSideProperties, which gives each one a value before it returns, so none is read
		// unassigned below.
		string msKIn, msKOut, msVaporKIn, msVaporKOut;
		string msViscosityIn, msViscosityOut, msVaporViscosityIn, msVaporViscosityOut;
		string msDensityIn, msDensityOut, msVaporDensityIn, msVaporDensityOut;
		string msSgIn, msSgOut, msVaporSgIn, msVaporSgOut;

		// Other side property strings
		string nsCpIn, nsCpOut, nsVaporCpIn, nsVaporCpOut;
		string nsKIn, nsKOut, nsVaporKIn, nsVaporKOut;
		string nsViscosityIn, nsViscosityOut, nsVaporViscosityIn, nsVaporViscosityOut;
		string nsDensityIn, nsDensityOut, nsVaporDensityIn, nsVaporDensityOut;
		string nsSgIn, nsSgOut, nsVaporSgIn, nsVaporSgOut;

		// Get the fluid and its name
		Fluid msFluid = model.Sides[model.MainSideIndex].Fluid;
		// Both sides are looked up by index in model.Sides, and the same indexes later select the
		// matching entries in output.Performance.Sides, so the fluid and its design conditions
		// stay paired.
		Fluid nsFluid = model.Sides[model.OtherSideIndex].Fluid;

		// Only the main side fluid decides the steam case; this flag controls the steam overrides
		// below and the label of the specific heat row.
		bool IsSteam = msFluid.IsFluidHackSteam;

		// Get Fluid names
		var msFluidName = msFluid.BaseFluidName;
		var nsFluidName = nsFluid.BaseFluidName;

		// A non-empty translation for the current LCID replaces the base fluid name; otherwise the
		// untranslated base name stays.
		var msTypical = TranslationCache.GetTranslationForLcid(msFluid.BaseFluidName, Localizer.CurrentLcid);
		if (!string.IsNullOrEmpty(msTypical))
		{
			msFluidName = msTypical;
		}

		var nsTypical = TranslationCache.GetTranslationForLcid(nsFluid.BaseFluidName, Localizer.CurrentLcid);
		if (!string.IsNullOrEmpty(nsTypical))
		{
			nsFluidName = nsTypical;
		}

		// Checks if there exists a mixture
		if (msFluid.Concentration != 100)
		{
			// The concentration prefix is added after translation, so it wraps the localized name;
			// a concentration of 40 with name Brine gives "40% Brine", while exactly 100 leaves
			// the name bare.
			msFluidName = string.Format("{0}% {1}", msFluid.Concentration, msFluidName);
		}

		if (nsFluid.Concentration != 100)
		{
			nsFluidName = string.Format("{0}% {1}", nsFluid.Concentration, nsFluidName);
		}

		// Retrieve the UI Thermo data
		Measurements.Temperature msTemperatureDesignIn = output.Performance.Sides[model.MainSideIndex].Inlet;
		Measurements.Temperature msTemperatureDesignOut = output.Performance.Sides[model.MainSideIndex].Outlet;

		// Vapor qualities are passed as measurement objects rather than plain numbers, because
		// FormatSideProperties converts them to molar form and checks whether each value is open.
		Measurements.VaporFraction msVaporDesignIn = output.Performance.Sides[model.MainSideIndex].InletVaporQuality;
		Measurements.VaporFraction msVaporDesignOut = output.Performance.Sides[model.MainSideIndex].OutletVaporQuality;

		// Build the thermodynamic data
		FormatSideProperties(model, model.MainSide, msFluid, msTemperatureDesignIn, msTemperatureDesignOut, msVaporDesignIn, msVaporDesignOut,
			out msCpIn, out msCpOut, out msVaporCpIn, out msVaporCpOut, out msKIn, out msKOut, out msVaporKIn, out msVaporKOut,
			out msViscosityIn, out msViscosityOut, out msVaporViscosityIn, out msVaporViscosityOut, out msDensityIn, out msDensityOut, out msVaporDensityIn, out msVaporDensityOut,
			out msSgIn, out msSgOut, out msVaporSgIn, out msVaporSgOut);

		// The other side follows the same steps as the main side, using OtherSideIndex in the same
		// Performance.Sides collection.
		Measurements.Temperature nsTemperatureDesignIn = output.Performance.Sides[model.OtherSideIndex].Inlet;
		Measurements.Temperature nsTemperatureDesignOut = output.Performance.Sides[model.OtherSideIndex].Outlet;

		Measurements.VaporFraction nsVaporDesignIn = output.Performance.Sides[model.OtherSideIndex].InletVaporQuality;
		Measurements.VaporFraction nsVaporDesignOut = output.Performance.Sides[model.OtherSideIndex].OutletVaporQuality;

		FormatSideProperties(model, model.OtherSide, nsFluid, nsTemperatureDesignIn, nsTemperatureDesignOut, nsVaporDesignIn, nsVaporDesignOut,
			out nsCpIn, out nsCpOut, out nsVaporCpIn, out nsVaporCpOut, out nsKIn, out nsKOut, out nsVaporKIn, out nsVaporKOut,
			out nsViscosityIn, out nsViscosityOut, out nsVaporViscosityIn, out nsVaporViscosityOut, out nsDensityIn, out nsDensityOut, out nsVaporDensityIn, out nsVaporDensityOut,
			out nsSgIn, out nsSgOut, out nsVaporSgIn, out nsVaporSgOut);

		// The steam overrides run after both sides are formatted, so they replace values
		// FormatSideProperties produced.
		if (IsSteam)
		{
			// Both main side thermal conductivity cells show a fixed localized text instead of the
			// computed numbers.
			msKIn = Localizer.LocalizedText174;
			msKOut = Localizer.LocalizedText174;
			report.Section.IsVisible = true;

			// These copies must come before cpIn is reassigned below, so the other side's vapor
			// outlet specific heat cell receives the plain specific heat unit string, not the
			// latent heat one.
			nsVaporCpOut = cpIn;
			nsVaporKOut = kIn;
			nsVaporViscosityOut = viscosityIn;
			nsVaporDensityOut = densityIn;
			nsVaporSgOut = string.Empty;

			// From here on the specific heat row's unit cell holds the latent heat unit string in
			// the active unit system.
			cpIn = Measurements.LatentHeat.ToString(ActiveUnitSystem.DefaultSpecificHeat);
		}

		// The run type row holds two labels from GetRunTypeLabel, one for each value of its flag,
		// with no label or unit cell in front of them.
		var msPropertyNotes = new string[2] { GetRunTypeLabel(model, true), GetRunTypeLabel(model, false) };
		report.Section.AddValues(ColumnKey.RunType, msPropertyNotes);

		// Fluid Characterization
		report.Section.AddValues(ColumnKey.FluidName, new string[3] { Localizer.LocalizedText096, msFluidName, nsFluidName });

		// Column headings
		var exchangerKind = model.GetExchangerKind();
		// Single phase kinds put one heading over each inlet and outlet group with blank spacers,
		// two phase kinds repeat a pair of headings per column group, and the final else covers
		// every remaining kind with single phase headings first and two phase headings after.
		if (exchangerKind == ExchangerKind.LiquidToLiquid || exchangerKind == ExchangerKind.GasToGas)
		{
			// When the current LCID equals 10 the header has six cells and no blank spacers; any
			// other LCID gets nine cells matching the label plus eight value columns.
			if (Localizer.CurrentLcid == 10)
			{
				report.Section.AddValues(DetailSection.Header, new string[] { Localizer.LocalizedText376.ToUpper(), Localizer.LocalizedText127.Trim(), Localizer.LocalizedText200.Trim(), "", Localizer.LocalizedText127.Trim(), Localizer.LocalizedText200.Trim() });
			}
			else
			{
				report.Section.AddValues(DetailSection.Header, new string[] { Localizer.LocalizedText376.ToUpper(), Localizer.LocalizedText127.Trim(), "", Localizer.LocalizedText200.Trim(), "", Localizer.LocalizedText127.Trim(), "", Localizer.LocalizedText200.Trim(), "" });
			}
		}
		else if (exchangerKind == ExchangerKind.TwoPhaseBothSides)
		{
			// Both sides report separate liquid and vapor values, so each of the four inlet and
			// outlet groups gets the same two headings.
			report.Section.AddValues(DetailSection.Header, new string[] { Localizer.LocalizedText376.ToUpper(), Localizer.LocalizedText140, Localizer.LocalizedText345, Localizer.LocalizedText140, Localizer.LocalizedText345, Localizer.LocalizedText140, Localizer.LocalizedText345, Localizer.LocalizedText140, Localizer.LocalizedText345 });
		}
		else if (exchangerKind == ExchangerKind.TwoPhaseMainSide)
		{
			// The main side groups carry the two phase heading pair, and the other side groups
			// carry single headings followed by blank spacers.
			report.Section.AddValues(DetailSection.Header, new string[] { Localizer.LocalizedText376.ToUpper(), Localizer.LocalizedText140, Localizer.LocalizedText345, Localizer.LocalizedText140, Localizer.LocalizedText345, Localizer.LocalizedText127, "", Localizer.LocalizedText200, "" });
		}
		else
		{
			report.Section.AddValues(DetailSection.Header, new string[] { Localizer.LocalizedText376.ToUpper(), Localizer.LocalizedText127, "", Localizer.LocalizedText200, "", Localizer.LocalizedText140, Localizer.LocalizedText345, Localizer.LocalizedText140, Localizer.LocalizedText345 });
		}

		// Density or specific gravity
		if (options.ShowDensity == true)
		{
			// The second cell is the density unit string; the remaining eight are the liquid and
			// vapor cells in main inlet, main outlet, other inlet, other outlet order.
			report.Section.AddValues(DetailSection.Density, new string[10] { Localizer.LocalizedText070, densityIn, msDensityIn, msVaporDensityIn, msDensityOut, msVaporDensityOut, nsDensityIn, nsVaporDensityIn, nsDensityOut, nsVaporDensityOut });
		}
		else
		{
			// Specific gravity has no unit, so the unit cell takes the same string
			// FormatSideProperties uses for values that do not apply.
			report.Section.AddValues(DetailSection.SpecificGravity, new string[10] { Localizer.LocalizedText301, StringTable.GetString(3506), msSgIn, msVaporSgIn, msSgOut, msVaporSgOut, nsSgIn, nsVaporSgIn, nsSgOut, nsVaporSgOut });
		}

		var fluidType = Localizer.LocalizedText302;

		// In the steam case the specific heat row gets a different label, matching the latent heat
		// unit string set above.
		if (IsSteam == true)
		{
			fluidType = Localizer.LocalizedText139;
		}

		// Both hot and cold stream data
		report.Section.AddValues(DetailSection.SpecificHeat, new string[10] { fluidType, cpIn, msCpIn, msVaporCpIn, msCpOut, msVaporCpOut, nsCpIn, nsVaporCpIn, nsCpOut, nsVaporCpOut });

		// Thermal conductivity and viscosity rows use the same ten cell layout, with their unit
		// strings captured at the start of the method.
		report.Section.AddValues(DetailSection.ThermalConductivity, new string[10] { Localizer.LocalizedText322, kIn, msKIn, msVaporKIn, msKOut, msVaporKOut, nsKIn, nsVaporKIn, nsKOut, nsVaporKOut });

		report.Section.AddValues(DetailSection.Viscosity, new string[10] { Localizer.LocalizedText357, viscosityIn, msViscosityIn, msVaporViscosityIn, msViscosityOut, msVaporViscosityOut, nsViscosityIn, nsVaporViscosityIn, nsViscosityOut, nsVaporViscosityOut });
	}

	/// <summary>
	/// Builds the property strings of one exchanger side.
	/// </summary>
	/// <param name="model">The exchanger model</param>
	/// <param name="Side">The specified HX side</param>
	/// <param name="Fluid">The fluid for which we are determining the thermo properties</param>
	/// <param name="TemperatureIn">The inlet temperature for the data at hand</param>
	/// <param name="TemperatureOut">The outlet temperature for the data at hand</param>
	/// <param name="VaporFractionIn">The inlet vapor fraction for the data at hand</param>
	/// <param name="VaporFractionOut">The outlet vapor fraction for the data at hand</param>
	private static void FormatSideProperties(ExchangerModel model, Common.HeatExchangerSide Side, Fluids.Fluid Fluid, Measurements.Temperature TemperatureIn, Measurements.Temperature TemperatureOut, Measurements.VaporFraction VaporFractionIn, Measurements.VaporFraction VaporFractionOut,
		out string CpIn, out string CpOut, out string VaporCpIn, out string VaporCpOut, out string KIn, out string KOut, out string VaporKIn, out string VaporKOut,
		out string ViscosityIn, out string ViscosityOut, out string VaporViscosityIn, out string VaporViscosityOut, out string DensityIn, out string DensityOut, out string VaporDensityIn, out string VaporDensityOut,
		out string SgIn, out string SgOut, out string VaporSgIn, out string VaporSgOut)
	{
		// Every output starts as this placeholder, so any cell that a branch below skips still
		// shows it instead of staying unassigned.
		var notApplicable = StringTable.GetString(3506);

		CpIn = notApplicable;
		CpOut = notApplicable;
		VaporCpIn = notApplicable;
		VaporCpOut = notApplicable;
		KIn = notApplicable;
		KOut = notApplicable;
		VaporKIn = notApplicable;
		VaporKOut = notApplicable;
		ViscosityIn = notApplicable;
		ViscosityOut = notApplicable;
		VaporViscosityIn = notApplicable;
		VaporViscosityOut = notApplicable;
		DensityIn = notApplicable;
		DensityOut = notApplicable;
		VaporDensityIn = notApplicable;
		VaporDensityOut = notApplicable;
		SgIn = notApplicable;
		SgOut = notApplicable;
		VaporSgIn = notApplicable;
		VaporSgOut = notApplicable;

		// Both fractions are converted to molar form with the same fluid before comparing, so
		// inlet and outlet given in different fraction types compare equally when they describe
		// the same state.
		var isSameMolarFraction = VaporFractionIn.Convert(Measurements.VaporFractionType.Molar, Fluid) == VaporFractionOut.Convert(Measurements.VaporFractionType.Molar, Fluid);

		// Phase change: liquid and vapor properties are reported separately
		if (!isSameMolarFraction && !VaporFractionIn.IsValueOpen && !VaporFractionOut.IsValueOpen)
		{
			// Inlet vapor properties
			if (VaporFractionIn.Value > 0.0)
			{
				// In the phase change branch each property call yields a pair; the Secondary part
				// is used for vapor values and the Primary part for liquid values, each converted
				// to the active default unit and formatted with NumberFormat2.
				VaporDensityIn = NumberFormat2.FormatNumber(Fluid.GetDensity(TemperatureIn, VaporFractionIn).Secondary.Convert(ActiveUnitSystem.DefaultDensity), 2);
				VaporSgIn = NumberFormat2.FormatNumber(Fluid.GetSpecificGravity(TemperatureIn, VaporFractionIn).Secondary, 2);
				VaporViscosityIn = NumberFormat2.FormatNumber(Fluid.GetViscosity(TemperatureIn, VaporFractionIn).Secondary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
				VaporCpIn = NumberFormat2.FormatNumber(Fluid.GetSpecificHeat(TemperatureIn, VaporFractionIn).Secondary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
				VaporKIn = NumberFormat2.FormatNumber(Fluid.GetThermalConductivity(TemperatureIn, VaporFractionIn).Secondary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
			}

			// Outlet vapor properties
			if (VaporFractionOut.Value > 0.0)
			{
				VaporDensityOut = NumberFormat2.FormatNumber(Fluid.GetDensity(TemperatureOut, VaporFractionOut).Secondary.Convert(ActiveUnitSystem.DefaultDensity), 2);
				VaporSgOut = NumberFormat2.FormatNumber(Fluid.GetSpecificGravity(TemperatureOut, VaporFractionOut).Secondary, 2);
				VaporViscosityOut = NumberFormat2.FormatNumber(Fluid.GetViscosity(TemperatureOut, VaporFractionOut).Secondary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
				VaporCpOut = NumberFormat2.FormatNumber(Fluid.GetSpecificHeat(TemperatureOut, VaporFractionOut).Secondary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
				VaporKOut = NumberFormat2.FormatNumber(Fluid.GetThermalConductivity(TemperatureOut, VaporFractionOut).Secondary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
			}

			// Inlet liquid properties
			if (VaporFractionIn.Value < 1.0)
			{
				// A fraction of 0 fills only the liquid cells and 1 fills only the vapor cells,
				// while 0.4 fills both; for inlet 0 and outlet 1 the inlet vapor and outlet liquid
				// cells keep the placeholder.
				DensityIn = NumberFormat2.FormatNumber(Fluid.GetDensity(TemperatureIn, VaporFractionIn).Primary.Convert(ActiveUnitSystem.DefaultDensity), 2);
				SgIn = NumberFormat2.FormatNumber(Fluid.GetSpecificGravity(TemperatureIn, VaporFractionIn).Primary, 2);
				ViscosityIn = NumberFormat2.FormatNumber(Fluid.GetViscosity(TemperatureIn, VaporFractionIn).Primary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
				CpIn = NumberFormat2.FormatNumber(Fluid.GetSpecificHeat(TemperatureIn, VaporFractionIn).Primary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
				KIn = NumberFormat2.FormatNumber(Fluid.GetThermalConductivity(TemperatureIn, VaporFractionIn).Primary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
			}

			// Outlet liquid properties
			if (VaporFractionOut.Value < 1.0)
			{
				DensityOut = NumberFormat2.FormatNumber(Fluid.GetDensity(TemperatureOut, VaporFractionOut).Primary.Convert(ActiveUnitSystem.DefaultDensity), 2);
				SgOut = NumberFormat2.FormatNumber(Fluid.GetSpecificGravity(TemperatureOut, VaporFractionOut).Primary, 2);
				ViscosityOut = NumberFormat2.FormatNumber(Fluid.GetViscosity(TemperatureOut, VaporFractionOut).Primary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
				CpOut = NumberFormat2.FormatNumber(Fluid.GetSpecificHeat(TemperatureOut, VaporFractionOut).Primary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
				KOut = NumberFormat2.FormatNumber(Fluid.GetThermalConductivity(TemperatureOut, VaporFractionOut).Primary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
			}

			// Returning here keeps the single phase formatting below from overwriting the
			// placeholders or the split liquid and vapor values.
			return;
		}

		// Single phase properties
		var dCpIn = Fluid.GetSpecificHeat(TemperatureIn, VaporFractionIn).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat);
		// Reached when the molar fractions are equal or either fraction is open; the Tertiary
		// value is formatted with up to two decimals and no trailing zeros, so 4.186 becomes
		// "4.19" and 1.0 becomes "1".
		CpIn = dCpIn.ToString("0.##");

		var dCpOut = Fluid.GetSpecificHeat(TemperatureOut, VaporFractionOut).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat);
		CpOut = dCpOut.ToString("0.##");

		var dKIn = Fluid.GetThermalConductivity(TemperatureIn, VaporFractionIn).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity);
		KIn = dKIn.ToString("0.##");

		var dKOut = Fluid.GetThermalConductivity(TemperatureOut, VaporFractionOut).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity);
		KOut = dKOut.ToString("0.##");

		var dViscosityIn = Fluid.GetViscosity(TemperatureIn, VaporFractionIn).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity);
		ViscosityIn = dViscosityIn.ToString("0.##");

		var dViscosityOut = Fluid.GetViscosity(TemperatureOut, VaporFractionOut).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity);
		ViscosityOut = dViscosityOut.ToString("0.##");

		var dDensityIn = Fluid.GetDensity(TemperatureIn, VaporFractionIn).Tertiary.Convert(ActiveUnitSystem.DefaultDensity);
		DensityIn = dDensityIn.ToString("0.##");

		var dDensityOut = Fluid.GetDensity(TemperatureOut, VaporFractionOut).Tertiary.Convert(ActiveUnitSystem.DefaultDensity);
		DensityOut = dDensityOut.ToString("0.##");

		// Specific gravity is a plain ratio, so it is formatted without any unit conversion.
		var dSgIn = Fluid.GetSpecificGravity(TemperatureIn, VaporFractionIn).Tertiary;
		SgIn = dSgIn.ToString("0.##");

		var dSgOut = Fluid.GetSpecificGravity(TemperatureOut, VaporFractionOut).Tertiary;
		SgOut = dSgOut.ToString("0.##");

		// In the single phase case the vapor cells become empty rather than the placeholder, so
		// those report columns show nothing.
		VaporCpIn = string.Empty;
		VaporCpOut = string.Empty;
		VaporKIn = string.Empty;
		VaporKOut = string.Empty;
		VaporViscosityIn = string.Empty;
		VaporViscosityOut = string.Empty;
		VaporDensityIn = string.Empty;
		VaporDensityOut = string.Empty;
		VaporSgIn = string.Empty;
		VaporSgOut = string.Empty;
	}

	/// <summary>
	/// Builds the side title text.
	/// </summary>
	/// <param name="output">The model output</param>
	/// <returns>The title with its tokens filled in</returns>
	private static string BuildSideTitle(ModelOutput output)
	{
		// The title starts from a localized template, and each fill helper takes the running text
		// and returns it with its tokens replaced, so each step works on the previous result.
		var rv = Localizer.LocalizedText135;

		// The calculation mode token is filled first, before any concentration or temperature
		// token.
		rv = FillCalculationModeToken(output, rv);

		// When IntendedUse is 0, the first concentration token is filled from the other side.
		// Otherwise it comes from the main side. The second token always takes the opposite side.
		if ((int)output.Exchanger.IntendedUse == 0)
		{
			rv = FillConcentrationToken(output, output.Exchanger.ComplementSideIndex, rv, StringTable.GetString(46403));
		}
		else
		{
			rv = FillConcentrationToken(output, output.Exchanger.HotSideIndex, rv, StringTable.GetString(46403));
		}

		// Temperature delta tokens are filled between the two concentration tokens, the same
		// position they hold in the call sequence for both IntendedUse cases.
		rv = FillTemperatureDeltaTokens(output, rv);

		if ((int)output.Exchanger.IntendedUse == 0)
		{
			rv = FillConcentrationToken(output, output.Exchanger.HotSideIndex, rv, StringTable.GetString(46422));
		}
		else
		{
			rv = FillConcentrationToken(output, output.Exchanger.ComplementSideIndex, rv, StringTable.GetString(46422));
		}

		// Pressure drop tokens are filled last, and the fully filled text is what the caller
		// receives.
		rv = FillPressureDropTokens(output, rv);

		return rv;
	}
}
