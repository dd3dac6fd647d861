/// <summary>
/// A HeatExchangerModel subtype that declares no members of its own.
/// </summary>
internal sealed class TubeFlowSet : HeatExchangerModel
{
}
