/*
 * Computes a cylinder volume, checks an exchanger design against fixed pressure, temperature,
 * plate and shell-material limits, and adds remark rows to a report's specification section.
 * IsDesignAllowed tests its limits one after another and returns false at the first one broken, so
 * the shell cast and material lookup run only after the pressure, temperature and plate checks
 * pass. WriteRemarkRows always writes a heading, then the specification remark if there is one,
 * then a frame row only for superchanger designs that have a frame assembly flag.
 */
using System;

public static partial class ReportWriter2
{
    /// <summary>
    /// Calculates the required volume (volume = pi * ID^2 / 4 * height)
    /// </summary>
    /// <param name="innerDiameter">inner diameter of the cylinder</param>
    /// <param name="height">height of the cylinder</param>
    public static Measurements.Volume CylinderVolume(Measurements.Length innerDiameter, Measurements.Length height)
    {
        // Both lengths are converted to meters first, so the result is in cubic meters whatever
        // units the caller used; e.g. ID 0.5 m and height 2 m give pi * 0.25 / 4 * 2 ≈ 0.393 m³.
        Measurements.Volume volume = new Measurements.Volume(Measurements.VolumeType.CubicMeters, Math.PI * Math.Pow(innerDiameter.Convert(Measurements.LengthType.Meter), 2.0) / 4.0 * height.Convert(Measurements.LengthType.Meter));
        return volume;
    }

    /// <summary>
    /// Checks whether the design stays within the pressure, temperature, plate and shell material limits
    /// </summary>
    /// <param name="output"></param>
    /// <param name="specification"></param>
    /// <param name="maxOperatingPressure"></param>
    /// <returns>true if all limits are met</returns>
    private static bool IsDesignAllowed(ModelOutput output, ExchangerSpecification specification, Measurements.Pressure maxOperatingPressure)
    {
        ShellConfiguration val = null;
        // Both design pressures are compared in the same absolute database unit, so the larger
        // side is picked even if the sides were entered in different units; on a tie side 1 is
        // taken.
        double num = specification.Sides[0].DesignPressure.Convert(Measurements.Pressure.DatabaseUOMAbsolute);
        double num2 = specification.Sides[1].DesignPressure.Convert(Measurements.Pressure.DatabaseUOMAbsolute);
        Measurements.Pressure pressure;
        if (num > num2)
        {
            pressure = specification.Sides[0].DesignPressure;
        }
        else
        {
            pressure = specification.Sides[1].DesignPressure;
        }

        // The maximum operating pressure may not exceed 100 bar absolute; e.g. 101 bar(a) fails
        // here before any other check.
        double num3 = maxOperatingPressure.Convert(Measurements.PressureType.BarAbsolute);
        double num4 = 100.0;
        if (num3 > num4)
        {
            return false;
        }

        // The higher design pressure is capped separately at 150 bar absolute.
        if (pressure.Convert(Measurements.PressureType.BarAbsolute) > 150.0)
        {
            return false;
        }

        // Only the hot side's inlet temperature is checked against the 350 °C ceiling.
        if (output.Performance.Sides[specification.HotSideIndex].InletTemperature.Convert(Measurements.TemperatureType.Celsius) > 350.0)
        {
            return false;
        }

        if (output.Design.PlateMatl.Code != HxData.Model.MetalMatlCodes.m316L_SS)
        {
            return false;
        }

        // Only plates whose thickness converts to exactly 0.6 or 0.8 mm pass; any other value,
        // such as 0.7 mm, is rejected.
        if (output.Design.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter) != 0.6 && output.Design.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter) != 0.8)
        {
            return false;
        }

        // Maps shell material codes to the lowest complement-side inlet temperature each allows; a
        // code not in this table rejects the design.
        System.Collections.Generic.Dictionary<int, Measurements.Temperature> dictionary = new System.Collections.Generic.Dictionary<int, Measurements.Temperature>();
        dictionary.Add(76, new Measurements.Temperature(Measurements.TemperatureType.Celsius, -10.0));
        dictionary.Add(44, new Measurements.Temperature(Measurements.TemperatureType.Celsius, -196.0));
        dictionary.Add(24, new Measurements.Temperature(Measurements.TemperatureType.Celsius, -196.0));
        dictionary.Add(21, new Measurements.Temperature(Measurements.TemperatureType.Celsius, -196.0));
        // Designs that are not a ShellConfiguration have no shell material to check and are
        // rejected.
        val = output.Design as ShellConfiguration;
        if (val == null)
        {
            return false;
        }

        if (!dictionary.ContainsKey(val.Shell.MatlCode.code))
        {
            return false;
        }

        Measurements.Temperature temperature = dictionary[val.Shell.MatlCode.code];
        // e.g. for code 76 a complement-side inlet of -20 °C is below the -10 °C floor and fails.
        if (output.Performance.Sides[specification.ComplementSideIndex].InletTemperature < temperature)
        {
            return false;
        }

        return true;
    }

    private static void WriteRemarkRows(PlatecoilDocument document, ExchangerDataForm form, OutputReportForm options, ModelOutput output, ExchangerSpecification spec)
    {
        TechnicalData messages = document.Specification;
        string[] array = new string[1]
        {
            Labels.Title + StringTable.GetText2(35093)
        };
        messages.AddOption(ComponentKey.Heading, array);

        if (!string.IsNullOrEmpty(spec.Remarks.Remark))
        {
            // The remark row is written only when there is text, so an empty remark leaves no
            // blank row.
            document.Specification.AddOption(ComponentKey.Remarks, new string[1] { spec.Remarks.Remark });
        }

        // Other design types stop after the heading and remark; only superchanger designs can add
        // a frame row.
        SuperchangerDesign superchanger = output.Design as SuperchangerDesign;
        if (superchanger == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(superchanger.Frame.FrameAssyFlag))
        {
            // The frame assembly flag is inserted into a localized format string.
            document.Specification.AddOption(ComponentKey.Frame, new string[1] { string.Format(StringTable.GetText2(46682), superchanger.Frame.FrameAssyFlag) });
        }
    }
}
