/// <summary>
/// A platecoil style (one of the five HeatExchangerGeometry.CreateNozzles lists) as the report's
/// sketches number it.
/// </summary>
public partial class ErrorDetail
{
    /// <summary>1 to 5, in the order of the style list, as LayoutSketch and ModelImageSketch switch on them.</summary>
    public int PlateDesign
    {
        get { return NumericCode - (int)ErrorCode2.FixDpDepth2Length + 1; }
    }
}
