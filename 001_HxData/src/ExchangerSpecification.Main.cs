/// <summary>
/// The sides of the input under the name the results window (ExchangerDataForm) reads, and the
/// platecoil input the platecoil form (ConversionForm) saves with a run.
/// </summary>
public partial class ExchangerSpecification
{
    public ChannelSpec[] Streams { get { return Sides; } }

    public HxRemoting.Input.v2.plateCoilInput ToRemoteInput() { return ToPlateCoilInput(); }
}
