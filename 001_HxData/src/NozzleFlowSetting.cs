/// <summary>
/// Exposes the base members udn and udo as a flow amount and a Common.NozzleFlow.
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

    public Common.NozzleFlow Position
    {
        get 
        { 
            // One-to-one mapping. Any value that is not listed reads back as NotSet.
            switch (base.udo)
            {
                case Common.NozzleFlow.ColdInlet:
                    return Common.NozzleFlow.ColdInlet;
                case Common.NozzleFlow.ColdOutlet:
                    return Common.NozzleFlow.ColdOutlet;                    
                case Common.NozzleFlow.HotInlet:
                    return Common.NozzleFlow.HotInlet;
                case Common.NozzleFlow.HotOutlet:
                    return Common.NozzleFlow.HotOutlet;
                case Common.NozzleFlow.NotSet:
                    return Common.NozzleFlow.NotSet;
                case Common.NozzleFlow.Other:
                    return Common.NozzleFlow.Other;
                default:
                    return Common.NozzleFlow.NotSet;

            }
        }
        set 
        {
            Common.NozzleFlow selection = value;
            switch (selection)
            {
                case Common.NozzleFlow.HotInlet:
                    udo = Common.NozzleFlow.HotInlet;
                    break;
                case Common.NozzleFlow.HotOutlet:
                    udo = Common.NozzleFlow.HotOutlet;
                    break;
                case Common.NozzleFlow.ColdInlet:
                    udo = Common.NozzleFlow.ColdInlet;
                    break;
                case Common.NozzleFlow.ColdOutlet:
                    udo = Common.NozzleFlow.ColdOutlet;
                    break;
                case Common.NozzleFlow.Other:
                    udo = Common.NozzleFlow.Other;
                    break;
                case Common.NozzleFlow.NotSet:
                    udo = Common.NozzleFlow.NotSet;
                    break;
                // A value that is not listed leaves udo unchanged.
                default:
                    break;
            }
        }
    }
}
