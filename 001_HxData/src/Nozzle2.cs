using System.Collections.Generic;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
/// One nozzle of a sized exchanger, as AreaCalculator2.GetNozzles builds it: its connection,
/// material, nominal size and rating, weight, projection, where it sits (flow and location) and
/// its cost. FlangeSpec shows it; the modular costing fills in the part numbers (mf...).
/// </summary>
public class Nozzle2
{
    /// <summary>
    /// A new nozzle has an empty projection for the nozzle dialog to show, as NozzleInfo does.
    /// </summary>
    public Nozzle2()
    {
        Projection = new Length();
    }

    public ConnectionCode ConnectionCode { get; set; }

    public bool IsOptional { get; set; }

    public MetalMatlCode MatlCode { get; set; }

    public NominalSize NominalSize { get; set; }

    public RatingCode RatingCode { get; set; }

    public Mass Weight { get; set; }

    public Length Projection { get; set; }

    /// <summary>
    /// Whether the nozzle takes an elbow (the nozzle dialog's check box).
    /// </summary>
    public bool IsElbow { get; set; }

    public NozzleFlow Flow { get; set; }

    public NozzleLocation Location { get; set; }

    public Pricing Cost { get; set; }

    /// <summary>
    /// The modular costing reads the flow and location under these names.
    /// </summary>
    public NozzleFlow NozzleFlow
    {
        get { return Flow; }
    }

    public NozzleLocation NozzleLocation
    {
        get { return Location; }
    }

    /// <summary>
    /// The length FlangeSpec shows: the nozzle's projection.
    /// </summary>
    public Length length
    {
        get { return Projection; }
    }

    // Part numbers of the modular plate connection, plate fitting, threaded fitting and
    // reinforcement pad, set by the modular costing.
    public string mfPlateConnection { get; set; }

    public string mfPlateFitting { get; set; }

    public string mfPlateThreadFitting { get; set; }

    public string mfReinforcementPad { get; set; }

    /// <summary>
    /// Set on the plate connections that need a pipe welded on at the site.
    /// </summary>
    public bool HasPipe { get; set; }

    /// <summary>
    /// NozzleInfo.SetIsExtended's check for two neighbouring nozzles of a sized exchanger: when
    /// their flanges clash, the second one moves out to the staggered projection.
    /// </summary>
    public static void SetIsExtended(IEnumerable<FlangeInfo> flangeInfos, Nozzle2 nozzle1, Nozzle2 nozzle2,
        Length staggeredProjection, Length horizontalPortDistance)
    {
        var first = new NozzleInfo { NominalSize = nozzle1.NominalSize, RatingCode = nozzle1.RatingCode };
        var second = new NozzleInfo { NominalSize = nozzle2.NominalSize, RatingCode = nozzle2.RatingCode, Projection = nozzle2.Projection };
        NozzleInfo.SetIsExtended(flangeInfos, first, second, staggeredProjection, horizontalPortDistance);
        nozzle2.Projection = second.Projection;
    }
}
