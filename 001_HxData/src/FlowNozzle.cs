/// <summary>
/// FlowRate and Position re-expose base members under other names and types.
/// </summary>
public class FlowNozzle : FlowNozzle2<object>
{
    public FlowNozzle()
    {
        // Payload is never null after construction.
        Payload = new object();
    }
    static FlowNozzle()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    public double FlowRate
    {
        // The flow rate is stored in Diameter, so setting either changes both, with no conversion.
        get { return Diameter; }
        set { Diameter = value; }
    }
    public FlowPosition Position
    {
        get
        {
            Common.NozzleFlow flow = Flow;
            // Maps by name, and any Flow value not listed reads back as NotSet.
            switch (flow)
            {
                case Common.NozzleFlow.HotInlet:
                    return FlowPosition.HotInlet;
                case Common.NozzleFlow.HotOutlet:
                    return FlowPosition.HotOutlet;
                case Common.NozzleFlow.ColdInlet:
                    return FlowPosition.ColdInlet;
                case Common.NozzleFlow.ColdOutlet:
                    return FlowPosition.ColdOutlet;
                case Common.NozzleFlow.NotSet:
                    return FlowPosition.NotSet;
                case Common.NozzleFlow.Other:
                    return FlowPosition.Other;
                default:
                    return FlowPosition.NotSet;
            }
        }
        set
        {
            FlowPosition stage = value;
            // There is no default case, so an unlisted FlowPosition value leaves Flow unchanged.
            switch (stage)
            {
                case FlowPosition.NotSet:
                    Flow = Common.NozzleFlow.NotSet;
                    break;
                case FlowPosition.HotInlet:
                    Flow = Common.NozzleFlow.HotInlet;
                    break;
                case FlowPosition.HotOutlet:
                    Flow = Common.NozzleFlow.HotOutlet;
                    break;
                case FlowPosition.ColdInlet:
                    Flow = Common.NozzleFlow.ColdInlet;
                    break;
                case FlowPosition.ColdOutlet:
                    Flow = Common.NozzleFlow.ColdOutlet;
                    break;
                case FlowPosition.Other:
                    Flow = Common.NozzleFlow.Other;
                    break;
            }
        }
    }
}
