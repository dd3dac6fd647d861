/*
 * Holds the inputs of a spiral design on top of its CalcState base: plate length and width,
 * spiral, core and shell diameters, shell thickness, flange and cover sizes, and on/off flags with
 * counts for optional items. The SpiralAnswer constructor and CreateConstructionAnswer move the
 * same eighteen values in opposite directions, so a design converted to an answer and back keeps
 * them. Shell and Fittings are set only through their properties and take part in neither
 * conversion. Every property is a plain get and set over its own field with no checks.
 */
using HxData.Model;
using HxRemoting.Output.v2;
using Measurements;

public partial class SpiralDesign : CalcState
{
    //
    // Shell - Backing store

    private ShellDimensions shell;

    //
    // Fittings - Backing store

    private Pricing2 fittings;

    //
    // SpiralPlateLength - Backing store

    private Measurements.Length spiralPlateLength;

    //
    // SpiralPlateWidth - Backing store

    private Measurements.Length spiralPlateWidth;

    //
    // ExternalSpiralDiameter - Backing store

    private Measurements.Length externalSpiralDiameter;

    //
    // CoreDiameter - Backing store

    private Measurements.Length coreDiameter;

    //
    // ShellOutsideDiameter - Backing store

    private Measurements.Length shellOutsideDiameter;

    //
    // ShellThickness - Backing store

    private Measurements.Length shellThickness;

    //
    // IsSpiralGroundingStrap - Backing store

    private bool isSpiralGroundingStrap;

    //
    // IsIsolierClips - Backing store

    private bool isIsolierClips;

    //
    // IsSpiralCostomizedNameplate - Backing store

    private bool isSpiralCostomizedNameplate;

    //
    // IsSpiralDrying - Backing store

    private bool isSpiralDrying;

    //
    // IsAnchorBolts - Backing store

    private bool isAnchorBolts;

    //
    // SpiralGroundingStrap - Backing store

    private int spiralGroundingStrap;

    //
    // IsolierClips - Backing store

    private int isolierClips;

    //
    // SpiralDrying - Backing store

    private int spiralDrying;

    //
    // AnchorBolts - Backing store

    private int anchorBolts;

    //
    // BodyFlangeWidth - Backing store

    private Measurements.Length bodyFlangeWidth;

    //
    // BodyFlangeThickness - Backing store

    private Measurements.Length bodyFlangeThickness;

    //
    // EndCoverThickness - Backing store

    private Measurements.Length endCoverThickness;

    /// <summary>
    /// Leaves every field at its default, so flags start false and counts at 0 until set.
    /// </summary>
    public SpiralDesign()
    {
    }

    /// <summary>
    /// The base constructor receives answer first, then the spiral fields are copied over; answer
    /// must not be null.
    /// </summary>
    public SpiralDesign(SpiralAnswer answer)
        : base(answer)
    {
        // The field order here matches CreateConstructionAnswer entry for entry, which makes it
        // easy to check that both lists stay the same when a field is added.
        SpiralPlateLength = answer.spiralPlateLength;
        IsSpiralGroundingStrap = answer.IsSpiralGroundingStrap;
        // ShellOutsideDiameter and ShellThickness are stored apart from Shell, whose outside
        // diameter is derived; setting one side does not update the other.
        ShellOutsideDiameter = answer.shellOutsideDiameter;
        CoreDiameter = answer.coreDiameter;
        IsAnchorBolts = answer.IsAnchorBolts;
        ExternalSpiralDiameter = answer.externalSpiralDiameter;
        SpiralPlateWidth = answer.spiralPlateWidth;
        // SpiralDrying is an int count and IsSpiralDrying its bool flag; both are copied
        // separately.
        SpiralDrying = answer.SpiralDrying;
        ShellThickness = answer.shellThickness;
        IsolierClips = answer.IsolierClips;
        IsIsolierClips = answer.IsIsolierClips;
        EndCoverThickness = answer.endCoverThickness;
        BodyFlangeWidth = answer.bodyFlangeWidth;
        SpiralGroundingStrap = answer.SpiralGroundingStrap;
        IsSpiralCostomizedNameplate = answer.IsSpiralCostomizedNameplate;
        IsSpiralDrying = answer.IsSpiralDrying;
        BodyFlangeThickness = answer.bodyFlangeThickness;
        AnchorBolts = answer.AnchorBolts;
    }

    #region Properties

    //
    // Shell

    public ShellDimensions Shell
    {
        // Not read by either conversion, so a design rebuilt from a SpiralAnswer has a null Shell
        // until one is assigned.
        set { shell = value; }
        get { return shell; }
    }

    //
    // Fittings

    public Pricing2 Fittings
    {
        // Like Shell, not carried through the SpiralAnswer conversions.
        set { fittings = value; }
        get { return fittings; }
    }

    //
    // SpiralPlateLength

    public Measurements.Length SpiralPlateLength
    {
        set { spiralPlateLength = value; }
        get { return spiralPlateLength; }
    }

    //
    // SpiralPlateWidth

    public Measurements.Length SpiralPlateWidth
    {
        set { spiralPlateWidth = value; }
        get { return spiralPlateWidth; }
    }

    //
    // ExternalSpiralDiameter

    public Measurements.Length ExternalSpiralDiameter
    {
        set { externalSpiralDiameter = value; }
        get { return externalSpiralDiameter; }
    }

    //
    // CoreDiameter

    public Measurements.Length CoreDiameter
    {
        set { coreDiameter = value; }
        get { return coreDiameter; }
    }

    //
    // ShellOutsideDiameter

    public Measurements.Length ShellOutsideDiameter
    {
        set { shellOutsideDiameter = value; }
        get { return shellOutsideDiameter; }
    }

    //
    // ShellThickness

    public Measurements.Length ShellThickness
    {
        set { shellThickness = value; }
        get { return shellThickness; }
    }

    //
    // IsSpiralGroundingStrap

    public bool IsSpiralGroundingStrap
    {
        // Each Is* flag is stored apart from its count below; no code here ties the count to the
        // flag, so a count can be nonzero while its flag is false.
        set { isSpiralGroundingStrap = value; }
        get { return isSpiralGroundingStrap; }
    }

    //
    // IsIsolierClips

    public bool IsIsolierClips
    {
        set { isIsolierClips = value; }
        get { return isIsolierClips; }
    }

    //
    // IsSpiralCostomizedNameplate

    public bool IsSpiralCostomizedNameplate
    {
        // The only flag without a matching count property.
        set { isSpiralCostomizedNameplate = value; }
        get { return isSpiralCostomizedNameplate; }
    }

    //
    // IsSpiralDrying

    public bool IsSpiralDrying
    {
        set { isSpiralDrying = value; }
        get { return isSpiralDrying; }
    }

    //
    // IsAnchorBolts

    public bool IsAnchorBolts
    {
        set { isAnchorBolts = value; }
        get { return isAnchorBolts; }
    }

    //
    // SpiralGroundingStrap

    public int SpiralGroundingStrap
    {
        // Plain counts with no range check; zero or negative values are stored as given.
        set { spiralGroundingStrap = value; }
        get { return spiralGroundingStrap; }
    }

    //
    // IsolierClips

    public int IsolierClips
    {
        set { isolierClips = value; }
        get { return isolierClips; }
    }

    //
    // SpiralDrying

    public int SpiralDrying
    {
        set { spiralDrying = value; }
        get { return spiralDrying; }
    }

    //
    // AnchorBolts

    public int AnchorBolts
    {
        set { anchorBolts = value; }
        get { return anchorBolts; }
    }

    #endregion

    #region GetModelPrefix()

    /// <summary>
    /// Builds a fresh SpiralAnswer on each call, fills the spiral fields, then passes it to
    /// FillAnswer before returning it typed as ConstructionAnswer.
    /// </summary>
    public override ConstructionAnswer CreateConstructionAnswer()
    {
        var answer = new SpiralAnswer();
        answer.spiralPlateLength = SpiralPlateLength;
        answer.IsSpiralGroundingStrap = IsSpiralGroundingStrap;
        answer.shellOutsideDiameter = ShellOutsideDiameter;
        answer.coreDiameter = CoreDiameter;
        answer.IsAnchorBolts = IsAnchorBolts;
        answer.externalSpiralDiameter = ExternalSpiralDiameter;
        answer.spiralPlateWidth = SpiralPlateWidth;
        answer.SpiralDrying = SpiralDrying;
        answer.shellThickness = ShellThickness;
        answer.IsolierClips = IsolierClips;
        answer.IsIsolierClips = IsIsolierClips;
        answer.endCoverThickness = EndCoverThickness;
        answer.bodyFlangeWidth = BodyFlangeWidth;
        answer.SpiralGroundingStrap = SpiralGroundingStrap;
        answer.IsSpiralCostomizedNameplate = IsSpiralCostomizedNameplate;
        answer.IsSpiralDrying = IsSpiralDrying;
        answer.bodyFlangeThickness = BodyFlangeThickness;
        answer.AnchorBolts = AnchorBolts;
        // FillAnswer receives the answer after all eighteen spiral fields are set, so it sees them
        // filled.
        FillAnswer(answer);
        return answer;
    }

    #endregion

    #region Flanges and covers

    //
    // BodyFlangeWidth

    public Measurements.Length BodyFlangeWidth
    {
        // These three sizes are copied in both conversions, though they are declared in this
        // region rather than with the other properties.
        set { bodyFlangeWidth = value; }
        get { return bodyFlangeWidth; }
    }

    //
    // BodyFlangeThickness

    public Measurements.Length BodyFlangeThickness
    {
        set { bodyFlangeThickness = value; }
        get { return bodyFlangeThickness; }
    }

    //
    // EndCoverThickness

    public Measurements.Length EndCoverThickness
    {
        set { endCoverThickness = value; }
        get { return endCoverThickness; }
    }

    #endregion
}
