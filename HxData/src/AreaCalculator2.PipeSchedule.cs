using System;
using System.Linq;
using HxData.Model;
using Measurements;

/// <summary>
/// The modular shell's pipe schedule: the shell material's allowable stress at the design
/// temperature, the wall the design pressure needs on a pipe of the size's outside diameter, and
/// the lightest schedule of the size (DesignSize: schedules 40 to 160) whose wall, less the mill
/// tolerance, holds it.
/// </summary>
public partial class AreaCalculator2
{
    private static readonly int[] ScheduleNumbers = { 40, 60, 80, 100, 120, 140, 160 };

    /// <summary>
    /// The allowable stress in psi of carbon steel or, for a stainless shell, 316L, from the
    /// material table SizeCatalog holds; the temperature is in °F, or in °C when inFahrenheit is
    /// false.
    /// </summary>
    internal static double GetDesignTemperatureFactor(double temperature, bool isCarbonSteel, bool inFahrenheit)
    {
        MetalMatlCodes code = isCarbonSteel ? MetalMatlCodes.Carbon_Steel : MetalMatlCodes.m316L_SS;
        MetalMatlCode material = MetalMatlCode.CachedMetalMatlCode.First(m => m.Code == code);
        var designTemperature = new Temperature(inFahrenheit ? TemperatureType.Fahrenheit : TemperatureType.Celsius, temperature);
        return SizeCatalog.getSpiralMatlProperty(material, designTemperature).Convert(PressureType.PoundPerSquareInchGauge);
    }

    /// <summary>
    /// The wall thickness in inches a straight pipe needs under internal pressure:
    /// t = P·D / 2(S·E + P·Y), with the coefficient Y 0.4 up to 900 °F, 0.5 at 950 °F and 0.7
    /// above. Example: 150 psig on a 4.5 in pipe at 20000 psi and E 1 needs 0.0168 in.
    /// </summary>
    internal static double ComputeDesignPressure(double pressurePsig, double temperatureF, double outsideDiameter, double allowableStress,
        double qualityFactor)
    {
        double y = temperatureF <= 900d ? 0.4 : temperatureF <= 950d ? 0.5 : 0.7;
        return pressurePsig*outsideDiameter/(2d*(allowableStress*qualityFactor + pressurePsig*y));
    }

    /// <summary>
    /// Sets index to the schedule number of the first listed wall (schedule 40 first) that, times
    /// the margin for the mill tolerance, is at least the required thickness; a wall of 0 is a
    /// schedule the size does not come in. When no wall holds, index is left as it was.
    /// </summary>
    internal static void GetModelPressureIndex(double requiredThickness, double margin, double[] walls, ref int index)
    {
        for (int i = 0; i < walls.Length && i < ScheduleNumbers.Length; i++)
        {
            if (walls[i] > 0d && walls[i]*margin >= requiredThickness)
            {
                index = ScheduleNumbers[i];
                return;
            }
        }
    }
}
