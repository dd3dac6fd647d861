// Stand-in for the outside Sequencing library (Sequencing.dll), which no registry serves: the
// enumerations the program names, with the members its files call. Written from the callers.
namespace Sequencing
{
    /// <summary>Plate models the sequencer knows, by model code: two letters for the series and
    /// D (diagonal flow) or P (parallel flow) for the gasket; every series the tool offers
    /// (SEQ_GUI.HxModels) in both, as ModelIdentifier asks them. The screens read a model of 0 as
    /// none, so the codes start at 1.</summary>
    public enum Model
    {
        GCD = 1, GCP, GFD, GFP, GLD, GLP, GMD, GMP, GTD, GTP, GWD, GWP, GXD, GXP,
        SXD, SXP, UMD, UMP, UNP, UXD, UXP, YLD, YLP, EXD, EXP
    }

    /// <summary>The flow on a port: hot or cold, inlet or outlet, first or second pass end.</summary>
    public enum tFlwType
    {
        ftNone = 0,
        ftHI1, ftHI2, ftHO1, ftHO2, ftCI1, ftCI2, ftCO1, ftCO2,
        Invalid,
        HotInlet1 = ftHI1, HotInlet2 = ftHI2, HotOutlet1 = ftHO1, HotOutlet2 = ftHO2,
        ColdInlet1 = ftCI1, ColdInlet2 = ftCI2, ColdOutlet1 = ftCO1, ColdOutlet2 = ftCO2
    }

    /// <summary>The side a channel carries.</summary>
    public enum ChannelType
    {
        None = 0,
        Hot,
        Cold
    }
}
