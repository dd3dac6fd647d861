using Measurements;

/// <summary>
/// A platecoil result under the names the platecoil form (ConversionForm) reads and fills: the
/// tank side is the shell side, the platecoil side the tube side; a chosen coil size keeps its
/// width and length, its count, its total area and its price.
/// </summary>
public partial class CalculationResult
{
    public SizingResult TankSideResult { get { return ShellSide; } set { ShellSide = value; } }
    public SizingResult PlatecoilSideResult { get { return TubeSide; } set { TubeSide = value; } }
    public Length CoilWidth { get { return PlatecoilWidth; } set { PlatecoilWidth = value; } }
    public Length CoilLength { get { return PlatecoilLength; } set { PlatecoilLength = value; } }
    public Length MaxThickness { get { return PlatecoilLength; } set { PlatecoilLength = value; } }
    public Length MinThickness { get { return PlatecoilWidth; } set { PlatecoilWidth = value; } }
    public Area TotalArea { get { return HeatTransferArea; } set { HeatTransferArea = value; } }
    public Money Material { get { return Price; } set { Price = value; } }
    /// <summary>How many platecoils the result takes.</summary>
    public int LayerCount { get; set; }
    public int PlateCount { get { return LayerCount; } set { LayerCount = value; } }
    /// <summary>The tank's wetted surface and its volume.</summary>
    public Area SurfaceArea { get; set; }
    public Volume TankVolume { get; set; }
}
