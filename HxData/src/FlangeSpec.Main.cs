using Common;

/// <summary>
/// A nozzle position's flange under the names the results window (ExchangerDataForm) reads: the
/// nozzle it holds and its flow.
/// </summary>
public partial class FlangeSpec
{
    public Nozzle2 Nozzle { get { return Payload; } set { Payload = value; } }

    public NozzleFlow NozzleFlow { get { return Flow; } }
}
