/*
 * Holds a frame assembly's dimensions, bolt data, material, surface and color codes and guide-bar
 * reinforcement flags as settable properties, and converts them one-to-one to and from the
 * remoting Frame type. The Frame constructor and ToFrame mirror each other member by member. A
 * property added to one but not the other is therefore dropped on a round trip. GetMaxNoOfPlates
 * is the only calculation here: it merges this object's stored lengths with values from a
 * tightening dimension and hands them to FrameAssy.GetMaxNoOfPlates to obtain a plate count.
 */
using System.Linq;
using HxData.Model;
using Measurements;

public class FrameAssemblyData
{

    /// <summary>
    /// Leaves every property at its type's default value, for callers that fill the properties one
    /// by one.
    /// </summary>
    public FrameAssemblyData()
    {
    }

    /// <summary>
    /// Copies each Frame member into the property of the same name, except the lowercase
    /// isUpperGuideBarReinforced and isLowerGuideBarReinforced, which map to the Is-prefixed
    /// properties. There is no null check, so a null wi throws NullReferenceException on the first
    /// member access.
    /// </summary>
    public FrameAssemblyData(HxRemoting.Output.v2.Frame wi)
    {
        this.BDim = wi.BDim;
        this.CDim = wi.CDim;
        this.SupportTypeCode = wi.SupportTypeCode;
        this.BoltMatlCode = wi.BoltMatlCode;
        this.UpperGuidebarLength = wi.UpperGuidebarLength;
        this.LowerGuidebarLength = wi.LowerGuidebarLength;
        this.LongBoltLength = wi.LongBoltLength;
        this.ShortBoltLength = wi.ShortBoltLength;
        this.MoveThickness = wi.MoveThickness;
        this.ShortBoltQty = wi.ShortBoltQty;
        this.LongBoltQty = wi.LongBoltQty;
        this.PressureClassCode = wi.PressureClassCode;
        this.MetalMatlCode = wi.MetalMatlCode;
        this.FrameSupportMatlCode = wi.FrameSupportMatlCode;
        this.LowerGuideBarMatlCode = wi.LowerGuideBarMatlCode;
        this.UpperGuideBarMatlCode = wi.UpperGuideBarMatlCode;
        this.RollerAssyMatlCode = wi.RollerAssyMatlCode;
        this.FootPadMatlCode = wi.FootPadMatlCode;
        this.FrameSurfaceTypeCode = wi.FrameSurfaceTypeCode;
        this.FrameSupportSurfaceTypeCode = wi.FrameSupportSurfaceTypeCode;
        this.BoltAssySurfaceTypeCode = wi.BoltAssySurfaceTypeCode;
        this.LowerGuideBarSurfaceTypeCode = wi.LowerGuideBarSurfaceTypeCode;
        this.UpperGuideBarSurfaceTypeCode = wi.UpperGuideBarSurfaceTypeCode;
        this.FootPadSurfaceTypeCode = wi.FootPadSurfaceTypeCode;
        this.FrameSurfaceColorCode = wi.FrameSurfaceColorCode;
        this.FrameSupportSurfaceColorCode = wi.FrameSupportSurfaceColorCode;
        this.LowerGuideBarSurfaceColorCode = wi.LowerGuideBarSurfaceColorCode;
        this.UpperGuideBarSurfaceColorCode = wi.UpperGuideBarSurfaceColorCode;
        this.FootPadSurfaceColorCode = wi.FootPadSurfaceColorCode;
        this.BoltDiameterCode = wi.BoltDiameterCode;
        this.Width = wi.Width;
        this.StatFrameHeight = wi.StatFrameHeight;
        this.StatFrameThickness = wi.StatFrameThickness;
        this.MoveFrameHeight = wi.MoveFrameHeight;
        this.FrameAssyFlag = wi.FrameAssyFlag;
        this.IsUpperGuideBarReinforced = wi.isUpperGuideBarReinforced;
        this.IsLowerGuideBarReinforced = wi.isLowerGuideBarReinforced;
    }

    /// <summary>
    /// Gathers the loose, maximum and minimum A, and tilt dimensions from tighteningDimension, and
    /// the frame lengths from this object. It then returns FrameAssy.GetMaxNoOfPlates's result
    /// unchanged. No property of this object is modified, even when the move thickness is replaced
    /// below.
    /// </summary>
    public int GetMaxNoOfPlates(ModelControl modelControl, TighteningDimension tighteningDimension, ProductionLocation productionLocation)
    {
        Length LooseDimension = default(Length);

        LooseDimension = tighteningDimension.LooseDimension;

        Length ADimensionMax = tighteningDimension.ADimensionMax;
        Length ADimensionMin = tighteningDimension.ADimensionMin;
        Length TiltDimension = tighteningDimension.TiltDimension;
        // The bolt diameter is not stored as a length; it is derived from BoltDiameterCode on
        // every call, so changing that code changes the plate count.
        Length BoltDiameter = this.BoltDiameterCode.GetBoltDiameter();
        Length StatFrameThickness = this.StatFrameThickness;
        Length UpperGuidebarLength = this.UpperGuidebarLength;
        Length LowerGuidebarLength = this.LowerGuidebarLength;
        Length LongBoltLength = this.LongBoltLength;
        // Starts from the stored MoveThickness, which is used as-is when the model has no
        // L-frames.
        Length MoveThickness = this.MoveThickness;
        // The Count check keeps Max from running on an empty list, which Enumerable.Max rejects
        // for non-nullable element types.
        if (tighteningDimension.Model.ModelLFrames.Count > 0)
        {
            // Replaces the move thickness with twice the thickest L-frame, built in the database
            // unit of measure. For example, L-frame thicknesses 10 and 12 give a Length of 24 in
            // that unit. The raw thickness number is assumed to already be in that unit, since no
            // conversion is applied.
            MoveThickness = new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), tighteningDimension.Model.ModelLFrames.Max(l => l.thickness) * 2);
        }
        // Arguments are positional, so their order must match FrameAssy.GetMaxNoOfPlates's
        // parameter list; only the Location of productionLocation is passed on.
        return FrameAssy.GetMaxNoOfPlates(StatFrameThickness, MoveThickness, LooseDimension, ADimensionMax, ADimensionMin, TiltDimension, UpperGuidebarLength, LowerGuidebarLength, BoltDiameter, LongBoltLength, LongBoltLength, productionLocation.Location, modelControl);
    }

    public Measurements.Length BDim { get; set; }
    public Measurements.Length CDim { get; set; }
    public HxData.Model.SupportTypeCode SupportTypeCode { get; set; }
    public HxData.Model.MetalMatlCode BoltMatlCode { get; set; }
    public Measurements.Length UpperGuidebarLength { get; set; }
    public Measurements.Length LowerGuidebarLength { get; set; }
    public Measurements.Length LongBoltLength { get; set; }
    public Measurements.Length ShortBoltLength { get; set; }
    /// <summary>
    /// Also feeds GetMaxNoOfPlates, but only when the model has no L-frames; otherwise a value
    /// derived from the L-frames is used there instead.
    /// </summary>
    public Measurements.Length MoveThickness { get; set; }
    public int ShortBoltQty { get; set; }
    public int LongBoltQty { get; set; }
    public HxData.Model.PressureClassCode PressureClassCode { get; set; }
    public HxData.Model.MetalMatlCode MetalMatlCode { get; set; }
    public HxData.Model.MetalMatlCode FrameSupportMatlCode { get; set; }
    public HxData.Model.MetalMatlCode LowerGuideBarMatlCode { get; set; }
    public HxData.Model.MetalMatlCode UpperGuideBarMatlCode { get; set; }
    public HxData.Model.MetalMatlCode RollerAssyMatlCode { get; set; }
    public HxData.Model.MetalMatlCode FootPadMatlCode { get; set; }
    public HxData.Model.SurfaceTypeCode FrameSurfaceTypeCode { get; set; }
    public HxData.Model.SurfaceTypeCode FrameSupportSurfaceTypeCode { get; set; }
    public HxData.Model.SurfaceTypeCode BoltAssySurfaceTypeCode { get; set; }
    public HxData.Model.SurfaceTypeCode LowerGuideBarSurfaceTypeCode { get; set; }
    public HxData.Model.SurfaceTypeCode UpperGuideBarSurfaceTypeCode { get; set; }
    public HxData.Model.SurfaceTypeCode FootPadSurfaceTypeCode { get; set; }

    public HxData.Model.SurfaceColorCode FrameSurfaceColorCode { get; set; }
    public HxData.Model.SurfaceColorCode FrameSupportSurfaceColorCode { get; set; }
    public HxData.Model.SurfaceColorCode LowerGuideBarSurfaceColorCode { get; set; }
    public HxData.Model.SurfaceColorCode UpperGuideBarSurfaceColorCode { get; set; }
    public HxData.Model.SurfaceColorCode FootPadSurfaceColorCode { get; set; }
    /// <summary>
    /// Read by GetMaxNoOfPlates through GetBoltDiameter to obtain the bolt diameter length.
    /// </summary>
    public HxData.Model.BoltDiameterCode BoltDiameterCode { get; set; }
    public Measurements.Length Width { get; set; }
    public Measurements.Length StatFrameHeight { get; set; }
    /// <summary>
    /// Passed directly to the plate-count calculation as the stationary frame thickness.
    /// </summary>
    public Measurements.Length StatFrameThickness { get; set; }
    public Measurements.Length MoveFrameHeight { get; set; }
    public string FrameAssyFlag { get; set; }
    /// <summary>
    /// Round-trips with the Frame member isUpperGuideBarReinforced, whose name differs in casing.
    /// </summary>
    public bool IsUpperGuideBarReinforced { get; set; }
    public bool IsLowerGuideBarReinforced { get; set; }

    /// <summary>
    /// Builds a new Frame on each call and assigns every property back to the member it was read
    /// from in the Frame constructor. The object keeps no reference to the returned instance, so
    /// later property changes here do not reach it.
    /// </summary>
    public HxRemoting.Output.v2.Frame ToFrame()
    {
        var instance = new HxRemoting.Output.v2.Frame();
        instance.BDim = this.BDim;
        instance.CDim = this.CDim;
        instance.SupportTypeCode = this.SupportTypeCode;
        instance.BoltMatlCode = this.BoltMatlCode;
        instance.UpperGuidebarLength = this.UpperGuidebarLength;
        instance.LowerGuidebarLength = this.LowerGuidebarLength;
        instance.LongBoltLength = this.LongBoltLength;
        instance.ShortBoltLength = this.ShortBoltLength;
        instance.MoveThickness = this.MoveThickness;
        instance.ShortBoltQty = this.ShortBoltQty;
        instance.LongBoltQty = this.LongBoltQty;
        instance.PressureClassCode = this.PressureClassCode;
        instance.MetalMatlCode = this.MetalMatlCode;
        instance.FrameSupportMatlCode = this.FrameSupportMatlCode;
        instance.LowerGuideBarMatlCode = this.LowerGuideBarMatlCode;
        instance.UpperGuideBarMatlCode = this.UpperGuideBarMatlCode;
        instance.RollerAssyMatlCode = this.RollerAssyMatlCode;
        instance.FootPadMatlCode = this.FootPadMatlCode;
        instance.FrameSurfaceTypeCode = this.FrameSurfaceTypeCode;
        instance.FrameSupportSurfaceTypeCode = this.FrameSupportSurfaceTypeCode;
        instance.BoltAssySurfaceTypeCode = this.BoltAssySurfaceTypeCode;
        instance.LowerGuideBarSurfaceTypeCode = this.LowerGuideBarSurfaceTypeCode;
        instance.UpperGuideBarSurfaceTypeCode = this.UpperGuideBarSurfaceTypeCode;
        instance.FootPadSurfaceTypeCode = this.FootPadSurfaceTypeCode;
        instance.FrameSurfaceColorCode = this.FrameSurfaceColorCode;
        instance.FrameSupportSurfaceColorCode = this.FrameSupportSurfaceColorCode;
        instance.LowerGuideBarSurfaceColorCode = this.LowerGuideBarSurfaceColorCode;
        instance.UpperGuideBarSurfaceColorCode = this.UpperGuideBarSurfaceColorCode;
        instance.FootPadSurfaceColorCode = this.FootPadSurfaceColorCode;
        instance.BoltDiameterCode = this.BoltDiameterCode;
        instance.Width = this.Width;
        instance.StatFrameHeight = this.StatFrameHeight;
        instance.StatFrameThickness = this.StatFrameThickness;
        instance.MoveFrameHeight = this.MoveFrameHeight;
        instance.FrameAssyFlag = this.FrameAssyFlag;
        // The two reinforcement flags are the only members whose Frame names differ in casing, so
        // they are the easiest to miss when editing this mapping.
        instance.isUpperGuideBarReinforced = this.IsUpperGuideBarReinforced;
        instance.isLowerGuideBarReinforced = this.IsLowerGuideBarReinforced;
        return instance;
    }

}
