/// <summary>
/// Adapts the generic FlowNozzle2 base with a plain object payload and exposes two facade
/// properties over inherited state: FlowRate reads and writes Diameter, and Position maps Flow to
/// and from Common.NozzleFlow one listed value at a time. The static constructor registers the
/// cached assembly resolver once, before the first instance is created or a static member is used.
/// </summary>
public class FlowNozzle : FlowNozzle2<object>
{
    public FlowNozzle()
    {
        // Gives every default-constructed nozzle a non-null payload.
        Payload = new object();
    }
    static FlowNozzle()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    public double FlowRate
    {
        // FlowRate has no storage of its own, so setting FlowRate to 2.5 also makes Diameter 2.5,
        // and the reverse.
        get { return Diameter; }
        set { Diameter = value; }
    }
    public Common.NozzleFlow Position
    {
        get
        {
            Common.NozzleFlow flow = Flow;
            switch (flow)
            {
                case Common.NozzleFlow.HotInlet:
                    return Common.NozzleFlow.HotInlet;
                case Common.NozzleFlow.HotOutlet:
                    return Common.NozzleFlow.HotOutlet;
                case Common.NozzleFlow.ColdInlet:
                    return Common.NozzleFlow.ColdInlet;
                case Common.NozzleFlow.ColdOutlet:
                    return Common.NozzleFlow.ColdOutlet;
                case Common.NozzleFlow.NotSet:
                    return Common.NozzleFlow.NotSet;
                case Common.NozzleFlow.Other:
                    return Common.NozzleFlow.Other;
                // Any Flow value outside the six listed cases is reported as NotSet, so Position
                // can differ from Flow.
                default:
                    return Common.NozzleFlow.NotSet;
            }
        }
        set
        {
            Common.NozzleFlow stage = value;
            // There is no default case, so an unlisted Common.NozzleFlow value leaves Flow unchanged.
            switch (stage)
            {
                case Common.NozzleFlow.NotSet:
                    Flow = Common.NozzleFlow.NotSet;
                    break;
                case Common.NozzleFlow.HotInlet:
                    Flow = Common.NozzleFlow.HotInlet;
                    break;
                case Common.NozzleFlow.HotOutlet:
                    Flow = Common.NozzleFlow.HotOutlet;
                    break;
                case Common.NozzleFlow.ColdInlet:
                    Flow = Common.NozzleFlow.ColdInlet;
                    break;
                case Common.NozzleFlow.ColdOutlet:
                    Flow = Common.NozzleFlow.ColdOutlet;
                    break;
                case Common.NozzleFlow.Other:
                    Flow = Common.NozzleFlow.Other;
                    break;
            }
        }
    }
}
