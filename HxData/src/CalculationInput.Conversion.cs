using System.Collections.Generic;
using Measurements;

/// <summary>
/// Which platecoil sides carry the heat, as bits the platecoil report tests: the shell (tank) side
/// only, both, or the tube side only when the alternate temperature is used.
/// </summary>
[System.Flags]
public enum CoilSides
{
    Shell = 1,
    Tube = 2,
    Both = Shell | Tube,
    Single = Shell,
    Double = Both,
    DoubleAlternate = Tube
}

/// <summary>
/// The platecoil request as the platecoil form (ConversionForm) fills it from its boxes: the tank,
/// its fluids' temperatures, the platecoil's options and the sizes to try.
/// </summary>
public partial class CalculationInput
{
    public ConversionMode Mode { get; set; }
    public Length ConeHeight { get; set; }
    public Length Diameter { get; set; }
    public Length CylinderLength { get; set; }
    public Length ReferenceLength { get; set; }
    public Length CapHeight { get; set; }
    public Volume Volume { get; set; }
    public Length WallThickness { get; set; }
    public Length Clearance { get; set; }
    public bool Immersion { get; set; }
    public bool OptionEnabled { get; set; }

    public Temperature Temperature { get; set; }
    public Velocity Velocity { get; set; }
    public Temperature HotTemperature { get; set; }
    public Temperature InletTemperature { get; set; }
    public Temperature ColdTemperature { get; set; }
    public Temperature TargetTemperature { get; set; }
    public Temperature DefaultTemperature { get; set; }
    public bool ColdBelowHot { get; set; }
    public HeatUnit HeatUnit { get; set; }
    public HeatUnit SecondHeatUnit { get; set; }
    public bool AltHeat { get; set; }
    public Temperature AltTemperature { get; set; }
    public bool UseMassFlow { get; set; }
    public CoilSides Sides { get; set; }
    public Time Time { get; set; }

    public bool Agitated { get; set; }
    public Length FourthLength { get; set; }
    public int Count { get; set; }

    public HxResistance Resistance { get; set; }
    public Pressure Pressure { get; set; }
    public string Certification { get; set; }
    public LabelledItem Geometry { get; set; }
    public LabelledItem Style { get { return Geometry; } set { Geometry = value; } }
    public bool IsSpecialGeometry { get; set; }
    public List<Length> Thicknesses { get; set; }
    public List<PlatecoilCatalog.PlateDimension> PlateLengths { get; set; }
    public List<PlatecoilCatalog.PlateDimension> PlateWidths { get; set; }

    public bool IsRefreshPending { get; set; }
    public int RunNumber { get; set; }
    public bool ExportResults { get; set; }
    public bool IsPreview { get; set; }
    public CustomerDetails Customer { get; set; }
}
