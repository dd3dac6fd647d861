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
    public Stage2 Position
    {
        get
        {
            Common.NozzleFlow flow = Flow;
            // Maps by name, and any Flow value not listed reads back as NotSet.
            switch (flow)
            {
                case Common.NozzleFlow.HotInlet:
                    return Stage2.HotInlet;
                case Common.NozzleFlow.HotOutlet:
                    return Stage2.HotOutlet;
                case Common.NozzleFlow.ColdInlet:
                    return Stage2.ColdInlet;
                case Common.NozzleFlow.ColdOutlet:
                    return Stage2.ColdOutlet;
                case Common.NozzleFlow.NotSet:
                    return Stage2.NotSet;
                case Common.NozzleFlow.Other:
                    return Stage2.Other;
                default:
                    return Stage2.NotSet;
            }
        }
        set
        {
            Stage2 stage = value;
            // There is no default case, so an unlisted Stage2 value leaves Flow unchanged.
            switch (stage)
            {
                case Stage2.NotSet:
                    Flow = Common.NozzleFlow.NotSet;
                    break;
                case Stage2.HotInlet:
                    Flow = Common.NozzleFlow.HotInlet;
                    break;
                case Stage2.HotOutlet:
                    Flow = Common.NozzleFlow.HotOutlet;
                    break;
                case Stage2.ColdInlet:
                    Flow = Common.NozzleFlow.ColdInlet;
                    break;
                case Stage2.ColdOutlet:
                    Flow = Common.NozzleFlow.ColdOutlet;
                    break;
                case Stage2.Other:
                    Flow = Common.NozzleFlow.Other;
                    break;
            }
        }
    }
}
