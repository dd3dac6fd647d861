/// <summary>
/// The place of a nozzle in the flow, as the nozzle settings show it; the members match
/// Common.NozzleFlow one to one.
/// </summary>
public enum FlowPosition
{
    NotSet = 0,
    HotInlet = 1,
    HotOutlet = 2,
    ColdInlet = 3,
    ColdOutlet = 4,
    Other = 5
}
