/// <summary>
/// The sides of the input under the name the results window (ExchangerDataForm) reads.
/// </summary>
public partial class ExchangerSpecification
{
    public ChannelSpec[] Streams { get { return Sides; } }
}
