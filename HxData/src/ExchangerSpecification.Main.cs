/// <summary>
/// The sides of the input under the name the results window (ExchangerDataForm) reads, and the
/// platecoil input the platecoil form (ConversionForm) saves with a run.
/// </summary>
public partial class ExchangerSpecification
{
    public ChannelSpec[] Streams { get { return Sides; } }

    /// <summary>
    /// A spiral request carries the spiral's options (the window's details tab shows them for a
    /// spiral only).
    /// </summary>
    public bool HasOptions { get { return IsSpiral; } }

    public HxRemoting.Input.v2.plateCoilInput ToRemoteInput() { return ToPlateCoilInput(); }
}
