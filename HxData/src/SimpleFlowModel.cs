/// <summary>
/// Sealed HeatExchangerModel subtype adding nothing beyond an empty constructor.
/// </summary>
internal sealed class SimpleFlowModel : HeatExchangerModel
{
    public SimpleFlowModel()
    {
    }
}
