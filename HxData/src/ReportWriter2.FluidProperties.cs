public static partial class ReportWriter2
{
    /// <summary>
    /// Fills document.Specification with the fluid-property table: a run-type row, a fluid-name
    /// row, a header row chosen by the exchanger kind, then a density or specific gravity row, and
    /// specific heat, thermal conductivity and viscosity rows. Each data row has ten cells: label,
    /// unit, then hot inlet liquid, hot inlet vapor, hot outlet liquid and hot outlet vapor,
    /// followed by the same four for the complement side. The cell texts come from
    /// GetFluidPropertyTexts, called once per side. Steam on the hot side then rewrites some of
    /// them before the rows are added.
    /// </summary>
    private static void BuildReport(PlatecoilDocument document, ExchangerDataForm form, OutputReportForm outputForm, ModelOutput output, ExchangerSpecification spec)
    {
        // Unit texts are taken from the active unit system before any steam override.
        // specificHeatUnit is reassigned in the steam block, so its first value has to be copied
        // out before that happens.
        string specificHeatUnit = Measurements.Measurement<Measurements.SpecificHeatType, Measurements.SpecificHeat>.ToString(ActiveUnitSystem.DefaultSpecificHeat);
        string conductivityUnit = Measurements.Measurement<Measurements.ThermalConductivityType, Measurements.ThermalConductivity>.ToString(ActiveUnitSystem.DefaultThermalConductivity);
        string viscosityUnit = Measurements.Measurement<Measurements.ViscosityType, Measurements.Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);
        string densityUnit = Measurements.Measurement<Measurements.DensityType, Measurements.Density>.ToString(ActiveUnitSystem.DefaultDensity);

        // HotSideIndex and ComplementSideIndex index both spec.Sides and
        // output.Performance.Sides, so both lists must use the same side order.
        Fluids.Fluid hotFluid = spec.Sides[spec.HotSideIndex].Fluid;
        Fluids.Fluid otherFluid = spec.Sides[spec.ComplementSideIndex].Fluid;
        // Read once here and used twice: to override cells after both sides' property texts are
        // built, and to switch the specific heat label.
        bool isSteam = hotFluid.IsFluidHackSteam;
        string hotFluidName = hotFluid.BaseFluidName;
        string otherFluidName = otherFluid.BaseFluidName;

        // A missing translation (null or empty) leaves the base fluid name in place, so the fluid
        // row always gets a name.
        string localizedName = TranslationCache.GetTranslationForLcid(hotFluid.BaseFluidName, Labels.LanguageCode);
        if (!string.IsNullOrEmpty(localizedName))
        {
            hotFluidName = localizedName;
        }
        localizedName = TranslationCache.GetTranslationForLcid(otherFluid.BaseFluidName, Labels.LanguageCode);
        if (!string.IsNullOrEmpty(localizedName))
        {
            otherFluidName = localizedName;
        }
        // Only an exact 100.0 skips the prefix. For a 40 percent mix, StringTable format text
        // 45974 receives 40 and the possibly translated name as its two arguments.
        if (hotFluid.Concentration != 100.0)
        {
            hotFluidName = string.Format(StringTable.GetText2(45974), hotFluid.Concentration, hotFluidName);
        }
        if (otherFluid.Concentration != 100.0)
        {
            otherFluidName = string.Format(StringTable.GetText2(45974), otherFluid.Concentration, otherFluidName);
        }

        // Temperatures and vapor qualities come from the model output, not from the spec. The
        // property lookups are therefore made at the computed state at each end of each side.
        Measurements.Temperature hotInletTemperature = output.Performance.Sides[spec.HotSideIndex].InletTemperature;
        Measurements.Temperature hotOutletTemperature = output.Performance.Sides[spec.HotSideIndex].OutletTemperature;
        Measurements.VaporFraction hotInletQuality = output.Performance.Sides[spec.HotSideIndex].InletVaporQuality;
        Measurements.VaporFraction hotOutletQuality = output.Performance.Sides[spec.HotSideIndex].OutletVaporQuality;
        Measurements.Temperature otherInletTemperature = output.Performance.Sides[spec.ComplementSideIndex].InletTemperature;
        Measurements.Temperature otherOutletTemperature = output.Performance.Sides[spec.ComplementSideIndex].OutletTemperature;
        Measurements.VaporFraction otherInletQuality = output.Performance.Sides[spec.ComplementSideIndex].InletVaporQuality;
        Measurements.VaporFraction otherOutletQuality = output.Performance.Sides[spec.ComplementSideIndex].OutletVaporQuality;

        string hotInletSpecificHeat, hotOutletSpecificHeat, hotInletVaporSpecificHeat, hotOutletVaporSpecificHeat;
        string hotInletConductivity, hotOutletConductivity, hotInletVaporConductivity, hotOutletVaporConductivity;
        string hotInletViscosity, hotOutletViscosity, hotInletVaporViscosity, hotOutletVaporViscosity;
        string hotInletDensity, hotOutletDensity, hotInletVaporDensity, hotOutletVaporDensity;
        string hotInletGravity, hotOutletGravity, hotInletVaporGravity, hotOutletVaporGravity;
        // Each call fills twenty texts: five properties (specific heat, conductivity, viscosity,
        // density and gravity), each for liquid and vapor at the inlet and the outlet. The
        // complement-side call below mirrors this one with that side's fluid and states.
        GetFluidPropertyTexts(spec, spec.HotSide, hotFluid, hotInletTemperature, hotOutletTemperature, hotInletQuality, hotOutletQuality,
            out hotInletSpecificHeat, out hotOutletSpecificHeat, out hotInletVaporSpecificHeat, out hotOutletVaporSpecificHeat,
            out hotInletConductivity, out hotOutletConductivity, out hotInletVaporConductivity, out hotOutletVaporConductivity,
            out hotInletViscosity, out hotOutletViscosity, out hotInletVaporViscosity, out hotOutletVaporViscosity,
            out hotInletDensity, out hotOutletDensity, out hotInletVaporDensity, out hotOutletVaporDensity,
            out hotInletGravity, out hotOutletGravity, out hotInletVaporGravity, out hotOutletVaporGravity);

        string otherInletSpecificHeat, otherOutletSpecificHeat, otherInletVaporSpecificHeat, otherOutletVaporSpecificHeat;
        string otherInletConductivity, otherOutletConductivity, otherInletVaporConductivity, otherOutletVaporConductivity;
        string otherInletViscosity, otherOutletViscosity, otherInletVaporViscosity, otherOutletVaporViscosity;
        string otherInletDensity, otherOutletDensity, otherInletVaporDensity, otherOutletVaporDensity;
        string otherInletGravity, otherOutletGravity, otherInletVaporGravity, otherOutletVaporGravity;
        GetFluidPropertyTexts(spec, spec.ComplementSide, otherFluid, otherInletTemperature, otherOutletTemperature, otherInletQuality, otherOutletQuality,
            out otherInletSpecificHeat, out otherOutletSpecificHeat, out otherInletVaporSpecificHeat, out otherOutletVaporSpecificHeat,
            out otherInletConductivity, out otherOutletConductivity, out otherInletVaporConductivity, out otherOutletVaporConductivity,
            out otherInletViscosity, out otherOutletViscosity, out otherInletVaporViscosity, out otherOutletVaporViscosity,
            out otherInletDensity, out otherOutletDensity, out otherInletVaporDensity, out otherOutletVaporDensity,
            out otherInletGravity, out otherOutletGravity, out otherInletVaporGravity, out otherOutletVaporGravity);

        if (isSteam)
        {
            hotInletConductivity = Labels.NotApplicableLabel;
            hotOutletConductivity = Labels.NotApplicableLabel;
            document.Specification.UseAlternateUnits = true;
            otherOutletVaporSpecificHeat = specificHeatUnit;
            otherOutletVaporConductivity = conductivityUnit;
            otherOutletVaporViscosity = viscosityUnit;
            otherOutletVaporDensity = densityUnit;
            otherOutletVaporGravity = string.Empty;
            specificHeatUnit = Measurements.LatentHeat.ToString(ActiveUnitSystem.DefaultSpecificHeat);
        }

        // GetRunTypeLabel is called once with true and once with false to produce the row's two
        // cells.
        document.Specification.AddOption(MaterialKey.RunType, new string[] { GetRunTypeLabel(spec, true), GetRunTypeLabel(spec, false) });
        // The fluid row holds a label followed by the hot name and then the complement name, the
        // same side order every data row uses.
        document.Specification.AddOption(MaterialKey.FluidName, new string[] { Labels.FluidLabel, hotFluidName, otherFluidName });

        // ClassifyFlowArrangement is evaluated afresh in each condition. Any kind not matched by
        // the first three tests falls to the final else, which puts inlet/outlet headings over the
        // hot side and liquid/vapor headings over the complement side.
        if (spec.ClassifyFlowArrangement() == ExchangerKind.LiquidToLiquid || spec.ClassifyFlowArrangement() == ExchangerKind.GasToLiquid)
        {
            // When Labels.LanguageCode is 10, the header has six cells with a single blank
            // separator instead of the nine-cell layout. The data rows still have ten cells in
            // either case.
            if (Labels.LanguageCode == 10)
            {
                document.Specification.AddOption(DetailTable.Header, new string[]
                {
                    Labels.PropertiesLabel.ToUpper(),
                    Labels.InletLabel.Trim(),
                    Labels.OutletLabel.Trim(),
                    "",
                    Labels.InletLabel.Trim(),
                    Labels.OutletLabel.Trim()
                });
            }
            else
            {
                // Nine cells: the title, then an inlet and an outlet heading for each side. Each
                // heading is followed by a blank cell, pairing it with the liquid and vapor cells
                // below it.
                document.Specification.AddOption(DetailTable.Header, new string[]
                {
                    Labels.PropertiesLabel.ToUpper(),
                    Labels.InletLabel.Trim(),
                    "",
                    Labels.OutletLabel.Trim(),
                    "",
                    Labels.InletLabel.Trim(),
                    "",
                    Labels.OutletLabel.Trim(),
                    ""
                });
            }
        }
        else if (spec.ClassifyFlowArrangement() == ExchangerKind.CondenserEvaporator)
        {
            // Liquid and vapor headings are repeated over all eight value columns, for both sides
            // at inlet and outlet.
            document.Specification.AddOption(DetailTable.Header, new string[]
            {
                Labels.PropertiesLabel.ToUpper(),
                Labels.LiquidLabel,
                Labels.VaporLabel,
                Labels.LiquidLabel,
                Labels.VaporLabel,
                Labels.LiquidLabel,
                Labels.VaporLabel,
                Labels.LiquidLabel,
                Labels.VaporLabel
            });
        }
        else if (spec.ClassifyFlowArrangement() == ExchangerKind.Condenser)
        {
            // The hot side gets liquid/vapor headings, and the complement side gets inlet/outlet
            // headings, each followed by a blank cell.
            document.Specification.AddOption(DetailTable.Header, new string[]
            {
                Labels.PropertiesLabel.ToUpper(),
                Labels.LiquidLabel,
                Labels.VaporLabel,
                Labels.LiquidLabel,
                Labels.VaporLabel,
                Labels.InletLabel,
                "",
                Labels.OutletLabel,
                ""
            });
        }
        else
        {
            document.Specification.AddOption(DetailTable.Header, new string[]
            {
                Labels.PropertiesLabel.ToUpper(),
                Labels.InletLabel,
                "",
                Labels.OutletLabel,
                "",
                Labels.LiquidLabel,
                Labels.VaporLabel,
                Labels.LiquidLabel,
                Labels.VaporLabel
            });
        }

        // With custom units, the row shows density in the active unit. Otherwise it shows specific
        // gravity, whose unit cell uses StringTable text 3506, the same text GetFluidPropertyTexts
        // leaves in cells it does not compute.
        if (outputForm.UseCustomUnits)
        {
            document.Specification.AddOption(DetailTable.Density, new string[]
            {
                Labels.DensityLabel,
                densityUnit,
                hotInletDensity,
                hotInletVaporDensity,
                hotOutletDensity,
                hotOutletVaporDensity,
                otherInletDensity,
                otherInletVaporDensity,
                otherOutletDensity,
                otherOutletVaporDensity
            });
        }
        else
        {
            document.Specification.AddOption(DetailTable.SpecificGravity, new string[]
            {
                Labels.SpecificGravityLabel,
                StringTable.GetText2(3506),
                hotInletGravity,
                hotInletVaporGravity,
                hotOutletGravity,
                hotOutletVaporGravity,
                otherInletGravity,
                otherInletVaporGravity,
                otherOutletGravity,
                otherOutletVaporGravity
            });
        }

        // For steam the row is relabelled as latent heat, to match the latent heat unit set in the
        // steam block.
        string specificHeatLabel = Labels.SpecificHeatLabel;
        if (isSteam)
        {
            specificHeatLabel = Labels.LatentHeatLabel;
        }
        // specificHeatUnit is used as it stands after the steam block, so for steam this unit cell
        // shows the latent heat unit while the last value cell shows the ordinary specific heat
        // unit.
        document.Specification.AddOption(DetailTable.SpecificHeat, new string[]
        {
            specificHeatLabel,
            specificHeatUnit,
            hotInletSpecificHeat,
            hotInletVaporSpecificHeat,
            hotOutletSpecificHeat,
            hotOutletVaporSpecificHeat,
            otherInletSpecificHeat,
            otherInletVaporSpecificHeat,
            otherOutletSpecificHeat,
            otherOutletVaporSpecificHeat
        });

        // For steam, the hot liquid conductivity cells hold Labels.NotApplicableLabel and the last
        // cell holds conductivityUnit instead of a value.
        document.Specification.AddOption(DetailTable.ThermalConductivity, new string[]
        {
            Labels.ThermalConductivityLabel,
            conductivityUnit,
            hotInletConductivity,
            hotInletVaporConductivity,
            hotOutletConductivity,
            hotOutletVaporConductivity,
            otherInletConductivity,
            otherInletVaporConductivity,
            otherOutletConductivity,
            otherOutletVaporConductivity
        });

        // Viscosity is the last row added. For steam, its last cell holds viscosityUnit.
        document.Specification.AddOption(DetailTable.Viscosity, new string[]
        {
            Labels.ViscosityLabel,
            viscosityUnit,
            hotInletViscosity,
            hotInletVaporViscosity,
            hotOutletViscosity,
            hotOutletVaporViscosity,
            otherInletViscosity,
            otherInletVaporViscosity,
            otherOutletViscosity,
            otherOutletVaporViscosity
        });
    }

    /// <summary>
    /// Turns one side's fluid state into display texts for five properties at inlet and outlet,
    /// each for liquid and vapor. Every out parameter starts as StringTable text 3506, then one of
    /// two paths overwrites some of them: a phase-split path when the qualities differ, or a
    /// single-value path otherwise. From each property getter's result, Primary values go to liquid
    /// cells, Secondary to vapor cells and Tertiary to the single-value cells.
    /// </summary>
    private static void GetFluidPropertyTexts(
        ExchangerSpecification spec,
        Common.HeatExchangerSide side,
        Fluids.Fluid fluid,
        Measurements.Temperature inletTemperature,
        Measurements.Temperature outletTemperature,
        Measurements.VaporFraction inletQuality,
        Measurements.VaporFraction outletQuality,
        out string inletSpecificHeat,
        out string outletSpecificHeat,
        out string inletVaporSpecificHeat,
        out string outletVaporSpecificHeat,
        out string inletConductivity,
        out string outletConductivity,
        out string inletVaporConductivity,
        out string outletVaporConductivity,
        out string inletViscosity,
        out string outletViscosity,
        out string inletVaporViscosity,
        out string outletVaporViscosity,
        out string inletDensity,
        out string outletDensity,
        out string inletVaporDensity,
        out string outletVaporDensity,
        out string inletGravity,
        out string outletGravity,
        out string inletVaporGravity,
        out string outletVaporGravity)
    {
        // These defaults remain in any cell the phase-split path does not reach; for example, both
        // inlet vapor cells keep this text when inlet quality is 0.
        inletSpecificHeat = StringTable.GetText2(3506);
        outletSpecificHeat = StringTable.GetText2(3506);
        inletConductivity = StringTable.GetText2(3506);
        outletConductivity = StringTable.GetText2(3506);
        inletViscosity = StringTable.GetText2(3506);
        outletViscosity = StringTable.GetText2(3506);
        inletDensity = StringTable.GetText2(3506);
        outletDensity = StringTable.GetText2(3506);
        inletGravity = StringTable.GetText2(3506);
        outletGravity = StringTable.GetText2(3506);
        inletVaporSpecificHeat = StringTable.GetText2(3506);
        outletVaporSpecificHeat = StringTable.GetText2(3506);
        inletVaporConductivity = StringTable.GetText2(3506);
        outletVaporConductivity = StringTable.GetText2(3506);
        inletVaporViscosity = StringTable.GetText2(3506);
        outletVaporViscosity = StringTable.GetText2(3506);
        inletVaporDensity = StringTable.GetText2(3506);
        outletVaporDensity = StringTable.GetText2(3506);
        inletVaporGravity = StringTable.GetText2(3506);
        outletVaporGravity = StringTable.GetText2(3506);

        // Qualities are compared after both are converted to molar vapor fraction. An open value
        // at either end (IsValueOpen) also selects the single-value path. Example: inlet 0.0 and
        // outlet 0.0 take the single-value path, while inlet 1.0 and outlet 0.0 take the
        // phase-split path.
        bool useMixtureValues = inletQuality.Convert(Measurements.VaporFractionType.Molar, fluid) == outletQuality.Convert(Measurements.VaporFractionType.Molar, fluid)
            || inletQuality.IsValueOpen
            || outletQuality.IsValueOpen;

        if (!useMixtureValues)
        {
            // Vapor cells are computed only where quality is above 0, and liquid cells only where
            // it is below 1, so 0.5 fills both. These tests read Value directly, without the molar
            // conversion used above. With inlet 1.0 and outlet 0.0, only the inlet vapor and
            // outlet liquid cells are computed; the others keep the default text.
            if (inletQuality.Value > 0.0)
            {
                // Density, viscosity, specific heat and conductivity are converted to the active
                // unit system before FormatNumber. Specific gravity is formatted without
                // conversion.
                inletVaporDensity = NumberFormat2.FormatNumber(fluid.GetDensity(inletTemperature, inletQuality).Secondary.Convert(ActiveUnitSystem.DefaultDensity), 2);
                inletVaporGravity = NumberFormat2.FormatNumber(fluid.GetSpecificGravity(inletTemperature, inletQuality).Secondary, 2);
                inletVaporViscosity = NumberFormat2.FormatNumber(fluid.GetViscosity(inletTemperature, inletQuality).Secondary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
                inletVaporSpecificHeat = NumberFormat2.FormatNumber(fluid.GetSpecificHeat(inletTemperature, inletQuality).Secondary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
                inletVaporConductivity = NumberFormat2.FormatNumber(fluid.GetThermalConductivity(inletTemperature, inletQuality).Secondary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
            }
            if (outletQuality.Value > 0.0)
            {
                outletVaporDensity = NumberFormat2.FormatNumber(fluid.GetDensity(outletTemperature, outletQuality).Secondary.Convert(ActiveUnitSystem.DefaultDensity), 2);
                outletVaporGravity = NumberFormat2.FormatNumber(fluid.GetSpecificGravity(outletTemperature, outletQuality).Secondary, 2);
                outletVaporViscosity = NumberFormat2.FormatNumber(fluid.GetViscosity(outletTemperature, outletQuality).Secondary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
                outletVaporSpecificHeat = NumberFormat2.FormatNumber(fluid.GetSpecificHeat(outletTemperature, outletQuality).Secondary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
                outletVaporConductivity = NumberFormat2.FormatNumber(fluid.GetThermalConductivity(outletTemperature, outletQuality).Secondary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
            }
            // Each property getter is called again here for the Primary part, separately from the
            // vapor calls above.
            if (inletQuality.Value < 1.0)
            {
                inletDensity = NumberFormat2.FormatNumber(fluid.GetDensity(inletTemperature, inletQuality).Primary.Convert(ActiveUnitSystem.DefaultDensity), 2);
                inletGravity = NumberFormat2.FormatNumber(fluid.GetSpecificGravity(inletTemperature, inletQuality).Primary, 2);
                inletViscosity = NumberFormat2.FormatNumber(fluid.GetViscosity(inletTemperature, inletQuality).Primary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
                inletSpecificHeat = NumberFormat2.FormatNumber(fluid.GetSpecificHeat(inletTemperature, inletQuality).Primary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
                inletConductivity = NumberFormat2.FormatNumber(fluid.GetThermalConductivity(inletTemperature, inletQuality).Primary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
            }
            if (outletQuality.Value < 1.0)
            {
                outletDensity = NumberFormat2.FormatNumber(fluid.GetDensity(outletTemperature, outletQuality).Primary.Convert(ActiveUnitSystem.DefaultDensity), 2);
                outletGravity = NumberFormat2.FormatNumber(fluid.GetSpecificGravity(outletTemperature, outletQuality).Primary, 2);
                outletViscosity = NumberFormat2.FormatNumber(fluid.GetViscosity(outletTemperature, outletQuality).Primary.Convert(ActiveUnitSystem.DefaultViscosity), 2);
                outletSpecificHeat = NumberFormat2.FormatNumber(fluid.GetSpecificHeat(outletTemperature, outletQuality).Primary.Convert(ActiveUnitSystem.DefaultSpecificHeat), 2);
                outletConductivity = NumberFormat2.FormatNumber(fluid.GetThermalConductivity(outletTemperature, outletQuality).Primary.Convert(ActiveUnitSystem.DefaultThermalConductivity), 2);
            }
            // Returning here stops the single-value assignments below from overwriting the split
            // results.
            return;
        }

        // On the single-value path, Tertiary values fill the liquid cells and are formatted with
        // StringTable text 24233 through ToString rather than NumberFormat2.
        inletSpecificHeat = fluid.GetSpecificHeat(inletTemperature, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat).ToString(StringTable.GetText2(24233));
        outletSpecificHeat = fluid.GetSpecificHeat(outletTemperature, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat).ToString(StringTable.GetText2(24233));
        inletConductivity = fluid.GetThermalConductivity(inletTemperature, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity).ToString(StringTable.GetText2(24233));
        outletConductivity = fluid.GetThermalConductivity(outletTemperature, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity).ToString(StringTable.GetText2(24233));
        inletViscosity = fluid.GetViscosity(inletTemperature, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity).ToString(StringTable.GetText2(24233));
        outletViscosity = fluid.GetViscosity(outletTemperature, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity).ToString(StringTable.GetText2(24233));
        inletDensity = fluid.GetDensity(inletTemperature, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultDensity).ToString(StringTable.GetText2(24233));
        outletDensity = fluid.GetDensity(outletTemperature, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultDensity).ToString(StringTable.GetText2(24233));
        inletGravity = fluid.GetSpecificGravity(inletTemperature, inletQuality).Tertiary.ToString(StringTable.GetText2(24233));
        outletGravity = fluid.GetSpecificGravity(outletTemperature, outletQuality).Tertiary.ToString(StringTable.GetText2(24233));
        // Vapor cells are set to empty rather than left at the default text, so they appear blank
        // in the table.
        inletVaporSpecificHeat = string.Empty;
        outletVaporSpecificHeat = string.Empty;
        inletVaporConductivity = string.Empty;
        outletVaporConductivity = string.Empty;
        inletVaporViscosity = string.Empty;
        outletVaporViscosity = string.Empty;
        inletVaporDensity = string.Empty;
        outletVaporDensity = string.Empty;
        inletVaporGravity = string.Empty;
        outletVaporGravity = string.Empty;
    }

    /// <summary>
    /// Starts from Labels.HeaderTemplate and passes the text through a chain in which each step
    /// receives the previous step's result. The steps are intended-use formatting, a concentration
    /// replacement with StringTable text 45983, the value difference, a second concentration
    /// replacement with text 46002, and finally the pressure drops.
    /// </summary>
    private static string BuildHeaderText(ModelOutput output)
    {
        string text = Labels.HeaderTemplate;
        text = ApplyIntendedUseFormat(output, text);
        // IntendedUse 0 sends the complement side to the first replacement and the hot side to the
        // second. Any other value swaps them, so each side is passed to exactly one replacement.
        if (output.Exchanger.IntendedUse == 0)
        {
            text = ReplaceConcentration(output, output.Exchanger.ComplementSideIndex, text, StringTable.GetText2(45983));
        }
        else
        {
            text = ReplaceConcentration(output, output.Exchanger.HotSideIndex, text, StringTable.GetText2(45983));
        }
        text = ApplyValueDifference(output, text);
        if (output.Exchanger.IntendedUse == 0)
        {
            text = ReplaceConcentration(output, output.Exchanger.HotSideIndex, text, StringTable.GetText2(46002));
        }
        else
        {
            text = ReplaceConcentration(output, output.Exchanger.ComplementSideIndex, text, StringTable.GetText2(46002));
        }
        text = ApplyPressureDrops(output, text);
        return text;
    }
}
