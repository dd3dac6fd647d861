/// <summary>
/// Exposes the base members Diameter and Flow as a flow amount and a Common.NozzleFlow.
/// </summary>
public class NozzleFlowSetting : FlowNozzle2<object>
{
    public NozzleFlowSetting()
    {
        // Payload starts as a fresh object instead of null.
        Payload = new object();
    }


    /// <summary>
    /// Amount stores its value in the base Diameter member, so writing either one changes what the
    /// other returns.
    /// </summary>
    public double Amount
    {
        get { return Diameter; }
        set { Diameter = value; }
    }

    /// <summary>
    /// Each of the six listed Flow values is returned unchanged, and any other value reads back as
    /// NotSet, so Position only yields those six.
    /// </summary>
    public Common.NozzleFlow Position
    {
        get 
        { 
            switch (Flow)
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
        // Each listed value is written to Flow as is, e.g. setting HotOutlet stores HotOutlet.
        set 
        {
            Common.NozzleFlow selection = value;
            switch (selection)
            {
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
                case Common.NozzleFlow.NotSet:
                    Flow = Common.NozzleFlow.NotSet;
                    break;
                // A value that is not listed leaves Flow unchanged.
                default:
                    break;
            }
        }
    }
}
