/// <summary>
/// The unit a sketch length (Dimension, Measurement2) is given in: millimetres, inches or drawing
/// pixels. The drawing code spells each unit several ways; every spelling names one of the three.
/// </summary>
public enum DimensionUnit
{
    Millimeter = 0,
    Millimeters = Millimeter,
    Millimetres = Millimeter,
    MILLIMETERS = Millimeter,
    mm = Millimeter,
    MM = Millimeter,
    metric = Millimeter,
    Metric = Millimeter,
    Native = Millimeter,

    Inch = 1,
    Inches = Inch,
    INCHES = Inch,
    IN = Inch,
    @in = Inch,
    imperial = Inch,
    Imperial = Inch,
    Sixteenths = Inch,
    Fraction = Inch,
    Centimeters = Inch,
    Display = Inch,
    AFFICHAGE = Inch,
    BLANC = Inch,
    Font = Inch,
    SQUARE = Inch,
    DPI75 = Inch,
    DPI50 = Inch,
    GeometryMeasure_Inches = Inch,
    GeometryMeasure_UsMiles = Inch,
    pix = Inch,
    m = Inch,

    Pixel = 2,
    Pixels = Pixel,
    mmpix = Pixel,
    Scaled = Pixel,
    None = Pixel,
}
