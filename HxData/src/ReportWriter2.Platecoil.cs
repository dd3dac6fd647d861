using System;
using IxdeTec.OutputReport;

/// <summary>
/// The pieces of the platecoil report that ReportWriter2.BuildReport calls and that stand only in
/// ReportBuilder's version of it: the header and footer images of the report style, and the
/// platecoil's measurement rows.
/// </summary>
public static partial class ReportWriter2
{
    /// <summary>
    /// Sets the report style's titles, header images and font, as ReportBuilder does for its
    /// report: the left logo, the banner and the right logo of the page header. The platecoil
    /// report passes no custom footer, and this family of writers has none.
    /// </summary>
    private static void PrepareDocument(PlatecoilDocument document, bool useCustomFooter, bool useStandardLogo)
    {
        switch (HeaderFooter)
        {
            case HeaderFooterStyle.Torlafen:
                document.Specification.Title = string.Format(StringTable.GetString(1944), Localizer.LocalizedText006, Localizer.LocalizedText220);
                document.Sheet.Title = string.Format(StringTable.GetString(1944), Localizer.LocalizedText006, Localizer.LocalizedText220);
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource04);
                break;
            case HeaderFooterStyle.Cybera:
                document.Specification.Title = StringTable.GetString(47269);
                document.Sheet.Title = StringTable.GetString(47269);
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource24);
                document.TopImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource22);
                document.FontSize = 14;
                // This changes the style on the report's BodyFont object itself, so the bold
                // italic applies wherever that font is used.
                document.BodyFont.SetStyle(iTextSharp.text.Font.BOLDITALIC);
                break;
            case HeaderFooterStyle.Gartatix:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource28);
                break;
            case HeaderFooterStyle.Dorrevia:
                if (useStandardLogo)
                {
                    ApplyStandardHeader(document);
                }
                else
                {
                    document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource15);
                }
                break;
            case HeaderFooterStyle.Magnum:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource06);
                document.TopImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource31);
                break;
            case HeaderFooterStyle.Cylevo:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource57);
                break;
            case HeaderFooterStyle.Bravevan:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource33);
                break;
            case HeaderFooterStyle.ETech:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource17);
                break;
            case HeaderFooterStyle.Ellelin:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource42);
                break;
            case HeaderFooterStyle.Solvotro:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource41);
                break;
            case HeaderFooterStyle.CalnoLia:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource46);
                break;
            case HeaderFooterStyle.DrateRio:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource50);
                break;
            case HeaderFooterStyle.Ralverix:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource44);
                break;
            case HeaderFooterStyle.Vellevo:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource08);
                break;
            case HeaderFooterStyle.Ixnotor:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource51);
                break;
            case HeaderFooterStyle.BranoFen:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource05);
                break;
            case HeaderFooterStyle.Melranex:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource60);
                break;
            case HeaderFooterStyle.Elravo:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource56);
                break;
            case HeaderFooterStyle.LorleNia:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource52);
                break;
            case HeaderFooterStyle.RalnoNix:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource19);
                break;
            case HeaderFooterStyle.Evvavel:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource58);
                break;
            case HeaderFooterStyle.DRANOTRA:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource01);
                break;
            case HeaderFooterStyle.Consutant:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource13);
                break;
            case HeaderFooterStyle.Reflex:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource39);
                break;
            case HeaderFooterStyle.Evrenia:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource16);
                break;
            case HeaderFooterStyle.Quademex:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource59);
                break;
            case HeaderFooterStyle.PriteBex:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource48);
                break;
            case HeaderFooterStyle.Caterpillar:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource10);
                break;
            case HeaderFooterStyle.Renvovan:
                document.SideImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource27);
                break;
            case HeaderFooterStyle.NoLogo:
                document.SideImage = global::ReportContext.NoImage;
                break;
            default:
                ApplyStandardHeader(document);
                break;
        }
    }

    /// <summary>
    /// Always sets the logo, a WMF header and font size 14. A footer image is assigned only for the
    /// five styles checked here, and any other style keeps the footer it already had.
    /// </summary>
    private static void ApplyStandardHeader(PlatecoilDocument document)
    {
        document.PhotoImage = (iTextSharp.text.Image) ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource21);
        document.SideImage = new iTextSharp.text.ImgWmf(IxdeTec.Properties.Resources.BinaryResource55);
        document.FontSize = 14;
        if (HeaderFooter == HeaderFooterStyle.Dorterel)
        {
            document.BottomImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource29);
        }
        else if (HeaderFooter == HeaderFooterStyle.Bridania)
        {
            document.BottomImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource40);
        }
        else if (HeaderFooter == HeaderFooterStyle.Obdavan)
        {
            document.BottomImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource09);
        }
        else if (HeaderFooter == HeaderFooterStyle.Fortes)
        {
            document.BottomImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource20);
        }
        else if (HeaderFooter == HeaderFooterStyle.Thema)
        {
            document.BottomImage = ReportBuilder.ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource49);
        }
    }

    /// <summary>
    /// Writes the platecoil's measurement rows to the summary block, last of the report body: the
    /// material and gauge, the count, the size, the volume, the design pressure and temperatures,
    /// the masses and the design code. The CE category and module row is added only when the extra
    /// option is ticked.
    /// </summary>
    private static void BuildReport(PlatecoilDocument document, CalculationResult result, CalculationInput input, ReportOptionsForm options)
    {
        string materialLabel = result.PlateMatlCode.defaultLabel;
        string pressureUnit;
        string temperatureUnit;
        string designPressureText;
        string designTemperatureText;
        string minimumTemperatureText;
        string volumeUnit;
        string gaugeLabel;
        double designPressureValue;
        double designTemperatureValue;
        double minimumTemperatureValue;
        Measurements.Temperature minimumTemperature;
        Measurements.Temperature shellTemperature;

        pressureUnit = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(ActiveUnitSystem.DefaultPressuresGauge);
        temperatureUnit = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
        designPressureValue = input.Pressure.Convert(ActiveUnitSystem.DefaultPressuresGauge);
        designPressureText = designPressureValue.ToString(StringTable.tne(24497));
        designTemperatureValue = input.DefaultTemperature.Convert(ActiveUnitSystem.DefaultTemperature);
        designTemperatureText = designTemperatureValue.ToString(StringTable.tne(24497));
        // The reported minimum temperature is the lower of -20 °F and the colder shell end. For
        // example, a shell inlet of 10 °C and outlet of -40 °C give -40 °C, which equals -40 °F
        // and so replaces -20 °F.
        minimumTemperature = new Measurements.Temperature(Measurements.TemperatureType.Fahrenheit, -20d);
        shellTemperature = (input.ShellInletTemperature < input.ShellOutletTemperature) ? input.ShellInletTemperature : input.ShellOutletTemperature;
        minimumTemperature = (shellTemperature < minimumTemperature) ? shellTemperature : minimumTemperature;
        minimumTemperatureValue = minimumTemperature.Convert(ActiveUnitSystem.DefaultTemperature);
        minimumTemperatureText = minimumTemperatureValue.ToString(StringTable.tne(24497));
        volumeUnit = Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.ToString(ActiveUnitSystem.DefaultVolume);
        gaugeLabel = "";
        // The thickness in millimetres is rounded to four decimals, the precision of these four
        // values, before the match; any other thickness leaves gaugeLabel empty, and the
        // material row is still formatted with it.
        if (Math.Round(result.GaugeThickness.Convert(Measurements.LengthType.MilliMeter), 4) == 3.4163)
        {
            gaugeLabel = StringTable.tne(47686);
        }
        else if (Math.Round(result.GaugeThickness.Convert(Measurements.LengthType.MilliMeter), 4) == 2.6568)
        {
            gaugeLabel = StringTable.tne(47692);
        }
        else if (Math.Round(result.GaugeThickness.Convert(Measurements.LengthType.MilliMeter), 4) == 1.8974)
        {
            gaugeLabel = StringTable.tne(47698);
        }
        else if (Math.Round(result.GaugeThickness.Convert(Measurements.LengthType.MilliMeter), 4) == 1.5189)
        {
            gaugeLabel = StringTable.tne(47704);
        }

        document.Summary.AddRows(RowKind.ReportHeading, new string[] { Labels.DataSheetTitle.ToUpper() });
        // Both branches write the same four row kinds in the same order. Only the label texts
        // differ between the double-pipe and plate layouts.
        if (input.IsEconocoil == true)
        {
            document.Summary.AddRows(RowKind.BasicDataHeading, new string[] { StringTable.tne(48124), string.Format(StringTable.tne(45983), materialLabel, gaugeLabel) });
            document.Summary.AddRows(RowKind.DimensionForFill, new string[] { StringTable.tne(48155), result.PlateCount.ToString() });
            // Width and height are rounded to two decimals in the active length unit before
            // formatting.
            document.Summary.AddRows(RowKind.BasicDataVolume, new string[] { StringTable.tne(48173), Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength), string.Format(StringTable.tne(48202), Math.Round(result.CoilLength.Convert(ActiveUnitSystem.DefaultLength), 2), Math.Round(result.CoilWidth.Convert(ActiveUnitSystem.DefaultLength), 2)) });
            document.Summary.AddRows(RowKind.ContainerVolume, new string[] { StringTable.tne(48212), volumeUnit, result.PlateVolume.Convert(ActiveUnitSystem.DefaultVolume).ToString(StringTable.tne(24497)) });
        }
        else
        {
            document.Summary.AddRows(RowKind.BasicDataHeading, new string[] { StringTable.tne(48240), string.Format(StringTable.tne(45983), materialLabel, gaugeLabel) });
            document.Summary.AddRows(RowKind.DimensionForFill, new string[] { StringTable.tne(48271), result.PlateCount.ToString() });
            document.Summary.AddRows(RowKind.BasicDataVolume, new string[] { StringTable.tne(48289), Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength), string.Format(StringTable.tne(48202), Math.Round(result.CoilLength.Convert(ActiveUnitSystem.DefaultLength), 2), Math.Round(result.CoilWidth.Convert(ActiveUnitSystem.DefaultLength), 2)) });
            document.Summary.AddRows(RowKind.ContainerVolume, new string[] { StringTable.tne(48318), volumeUnit, result.PlateVolume.Convert(ActiveUnitSystem.DefaultVolume).ToString(StringTable.tne(24497)) });
        }
        document.Summary.AddRows(RowKind.BasicDataPressure, new string[] { StringTable.tne(48346), pressureUnit, designPressureText });
        // The minimum temperature is listed before the design temperature in one cell.
        document.Summary.AddRows(RowKind.BasicDataTemperature, new string[] { Labels.DesignTemperature, temperatureUnit, string.Format(StringTable.tne(45983), minimumTemperatureText, designTemperatureText) });

        string massUnit = Measurements.Measurement<Measurements.MassType, Measurements.Mass>.ToString(ActiveUnitSystem.DefaultMass);
        double plateMass = result.PlateMass.Convert(ActiveUnitSystem.DefaultMass);
        string plateMassText = plateMass.ToString(StringTable.tne(46052));
        double totalMass = result.TotalMass.Convert(ActiveUnitSystem.DefaultMass);
        string totalMassText = totalMass.ToString(StringTable.tne(46052));
        // Plate mass comes first, then total mass, both in the active mass unit.
        document.Summary.AddRows(RowKind.BasicDataMass, new string[] { Labels.Weight, massUnit, string.Format(StringTable.tne(45983), plateMassText, totalMassText) });
        document.Summary.AddRows(RowKind.BasicDataDescription, new string[] { Labels.DesignCode, input.Certification });

        // Without this option the section ends after the description row.
        if (!options.ExtraAvailable)
        {
            return;
        }

        Measurements.Pressure designPressure = input.Pressure;
        // The classifier takes volume in litres and pressure in bar gauge. pressureVolumeProduct
        // is their product; for example, 10 barg and 50 L give 500.
        double shellVolume = input.Volume.Convert(Measurements.VolumeType.Liters);
        double pressureBarGauge = designPressure.Convert(Measurements.PressureType.BarGauge);
        double pressureVolumeProduct = pressureBarGauge * shellVolume;
        IxdeTec.CeCategory category = CeCategoryClassifier.ClassifyByGroup(input.ColdFluid, input.ColdFluid.OperatingPressure, shellVolume, pressureBarGauge, pressureVolumeProduct);
        IxdeTec.Module module;
        // Category maps to module as follows: SEP to SEP, Category1 to A and Category2 to A1. Any
        // other category gets B_D when IsPressureWithinLimits holds, otherwise G.
        if (category == IxdeTec.CeCategory.SEP)
        {
            module = IxdeTec.Module.SEP;
        }
        else if (category == IxdeTec.CeCategory.Category1)
        {
            module = IxdeTec.Module.A;
        }
        else if (category == IxdeTec.CeCategory.Category2)
        {
            module = IxdeTec.Module.A1;
        }
        else if (IsValidPlateConfiguration(result, input, designPressure))
        {
            module = IxdeTec.Module.B_D;
        }
        else
        {
            module = IxdeTec.Module.G;
        }

        document.Summary.AddRows(RowKind.ResultModule, new string[] { Labels.PedCategory, string.Format(StringTable.tne(47097), CeCategoryClassifier.CategoryName(category), CeCategoryClassifier.ModuleName(module)) });
    }
}
