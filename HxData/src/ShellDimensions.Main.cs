using Measurements;

/// <summary>
/// The shell under the names the results window (ExchangerDataForm) reads and writes, in the order
/// of its fields: the outside diameter (derived, so only shown), the inside diameter, the wall
/// thickness and the length.
/// </summary>
public partial class ShellDimensions
{
    public Length EdgeLength { get { return OutsideDiameter; } }

    public Length EdgeOffset { get { return InsideDiameter; } set { InsideDiameter = value; } }

    public Length CornerWidth { get { return Thickness; } set { Thickness = value; } }

    public Length CornerHeight { get { return Length; } set { Length = value; } }
}
