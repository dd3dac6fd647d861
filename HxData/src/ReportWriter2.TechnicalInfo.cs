/*
 * Fills the technical-information part of a Platecoil report from one calculation's input and
 * result. Most rows go to document.Sheet and a few summary rows go to document.Frame. For each
 * quantity it seeds every cell with the 3506 text and overwrites a side's cell only when that side
 * was calculated. It then writes the tube and shell rows under a header, so most rows appear even
 * for a side that was not computed. Rows are added in the order the code runs, section by section,
 * from model and flows through temperatures, pressure drops, velocities, fluid properties, price,
 * plate count, area, coefficients and over-design, to the tool version.
 */
using System;
using System.Reflection;

public static partial class ReportWriter2
{
    private static void BuildTechnicalInfo(PlatecoilDocument document, CalculationInput input, CalculationResult result)
    {
        string tubeName = input.AlternateSideNames ? StringTable.GetText2(47210) : StringTable.GetText2(47200);

        // Sides is tested bit by bit, so tubeside and shellside can both be true, and each gates
        // the formatting of its own side in the sections that follow.
        bool tubeside = (input.Sides & CoilSides.Tube) == CoilSides.Tube;
        bool shellside = (input.Sides & CoilSides.Shell) == CoilSides.Shell;

        // The sheet name is set before any Sheet rows are added.
        document.Sheet.Name = Labels.TechnicalInfoSheet;

        // This first row goes into the Frame, not the Sheet, under the TechnicalInfo.Test key,
        // with an empty string in its last cell.
        document.Frame.AddTechnicalInfo(OutputReportWriter.Data.TechnicalInfo.Test, Labels.TechnicalData, StringTable.GetText2(35093), "");

        string shellName = StringTable.GetText2(47218);

        // With UseModelPrefix set, every occurrence of text 47087 is removed from the style label,
        // the rest is trimmed and text 47070 is put in front. Otherwise the style label is shown
        // unchanged.
        string u2 = input.UseModelPrefix ? StringTable.GetText2(47070) + result.Style.Label.Replace(StringTable.GetText2(47087), string.Empty).Trim() : result.Style.Label;
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.Model, StringTable.GetText2(47230), StringTable.GetText2(35093), u2);

        // Both cells start as the 3506 text, which stays in the report for a side whose flag is
        // off, because FormatMeasurement only runs for calculated sides.
        string tubeVolume = StringTable.GetText2(3506);
        string shellVolume = StringTable.GetText2(3506);
        // The unit column always shows the active default volume-flow unit, whichever sides were
        // calculated.
        string volumeUnit = Measurements.Measurement<Measurements.VolumeFlowType, Measurements.VolumeFlow>.ToString(ActiveUnitSystem.DefaultVolumeFlow);

        // FormatMeasurement returns its text through the out parameter, overwriting the
        // placeholder. Every call in this method passes the same 45752 text as its second
        // argument.
        if (tubeside)
            FormatMeasurement(result.TubeSide.VolumeFlowRate, StringTable.GetText2(45752), out tubeVolume);
        if (shellside)
            FormatMeasurement(result.ShellSide.VolumeFlowRate, StringTable.GetText2(45752), out shellVolume);

        // The header row takes only a label. The two data rows below carry label, 35093 text, 3506
        // text, value and unit, and both are always written.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.VolumeFlowHeader, Labels.VolumeFlow);

        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeVolumeFlow, tubeName, StringTable.GetText2(35093), StringTable.GetText2(3506), tubeVolume, volumeUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellVolumeFlow, shellName, StringTable.GetText2(35093), StringTable.GetText2(3506), shellVolume, volumeUnit);

        string tubeMass = StringTable.GetText2(3506);
        string shellMass = StringTable.GetText2(3506);
        // The mass-flow section follows the same pattern as volume flow: placeholders, formatting
        // per side flag, then a header and two data rows.
        string massUnit = Measurements.Measurement<Measurements.MassFlowType, Measurements.MassFlow>.ToString(ActiveUnitSystem.DefaultMassFlow);

        if (tubeside)
            FormatMeasurement(result.TubeSide.RequiredMassFlow, StringTable.GetText2(45752), out tubeMass);
        if (shellside)
            FormatMeasurement(result.ShellSide.RequiredMassFlow, StringTable.GetText2(45752), out shellMass);

        // The header and both data rows are always added, so a missing side shows the placeholder
        // next to the mass-flow unit.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.MassFlowHeader, Labels.MassFlow);

        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeMassFlow, tubeName, StringTable.GetText2(35093), StringTable.GetText2(3506), tubeMass, massUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellMassFlow, shellName, StringTable.GetText2(35093), StringTable.GetText2(3506), shellMass, massUnit);

        string tubeTempIn = StringTable.GetText2(3506);
        string tubeTempOut = StringTable.GetText2(3506);
        string shellTempIn = StringTable.GetText2(3506);
        string shellTempOut = StringTable.GetText2(3506);
        // Temperatures come from the input, not the result, and are formatted in the active
        // default temperature unit.
        string tempUnit = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);

        // The tube inlet and outlet values are filled only when the tube flag is set; otherwise
        // both keep the placeholder.
        if (tubeside)
        {
            FormatMeasurement(input.TubeInletTemperature, StringTable.GetText2(45752), out tubeTempIn);
            FormatMeasurement(input.TubeOutletTemperature, StringTable.GetText2(45752), out tubeTempOut);
        }

        if (shellside)
        {
            // This branch is taken when Sides contains every bit of CoilSides.Both. For a
            // shell-only calculation the else branch runs.
            if ((input.Sides & CoilSides.Both) == CoilSides.Both)
            {
                FormatMeasurement(input.ShellInletTemperature, StringTable.GetText2(45752), out shellTempIn);
                FormatMeasurement(input.ShellOutletTemperature, StringTable.GetText2(45752), out shellTempOut);
            }
            else
            {
                FormatMeasurement(input.ShellOutletTemperature, StringTable.GetText2(45752), out shellTempIn);
                FormatMeasurement(input.ShellOutletTemperature, StringTable.GetText2(45752), out shellTempOut);
            }
        }

        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TemperatureHeader, Labels.Temperature);

        // The inlet and outlet rows each hold both sides. The shell value is passed before the
        // tube value, so the column order here differs from the per-side rows above.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.InletTemperature, StringTable.GetText2(47236), StringTable.GetText2(35093), shellTempIn, tubeTempIn, tempUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.OutletTemperature, StringTable.GetText2(47261), StringTable.GetText2(35093), shellTempOut, tubeTempOut, tempUnit);

        string pressDropTube = StringTable.GetText2(3506);
        string pressDropShell = StringTable.GetText2(3506);
        // pressUnit starts as the default pressure-drop unit. It is replaced below either by the
        // empty string or by the unit that FormatPressureWithUnit returns.
        string pressUnit = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(ActiveUnitSystem.DefaultPressureDrops);

        // For this fluid, both pressure-drop rows show text 47284 with no unit instead of a value.
        if (input.Fluid.IsFluidHackSteam == true)
        {
            pressDropTube = StringTable.GetText2(47284);
            pressDropShell = StringTable.GetText2(47284);
            pressUnit = string.Empty;
        }
        else
        {
            if (tubeside)
                FormatPressureWithUnit(result.TubeSide.InletPressure, StringTable.GetText2(45752), ActiveUnitSystem.DefaultPressureDrops, out pressDropTube, out pressUnit);
            if (shellside)
                FormatPressureWithUnit(result.ShellSide.InletPressure, StringTable.GetText2(45752), ActiveUnitSystem.DefaultPressureDrops, out pressDropShell, out pressUnit);
        }

        // These rows are written in every case, including the fluid case above, where both values
        // are the 47284 text and the unit column is empty.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.PressureDropHeader, Labels.PressureDrop);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubePressureDrop, tubeName, StringTable.GetText2(35093), StringTable.GetText2(3506), pressDropTube, pressUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellPressureDrop, shellName, StringTable.GetText2(35093), StringTable.GetText2(3506), pressDropShell, pressUnit);

        string tubeChannelVelocity = StringTable.GetText2(3506);
        string tubeOutletVelocity = StringTable.GetText2(3506);
        string tubeInletVelocity = StringTable.GetText2(3506);
        string shellChannelVelocity = StringTable.GetText2(3506);
        string shellOutletVelocity = StringTable.GetText2(3506);
        string shellInletVelocity = StringTable.GetText2(3506);
        // Each side has three velocity cells. The calls below map MinVelocity to the channel row,
        // FluidVelocity to the inlet row and MaxVelocity to the outlet row.
        string velocityUnit = Measurements.Measurement<Measurements.VelocityType, Measurements.Velocity>.ToString(ActiveUnitSystem.DefaultVelocity);

        if (tubeside)
        {
            FormatMeasurement(result.TubeSide.MinVelocity, StringTable.GetText2(45752), out tubeChannelVelocity);
            FormatMeasurement(result.TubeSide.FluidVelocity, StringTable.GetText2(45752), out tubeInletVelocity);
            FormatMeasurement(result.TubeSide.MaxVelocity, StringTable.GetText2(45752), out tubeOutletVelocity);
        }
        if (shellside)
        {
            FormatMeasurement(result.ShellSide.MinVelocity, StringTable.GetText2(45752), out shellChannelVelocity);
            FormatMeasurement(result.ShellSide.FluidVelocity, StringTable.GetText2(45752), out shellInletVelocity);
            FormatMeasurement(result.ShellSide.MaxVelocity, StringTable.GetText2(45752), out shellOutletVelocity);
        }

        // The velocity headers are built by joining the side name, text 2013 and
        // Labels.Velocities. Each side's header and three rows are always added, with placeholders
        // for a side that is not calculated.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeVelocityHeader, string.Concat(tubeName, StringTable.GetText2(2013), Labels.Velocities));
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeChannelVelocity, StringTable.GetText2(47288), StringTable.GetText2(35093), StringTable.GetText2(3506), tubeChannelVelocity, velocityUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeInletVelocity, StringTable.GetText2(47296), StringTable.GetText2(35093), StringTable.GetText2(3506), tubeInletVelocity, velocityUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeOutletVelocity, StringTable.GetText2(47303), StringTable.GetText2(35093), StringTable.GetText2(3506), tubeOutletVelocity, velocityUnit);

        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellVelocityHeader, string.Concat(shellName, StringTable.GetText2(2013), Labels.Velocities));
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellChannelVelocity, StringTable.GetText2(47288), StringTable.GetText2(35093), StringTable.GetText2(3506), shellChannelVelocity, velocityUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellInletVelocity, StringTable.GetText2(47296), StringTable.GetText2(35093), StringTable.GetText2(3506), shellInletVelocity, velocityUnit);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellOutletVelocity, StringTable.GetText2(47303), StringTable.GetText2(35093), StringTable.GetText2(3506), shellOutletVelocity, velocityUnit);

        // These two units are used only by the property blocks below.
        string viscosityUnit = Measurements.Measurement<Measurements.ViscosityType, Measurements.Viscosity>.ToString(ActiveUnitSystem.DefaultViscosity);
        string coefficientUnit = Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);

        // Unlike the sections above, each properties block is added only when its side flag is
        // set, so a side that was not calculated has no properties rows at all. Each block reads
        // indexes 0 and 1 of Temperatures, ReferenceTemperatures, Viscosities, HeatCoefficients
        // and Ratios, so those collections need at least two entries for the side.
        if (tubeside)
        {
            string wallTempFirst, wallTempSecond, bulkTempFirst, bulkTempSecond, viscosityFirst, viscositySecond, filmFirst, filmSecond;

            FormatMeasurement(result.TubeSide.Temperatures[0], StringTable.GetText2(45752), out wallTempFirst);
            FormatMeasurement(result.TubeSide.Temperatures[1], StringTable.GetText2(45752), out wallTempSecond);
            FormatMeasurement(result.TubeSide.ReferenceTemperatures[0], StringTable.GetText2(45752), out bulkTempFirst);
            FormatMeasurement(result.TubeSide.ReferenceTemperatures[1], StringTable.GetText2(45752), out bulkTempSecond);
            FormatMeasurement(result.TubeSide.Viscosities[0], StringTable.GetText2(45752), out viscosityFirst);
            FormatMeasurement(result.TubeSide.Viscosities[1], StringTable.GetText2(45752), out viscositySecond);
            FormatMeasurement(result.TubeSide.HeatCoefficients[0], StringTable.GetText2(45752), out filmFirst);
            FormatMeasurement(result.TubeSide.HeatCoefficients[1], StringTable.GetText2(45752), out filmSecond);

            string numberFirst = NumberFormat2.FormatNumber(Convert.ToDouble(result.TubeSide.Ratios[0]), 4);
            string numberSecond;
            // The second ratio is shown only when ShowSecondaryValues is set; otherwise its cell
            // gets the placeholder, while the index-0 ratio is always formatted.
            if (input.ShowSecondaryValues)
                numberSecond = NumberFormat2.FormatNumber(Convert.ToDouble(result.TubeSide.Ratios[1]), 4);
            else
                numberSecond = StringTable.GetText2(3506);

            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubePropertiesHeader, tubeName);
            // In every properties row the index-1 value is passed before the index-0 value, which
            // sets their column order on the sheet.
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeWallTemperature, Labels.WallTemperature, StringTable.GetText2(35093), wallTempSecond, wallTempFirst, tempUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeBulkTemperature, Labels.BulkTemperature, StringTable.GetText2(35093), bulkTempSecond, bulkTempFirst, tempUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeViscosity, Labels.Viscosity, StringTable.GetText2(35093), viscositySecond, viscosityFirst, viscosityUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeFilmCoefficient, Labels.FilmCoefficient, StringTable.GetText2(35093), filmSecond, filmFirst, coefficientUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeDimensionlessNumber, Labels.DimensionlessNumber, StringTable.GetText2(35093), numberSecond, numberFirst);
        }

        // The shell block repeats the tube block field for field, reading result.ShellSide and
        // writing the Shell row keys under shellName.
        if (shellside)
        {
            string wallTempFirst, wallTempSecond, bulkTempFirst, bulkTempSecond, viscosityFirst, viscositySecond, filmFirst, filmSecond;

            FormatMeasurement(result.ShellSide.Temperatures[0], StringTable.GetText2(45752), out wallTempFirst);
            FormatMeasurement(result.ShellSide.Temperatures[1], StringTable.GetText2(45752), out wallTempSecond);
            FormatMeasurement(result.ShellSide.ReferenceTemperatures[0], StringTable.GetText2(45752), out bulkTempFirst);
            FormatMeasurement(result.ShellSide.ReferenceTemperatures[1], StringTable.GetText2(45752), out bulkTempSecond);
            FormatMeasurement(result.ShellSide.Viscosities[0], StringTable.GetText2(45752), out viscosityFirst);
            FormatMeasurement(result.ShellSide.Viscosities[1], StringTable.GetText2(45752), out viscositySecond);
            FormatMeasurement(result.ShellSide.HeatCoefficients[0], StringTable.GetText2(45752), out filmFirst);
            FormatMeasurement(result.ShellSide.HeatCoefficients[1], StringTable.GetText2(45752), out filmSecond);

            string numberFirst = NumberFormat2.FormatNumber(Convert.ToDouble(result.ShellSide.Ratios[0]), 4);
            string numberSecond;
            if (input.ShowSecondaryValues)
                numberSecond = NumberFormat2.FormatNumber(Convert.ToDouble(result.ShellSide.Ratios[1]), 4);
            else
                numberSecond = StringTable.GetText2(3506);

            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellPropertiesHeader, shellName);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellWallTemperature, Labels.WallTemperature, StringTable.GetText2(35093), wallTempSecond, wallTempFirst, tempUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellBulkTemperature, Labels.BulkTemperature, StringTable.GetText2(35093), bulkTempSecond, bulkTempFirst, tempUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellViscosity, Labels.Viscosity, StringTable.GetText2(35093), viscositySecond, viscosityFirst, viscosityUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellFilmCoefficient, Labels.FilmCoefficient, StringTable.GetText2(35093), filmSecond, filmFirst, coefficientUnit);
            document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellDimensionlessNumber, Labels.DimensionlessNumber, StringTable.GetText2(35093), numberSecond, numberFirst);
        }

        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.PriceHeader, Labels.Pricing);
        // The price row has an empty string in its first value cell. Price.ToString receives a
        // null currency cast to HxData.Model.Currency, and text 23365 is given as the unit.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.Price, Labels.Price, StringTable.GetText2(35093), string.Empty, result.Price.ToString((HxData.Model.Currency)null), StringTable.GetText2(23365));

        // The plate count comes from the tube result when it is not null, and from the shell
        // result otherwise, so at least one of the two must be present. The count goes to the
        // Frame as plain integer text.
        int plateCount = result.TubeSide != null ? result.TubeSide.UnitCount : result.ShellSide.UnitCount;
        document.Frame.AddTechnicalInfo(OutputReportWriter.Data.TechnicalInfo.PlateCount, StringTable.GetText2(47308), StringTable.GetText2(35093), plateCount.ToString());

        string areaUnit = Measurements.Measurement<Measurements.AreaType, Measurements.Area>.ToString(ActiveUnitSystem.DefaultArea);
        string area = NumberFormat2.FormatNumber(result.HeatTransferArea.Convert(ActiveUnitSystem.DefaultArea), 4);
        document.Frame.AddTechnicalInfo(OutputReportWriter.Data.TechnicalInfo.HeatTransferArea, Labels.HeatTransferArea, StringTable.GetText2(35093), area, areaUnit);

        string tubeRequired = StringTable.GetText2(3506);
        string shellRequired = StringTable.GetText2(3506);
        string tubeActual = StringTable.GetText2(3506);
        string shellActual = StringTable.GetText2(3506);
        string tubeTempDifference = StringTable.GetText2(3506);
        string shellTempDifference = StringTable.GetText2(3506);
        string coefficientUnitText = Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
        // The mean temperature difference is labelled with a temperature interval unit derived
        // from the default temperature unit, not with the absolute temperature unit.
        string intervalUnit = Measurements.TemperatureInterval.ToString(ActiveUnitSystem.DefaultTemperature);

        // From here on, a side is chosen by whether its result object is null, not by the Sides
        // flags. A result present for a side whose flag is off is still formatted.
        if (result.TubeSide != null)
        {
            // OuterCoefficient fills the required row and InnerCoefficient fills the actual row;
            // TemperatureRise fills the mean temperature difference row.
            FormatMeasurement(result.TubeSide.OuterCoefficient, StringTable.GetText2(45752), out tubeRequired);
            FormatMeasurement(result.TubeSide.InnerCoefficient, StringTable.GetText2(45752), out tubeActual);
            FormatMeasurement(result.TubeSide.TemperatureRise, StringTable.GetText2(45752), out tubeTempDifference);
        }
        if (result.ShellSide != null)
        {
            FormatMeasurement(result.ShellSide.OuterCoefficient, StringTable.GetText2(45752), out shellRequired);
            FormatMeasurement(result.ShellSide.InnerCoefficient, StringTable.GetText2(45752), out shellActual);
            FormatMeasurement(result.ShellSide.TemperatureRise, StringTable.GetText2(45752), out shellTempDifference);
        }

        // The coefficient headers are the side name, text 2013 and text 47322 joined together. All
        // eight rows are written, with placeholders for a null side.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeCoefficientHeader, string.Concat(tubeName, StringTable.GetText2(2013), StringTable.GetText2(47322)));
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeRequiredCoefficient, Labels.RequiredCoefficient, StringTable.GetText2(35093), tubeRequired, coefficientUnitText);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeActualCoefficient, Labels.ActualCoefficient, StringTable.GetText2(35093), tubeActual, coefficientUnitText);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeTemperatureDifference, Labels.MeanTemperatureDifference, StringTable.GetText2(35093), tubeTempDifference, intervalUnit);

        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellCoefficientHeader, string.Concat(shellName, StringTable.GetText2(2013), StringTable.GetText2(47322)));
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellRequiredCoefficient, Labels.RequiredCoefficient, StringTable.GetText2(35093), shellRequired, coefficientUnitText);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellActualCoefficient, Labels.ActualCoefficient, StringTable.GetText2(35093), shellActual, coefficientUnitText);
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellTemperatureDifference, Labels.MeanTemperatureDifference, StringTable.GetText2(35093), shellTempDifference, intervalUnit);

        string tubeOverDesign = StringTable.GetText2(3506);
        string shellOverDesign = StringTable.GetText2(3506);

        // Over-design is ReportBuilder.GetRelativeDifferencePercent of the required (outer) and
        // actual (inner) coefficients, rounded to four decimals. For example, 12.345678 becomes
        // "12.3457", and double.ToString uses the current culture for the decimal separator.
        if (result.TubeSide != null)
            tubeOverDesign = Math.Round(ReportBuilder.GetRelativeDifferencePercent(result.TubeSide.OuterCoefficient, result.TubeSide.InnerCoefficient), 4).ToString();
        if (result.ShellSide != null)
            shellOverDesign = Math.Round(ReportBuilder.GetRelativeDifferencePercent(result.ShellSide.OuterCoefficient, result.ShellSide.InnerCoefficient), 4).ToString();

        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeOverDesignHeader, string.Concat(tubeName, StringTable.GetText2(2013), StringTable.GetText2(47331)));
        // The unit cell for both over-design rows is text 22070.
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.TubeOverDesign, Labels.OverDesign, StringTable.GetText2(35093), tubeOverDesign, StringTable.GetText2(22070));
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellOverDesignHeader, string.Concat(shellName, StringTable.GetText2(2013), StringTable.GetText2(47331)));
        document.Sheet.AddTechnicalInfo(OutputReportWriter.Data.Platecoil.PlatecoilTechnicalInfo.ShellOverDesign, Labels.OverDesign, StringTable.GetText2(35093), shellOverDesign, StringTable.GetText2(22070));

        // The version comes from the entry assembly, meaning the executable that started the
        // process, not from the assembly that holds this class.
        string i = Assembly.GetEntryAssembly().GetName().Version.ToString();
        // Labels.ToolVersion and the version string are placed into the 47343 format text as its
        // arguments 0 and 1, producing a single Frame row.
        document.Frame.AddTechnicalInfo(OutputReportWriter.Data.TechnicalInfo.ODToolVersion, string.Format(StringTable.GetText2(47343), Labels.ToolVersion, i));
    }
}
