/*
 * Holds the attributes of a frame assembly and converts them to and from the remoting Frame type.
 * These attributes are its dimensions, bolt counts and lengths, metal, surface type and color
 * codes, and guide bar reinforcement flags. The constructor that takes a remoting Frame and
 * ToFrame copy the same members in opposite directions, so a Frame read in and written back out
 * carries the same values. The properties are bare accessors, so nothing is checked or derived
 * when values are set. Stored data is only combined with other inputs in GetMaxNoOfPlates. There
 * it is joined with a tightening dimension, model control and production location, and the
 * calculation is handed to FrameAssy.GetMaxNoOfPlates.
 */
using System.Linq;
using HxData.Model;
using Measurements;
using HxRemoting.Output.v2;

public partial class FrameAssembly
{
    #region  Fields
    /// <summary>
    /// Backing store for every property. The same 37 fields are assigned in the Frame constructor
    /// and read in ToFrame, so a field added here must be added to both, or its value is dropped
    /// when converting.
    /// </summary>
    private Length bDim;
    private Length cDim;
    private SupportTypeCode supportTypeCode;
    private MetalMatlCode boltMatlCode;
    private Length upperGuidebarLength;
    private Length lowerGuidebarLength;
    private Length statFrameThickness;
    /// <summary>
    /// Of the bolt fields, only longBoltLength and boltDiameterCode feed GetMaxNoOfPlates. The
    /// short bolt length and both bolt quantities are only carried through the conversions.
    /// </summary>
    private Length longBoltLength;
    private Length shortBoltLength;
    /// <summary>
    /// Together with statFrameThickness, this is one of the two frame thicknesses GetMaxNoOfPlates
    /// passes to the plate calculation.
    /// </summary>
    private Length moveThickness;
    private int shortBoltQty;
    private int longBoltQty;
    /// <summary>
    /// The pressure class, material, surface type and surface color codes below are stored and
    /// converted as given; no method in this class reads their values.
    /// </summary>
    private PressureClassCode pressureClassCode;
    private MetalMatlCode metalMatlCode;
    private MetalMatlCode frameSupportMatlCode;
    private MetalMatlCode lowerGuideBarMatlCode;
    private MetalMatlCode upperGuideBarMatlCode;
    private MetalMatlCode rollerAssyMatlCode;
    private MetalMatlCode footPadMatlCode;
    private SurfaceTypeCode frameSurfaceTypeCode;
    private SurfaceTypeCode frameSupportSurfaceTypeCode;
    private SurfaceTypeCode boltAssySurfaceTypeCode;
    private SurfaceTypeCode lowerGuideBarSurfaceTypeCode;
    private SurfaceTypeCode upperGuideBarSurfaceTypeCode;
    private SurfaceTypeCode footPadSurfaceTypeCode;
    private SurfaceColorCode frameSurfaceColorCode;
    private SurfaceColorCode frameSupportSurfaceColorCode;
    private SurfaceColorCode lowerGuideBarSurfaceColorCode;
    private SurfaceColorCode upperGuideBarSurfaceColorCode;
    private SurfaceColorCode footPadSurfaceColorCode;
    private BoltDiameterCode boltDiameterCode;
    /// <summary>
    /// Width, StatFrameHeight and MoveFrameHeight are carried through conversion but are not inputs
    /// to GetMaxNoOfPlates.
    /// </summary>
    private Length width;
    private Length statFrameHeight;
    private Length moveFrameHeight;
    /// <summary>
    /// A free-form string copied unchanged in both directions; nothing in this class interprets its
    /// contents.
    /// </summary>
    private string frameAssyFlag;
    /// <summary>
    /// Mapped to and from the Frame members isUpperGuideBarReinforced and
    /// isLowerGuideBarReinforced. These flags are not passed to the plate calculation.
    /// </summary>
    private bool isUpperGuideBarReinforced;
    private bool isLowerGuideBarReinforced;
    #endregion

    #region  Properties

    #region Frame Properties
    /// <summary>
    /// Each property here is a plain pass-through to its backing field with no validation or unit
    /// conversion. A value set through a property is exactly what ToFrame later writes out.
    /// </summary>
    public Length BDimension
    {
        get { return bDim; }
        set { bDim = value; }
    }

    public Length CDimension
    {
        get { return cDim; }
        set { cDim = value; }
    }

    public SupportTypeCode SupportTypeCode
    {
        get { return supportTypeCode; }
        set { supportTypeCode = value; }
    }

    public MetalMatlCode BoltMatlCode
    {
        get { return boltMatlCode; }
        set { boltMatlCode = value; }
    }

    /// <summary>
    /// Backed by upperGuidebarLength; this length, its lower counterpart and the long bolt length
    /// all go into the plate calculation.
    /// </summary>
    public Length UpperGuideBarLength
    {
        get { return upperGuidebarLength; }
        set { upperGuidebarLength = value; }
    }

    public Length LowerGuideBarLength
    {
        get { return lowerGuidebarLength; }
        set { lowerGuidebarLength = value; }
    }

    public Length LongBoltLength
    {
        get { return longBoltLength; }
        set { longBoltLength = value; }
    }

    public Length ShortBoltLength
    {
        get { return shortBoltLength; }
        set { shortBoltLength = value; }
    }

    public Length MoveThickness
    {
        get { return moveThickness; }
        set { moveThickness = value; }
    }

    public int ShortBoltQty
    {
        get { return shortBoltQty; }
        set { shortBoltQty = value; }
    }

    public int LongBoltQty
    {
        get { return longBoltQty; }
        set { longBoltQty = value; }
    }

    public PressureClassCode PressureClassCode
    {
        get { return pressureClassCode; }
        set { pressureClassCode = value; }
    }

    public MetalMatlCode MetalMatlCode
    {
        get { return metalMatlCode; }
        set { metalMatlCode = value; }
    }

    public MetalMatlCode FrameSupportMatlCode
    {
        get { return frameSupportMatlCode; }
        set { frameSupportMatlCode = value; }
    }

    public MetalMatlCode LowerGuideBarMatlCode
    {
        get { return lowerGuideBarMatlCode; }
        set { lowerGuideBarMatlCode = value; }
    }

    public MetalMatlCode UpperGuideBarMatlCode
    {
        get { return upperGuideBarMatlCode; }
        set { upperGuideBarMatlCode = value; }
    }

    public MetalMatlCode RollerAssyMatlCode
    {
        get { return rollerAssyMatlCode; }
        set { rollerAssyMatlCode = value; }
    }

    public MetalMatlCode FootPadMatlCode
    {
        get { return footPadMatlCode; }
        set { footPadMatlCode = value; }
    }

    public SurfaceTypeCode FrameSurfaceTypeCode
    {
        get { return frameSurfaceTypeCode; }
        set { frameSurfaceTypeCode = value; }
    }

    public SurfaceTypeCode FrameSupportSurfaceTypeCode
    {
        get { return frameSupportSurfaceTypeCode; }
        set { frameSupportSurfaceTypeCode = value; }
    }

    public SurfaceTypeCode BoltAssySurfaceTypeCode
    {
        get { return boltAssySurfaceTypeCode; }
        set { boltAssySurfaceTypeCode = value; }
    }

    public SurfaceTypeCode LowerGuideBarSurfaceTypeCode
    {
        get { return lowerGuideBarSurfaceTypeCode; }
        set { lowerGuideBarSurfaceTypeCode = value; }
    }

    public SurfaceTypeCode UpperGuideBarSurfaceTypeCode
    {
        get { return upperGuideBarSurfaceTypeCode; }
        set { upperGuideBarSurfaceTypeCode = value; }
    }

    public SurfaceTypeCode FootPadSurfaceTypeCode
    {
        get { return footPadSurfaceTypeCode; }
        set { footPadSurfaceTypeCode = value; }
    }

    public SurfaceColorCode FrameSurfaceColorCode
    {
        get { return frameSurfaceColorCode; }
        set { frameSurfaceColorCode = value; }
    }

    public SurfaceColorCode FrameSupportSurfaceColorCode
    {
        get { return frameSupportSurfaceColorCode; }
        set { frameSupportSurfaceColorCode = value; }
    }

    public SurfaceColorCode LowerGuideBarSurfaceColorCode
    {
        get { return lowerGuideBarSurfaceColorCode; }
        set { lowerGuideBarSurfaceColorCode = value; }
    }

    public SurfaceColorCode UpperGuideBarSurfaceColorCode
    {
        get { return upperGuideBarSurfaceColorCode; }
        set { upperGuideBarSurfaceColorCode = value; }
    }

    public SurfaceColorCode FootPadSurfaceColorCode
    {
        get { return footPadSurfaceColorCode; }
        set { footPadSurfaceColorCode = value; }
    }

    /// <summary>
    /// Only the code is stored; GetMaxNoOfPlates turns it into an actual diameter through
    /// GetBoltDiameter each time it runs.
    /// </summary>
    public BoltDiameterCode BoltDiameterCode
    {
        get { return boltDiameterCode; }
        set { boltDiameterCode = value; }
    }

    public Length Width
    {
        get { return width; }
        set { width = value; }
    }

    public Length StatFrameHeight
    {
        get { return statFrameHeight; }
        set { statFrameHeight = value; }
    }

    public Length StatFrameThickness
    {
        get { return statFrameThickness; }
        set { statFrameThickness = value; }
    }

    public Length MoveFrameHeight
    {
        get { return moveFrameHeight; }
        set { moveFrameHeight = value; }
    }

    public string FrameAssyFlag
    {
        get { return frameAssyFlag; }
        set { frameAssyFlag = value; }
    }

    public bool IsUpperGuideBarReinforced
    {
        get { return isUpperGuideBarReinforced; }
        set { isUpperGuideBarReinforced = value; }
    }

    public bool IsLowerGuideBarReinforced
    {
        get { return isLowerGuideBarReinforced; }
        set { isLowerGuideBarReinforced = value; }
    }
    #endregion
    #endregion

    #region Constructor
    /// <summary>
    /// Leaves every field at its type's default. Before calling GetMaxNoOfPlates, callers should
    /// set the fields that method reads: both thicknesses, both guide bar lengths, the long bolt
    /// length and the bolt diameter code.
    /// </summary>
    public FrameAssembly() { }


    /// <summary>
    /// Copies each remoting Frame member into the matching field, one to one and without
    /// conversion.
    /// </summary>
    public FrameAssembly(HxRemoting.Output.v2.Frame remotingFrame)
    {
        bDim = remotingFrame.BDim;
        cDim = remotingFrame.CDim;
        supportTypeCode = remotingFrame.SupportTypeCode;
        boltMatlCode = remotingFrame.BoltMatlCode;
        upperGuidebarLength = remotingFrame.UpperGuidebarLength;
        lowerGuidebarLength = remotingFrame.LowerGuidebarLength;
        longBoltLength = remotingFrame.LongBoltLength;
        shortBoltLength = remotingFrame.ShortBoltLength;
        moveThickness = remotingFrame.MoveThickness;
        shortBoltQty = remotingFrame.ShortBoltQty;
        longBoltQty = remotingFrame.LongBoltQty;
        pressureClassCode = remotingFrame.PressureClassCode;
        metalMatlCode = remotingFrame.MetalMatlCode;
        frameSupportMatlCode = remotingFrame.FrameSupportMatlCode;
        lowerGuideBarMatlCode = remotingFrame.LowerGuideBarMatlCode;
        upperGuideBarMatlCode = remotingFrame.UpperGuideBarMatlCode;
        rollerAssyMatlCode = remotingFrame.RollerAssyMatlCode;
        footPadMatlCode = remotingFrame.FootPadMatlCode;
        frameSurfaceTypeCode = remotingFrame.FrameSurfaceTypeCode;
        frameSupportSurfaceTypeCode = remotingFrame.FrameSupportSurfaceTypeCode;
        boltAssySurfaceTypeCode = remotingFrame.BoltAssySurfaceTypeCode;
        lowerGuideBarSurfaceTypeCode = remotingFrame.LowerGuideBarSurfaceTypeCode;
        upperGuideBarSurfaceTypeCode = remotingFrame.UpperGuideBarSurfaceTypeCode;
        footPadSurfaceTypeCode = remotingFrame.FootPadSurfaceTypeCode;
        frameSurfaceColorCode = remotingFrame.FrameSurfaceColorCode;
        frameSupportSurfaceColorCode = remotingFrame.FrameSupportSurfaceColorCode;
        lowerGuideBarSurfaceColorCode = remotingFrame.LowerGuideBarSurfaceColorCode;
        upperGuideBarSurfaceColorCode = remotingFrame.UpperGuideBarSurfaceColorCode;
        footPadSurfaceColorCode = remotingFrame.FootPadSurfaceColorCode;
        boltDiameterCode = remotingFrame.BoltDiameterCode;
        width = remotingFrame.Width;
        statFrameHeight = remotingFrame.StatFrameHeight;
        statFrameThickness = remotingFrame.StatFrameThickness;
        moveFrameHeight = remotingFrame.MoveFrameHeight;
        frameAssyFlag = remotingFrame.FrameAssyFlag;
        isUpperGuideBarReinforced = remotingFrame.isUpperGuideBarReinforced;
        isLowerGuideBarReinforced = remotingFrame.isLowerGuideBarReinforced;
    }
    #endregion




    /// <summary>
    /// Gets the maximum number of plates the frame assembly can hold
    /// </summary>
    /// <returns>an integer no of max plates</returns>
    public int GetMaxNoOfPlates(ModelControl modelControl, TighteningDimension tighteningDimension, ProductionLocation productionLocation)
    {
        // The locals capture the fields and tightening values in the order
        // FrameAssy.GetMaxNoOfPlates takes them. Several parameters share the Length type, so
        // swapping two arguments would still compile and silently change the result.
        Length moveThickness = this.moveThickness;
        Length statFrameThickness = this.statFrameThickness;
        Length looseDimension = tighteningDimension.LooseDimension;
        Length aDimensionMax = tighteningDimension.ADimensionMax;
        Length aDimensionMin = tighteningDimension.ADimensionMin;
        // The tilt dimension is the default height, used when the model has no L-frames.
        Length height = tighteningDimension.TiltDimension;
        // The Any check is needed because Max throws on an empty sequence. With L-frame
        // thicknesses 40 and 55, the height becomes 55 * 2 = 110. The raw double is wrapped in the
        // database unit of measure, so the thickness values are read as database units.
        if (tighteningDimension.Model.ModelLFrames.Any<ModelLFrame>())
            height =
                 new Length(Measurement<LengthType, Length>.GetDatabaseUOM(),
                            ((from l in tighteningDimension.Model.ModelLFrames select l.thickness).Max<double>() * 2.0));
        Length longBoltLength = this.longBoltLength;
        Length upperGuidebarLength = this.upperGuidebarLength;
        Length lowerGuidebarLength = this.lowerGuidebarLength;
        // The diameter is derived from the stored code here rather than kept as a field, so
        // changing BoltDiameterCode is enough to change the calculation.
        Length boltDiameter = this.boltDiameterCode.GetBoltDiameter();
        // The returned count comes straight from FrameAssy.GetMaxNoOfPlates, with no clamping or
        // adjustment in this method. The production location contributes only its Location member,
        // and modelControl is passed through untouched.
        return
            FrameAssy.GetMaxNoOfPlates(statFrameThickness, moveThickness, looseDimension, aDimensionMax, aDimensionMin,
                                       height, upperGuidebarLength, lowerGuidebarLength, boltDiameter, longBoltLength,
                                       longBoltLength, productionLocation.Location, modelControl);
    }

    /// <summary>
    /// Builds the remoting frame object from this frame assembly
    /// </summary>
    /// <returns>remote toolkit frame object</returns>
    public HxRemoting.Output.v2.Frame ToFrame()
    {
        // ToFrame mirrors the Frame constructor member for member, so the two mappings must change
        // together.
        var rFrame = new HxRemoting.Output.v2.Frame();

        rFrame.BDim = this.bDim;
        rFrame.CDim = this.cDim;
        rFrame.SupportTypeCode = this.supportTypeCode;
        rFrame.BoltMatlCode = this.boltMatlCode;
        rFrame.UpperGuidebarLength = this.upperGuidebarLength;
        rFrame.LowerGuidebarLength = this.lowerGuidebarLength;
        rFrame.LongBoltLength = this.longBoltLength;
        rFrame.ShortBoltLength = this.shortBoltLength;
        rFrame.MoveThickness = this.moveThickness;
        rFrame.ShortBoltQty = this.shortBoltQty;
        rFrame.LongBoltQty = this.longBoltQty;
        rFrame.PressureClassCode = this.pressureClassCode;
        rFrame.MetalMatlCode = this.metalMatlCode;
        rFrame.FrameSupportMatlCode = this.frameSupportMatlCode;
        rFrame.LowerGuideBarMatlCode = this.lowerGuideBarMatlCode;
        rFrame.UpperGuideBarMatlCode = this.upperGuideBarMatlCode;
        rFrame.RollerAssyMatlCode = this.rollerAssyMatlCode;
        rFrame.FootPadMatlCode = this.footPadMatlCode;
        rFrame.FrameSurfaceTypeCode = this.frameSurfaceTypeCode;
        rFrame.FrameSupportSurfaceTypeCode = this.frameSupportSurfaceTypeCode;
        rFrame.BoltAssySurfaceTypeCode = this.boltAssySurfaceTypeCode;
        rFrame.LowerGuideBarSurfaceTypeCode = this.lowerGuideBarSurfaceTypeCode;
        rFrame.UpperGuideBarSurfaceTypeCode = this.upperGuideBarSurfaceTypeCode;
        rFrame.FootPadSurfaceTypeCode = this.footPadSurfaceTypeCode;
        rFrame.FrameSurfaceColorCode = this.frameSurfaceColorCode;
        rFrame.FrameSupportSurfaceColorCode = this.frameSupportSurfaceColorCode;
        rFrame.LowerGuideBarSurfaceColorCode = this.lowerGuideBarSurfaceColorCode;
        rFrame.UpperGuideBarSurfaceColorCode = this.upperGuideBarSurfaceColorCode;
        rFrame.FootPadSurfaceColorCode = this.footPadSurfaceColorCode;
        rFrame.BoltDiameterCode = this.boltDiameterCode;
        rFrame.Width = this.width;
        rFrame.StatFrameHeight = this.statFrameHeight;
        rFrame.StatFrameThickness = this.statFrameThickness;
        rFrame.MoveFrameHeight = this.moveFrameHeight;
        rFrame.FrameAssyFlag = this.frameAssyFlag;
        rFrame.isUpperGuideBarReinforced = this.isUpperGuideBarReinforced;
        rFrame.isLowerGuideBarReinforced = this.isLowerGuideBarReinforced;

        // Each call builds a new Frame. Reassigning members of the returned object does not alter
        // this assembly's fields.
        return rFrame;
    }

}
