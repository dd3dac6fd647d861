/// <summary>
/// The platecoil style as the report's sketches number it.
/// </summary>
public partial class CalculationInput
{
    /// <summary>
    /// 1 to 5 for the five styles of the style list (EntryKind.First to Fifth), as DimensionedSketch
    /// and LocationSketch switch on them.
    /// </summary>
    public int StyleNumber
    {
        get { return Geometry.Position - (int)EntryKind.First + 1; }
    }
}
