/*
 * Builds the performance-data rows of an exchanger report and adds them to the document's
 * technical specification. It first applies any pending fluid from HeatExchangerForm to the hot
 * side and clears it. It then splits each side's flow into liquid and vapor parts using mass vapor
 * fractions, and reads temperatures, pressures, drops, load and coefficients from the form
 * controls and side data, pairing them by which side is hot. Rows are then written with columns in
 * the order label, hot unit, hot inlet, hot outlet, other inlet, other outlet, other unit. Some
 * rows appear only for nonzero values or when report options are set, and footer mode writes only
 * the title and area rows.
 */
using System;
using Common;
using Fluids;
using Measurements;

public static partial class ReportWriter2
{
    /// <summary>
    /// Gathers every value through a ReportContext that holds the controls, report options and side
    /// data, then writes the rows to document.Specification; nothing is returned.
    /// </summary>
    private static void BuildExchangerReport(PlatecoilDocument document, ExchangerDataForm controls, OutputReportForm options, ModelOutput output, ExchangerSpecification sides)
    {
        ReportContext context = new ReportContext();
        context.ConversionControls = controls;
        context.SteamOptionsSource = options;
        context.SideDataSet = sides;

        // The pending fluid is used only when both the fluid and its index are set, and it always
        // goes to the hot side whatever the index holds; clearing both afterwards means a later
        // report does not apply it again.
        if (HeatExchangerForm.ActiveFluid != null && HeatExchangerForm.ActiveFluidIndex != -1)
        {
            context.SideDataSet.Sides[context.SideDataSet.HotSideIndex].Fluid = HeatExchangerForm.ActiveFluid;
            HeatExchangerForm.ActiveFluid = null;
            HeatExchangerForm.ActiveFluidIndex = -1;
        }

        // The first two delegates are only stored on the context, while readSideValue is called in
        // the loop below to get each side's flow and its unit.
        context.SteamValueGetter = new SideValueGetter(context.ReadPrimaryMeasurement);
        context.DefaultValueGetter = new SideValueGetter(context.ReadAlternateMeasurement);
        SideValueGetter readSideValue = new SideValueGetter(context.ReadSideValue);

        string[] flowUnits = new string[2];
        InOut<double>[] vaporFlows = new InOut<double>[2];
        InOut<double>[] liquidFlows = new InOut<double>[2];
        // Runs for side numbers 0 and 1, and each number is cast to HeatExchangerSide for the flow
        // read; the arrays are indexed by side number, not by hot or other.
        for (int side = 0; side < 2; side++)
        {
            Fluid fluid = context.SideDataSet.Sides[side].Fluid;
            VaporFraction inletQuality = output.Performance.Sides[side].InletVaporQuality;
            VaporFraction outletQuality = output.Performance.Sides[side].OutletVaporQuality;
            // An open quality has no stored value, so it is derived from the fluid at the matching
            // temperature instead.
            if (inletQuality.IsValueOpen)
            {
                inletQuality = fluid.GetVaporQuality(output.Performance.Sides[side].InletTemperature);
            }
            if (outletQuality.IsValueOpen)
            {
                outletQuality = fluid.GetVaporQuality(output.Performance.Sides[side].OutletTemperature);
            }
            // Both qualities are converted to mass fractions so each side's flow can be split by
            // them: with flow 100, inlet fraction 0.25 and outlet 0, vapor is 25 in and 0 out, and
            // liquid is 75 in and 100 out.
            double inletFraction = inletQuality.Convert(VaporFractionType.Mass, fluid);
            double outletFraction = outletQuality.Convert(VaporFractionType.Mass, fluid);
            // For IsFluidHackSteam fluids the computed qualities are overridden, so the whole flow
            // enters as vapor and leaves as liquid.
            if (fluid.IsFluidHackSteam)
            {
                inletFraction = 1d;
                outletFraction = 0d;
            }
            double flow;
            readSideValue((HeatExchangerSide)side, out flow, out flowUnits[side]);
            // Fractions are used unclamped, so a value outside 0 to 1 gives a negative liquid or
            // vapor part.
            vaporFlows[side] = new InOut<double>(flow * inletFraction, flow * outletFraction);
            liquidFlows[side] = new InOut<double>(flow * (1d - inletFraction), flow * (1d - outletFraction));
        }

        // Maps the side-numbered arrays onto the hot and other report columns.
        int hotIndex = context.SideDataSet.HotSideIndex;
        int otherIndex = context.SideDataSet.ComplementSideIndex;

        // Liquid and vapor rows for a side share that side's single flow unit from readSideValue.
        string liquidHotUnit = flowUnits[hotIndex];
        string vaporHotUnit = flowUnits[hotIndex];
        string liquidOtherUnit = flowUnits[otherIndex];
        string vaporOtherUnit = flowUnits[otherIndex];
        double liquidHotIn = liquidFlows[hotIndex].Inlet;
        double liquidOtherIn = liquidFlows[otherIndex].Inlet;
        double liquidHotOut = liquidFlows[hotIndex].Outlet;
        double liquidOtherOut = liquidFlows[otherIndex].Outlet;
        double vaporHotIn = vaporFlows[hotIndex].Inlet;
        double vaporOtherIn = vaporFlows[otherIndex].Inlet;
        double vaporHotOut = vaporFlows[hotIndex].Outlet;
        double vaporOtherOut = vaporFlows[otherIndex].Outlet;

        string hotInletText, hotInletUnit, hotOutletText, hotOutletUnit;
        string otherInletText, otherInletUnit, otherOutletText, otherOutletUnit;
        // Which controls feed which cells depends on the hot side: when it is the default side
        // value, hot inlet comes from outletTemperature and hot outlet from inletTemperature;
        // otherwise the hot side uses minimumTemperature and designTemperature, and the other side
        // takes the remaining pair.
        if (context.SideDataSet.HotSide == default(HeatExchangerSide))
        {
            FormatSelectedItem(controls.outletTemperature, StringTable.GetText2(24233), out hotInletText, out hotInletUnit);
            FormatSelectedItem(controls.minimumTemperature, StringTable.GetText2(24233), out otherInletText, out otherInletUnit);
            FormatSelectedItem(controls.inletTemperature, StringTable.GetText2(24233), out hotOutletText, out hotOutletUnit);
            FormatSelectedItem(controls.designTemperature, StringTable.GetText2(24233), out otherOutletText, out otherOutletUnit);
        }
        else
        {
            FormatSelectedItem(controls.minimumTemperature, StringTable.GetText2(24233), out hotInletText, out hotInletUnit);
            FormatSelectedItem(controls.outletTemperature, StringTable.GetText2(24233), out otherInletText, out otherInletUnit);
            FormatSelectedItem(controls.designTemperature, StringTable.GetText2(24233), out hotOutletText, out hotOutletUnit);
            FormatSelectedItem(controls.inletTemperature, StringTable.GetText2(24233), out otherOutletText, out otherOutletUnit);
        }

        string hotTemperatureUnit;
        // The unit cell shows one unit when inlet and outlet agree, and otherwise both units
        // joined by a string-table separator.
        if (hotInletUnit == hotOutletUnit)
        {
            hotTemperatureUnit = hotInletUnit;
        }
        else
        {
            hotTemperatureUnit = hotInletUnit + StringTable.GetText2(2555) + hotOutletUnit;
        }
        string otherTemperatureUnit;
        if (otherInletUnit == otherOutletUnit)
        {
            otherTemperatureUnit = otherInletUnit;
        }
        else
        {
            otherTemperatureUnit = otherInletUnit + StringTable.GetText2(2555) + otherOutletUnit;
        }

        // The casts throw if the selected items are not Pressure values; both are converted to the
        // same type reduced from the default pressure setting.
        Pressure shellOutlet = (Pressure)controls.shellOutletPressure.SelectedItem;
        Pressure shellInlet = (Pressure)controls.shellInletPressure.SelectedItem;
        PressureType shellOutletType = ReportBuilder.ReducePressureType(ActiveUnitSystem.DefaultPressures);
        PressureType shellInletType = ReportBuilder.ReducePressureType(ActiveUnitSystem.DefaultPressures);
        double shellOutletValue = shellOutlet.Convert(shellOutletType);
        double shellInletValue = shellInlet.Convert(shellInletType);

        double hotPressure;
        string hotPressureUnit;
        // Operating pressures use the unreduced default pressure setting and yield their own unit
        // text for the row.
        ConvertPressureValue(context.SideDataSet.Sides[hotIndex].OperatingPressure, ActiveUnitSystem.DefaultPressures, out hotPressure, out hotPressureUnit);
        double otherPressure;
        string otherPressureUnit;
        ConvertPressureValue(context.SideDataSet.Sides[otherIndex].OperatingPressure, ActiveUnitSystem.DefaultPressures, out otherPressure, out otherPressureUnit);

        string hotDifference, otherDifference;
        // Each side's difference pairs its operating pressure with the opposite shell pressure per
        // hot side, e.g. hot 500 against a shell outlet of 420 gives 80, formatted like the other
        // cells.
        if (context.SideDataSet.HotSide == default(HeatExchangerSide))
        {
            hotDifference = (hotPressure - shellOutletValue).ToString(StringTable.GetText2(24233));
            otherDifference = (otherPressure - shellInletValue).ToString(StringTable.GetText2(24233));
        }
        else
        {
            hotDifference = (hotPressure - shellInletValue).ToString(StringTable.GetText2(24233));
            otherDifference = (otherPressure - shellOutletValue).ToString(StringTable.GetText2(24233));
        }
        string hotPressureText = hotPressure.ToString(StringTable.GetText2(24233));
        string otherPressureText = otherPressure.ToString(StringTable.GetText2(24233));

        string hotDropText, hotDropUnit;
        // Each drop cell joins the side's allowed maximum drop with the label text from
        // GetPressureLabels using separator 45582, and the unit cell is collapsed to one unit when
        // both units match.
        FormatPressureWithUnit(context.SideDataSet.Sides[hotIndex].MaxPressureDrop, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressureDrops, out hotDropText, out hotDropUnit);
        string otherDropText, otherDropUnit;
        FormatPressureWithUnit(context.SideDataSet.Sides[otherIndex].MaxPressureDrop, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressureDrops, out otherDropText, out otherDropUnit);
        string hotLabelText, hotLabelUnit;
        GetPressureLabels(context.SideDataSet.HotSide, controls.shellOutletPressure, controls.shellInletPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressureDrops, out hotLabelText, out hotLabelUnit);
        string otherLabelText, otherLabelUnit;
        GetPressureLabels(context.SideDataSet.ComplementSide, controls.shellOutletPressure, controls.shellInletPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressureDrops, out otherLabelText, out otherLabelUnit);
        string hotDrops = hotDropText + StringTable.GetText2(45582) + hotLabelText;
        string otherDrops = otherDropText + StringTable.GetText2(45582) + otherLabelText;

        string hotDropUnits;
        if (hotDropUnit == hotLabelUnit)
        {
            hotDropUnits = hotDropUnit;
        }
        else
        {
            hotDropUnits = hotDropUnit + StringTable.GetText2(45582) + hotLabelUnit;
        }
        string otherDropUnits;
        if (otherDropUnit == otherLabelUnit)
        {
            otherDropUnits = otherDropUnit;
        }
        else
        {
            otherDropUnits = otherDropUnit + StringTable.GetText2(45582) + otherLabelUnit;
        }

        string volumeUnit = Measurement<VolumeType, Volume>.ToString(ActiveUnitSystem.DefaultVolume);
        string timeUnit = Measurement<TimeType, Time>.ToString(ActiveUnitSystem.DefaultTime);
        string loadLabel, loadUnit, loadText, batchSizeText, batchTimeText;
        // Batch runs take the load from the model output and the batch size and time from the side
        // data, replacing the default volume and time units with the units those measurements
        // give; continuous runs read the load from the heat unit control.
        if (context.SideDataSet.RunType == RunType.Batch)
        {
            loadLabel = Labels.BatchHeatLoad;
            FormatMeasurementUnits(output.Performance.HeatLoad, StringTable.GetText2(45964), out loadText, out loadUnit);
            FormatMeasurementUnits(context.SideDataSet.BatchSize, StringTable.GetText2(24233), out batchSizeText, out volumeUnit);
            FormatMeasurementUnits(context.SideDataSet.BatchTime, StringTable.GetText2(24233), out batchTimeText, out timeUnit);
        }
        else
        {
            loadLabel = Labels.HeatLoad;
            FormatSelectedItem(controls.heatUnitInput, StringTable.GetText2(45964), out loadText, out loadUnit);
            batchSizeText = StringTable.GetText2(45967);
            batchTimeText = StringTable.GetText2(45967);
        }

        string efficiencyLabel = StringTable.GetText2(22070);
        string overallText, overallUnit;
        FormatSelectedItem(controls.overallCoefficientInput, StringTable.GetText2(45964), out overallText, out overallUnit);
        string coefficientText, coefficientUnit;
        FormatSelectedItem(controls.heatCoefficientInput, StringTable.GetText2(45964), out coefficientText, out coefficientUnit);
        string areaText, areaUnit;
        FormatSelectedItem(controls.areaInput, StringTable.GetText2(24233), out areaText, out areaUnit);
        string intervalText, intervalUnit;
        FormatSelectedItem(controls.temperatureIntervalInput, StringTable.GetText2(24233), out intervalText, out intervalUnit);
        string foulingText, foulingUnit;
        FormatSelectedItem(controls.foulingResistanceInput, StringTable.GetText2(45752), out foulingText, out foulingUnit);
        string efficiencyText;
        double efficiency;
        // Parsing uses the current culture; text that does not parse as a number is shown exactly
        // as typed.
        if (double.TryParse(controls.efficiencyValue.Text, out efficiency))
        {
            efficiencyText = efficiency.ToString(StringTable.GetText2(45964));
        }
        else
        {
            efficiencyText = controls.efficiencyValue.Text;
        }

        // The formatter is created on the first call and kept in the static field for later
        // reports.
        if (valueFormatter == null)
        {
            valueFormatter = new Func<double, string>(ReportBuilder.FormatValueOrZero);
        }
        Func<double, string> format = valueFormatter;

        TechnicalData specification = document.Specification;
        // In footer mode only the title and area rows are written, and every other value gathered
        // above is left out.
        if (context.SteamOptionsSource.ShowFooter)
        {
            specification.AddOption(ConnectionKey.Title, new string[] { Labels.PerformanceData.ToUpper() });
            specification.AddOption(ConnectionKey.Area, new string[] { Labels.Area, areaUnit, areaText });
            return;
        }

        // The title row labels the two inlet and outlet column pairs, hot side first, matching the
        // cell order of the rows that follow.
        specification.AddOption(ConnectionKey.Title, new string[] { Labels.PerformanceData.ToUpper(), Labels.Inlet, Labels.Outlet, Labels.Inlet, Labels.Outlet });
        specification.AddOption(ConnectionKey.Temperature, new string[] { Labels.Temperature, hotTemperatureUnit, hotInletText, hotOutletText, otherInletText, otherOutletText, otherTemperatureUnit });
        specification.AddOption(ConnectionKey.PressureDrop, new string[] { Labels.PressureDrop, hotDropUnits, hotDrops, otherDrops, otherDropUnits });

        // The liquid row appears only if some liquid part is above zero on either side, so a
        // report whose flows are all vapor, or all zero, omits it; the vapor row follows the same
        // rule.
        if (liquidHotIn > 0d || liquidHotOut > 0d || liquidOtherIn > 0d || liquidOtherOut > 0d)
        {
            specification.AddOption(ConnectionKey.LiquidFlow, new string[] { Labels.LiquidFlow, liquidHotUnit, format(liquidHotIn), format(liquidHotOut), format(liquidOtherIn), format(liquidOtherOut), liquidOtherUnit });
        }
        if (vaporHotIn > 0d || vaporHotOut > 0d || vaporOtherIn > 0d || vaporOtherOut > 0d)
        {
            specification.AddOption(ConnectionKey.VaporFlow, new string[] { Labels.VaporFlow, vaporHotUnit, format(vaporHotIn), format(vaporHotOut), format(vaporOtherIn), format(vaporOtherOut), vaporOtherUnit });
        }

        // Zero counts as absent: if both pressures are nonzero the full row is written, if one is
        // zero its value and difference cells get the placeholder text 3506, and if both are zero
        // no row is added.
        if (hotPressure != 0d && otherPressure != 0d)
        {
            specification.AddOption(ConnectionKey.OperatingPressure, new string[] { Labels.OperatingPressure, hotPressureUnit, hotPressureText, hotDifference, otherPressureText, otherDifference, otherPressureUnit });
        }
        else if (hotPressure != 0d && otherPressure == 0d)
        {
            specification.AddOption(ConnectionKey.OperatingPressure, new string[] { Labels.OperatingPressure, hotPressureUnit, hotPressureText, hotDifference, StringTable.GetText2(3506), StringTable.GetText2(3506), otherPressureUnit });
        }
        else if (hotPressure == 0d && otherPressure != 0d)
        {
            specification.AddOption(ConnectionKey.OperatingPressure, new string[] { Labels.OperatingPressure, hotPressureUnit, StringTable.GetText2(3506), StringTable.GetText2(3506), otherPressureText, otherDifference, otherPressureUnit });
        }

        if (context.SideDataSet.RunType == RunType.Batch)
        {
            // Batch size and batch time share one row, with units and values each joined by
            // separator 45582.
            specification.AddOption(ConnectionKey.BatchSize, new string[] { Labels.BatchSize, volumeUnit + StringTable.GetText2(45582) + timeUnit, batchSizeText + StringTable.GetText2(45582) + batchTimeText });
        }

        specification.AddOption(ConnectionKey.HeatLoad, new string[] { loadLabel, loadUnit, loadText });

        // These rows are written only when list prices are hidden; the overall coefficient also
        // needs ShowTaxes or ShowTotals.
        if (!context.SteamOptionsSource.ShowListPrices)
        {
            specification.AddOption(ConnectionKey.HeatTransferCoefficient, new string[] { Labels.HeatTransferCoefficient, coefficientUnit, coefficientText });
            if (context.SteamOptionsSource.ShowTaxes || context.SteamOptionsSource.ShowTotals)
            {
                specification.AddOption(ConnectionKey.OverallCoefficient, new string[] { Labels.OverallCoefficient, overallUnit, overallText });
            }
            specification.AddOption(ConnectionKey.Area, new string[] { Labels.Area, areaUnit, areaText });
            specification.AddOption(ConnectionKey.TemperatureInterval, new string[] { Labels.TemperatureInterval, intervalUnit, intervalText });
        }

        // The fouling resistance row depends on ShowTaxes alone, whatever the list-price setting.
        if (context.SteamOptionsSource.ShowTaxes)
        {
            specification.AddOption(ConnectionKey.FoulingResistance, new string[] { Labels.FoulingResistance, foulingUnit, foulingText });
        }

        // The efficiency row pairs the string-table label with the parsed or raw efficiency text.
        if (context.SteamOptionsSource.ShowTotals)
        {
            specification.AddOption(ConnectionKey.Efficiency, new string[] { Labels.Efficiency, efficiencyLabel, efficiencyText });
        }
    }
}
