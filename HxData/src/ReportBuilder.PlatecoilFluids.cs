/*
 * Builds two sections of a platecoil report as rows of localized text and checks one set of
 * pressure, temperature, material and thickness limits. WritePressureDropSection reads the primary
 * and secondary process streams from the costing, turns each figure into text with a unit label,
 * and adds keyed rows to report.SummaryBlock. WriteFluidPropertySection names the shell and tube
 * fluids, calls FormatFluidProperties for their inlet and outlet properties, and adds detail rows,
 * with a different layout when the tube fluid is steam. IsPressureWithinLimits returns a verdict
 * and writes nothing to the report. All the text depends on shared state: the ActiveUnitSystem
 * defaults, StringTable entries and Localizer texts.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Fluids;
using Measurements;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics.CodeAnalysis;

    public static partial class ReportBuilder
    {
        private static void WritePressureDropSection(PlatecoilReport report, PlatecoilCosting costing, ExchangerInputs inputs, CalculationOptions options)
        {
            // Either stream may be null. A null stream leaves its column at the default text and
            // skips every formatting call for that side.
            ProcessStream secondary = costing.SecondaryDimensions;
            ProcessStream primary = costing.PrimaryDimensions;

            // Every cell starts as string table entry 3506, so a missing stream still gives a
            // cell. heatLoadUnits comes out of both FormatMeasurement calls, so when both streams
            // exist the secondary stream's unit label is the one that ends up in the row.
            string heatLoadUnits = StringTable.Get(3506);
            string primaryHeatLoad = StringTable.Get(3506);
            string secondaryHeatLoad = StringTable.Get(3506);
            string heatLoadLabel = Localizer.LocalizedText329;

            if (primary != null)
            {
                FormatMeasurement(primary.HeatLoad, StringTable.Get(46052), out primaryHeatLoad, out heatLoadUnits);
            }
            if (secondary != null)
            {
                FormatMeasurement(secondary.HeatLoad, StringTable.Get(46052), out secondaryHeatLoad, out heatLoadUnits);
            }

            string primaryCoefficient = StringTable.Get(3506);
            string primaryArea = StringTable.Get(3506);
            string primaryTemperatureDelta = StringTable.Get(3506);
            string primaryFlow = StringTable.Get(3506);
            string secondaryFlow = StringTable.Get(3506);
            string secondaryCoefficient = StringTable.Get(3506);
            string secondaryArea = StringTable.Get(3506);
            string secondaryTemperatureDelta = StringTable.Get(3506);

            // Unit labels start from the active unit system's defaults, so a row still carries
            // units when neither stream fills it.
            string coefficientUnits = Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
            string areaUnits = Measurements.Measurement<Measurements.AreaType, Measurements.Area>.ToString(ActiveUnitSystem.DefaultArea);
            string temperatureUnits = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
            string secondaryFlowUnits = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
            string primaryFlowUnits = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
            string flowUnits = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);
            string timeUnits = Measurements.Measurement<Measurements.TimeType, Measurements.Time>.ToString(ActiveUnitSystem.DefaultTime);

            // On the primary side FormatMeasurement also replaces the coefficient and temperature
            // unit labels. The secondary side below uses FormatValue, which returns only the
            // value, so those labels come from the primary stream or from the defaults.
            if (primary != null)
            {
                FormatMeasurement(primary.OverallCoefficient, StringTable.Get(46052), out primaryCoefficient, out coefficientUnits);
                FormatMeasurement(primary.TemperatureDelta, StringTable.Get(24497), out primaryTemperatureDelta, out temperatureUnits);
                // options.UseMassFlow picks the mass flow or the volume flow. FormatMeasurement
                // then gives the unit label that matches the choice.
                if (options.UseMassFlow)
                {
                    FormatMeasurement(primary.MassFlowRate, StringTable.Get(24497), out primaryFlow, out primaryFlowUnits);
                }
                else
                {
                    FormatMeasurement(primary.VolumeFlowRate, StringTable.Get(24497), out primaryFlow, out primaryFlowUnits);
                }
                // flowUnits is set again on the secondary side, so the flow row shows the
                // secondary stream's unit when both streams exist and the primary's when only it
                // exists.
                flowUnits = primaryFlowUnits;
                // Flow area goes through FormatValue, so the area row always shows the default
                // area unit label.
                FormatValue(primary.FlowArea, StringTable.Get(24497), out primaryArea);
            }
            if (secondary != null)
            {
                FormatValue(secondary.OverallCoefficient, StringTable.Get(46052), out secondaryCoefficient);
                FormatValue(secondary.TemperatureDelta, StringTable.Get(24497), out secondaryTemperatureDelta);
                if (options.UseMassFlow)
                {
                    FormatMeasurement(secondary.MassFlowRate, StringTable.Get(24497), out secondaryFlow, out secondaryFlowUnits);
                }
                else
                {
                    FormatMeasurement(secondary.VolumeFlowRate, StringTable.Get(24497), out secondaryFlow, out secondaryFlowUnits);
                }
                flowUnits = secondaryFlowUnits;
                FormatValue(secondary.FlowArea, StringTable.Get(24497), out secondaryArea);
            }

            string pressureUnits = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(ActiveUnitSystem.DefaultPressureDrops);

            string primaryPressure = StringTable.Get(3506);
            string secondaryPressure = StringTable.Get(3506);
            string referencePressure;
            string pressureLabel;
            // A fixed 10 psia measurement is formatted in the pressure-drop units, and its text
            // becomes the first part of both pressure-drop cells. The pressureLabel output is
            // overwritten by the calls below and is not used in any row.
            FormatPressure(new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchAbsolute, 10d), StringTable.Get(24497), ActiveUnitSystem.DefaultPressureDrops, out referencePressure, out pressureLabel);

            // When the tube fluid is steam, both operating-pressure cells take entry 47618 instead
            // of stream values. This happens even if a stream is null.
            if (inputs.TubeFluid.IsFluidHackSteam)
            {
                primaryPressure = StringTable.Get(47618);
                secondaryPressure = StringTable.Get(47618);
            }
            else
            {
                if (primary != null)
                {
                    FormatPressure(primary.OperatingPressure, StringTable.Get(24497), ActiveUnitSystem.DefaultPressureDrops, out primaryPressure, out pressureLabel);
                }
                if (secondary != null)
                {
                    FormatPressure(secondary.OperatingPressure, StringTable.Get(24497), ActiveUnitSystem.DefaultPressureDrops, out secondaryPressure, out pressureLabel);
                }
            }

            // Each pressure-drop cell is the reference pressure text, then separator entry 45993,
            // then that side's operating-pressure text.
            string primaryPressureDrop = string.Concat(referencePressure, StringTable.Get(45993), primaryPressure);
            string secondaryPressureDrop = string.Concat(referencePressure, StringTable.Get(45993), secondaryPressure);
            string baffleText = inputs.IsBaffled ? StringTable.Get(47544) : StringTable.Get(47534);

            // Each row is a key plus its cells. Most rows hold a label, units, a primary cell and
            // a secondary cell. The configuration row holds three cells, with its middle cell
            // chosen by inputs.IsBaffled.
            report.SummaryBlock.AddRows(ChargeKey.Configuration, new string[] { StringTable.Get(48013), baffleText, StringTable.Get(48025) });
            report.SummaryBlock.AddRows(ChargeKey.HeatLoad, new string[] { heatLoadLabel, heatLoadUnits, primaryHeatLoad, secondaryHeatLoad });
            report.SummaryBlock.AddRows(ChargeKey.OverallCoefficient, new string[] { Localizer.LocalizedText335, coefficientUnits, primaryCoefficient, secondaryCoefficient });
            report.SummaryBlock.AddRows(ChargeKey.FlowArea, new string[] { Localizer.LocalizedText330, areaUnits, primaryArea, secondaryArea });
            report.SummaryBlock.AddRows(ChargeKey.TemperatureDifference, new string[] { Localizer.LocalizedText144, temperatureUnits, primaryTemperatureDelta, secondaryTemperatureDelta });
            report.SummaryBlock.AddRows(ChargeKey.FlowRate, new string[] { StringTable.Get(48034), flowUnits, primaryFlow, secondaryFlow });
            report.SummaryBlock.AddRows(ChargeKey.PressureDrop, new string[] { Localizer.LocalizedText373, pressureUnits, primaryPressureDrop, secondaryPressureDrop });

            // Insulated inputs end the section here, so they get no duration row.
            if (inputs.IsInsulated)
            {
                return;
            }

            // The duration is converted to the default time unit. It is written with a plain
            // double.ToString(), with no format string from the table, and its last cell is entry
            // 3506.
            double duration = inputs.Duration.Convert(ActiveUnitSystem.DefaultTime);
            report.SummaryBlock.AddRows(ChargeKey.Duration, new string[] { StringTable.Get(48053), timeUnits, duration.ToString(), StringTable.Get(3506) });
        }

        private static void WriteFluidPropertySection(PlatecoilReport report, PlatecoilCosting costing, ExchangerInputs inputs, CalculationOptions options)
        {
            string specificHeatUnits = Measurements.Measurement<Measurements.SpecificHeatType, Measurements.SpecificHeat>.ToString(ActiveUnitSystem.DefaultSpecificHeat);
            string conductivityUnits = Measurements.Measurement<Measurements.ThermalConductivityType, Measurements.ThermalConductivity>.ToString(ActiveUnitSystem.DefaultThermalConductivity);
            string viscosityUnits = Measurements.Measurement<Measurements.ViscosityType, Measurements.Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);
            string densityUnits = Measurements.Measurement<Measurements.DensityType, Measurements.Density>.ToString(ActiveUnitSystem.DefaultDensity);

            Fluids.Fluid shellFluid = inputs.ShellFluid;
            Fluids.Fluid tubeFluid = inputs.TubeFluid;
            bool isSteam = tubeFluid.IsFluidHackSteam;

            // The base fluid name is translated for the current LCID. An empty translation falls
            // back to the fluid's own Name.
            string shellFluidName = TranslationCache.GetTranslationForLcid(shellFluid.BaseFluidName, Localizer.CurrentLcid);
            if (shellFluidName.Length == 0)
            {
                shellFluidName = shellFluid.Name;
            }

            string tubeFluidName = TranslationCache.GetTranslationForLcid(tubeFluid.BaseFluidName, Localizer.CurrentLcid);
            if (tubeFluidName.Length == 0)
            {
                tubeFluidName = tubeFluid.Name;
            }

            // Any concentration other than exactly 100 rebuilds the name with composite format
            // 46394. The concentration is argument 0 and the name is argument 1; for example, 30
            // and a name give string.Format(format, 30.0, name).
            if (shellFluid.Concentration != 100d)
            {
                shellFluidName = string.Format(StringTable.Get(46394), shellFluid.Concentration, shellFluidName);
            }
            if (tubeFluid.Concentration != 100d)
            {
                tubeFluidName = string.Format(StringTable.Get(46394), tubeFluid.Concentration, tubeFluidName);
            }

            string shellHeatIn, shellHeatOut, shellConductivityIn, shellConductivityOut, shellViscosityIn, shellViscosityOut, shellDensityIn, shellDensityOut, shellGravityIn, shellGravityOut;
            string tubeHeatIn, tubeHeatOut, tubeConductivityIn, tubeConductivityOut, tubeViscosityIn, tubeViscosityOut, tubeDensityIn, tubeDensityOut, tubeGravityIn, tubeGravityOut;

            // The shell fluid is evaluated at inputs.TubeInletTemperature and
            // TubeOutletTemperature, and the tube fluid at the shell temperatures. These calls
            // must come before the steam check below, which overwrites two of their outputs.
            FormatFluidProperties(shellFluid, inputs.TubeInletTemperature, inputs.TubeOutletTemperature,
                out shellHeatIn, out shellHeatOut, out shellConductivityIn, out shellConductivityOut, out shellViscosityIn,
                out shellViscosityOut, out shellDensityIn, out shellDensityOut, out shellGravityIn, out shellGravityOut);
            FormatFluidProperties(tubeFluid, inputs.ShellInletTemperature, inputs.ShellOutletTemperature,
                out tubeHeatIn, out tubeHeatOut, out tubeConductivityIn, out tubeConductivityOut, out tubeViscosityIn,
                out tubeViscosityOut, out tubeDensityIn, out tubeDensityOut, out tubeGravityIn, out tubeGravityOut);

            // The latent heat unit label is built from the default specific heat unit, using
            // LatentHeat's own ToString.
            string latentHeatUnits = Measurements.LatentHeat.ToString(ActiveUnitSystem.DefaultSpecificHeat);

            // For steam, both tube conductivity cells are replaced by LocalizedText174, and the
            // summary block is set visible.
            if (isSteam)
            {
                tubeConductivityIn = Localizer.LocalizedText174;
                tubeConductivityOut = Localizer.LocalizedText174;
                report.SummaryBlock.IsVisible = true;
            }

            // The title row's second cell is entry 48071 for double-pipe inputs and entry 48081
            // otherwise.
            if (inputs.IsDoublePipe)
            {
                report.SummaryBlock.AddRows(ColumnKey.Title, new string[] { StringTable.Get(48066), StringTable.Get(48071) });
            }
            else
            {
                report.SummaryBlock.AddRows(ColumnKey.Title, new string[] { StringTable.Get(48066), StringTable.Get(48081) });
            }
            report.SummaryBlock.AddRows(ColumnKey.FluidNames, new string[] { Localizer.LocalizedText096, shellFluidName, tubeFluidName });

            // The first header cell is uppercased with ToUpper, which follows the current culture.
            report.SummaryBlock.AddRows(DetailSection.Header, new string[] { Localizer.LocalizedText376.ToUpper(), StringTable.Get(47747), StringTable.Get(47756), Localizer.LocalizedText127, Localizer.LocalizedText200 });

            // options.ShowDensity shows either the density row or the specific gravity row, never
            // both. The gravity row's unit cell is entry 3506 because FormatFluidProperties leaves
            // gravity unconverted.
            if (options.ShowDensity)
            {
                report.SummaryBlock.AddRows(DetailSection.Density, new string[] { Localizer.LocalizedText070, densityUnits, shellDensityIn, shellDensityOut, tubeDensityIn, tubeDensityOut });
            }
            else
            {
                report.SummaryBlock.AddRows(DetailSection.SpecificGravity, new string[] { Localizer.LocalizedText301, StringTable.Get(3506), shellGravityIn, shellGravityOut, tubeGravityIn, tubeGravityOut });
            }

            // Steam gets two rows in place of one. The specific heat row fills only the shell
            // cells, and the latent heat row puts the tube's GetSpecificHeat results into the tube
            // cells. Entry 3506 fills the unused cells of both rows.
            if (!isSteam)
            {
                report.SummaryBlock.AddRows(DetailSection.SpecificHeat, new string[] { StringTable.Get(48091), specificHeatUnits, shellHeatIn, shellHeatOut, tubeHeatIn, tubeHeatOut });
            }
            else
            {
                report.SummaryBlock.AddRows(DetailSection.SpecificHeat, new string[] { StringTable.Get(48091), specificHeatUnits, shellHeatIn, shellHeatOut, StringTable.Get(3506), StringTable.Get(3506) });
                report.SummaryBlock.AddRows(DetailSection.LatentHeat, new string[] { StringTable.Get(48105), latentHeatUnits, StringTable.Get(3506), StringTable.Get(3506), tubeHeatIn, tubeHeatOut });
            }

            // The conductivity and viscosity rows are added for every fluid. For steam, the tube
            // conductivity cells hold the text set above.
            report.SummaryBlock.AddRows(DetailSection.ThermalConductivity, new string[] { Localizer.LocalizedText322, conductivityUnits, shellConductivityIn, shellConductivityOut, tubeConductivityIn, tubeConductivityOut });
            report.SummaryBlock.AddRows(DetailSection.Viscosity, new string[] { Localizer.LocalizedText357, viscosityUnits, shellViscosityIn, shellViscosityOut, tubeViscosityIn, tubeViscosityOut });
        }

        /// <summary>
        /// Fills ten output strings, an inlet and an outlet value for each of five properties. Each
        /// value is read from the fluid at that temperature and quality, taken as its Tertiary
        /// component, converted to the active unit, and formatted with entry 24497.
        /// </summary>
        private static void FormatFluidProperties(Fluids.Fluid fluid, Measurements.Temperature inlet, Measurements.Temperature outlet, out string specificHeatIn, out string specificHeatOut, out string conductivityIn, out string conductivityOut, out string viscosityIn, out string viscosityOut, out string densityIn, out string densityOut, out string gravityIn, out string gravityOut)
        {
            // Vapor quality is worked out once per temperature, and the same value is passed to
            // all five property lookups at that end.
            Measurements.VaporFraction inletQuality = fluid.GetVaporQuality(inlet);
            Measurements.VaporFraction outletQuality = fluid.GetVaporQuality(outlet);

            double specificHeat = fluid.GetSpecificHeat(inlet, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat);
            specificHeatIn = specificHeat.ToString(StringTable.Get(24497));

            specificHeat = fluid.GetSpecificHeat(outlet, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultSpecificHeat);
            specificHeatOut = specificHeat.ToString(StringTable.Get(24497));

            double conductivity = fluid.GetThermalConductivity(inlet, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity);
            conductivityIn = conductivity.ToString(StringTable.Get(24497));

            conductivity = fluid.GetThermalConductivity(outlet, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultThermalConductivity);
            conductivityOut = conductivity.ToString(StringTable.Get(24497));

            double viscosity = fluid.GetViscosity(inlet, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity);
            viscosityIn = viscosity.ToString(StringTable.Get(24497));

            viscosity = fluid.GetViscosity(outlet, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultViscosity);
            viscosityOut = viscosity.ToString(StringTable.Get(24497));

            double density = fluid.GetDensity(inlet, inletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultDensity);
            densityIn = density.ToString(StringTable.Get(24497));

            density = fluid.GetDensity(outlet, outletQuality).Tertiary.Convert(ActiveUnitSystem.DefaultDensity);
            densityOut = density.ToString(StringTable.Get(24497));

            // Specific gravity is not converted, because it has no unit; the formatted Tertiary
            // value is used as it is.
            double gravity = fluid.GetSpecificGravity(inlet, inletQuality).Tertiary;
            gravityIn = gravity.ToString(StringTable.Get(24497));

            gravity = fluid.GetSpecificGravity(outlet, outletQuality).Tertiary;
            gravityOut = gravity.ToString(StringTable.Get(24497));
        }

        /// <summary>
        /// Returns true only if all four checks pass, and returns false at the first check that
        /// fails. Nothing in the report is changed.
        /// </summary>
        private static bool IsPressureWithinLimits(PlatecoilCosting costing, ExchangerInputs inputs, Measurements.Pressure pressure)
        {
            // The limit is exclusive, so exactly 100 bar absolute passes; for example, 100.5 bar
            // fails here before any temperature is read.
            if (pressure.Convert(Measurements.PressureType.BarAbsolute) > 100d)
            {
                return false;
            }

            // Both shell temperatures are compared in Celsius to pick the hotter one. For example,
            // an inlet of 120 and an outlet of 80 selects the inlet. Equal values select the
            // outlet.
            double inletCelsius = inputs.ShellInletTemperature.Convert(Measurements.TemperatureType.Celsius);
            double outletCelsius = inputs.ShellOutletTemperature.Convert(Measurements.TemperatureType.Celsius);
            Measurements.Temperature hottest = inletCelsius > outletCelsius ? inputs.ShellInletTemperature : inputs.ShellOutletTemperature;

            // As with pressure, exactly 350 °C passes and anything above it fails.
            if (hottest.Convert(Measurements.TemperatureType.Celsius) > 350d)
            {
                return false;
            }

            // Any plate material other than m316L_SS fails.
            if (costing.PlateMatlCode != HxData.Model.MetalMatlCodes.m316L_SS)
            {
                return false;
            }

            // The thickness in millimetres is compared by exact double equality. Only values that
            // convert to exactly 0.6 or exactly 0.8 pass.
            if (costing.Thickness.Convert(Measurements.LengthType.MilliMeter) != 0.6
                && costing.Thickness.Convert(Measurements.LengthType.MilliMeter) != 0.8)
            {
                return false;
            }

            return true;
        }
    }
