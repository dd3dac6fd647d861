using Measurements;

/// <summary>
/// A cover plate's size as the results window (ExchangerDataForm) reads and writes it: its
/// thickness, the one length the plate carries.
/// </summary>
public partial class CoverPlateModel
{
    public Length Length { get { return Thickness; } set { Thickness = value; } }
}
