using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using HxMiddleLayer.Spiral;
using Measurements;

/// <summary>
/// The construction formulas the spiral construction calls (HxCostApiMl.Main here, and the
/// AreaCalculator2 version through AreaCalculator2.Spiral.cs): thicknesses, masses, bolts and
/// the other costs.
/// </summary>
public partial class SpiralCostCalculator
{
    /// <summary>The parts database's standard plate thicknesses (PlateThickness rows in mm), thinnest first.</summary>
    internal static List<Length> GetStandardThicknesses()
    {
        return EntityQueryBase.GetAll().GetAll<PlateThickness>().Where(t => t.IsMM).Select(t => t.Thickness)
            .OrderBy(t => t.Convert(LengthType.MilliMeter)).ToList();
    }

    /// <summary>
    /// The thinnest of the thicknesses that is not below the required one. A requirement above
    /// all of them is kept as it is.
    /// </summary>
    internal static Length RoundUpToStandardThickness(Length required, List<Length> thicknesses)
    {
        var mm = required.Convert(LengthType.MilliMeter);
        return thicknesses.Where(t => t.Convert(LengthType.MilliMeter) >= mm).OrderBy(t => t.Convert(LengthType.MilliMeter))
            .FirstOrDefault() ?? required;
    }

    /// <summary>Mass of a ring of the given length between two diameters: π/4 × (D² − d²) × L × density.</summary>
    internal static Mass CalculateWeight(Length length, Length innerDiameter, Length outerDiameter, MetalMatlCode material)
    {
        double d = innerDiameter.Convert(LengthType.Meter), D = outerDiameter.Convert(LengthType.Meter);
        return new Mass(MassType.KiloGrams,
            Math.PI/4.0*(D*D - d*d)*length.Convert(LengthType.Meter)*material.Density.Convert(DensityType.KG_MT3));
    }

    /// <summary>
    /// The two plates, each area/width/2 long, are wound together round the core, so the ring
    /// between core and spiral holds their length times one turn's pitch (both channels and both
    /// plates): π/4 × (D² − d²) = L × (s1 + s2 + 2t). The gap (mm) is the clearance to the shell
    /// on each side.
    /// </summary>
    internal static Length CalculateSpiralOuterDiameter(Area area, Length coreDiameter, Length channelSpacing1, Length channelSpacing2,
        Length plateThickness, Length plateWidth, double gap)
    {
        double plateLength = area.Convert(AreaType.MeterSqrd)/plateWidth.Convert(LengthType.Meter)/2.0;
        double pitch = channelSpacing1.Convert(LengthType.Meter) + channelSpacing2.Convert(LengthType.Meter) +
                       2.0*plateThickness.Convert(LengthType.Meter);
        double d = coreDiameter.Convert(LengthType.Meter);
        return new Length(LengthType.Meter, Math.Sqrt(d*d + 4.0/Math.PI*plateLength*pitch) + 2.0*gap/1000.0);
    }

    /// <summary>
    /// The lining of one carbon steel end cover: a disc of the cover's diameter in the plate
    /// material, of the thinnest standard thickness.
    /// </summary>
    internal static Mass CalculateEndCoverLiningWeight(Length shellLength, Length plateWidth, Length coverDiameter, MetalMatlCode material)
    {
        return CalculateWeight(GetStandardThicknesses().First(), new Length(LengthType.Meter, 0.0), coverDiameter, material);
    }

    /// <summary>
    /// Centre deflection of a flat round cover simply supported at its rim under uniform pressure:
    /// w = (5 + ν) p a⁴ / (64 (1 + ν) D), with D = E t³ / (12 (1 − ν²)) and ν = 0.3 for steel.
    /// </summary>
    internal static Length CalculateCoverDisplacement(Pressure pressure, Length supportDiameter, Length thickness, Pressure elasticModulus)
    {
        const double nu = 0.3;
        double a = supportDiameter.Convert(LengthType.MilliMeter)/2.0, t = thickness.Convert(LengthType.MilliMeter);
        double rigidity = elasticModulus.Convert(PressureType.MegapascalsGauge)*t*t*t/(12.0*(1.0 - nu*nu));
        return new Length(LengthType.MilliMeter,
            (5.0 + nu)*pressure.Convert(PressureType.MegapascalsGauge)*Math.Pow(a, 4.0)/(64.0*(1.0 + nu)*rigidity));
    }

    /// <summary>
    /// Bolts the covers need to hold the pressure on the shell's cross-section, each the largest
    /// bolt diameter of the parts database at carbon steel's allowable stress at the temperature.
    /// </summary>
    internal static int GetRequiredBoltCount(int coverCount, Length shellDiameter, Pressure pressure, Temperature temperature)
    {
        double load = pressure.Convert(PressureType.MegapascalsGauge)*Math.PI/4.0*Math.Pow(shellDiameter.Convert(LengthType.MilliMeter), 2.0);
        double bolt = GetClampingBoltDiameter().Convert(LengthType.MilliMeter);
        double stress = EntityQueryBase.GetAll().GetAll<MetalMatlCode>().First(m => m.Code == MetalMatlCodes.Carbon_Steel)
            .MatlAllowableStress.GetPressure(temperature).Convert(PressureType.MegapascalsGauge);
        return coverCount*RoundUpToFour(load/(stress*Math.PI/4.0*bolt*bolt));
    }

    /// <summary>
    /// Bolts round the bolt circle (the middle of the rim) at no more than the pitch that keeps
    /// the rim tight between them, 2d + 6t/(m + 0.5), with gasket factor m = 3.
    /// </summary>
    internal static int GetMinimumBoltCount(int coverCount, Length rimThickness, Length shellDiameter)
    {
        double t = rimThickness.Convert(LengthType.MilliMeter);
        double maximumPitch = 2.0*GetClampingBoltDiameter().Convert(LengthType.MilliMeter) + 6.0*t/3.5;
        return coverCount*RoundUpToFour(Math.PI*(shellDiameter.Convert(LengthType.MilliMeter) + t)/maximumPitch);
    }

    private static Length GetClampingBoltDiameter()
    {
        return EntityQueryBase.GetAll().GetAll<BoltDiameterCode>().Select(b => b.GetBoltDiameter())
            .OrderByDescending(b => b.Convert(LengthType.MilliMeter)).First();
    }

    /// <summary>Flange bolts come in fours; at least four.</summary>
    private static int RoundUpToFour(double count)
    {
        return Math.Max(4, 4*(int)Math.Ceiling(count/4.0));
    }

    /// <summary>
    /// The diaphragm under a stiffened cover: a disc whose radius is the rib length, of the rib
    /// thickness, at the cover material's price. A carbon steel cover has its lining instead.
    /// </summary>
    internal static Pricing2 CoverRibCost(Length ribLength, Length ribThickness, Density density, Pricing2 coverMaterialPrice,
        bool isCarbonSteelCover)
    {
        if (isCarbonSteelCover)
            return new Pricing2();
        double mass = Math.PI*Math.Pow(ribLength.Convert(LengthType.Meter), 2.0)*ribThickness.Convert(LengthType.Meter)*
                      density.Convert(DensityType.KG_MT3);
        return coverMaterialPrice*mass;
    }

    /// <summary>
    /// Weld consumables per metre of the welds the construction adds: the two shell-to-flange
    /// seams, both sides of each rib, and the plate edges of each channel closed by welding.
    /// </summary>
    internal static Pricing2 SpiralAccessoryCost(double shellOutsideDiameter, double plateWidth, double flangeThickness, int ribCount,
        double area, ChannelClosure side1Closure, ChannelClosure side2Closure)
    {
        double weldedEdges = 2 - ClassifyChannelClosure(side1Closure) - ClassifyChannelClosure(side2Closure);
        double weldLength = 2.0*Math.PI*(shellOutsideDiameter + flangeThickness)/1000.0 + ribCount*shellOutsideDiameter/1000.0 +
                            weldedEdges*area/(plateWidth/1000.0)/2.0;
        return (Pricing2)(weldLength*12.0);
    }

    /// <summary>The pressure test: filling, holding and draining grow with the plate width; other than carbon steels need pickling after it.</summary>
    internal static Pricing2 SpiralTestCost(Length plateWidth, MetalMatlCode plateMaterial)
    {
        double cost = 250.0 + 250.0*plateWidth.Convert(LengthType.Meter);
        if (plateMaterial.Code != MetalMatlCodes.Carbon_Steel && plateMaterial.Code != MetalMatlCodes.P265GH &&
            plateMaterial.Code != MetalMatlCodes.SA_516_70)
            cost *= 1.5;
        return (Pricing2)cost;
    }

    /// <summary>
    /// Drawings and calculations: one set per order, shared by its units; a cover with ribs and a
    /// GOST design each need their own calculation.
    /// </summary>
    internal static Pricing2 SpiralEngineeringDocumenmtation(int ribCount, MetalMatlCode plateMaterial, EngineeringStandards standard,
        int totalUnits)
    {
        double cost = 600.0;
        if (ribCount > 0)
            cost += 300.0;
        if (standard == EngineeringStandards.GostR52857)
            cost += 300.0;
        return (Pricing2)(cost/Math.Max(1, totalUnits));
    }

    /// <summary>
    /// The pressure equipment approval, by the larger side's volume: up to 25 l an exchanger
    /// needs none, up to 400 l the lower and above it the higher inspection.
    /// </summary>
    internal static Pricing2 SpiralApprovalCost(ProductionLocation location, double side1Liters, double side2Liters)
    {
        double liters = Math.Max(side1Liters, side2Liters);
        return (Pricing2)(liters <= 25.0 ? 0.0 : liters <= 400.0 ? 400.0 : 900.0);
    }

    internal static Pricing2 PackingCost(Area area)
    {
        double m2 = area.Convert(AreaType.MeterSqrd);
        return (Pricing2)(m2 < 10.0 ? 150.0 : m2 < 30.0 ? 250.0 : m2 < 100.0 ? 450.0 : 800.0);
    }
}
