/*
 * Computes a hydraulic-diameter length from two wall thicknesses, a core diameter, a channel
 * spacing and a pass count. The defaults variant first derives the outer diameter from a layer
 * count.
 */
using System;
using Measurements;

internal sealed class HydraulicGeometry
{
    public double[] PrimaryValues { get; set; }
    public double[] SecondaryValues { get; set; }

    internal static Length CalculateHydraulicDiameter(Length[] thicknesses, Length coreDiameter, Length spacing, Length length, int passes, Length outerDiameter=null)
    {
        // Without an outer diameter, 2.4 m is used.
        if (outerDiameter == null)
        {
            outerDiameter = new Length(LengthType.Meter, 2.4d);
        }
        var t = new[] {thicknesses[0].Convert(LengthType.Meter), thicknesses[1].Convert(LengthType.Meter)};
        var o1 = coreDiameter.Convert(LengthType.Meter);
        var otubeID = outerDiameter.Convert(LengthType.Meter);
        var ospacing = spacing.Convert(LengthType.Meter);
        return new Length(LengthType.Meter,(2*Math.PI*(Math.Pow(otubeID,2) - Math.Pow(o1 - t[0] - t[1],2))) / (4*passes*(t[0] + t[1] + (2*ospacing))));
    }

    /// <summary>
    /// Outer diameter = 2·(layers + 0.5)·(t0 + t1 + 2s) + core. Example: 5 layers, 1 mm walls and 4
    /// mm spacing give 11·10 = 110 mm plus the core.
    /// </summary>
    internal static Length CalculateHydraulicDiameterWithDefaults(Length[] thicknesses, Length coreDiameter, Length spacing, Length length, int passes, int layers = 5)
    {
        var g = (2 * (layers + 0.5) * (thicknesses[0] + thicknesses[1] + (2 * spacing))) + coreDiameter;
        return CalculateHydraulicDiameter(thicknesses,coreDiameter,spacing,length,passes,g);
    }
}
