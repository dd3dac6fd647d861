global using Nozzle2 = NozzleInfo;

using Common;

/// <summary>
/// Nozzle2 is the name the sized-exchanger code (AreaCalculator2.GetNozzles, FlangeSpec, the
/// results window) gives NozzleInfo, the same nozzle; these are the members only those callers read:
/// whether it is optional, its cost, the flow and location under their long names, the length
/// FlangeSpec shows, and the part numbers the modular costing fills in (mf...).
/// </summary>
public partial class NozzleInfo
{
    public bool IsOptional { get; set; }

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
    public Measurements.Length length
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
}
