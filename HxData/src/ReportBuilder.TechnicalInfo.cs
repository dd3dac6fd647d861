/*
 * Fills a platecoil report's data and technical blocks from the exchanger inputs and a costing
 * result. Which fluid side is active is read from the FluidData flags. For each active side it
 * formats flows, temperatures, pressure drops, velocities and fluid properties, and it fills
 * coefficients and design margin for each dimension object that exists. Each quantity becomes one
 * row keyed by a PlatecoilTechnicalInfo or TechnicalInfo value. Most value strings start as string
 * 3506 and are replaced only for an active side, so an inactive side still gets rows showing that
 * text, whereas the fluid-property sections are left out entirely.
 */
using System;
using System.Reflection;

using HxData.Model;

using Measurements;

using OutputReportWriter.Data;
using OutputReportWriter.Data.Platecoil;

public static partial class ReportBuilder
{
    /// <summary>
    /// Several members are read without a null test, which sets preconditions.
    /// costing.PrimaryDimensions must be non-null whenever the Primary flag is set, and
    /// costing.SecondaryDimensions whenever the Secondary flag is set. inputs.TubeFluid,
    /// costing.Results, costing.Platecoil and costing.Area are read on every call.
    /// </summary>
    private static void AddPlatecoilTechnicalInfo(PlatecoilReport report, ExchangerInputs inputs, PlatecoilCosting costing)
    {
        // The primary label is string 47544 for baffled units and 47534 otherwise. It becomes the
        // first cell of every primary row and the prefix of each primary section header built
        // below.
        string primaryTitle = inputs.IsBaffled ? StringTable.GetString(47544) : StringTable.GetString(47534);

        // A side counts as active only when its bit is set in inputs.FluidData. These two flags
        // gate the flow, temperature, pressure, velocity and property values. The coefficient and
        // margin sections test the dimension objects for null instead.
        bool secondaryActive = (inputs.FluidData & FluidData.Secondary) == FluidData.Secondary;
        bool primaryActive = (inputs.FluidData & FluidData.Primary) == FluidData.Primary;

        // LocalizedText314 becomes the technical block's code; all per-side rows that follow are
        // added to this same block.
        report.TechnicalBlock.Code = Localizer.LocalizedText314;

        // The title row goes to DataBlock rather than TechnicalBlock, as do the plate count, area
        // and version rows near the end. Its third cell is an empty string.
        report.DataBlock.AddTechnicalInfo(TechnicalInfo.Title,
            new[] { Localizer.LocalizedText071, StringTable.GetString(35461), "" });

        // Unlike the primary label, the secondary label does not depend on baffling or any other
        // input.
        string secondaryTitle = StringTable.GetString(47552);

        // Job name

        string jobName;
        // For double-pipe units the name gets the 47404 prefix, and every occurrence of string
        // 47421 is removed before trimming. Other units use costing.Results.Message unchanged.
        if (inputs.IsDoublePipe)
        {
            jobName = string.Concat(StringTable.GetString(47404),
                costing.Results.Message.Replace(StringTable.GetString(47421), string.Empty).Trim());
        }
        else
        {
            jobName = costing.Results.Message;
        }

        // The job-name row carries the name computed above as its third cell.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.JobName,
            new[] { StringTable.GetString(47564), StringTable.GetString(35461), jobName });

        // Volume flow

        string primaryVolumeFlow = StringTable.GetString(3506);
        // Each side's value starts as string 3506, so a row for an inactive side still prints that
        // text where a number would go. The unit label comes from ActiveUnitSystem once and is
        // shared by both rows.
        string secondaryVolumeFlow = StringTable.GetString(3506);
        string volumeFlowUnit = Measurement<VolumeFlowType, VolumeFlow>.ToString(ActiveUnitSystem.DefaultVolumeFlow);

        if (primaryActive)
        {
            // FormatValue returns its text through the out parameter, overwriting the placeholder.
            // Every FormatValue call in this method passes string 46166 as the second argument.
            FormatValue(costing.PrimaryDimensions.VolumeFlowRate, StringTable.GetString(46166), out primaryVolumeFlow);
        }
        if (secondaryActive)
        {
            FormatValue(costing.SecondaryDimensions.VolumeFlowRate, StringTable.GetString(46166), out secondaryVolumeFlow);
        }

        // One header row opens the section, followed by a primary row and a secondary row. Both
        // rows are added whether or not their side is active.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.VolumeFlowHeader,
            new[] { Localizer.LocalizedText360 });
        // These five-cell rows hold, in order: side label, string 35461, string 3506, the side's
        // value, and the unit. The mass-flow, pressure-drop and velocity rows use the same layout.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryVolumeFlow,
            new[] { primaryTitle, StringTable.GetString(35461), StringTable.GetString(3506), primaryVolumeFlow, volumeFlowUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryVolumeFlow,
            new[] { secondaryTitle, StringTable.GetString(35461), StringTable.GetString(3506), secondaryVolumeFlow, volumeFlowUnit });

        // Mass flow

        string primaryMassFlow = StringTable.GetString(3506);
        // Mass flow repeats the volume-flow pattern: placeholder defaults, values only for active
        // sides, and one shared unit label.
        string secondaryMassFlow = StringTable.GetString(3506);
        string massFlowUnit = Measurement<MassFlowType, MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);

        if (primaryActive)
        {
            FormatValue(costing.PrimaryDimensions.MassFlowRate, StringTable.GetString(46166), out primaryMassFlow);
        }
        if (secondaryActive)
        {
            FormatValue(costing.SecondaryDimensions.MassFlowRate, StringTable.GetString(46166), out secondaryMassFlow);
        }

        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.MassFlowHeader,
            new[] { Localizer.LocalizedText146 });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryMassFlow,
            new[] { primaryTitle, StringTable.GetString(35461), StringTable.GetString(3506), primaryMassFlow, massFlowUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryMassFlow,
            new[] { secondaryTitle, StringTable.GetString(35461), StringTable.GetString(3506), secondaryMassFlow, massFlowUnit });

        // Temperatures

        string shellInlet = StringTable.GetString(3506);
        // Temperatures are held per position rather than per side. The primary flag fills the
        // shell inlet and outlet, and the secondary flag fills the tube inlet and outlet.
        string shellOutlet = StringTable.GetString(3506);
        string tubeInlet = StringTable.GetString(3506);
        string tubeOutlet = StringTable.GetString(3506);
        string temperatureUnit = Measurement<TemperatureType, Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);

        if (primaryActive)
        {
            FormatValue(inputs.ShellInletTemperature, StringTable.GetString(46166), out shellInlet);
            FormatValue(inputs.ShellOutletTemperature, StringTable.GetString(46166), out shellOutlet);
        }
        if (secondaryActive)
        {
            // For an active secondary side the tube outlet is always formatted from
            // inputs.TubeOutletTemperature.
            FormatValue(inputs.TubeOutletTemperature, StringTable.GetString(46166), out tubeOutlet);
            // The real tube inlet temperature is used only when every bit of FluidData.Both is set
            // in inputs.FluidData. Otherwise the inlet cell repeats the outlet value. Example: if
            // only Secondary is set and Both holds more bits than that, tubeInlet and tubeOutlet
            // both come from TubeOutletTemperature, so both temperature rows show the same tube
            // figure.
            if ((inputs.FluidData & FluidData.Both) == FluidData.Both)
            {
                FormatValue(inputs.TubeInletTemperature, StringTable.GetString(46166), out tubeInlet);
            }
            else
            {
                FormatValue(inputs.TubeOutletTemperature, StringTable.GetString(46166), out tubeInlet);
            }
        }

        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.TemperatureHeader,
            new[] { Localizer.LocalizedText320 });
        // These rows are keyed by position, not by side. There is one inlet row and one outlet
        // row, each with the tube value in the third cell and the shell value in the fourth.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.InletTemperature,
            new[] { StringTable.GetString(47570), StringTable.GetString(35461), tubeInlet, shellInlet, temperatureUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.OutletTemperature,
            new[] { StringTable.GetString(47595), StringTable.GetString(35461), tubeOutlet, shellOutlet, temperatureUnit });

        // Pressure drop

        string primaryPressureDrop = StringTable.GetString(3506);
        string secondaryPressureDrop = StringTable.GetString(3506);
        // This label is only the starting unit; FormatPressure can replace it through its second
        // out parameter.
        string pressureDropUnit = Measurement<PressureType, Pressure>.ToString(ActiveUnitSystem.DefaultPressureDrops);

        // When inputs.TubeFluid.IsFluidHackSteam is set, both side rows show text 47618 with no
        // unit instead of a pressure drop.
        if (inputs.TubeFluid.IsFluidHackSteam)
        {
            primaryPressureDrop = StringTable.GetString(47618);
            pressureDropUnit = string.Empty;
            secondaryPressureDrop = StringTable.GetString(47618);
        }
        else
        {
            // Values come from each side's OperatingPressure, formatted against
            // ActiveUnitSystem.DefaultPressureDrops. Both calls write the same pressureDropUnit
            // variable. When both sides are active, the unit returned by the secondary call is
            // printed on both rows. When neither side is active, the label from the default unit
            // remains.
            if (primaryActive)
            {
                FormatPressure(costing.PrimaryDimensions.OperatingPressure, StringTable.GetString(46166),
                    ActiveUnitSystem.DefaultPressureDrops, out primaryPressureDrop, out pressureDropUnit);
            }
            if (secondaryActive)
            {
                FormatPressure(costing.SecondaryDimensions.OperatingPressure, StringTable.GetString(46166),
                    ActiveUnitSystem.DefaultPressureDrops, out secondaryPressureDrop, out pressureDropUnit);
            }
        }

        // The header and both side rows are added in the steam case and the normal case alike.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PressureDropHeader,
            new[] { Localizer.LocalizedText255 });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryPressureDrop,
            new[] { primaryTitle, StringTable.GetString(35461), StringTable.GetString(3506), primaryPressureDrop, pressureDropUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryPressureDrop,
            new[] { secondaryTitle, StringTable.GetString(35461), StringTable.GetString(3506), secondaryPressureDrop, pressureDropUnit });

        // Velocities

        string primaryInletVelocity = StringTable.GetString(3506);
        // There are eight velocity strings, four per side, and each defaults to string 3506.
        string primaryChannelVelocity = StringTable.GetString(3506);
        string primaryOutletVelocity = StringTable.GetString(3506);
        string primaryMaximumVelocity = StringTable.GetString(3506);
        string secondaryInletVelocity = StringTable.GetString(3506);
        string secondaryChannelVelocity = StringTable.GetString(3506);
        string secondaryOutletVelocity = StringTable.GetString(3506);
        string secondaryMaximumVelocity = StringTable.GetString(3506);
        string velocityUnit = Measurement<VelocityType, Velocity>.ToString(ActiveUnitSystem.DefaultVelocity);

        // For an active side, four velocities are formatted. The mean velocity is the one shown on
        // the channel-velocity row.
        if (primaryActive)
        {
            FormatValue(costing.PrimaryDimensions.InletVelocity, StringTable.GetString(46166), out primaryInletVelocity);
            FormatValue(costing.PrimaryDimensions.OutletVelocity, StringTable.GetString(46166), out primaryOutletVelocity);
            FormatValue(costing.PrimaryDimensions.MeanVelocity, StringTable.GetString(46166), out primaryChannelVelocity);
            FormatValue(costing.PrimaryDimensions.MaxVelocity, StringTable.GetString(46166), out primaryMaximumVelocity);
        }
        if (secondaryActive)
        {
            FormatValue(costing.SecondaryDimensions.InletVelocity, StringTable.GetString(46166), out secondaryInletVelocity);
            FormatValue(costing.SecondaryDimensions.OutletVelocity, StringTable.GetString(46166), out secondaryOutletVelocity);
            FormatValue(costing.SecondaryDimensions.MeanVelocity, StringTable.GetString(46166), out secondaryChannelVelocity);
            FormatValue(costing.SecondaryDimensions.MaxVelocity, StringTable.GetString(46166), out secondaryMaximumVelocity);
        }

        // Each side gets its own header: the side label, string 2013 and LocalizedText347
        // concatenated. The header is followed by inlet, outlet and channel rows in that order.
        // The flow and pressure sections instead use one header for both sides.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryVelocityHeader,
            new[] { string.Concat(primaryTitle, StringTable.GetString(2013), Localizer.LocalizedText347) });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryInletVelocity,
            new[] { StringTable.GetString(47622), StringTable.GetString(35461), StringTable.GetString(3506), primaryInletVelocity, velocityUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryOutletVelocity,
            new[] { StringTable.GetString(47630), StringTable.GetString(35461), StringTable.GetString(3506), primaryOutletVelocity, velocityUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryChannelVelocity,
            new[] { StringTable.GetString(47637), StringTable.GetString(35461), StringTable.GetString(3506), primaryChannelVelocity, velocityUnit });

        // The secondary velocity block mirrors the primary one and uses the same row labels 47622,
        // 47630 and 47637.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryVelocityHeader,
            new[] { string.Concat(secondaryTitle, StringTable.GetString(2013), Localizer.LocalizedText347) });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryInletVelocity,
            new[] { StringTable.GetString(47622), StringTable.GetString(35461), StringTable.GetString(3506), secondaryInletVelocity, velocityUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryOutletVelocity,
            new[] { StringTable.GetString(47630), StringTable.GetString(35461), StringTable.GetString(3506), secondaryOutletVelocity, velocityUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryChannelVelocity,
            new[] { StringTable.GetString(47637), StringTable.GetString(35461), StringTable.GetString(3506), secondaryChannelVelocity, velocityUnit });

        // Fluid properties

        string primaryBulkInlet = string.Empty;
        // These strings start empty rather than as string 3506. The property rows are added only
        // inside the active-side branches below, so an inactive side produces no properties
        // section at all.
        string primaryBulkOutlet = string.Empty;
        string primaryWallInlet = string.Empty;
        string primaryWallOutlet = string.Empty;
        string primaryViscosityInlet = string.Empty;
        string primaryViscosityOutlet = string.Empty;
        string primaryFilmInlet = string.Empty;
        string primaryFilmOutlet = string.Empty;
        string primaryFactorInlet = string.Empty;
        string primaryFactorOutlet = string.Empty;
        string secondaryBulkInlet = string.Empty;
        string secondaryBulkOutlet = string.Empty;
        string secondaryWallInlet = string.Empty;
        string secondaryWallOutlet = string.Empty;
        string secondaryViscosityInlet = string.Empty;
        string secondaryViscosityOutlet = string.Empty;
        string secondaryFilmInlet = string.Empty;
        string secondaryFilmOutlet = string.Empty;
        string secondaryFactorInlet = string.Empty;
        string secondaryFactorOutlet = string.Empty;
        string viscosityUnit = Measurement<ViscosityType, Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);
        string heatCoefficientUnit = Measurement<HeatCoefficientType, HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);

        if (primaryActive)
        {
            // Each series is read only at index 0, which fills the inlet variable, and index 1,
            // which fills the outlet variable.
            FormatValue(costing.PrimaryDimensions.BulkTemperatures[0], StringTable.GetString(46166), out primaryBulkInlet);
            FormatValue(costing.PrimaryDimensions.BulkTemperatures[1], StringTable.GetString(46166), out primaryBulkOutlet);
            FormatValue(costing.PrimaryDimensions.WallTemperatures[0], StringTable.GetString(46166), out primaryWallInlet);
            FormatValue(costing.PrimaryDimensions.WallTemperatures[1], StringTable.GetString(46166), out primaryWallOutlet);
            FormatValue(costing.PrimaryDimensions.Viscosities[0], StringTable.GetString(46166), out primaryViscosityInlet);
            FormatValue(costing.PrimaryDimensions.Viscosities[1], StringTable.GetString(46166), out primaryViscosityOutlet);
            FormatValue(costing.PrimaryDimensions.CoefficientSeries[0], StringTable.GetString(46166), out primaryFilmInlet);
            FormatValue(costing.PrimaryDimensions.CoefficientSeries[1], StringTable.GetString(46166), out primaryFilmOutlet);
            // The factor does not go through FormatValue. It is converted to double and passed to
            // NumberFormat2.FormatNumber with the argument 4, and its row has no unit cell.
            primaryFactorInlet = NumberFormat2.FormatNumber(Convert.ToDouble(costing.PrimaryDimensions.Fractions[0]), 4);

            // The outlet factor is shown only for finned units. Unfinned units show string 3506
            // there, while the inlet factor is still formatted.
            if (inputs.IsFinned)
            {
                primaryFactorOutlet = NumberFormat2.FormatNumber(Convert.ToDouble(costing.PrimaryDimensions.Fractions[1]), 4);
            }
            else
            {
                primaryFactorOutlet = StringTable.GetString(3506);
            }

            // The properties section header holds only the side label, with no further cells.
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryPropertiesHeader,
                new[] { primaryTitle });
            // Property rows put the outlet value in the third cell and the inlet value in the
            // fourth. This is the reverse of the temperature rows above, which put tube before
            // shell.
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryBulkTemperature,
                new[] { Localizer.LocalizedText269, StringTable.GetString(35461), primaryBulkOutlet, primaryBulkInlet, temperatureUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryWallTemperature,
                new[] { Localizer.LocalizedText361, StringTable.GetString(35461), primaryWallOutlet, primaryWallInlet, temperatureUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryViscosity,
                new[] { Localizer.LocalizedText362, StringTable.GetString(35461), primaryViscosityOutlet, primaryViscosityInlet, viscosityUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryFilmCoefficient,
                new[] { Localizer.LocalizedText086, StringTable.GetString(35461), primaryFilmOutlet, primaryFilmInlet, heatCoefficientUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryFactor,
                new[] { Localizer.LocalizedText273, StringTable.GetString(35461), primaryFactorOutlet, primaryFactorInlet });
        }

        if (secondaryActive)
        {
            // The secondary properties block reads the same series at the same indices and builds
            // the same six rows, with the secondary label.
            FormatValue(costing.SecondaryDimensions.BulkTemperatures[0], StringTable.GetString(46166), out secondaryBulkInlet);
            FormatValue(costing.SecondaryDimensions.BulkTemperatures[1], StringTable.GetString(46166), out secondaryBulkOutlet);
            FormatValue(costing.SecondaryDimensions.WallTemperatures[0], StringTable.GetString(46166), out secondaryWallInlet);
            FormatValue(costing.SecondaryDimensions.WallTemperatures[1], StringTable.GetString(46166), out secondaryWallOutlet);
            FormatValue(costing.SecondaryDimensions.Viscosities[0], StringTable.GetString(46166), out secondaryViscosityInlet);
            FormatValue(costing.SecondaryDimensions.Viscosities[1], StringTable.GetString(46166), out secondaryViscosityOutlet);
            FormatValue(costing.SecondaryDimensions.CoefficientSeries[0], StringTable.GetString(46166), out secondaryFilmInlet);
            FormatValue(costing.SecondaryDimensions.CoefficientSeries[1], StringTable.GetString(46166), out secondaryFilmOutlet);
            secondaryFactorInlet = NumberFormat2.FormatNumber(Convert.ToDouble(costing.SecondaryDimensions.Fractions[0]), 4);

            if (inputs.IsFinned)
            {
                secondaryFactorOutlet = NumberFormat2.FormatNumber(Convert.ToDouble(costing.SecondaryDimensions.Fractions[1]), 4);
            }
            else
            {
                secondaryFactorOutlet = StringTable.GetString(3506);
            }

            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryPropertiesHeader,
                new[] { secondaryTitle });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryBulkTemperature,
                new[] { Localizer.LocalizedText269, StringTable.GetString(35461), secondaryBulkOutlet, secondaryBulkInlet, temperatureUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryWallTemperature,
                new[] { Localizer.LocalizedText361, StringTable.GetString(35461), secondaryWallOutlet, secondaryWallInlet, temperatureUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryViscosity,
                new[] { Localizer.LocalizedText362, StringTable.GetString(35461), secondaryViscosityOutlet, secondaryViscosityInlet, viscosityUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryFilmCoefficient,
                new[] { Localizer.LocalizedText086, StringTable.GetString(35461), secondaryFilmOutlet, secondaryFilmInlet, heatCoefficientUnit });
            report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryFactor,
                new[] { Localizer.LocalizedText273, StringTable.GetString(35461), secondaryFactorOutlet, secondaryFactorInlet });
        }

        // Price

        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PriceHeader,
            new[] { Localizer.LocalizedText143 });
        // The price row leaves its third cell empty. Casting null to Currency makes the compiler
        // pick the Currency overload of ToString. String 23629 fills the final cell.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.Price,
            new[] { Localizer.LocalizedText327, StringTable.GetString(35461), string.Empty,
                costing.Platecoil.ToString((Currency)null), StringTable.GetString(23629) });

        // Plate count and area

        int plateCount = costing.PrimaryDimensions != null
            ? costing.PrimaryDimensions.Sequence
            : costing.SecondaryDimensions.Sequence;

        // The plate count comes from PrimaryDimensions.Sequence when that object exists, and
        // otherwise from SecondaryDimensions, so at least one of them must be non-null. The count
        // is written with int.ToString into a three-cell row with no unit.
        report.DataBlock.AddTechnicalInfo(TechnicalInfo.PlateCount,
            new[] { StringTable.GetString(47642), StringTable.GetString(35461), plateCount.ToString() });

        string areaUnit = Measurement<AreaType, Area>.ToString(ActiveUnitSystem.DefaultArea);
        // The area is converted into ActiveUnitSystem.DefaultArea so the number matches the unit label
        // built on the line above.
        string area = NumberFormat2.FormatNumber(costing.Area.Convert(ActiveUnitSystem.DefaultArea), 4);

        report.DataBlock.AddTechnicalInfo(TechnicalInfo.Area,
            new[] { Localizer.LocalizedText338, StringTable.GetString(35461), area, areaUnit });

        // Heat coefficients and temperature difference

        string primaryServiceCoefficient = StringTable.GetString(3506);
        // These six strings default to string 3506. They are filled whenever the side's dimension
        // object is non-null, regardless of the FluidData flags. All six rows below are added
        // every time.
        string secondaryServiceCoefficient = StringTable.GetString(3506);
        string primaryCleanCoefficient = StringTable.GetString(3506);
        string secondaryCleanCoefficient = StringTable.GetString(3506);
        string primaryTemperatureDifference = StringTable.GetString(3506);
        string secondaryTemperatureDifference = StringTable.GetString(3506);
        string coefficientUnit = Measurement<HeatCoefficientType, HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
        // The temperature difference uses TemperatureInterval's label for the default temperature
        // unit, not the absolute-temperature label used earlier.
        string temperatureDifferenceUnit = TemperatureInterval.ToString(ActiveUnitSystem.DefaultTemperature);

        if (costing.PrimaryDimensions != null)
        {
            // OverallCoefficient feeds the service-coefficient row, FilmCoefficient feeds the
            // clean-coefficient row, and TemperatureDelta feeds the difference row.
            FormatValue(costing.PrimaryDimensions.OverallCoefficient, StringTable.GetString(46166), out primaryServiceCoefficient);
            FormatValue(costing.PrimaryDimensions.FilmCoefficient, StringTable.GetString(46166), out primaryCleanCoefficient);
            FormatValue(costing.PrimaryDimensions.TemperatureDelta, StringTable.GetString(46166), out primaryTemperatureDifference);
        }
        if (costing.SecondaryDimensions != null)
        {
            FormatValue(costing.SecondaryDimensions.OverallCoefficient, StringTable.GetString(46166), out secondaryServiceCoefficient);
            FormatValue(costing.SecondaryDimensions.FilmCoefficient, StringTable.GetString(46166), out secondaryCleanCoefficient);
            FormatValue(costing.SecondaryDimensions.TemperatureDelta, StringTable.GetString(46166), out secondaryTemperatureDifference);
        }

        // Coefficient headers are built like the velocity headers: side label, string 2013, then
        // string 47656.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryCoefficientHeader,
            new[] { string.Concat(primaryTitle, StringTable.GetString(2013), StringTable.GetString(47656)) });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryServiceCoefficient,
            new[] { Localizer.LocalizedText041, StringTable.GetString(35461), primaryServiceCoefficient, coefficientUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryCleanCoefficient,
            new[] { Localizer.LocalizedText272, StringTable.GetString(35461), primaryCleanCoefficient, coefficientUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryTemperatureDifference,
            new[] { Localizer.LocalizedText144, StringTable.GetString(35461), primaryTemperatureDifference, temperatureDifferenceUnit });

        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryCoefficientHeader,
            new[] { string.Concat(secondaryTitle, StringTable.GetString(2013), StringTable.GetString(47656)) });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryServiceCoefficient,
            new[] { Localizer.LocalizedText041, StringTable.GetString(35461), secondaryServiceCoefficient, coefficientUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryCleanCoefficient,
            new[] { Localizer.LocalizedText272, StringTable.GetString(35461), secondaryCleanCoefficient, coefficientUnit });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryTemperatureDifference,
            new[] { Localizer.LocalizedText144, StringTable.GetString(35461), secondaryTemperatureDifference, temperatureDifferenceUnit });

        // Design margin

        string primaryMargin = StringTable.GetString(3506);
        // Margins default to string 3506 and, like the coefficients, are filled according to
        // whether each dimension object is null.
        string secondaryMargin = StringTable.GetString(3506);

        if (costing.PrimaryDimensions != null)
        {
            // The margin is GetRelativeDifferencePercent of the overall and film coefficients,
            // rounded to four decimals by Math.Round, whose default rounds midpoints to even.
            // Example: a result of 12.345678 becomes 12.3457.
            double margin = Math.Round(GetRelativeDifferencePercent(costing.PrimaryDimensions.OverallCoefficient, costing.PrimaryDimensions.FilmCoefficient), 4);
            // double.ToString uses the current culture, so the decimal separator in the report
            // follows it.
            primaryMargin = margin.ToString();
        }
        if (costing.SecondaryDimensions != null)
        {
            double margin = Math.Round(GetRelativeDifferencePercent(costing.SecondaryDimensions.OverallCoefficient, costing.SecondaryDimensions.FilmCoefficient), 4);
            secondaryMargin = margin.ToString();
        }

        // Margin headers join the side label, string 2013 and string 47665. Each margin row ends
        // with string 22334 as its unit cell.
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryMarginHeader,
            new[] { string.Concat(primaryTitle, StringTable.GetString(2013), StringTable.GetString(47665)) });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.PrimaryMargin,
            new[] { Localizer.LocalizedText002, StringTable.GetString(35461), primaryMargin, StringTable.GetString(22334) });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryMarginHeader,
            new[] { string.Concat(secondaryTitle, StringTable.GetString(2013), StringTable.GetString(47665)) });
        report.TechnicalBlock.AddTechnicalInfo(PlatecoilTechnicalInfo.SecondaryMargin,
            new[] { Localizer.LocalizedText002, StringTable.GetString(35461), secondaryMargin, StringTable.GetString(22334) });

        // Program version

        string version = Assembly.GetEntryAssembly().GetName().Version.ToString();

        // The version is read from the entry assembly's name, not from the assembly holding this
        // class, and appears in dotted form such as 2.1.0.0. String 47677 is used as a composite
        // format, with LocalizedText356 as argument 0 and the version as argument 1.
        report.DataBlock.AddTechnicalInfo(TechnicalInfo.Version,
            new[] { string.Format(StringTable.GetString(47677), Localizer.LocalizedText356, version) });
    }
}
