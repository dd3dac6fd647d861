using Measurements;

/// <summary>
/// The tank of the platecoil form (ConversionForm): its shape and lengths as the form enters them,
/// with the volume and liquid level worked out through Tank, the tank of the other platecoil form.
/// </summary>
public class AreaCalculator
{
    public ConversionMode Mode { get; set; }
    /// <summary>The tank's height (the cone height of a cone-bottom tank).</summary>
    public Length ConeHeight { get; set; }
    public Length Diameter { get; set; }
    /// <summary>The third length: depth of a box, cylinder length of a horizontal tank.</summary>
    public Length CylinderLength { get; set; }
    /// <summary>The straight part above the cone of a cone-cylinder tank.</summary>
    public Length ExtraLength { get; set; }
    /// <summary>The entered liquid volume.</summary>
    public Volume Volume { get; set; }
    /// <summary>The liquid level.</summary>
    public Length Level { get; set; }
    public Volume FullVolume { get; set; }
    public Volume LevelVolume { get; set; }

    /// <summary>The tank's volume, or at atLevel the volume up to the liquid level; null for a shape Tank does not compute.</summary>
    public static Volume ComputeVolume(AreaCalculator calculator, bool atLevel)
    {
        return Tank.ComputeVolume(ToTank(calculator), atLevel);
    }

    /// <summary>The liquid level that holds the entered volume.</summary>
    public static Length CalculateLevel(AreaCalculator calculator)
    {
        Tank tank = ToTank(calculator);
        tank.Volume = Tank.ComputeVolume(tank, false);
        tank.MaxVolume = calculator.Volume;
        return Tank.ComputeLevel(tank);
    }

    private static Tank ToTank(AreaCalculator calculator)
    {
        Tank tank = new Tank();
        tank.Height = calculator.ConeHeight ?? new Length();
        tank.Diameter = calculator.Diameter ?? new Length();
        tank.Depth = calculator.CylinderLength ?? new Length();
        tank.Width = calculator.ExtraLength ?? new Length();
        tank.Level = calculator.Level ?? new Length();
        tank.Shape = ToShape(calculator.Mode);
        return tank;
    }

    /// <summary>The Tank shape of a tank shape of the form.</summary>
    internal static AreaCategory ToShape(ConversionMode mode)
    {
        switch (mode)
        {
            case ConversionMode.Box: return AreaCategory.Rectangular;
            case ConversionMode.Cone: return AreaCategory.VerticalCylinder;
            case ConversionMode.ConeCylinder: return AreaCategory.ConeBottom;
            case ConversionMode.Dished: return AreaCategory.DishedBottom;
            case ConversionMode.Horizontal: return AreaCategory.HorizontalCylinder;
            case ConversionMode.PartialFill: return AreaCategory.DishedEnds;
            default: return AreaCategory.Irregular;
        }
    }
}
