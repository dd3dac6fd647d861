/// <summary>
/// Exposes the base members udn and udo as a flow amount and a FlowPosition.
/// </summary>
public class NozzleFlowSetting : NozzleHolder<object>
{
    public NozzleFlowSetting()
    {
        // udp starts as a fresh object instead of null.
        udp = new object();
    }


    public double Amount
    {
        // The value is stored as given.
        get { return base.udn; }
        set { udn = value; }
    }

    public FlowPosition Position
    {
        get 
        { 
            // One-to-one mapping. Any value that is not listed reads back as NotSet.
            switch (base.udo)
            {
                case Common.NozzleFlow.ColdInlet:
                    return FlowPosition.ColdInlet;
                case Common.NozzleFlow.ColdOutlet:
                    return FlowPosition.ColdOutlet;                    
                case Common.NozzleFlow.HotInlet:
                    return FlowPosition.HotInlet;
                case Common.NozzleFlow.HotOutlet:
                    return FlowPosition.HotOutlet;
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
            FlowPosition selection = value;
            switch (selection)
            {
                case FlowPosition.HotInlet:
                    udo = Common.NozzleFlow.HotInlet;
                    break;
                case FlowPosition.HotOutlet:
                    udo = Common.NozzleFlow.HotOutlet;
                    break;
                case FlowPosition.ColdInlet:
                    udo = Common.NozzleFlow.ColdInlet;
                    break;
                case FlowPosition.ColdOutlet:
                    udo = Common.NozzleFlow.ColdOutlet;
                    break;
                case FlowPosition.Other:
                    udo = Common.NozzleFlow.Other;
                    break;
                case FlowPosition.NotSet:
                    udo = Common.NozzleFlow.NotSet;
                    break;
                // A value that is not listed leaves udo unchanged.
                default:
                    break;
            }
        }
    }
}
