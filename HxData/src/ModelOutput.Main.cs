/// <summary>
/// What the results window (ExchangerDataForm) reads of a result's request as its features: the
/// spiral options and the modular options, as its tabs are kept for them.
/// </summary>
public partial class ModelOutput
{
    public ExchangerSpecification Features { get { return Input; } }
}
