/// <summary>
/// Holds the size, posts, mounts, bolt assembly and pressure class of one guide frame, which a
/// layout model uses. The constructor copies its arguments into fields, points the given layout
/// model's Frame back at this instance, and derives the bolt gap and bolt glyph from the bolt
/// assembly. Most properties have private or no setters, so they keep their constructor values;
/// Height, MoveableFrameHeight, Thickness and the boltGap field can be changed afterwards.
/// </summary>
internal sealed class GuideFrame
{
    private Measurement2 height;

    private Measurement2 width;

    private Measurement2 thickness;

    private bool drawBackPost;

    /// <summary>
    /// Set by the constructor to three quarters of the bolt assembly's Second.First display value,
    /// but other code in the assembly can overwrite it.
    /// </summary>
    internal Measurement2 boltGap;

    private NozzleFlange postD;

    private NozzleFlange postA;

    private NozzleFlange postC;

    private NozzleFlange postB;

    private NozzleFlange mountA;

    private NozzleFlange mountD;

    private NozzleFlange mountB;

    private NozzleFlange mountC;

    private Measurement2 clearance;

    private Glyph boltSetItem;

    private Measurement2 baseDim;

    private TileSpan boltAssembly;

    private LayoutBase frameModel;

    private Measurement2 moveableFrameHeight;

    private HxData.Model.PressureClassCodes pressureClass;

    private Measurement2 upperGuideBarLength;

    private Measurement2 lowerGuideBarLength;

    public GuideFrame(Measurement2 height, Measurement2 width, Measurement2 thickness, Measurement2 moveableFrameHeight, bool drawBackPost, TileSpan boltAssembly, Measurement2 bBaseDim,
        HxData.Model.PressureClassCodes pressureClass, Measurement2 upperGuideBarLength, Measurement2 lowerGuideBarLength, NozzleFlange s1, NozzleFlange s2,
        NozzleFlange s3, NozzleFlange s4, NozzleFlange m1, NozzleFlange m2, NozzleFlange m3, NozzleFlange m4, LayoutBase modelFrame)
    {
        this.height = height;
        this.width = width;
        this.thickness = thickness;
        LowerGuideBarLength = lowerGuideBarLength;
        // Post arguments s1 to s4 map to posts A to D, and m1 to m4 map to mounts A to D.
        postA = s1;
        postB = s2;
        postC = s3;
        postD = s4;
        mountA = m1;
        mountD = m4;
        mountB = m2;
        mountC = m3;
        baseDim = bBaseDim;
        PressureClass = pressureClass;
        BoltAssembly = boltAssembly;
        FrameModel = modelFrame;
        MoveableFrameHeight = moveableFrameHeight;
        this.drawBackPost = drawBackPost;
        // Fixed value with no setter, so every frame gets the same clearance.
        clearance = new Measurement2(4.34f, DimensionUnit.Display);
        UpperGuideBarLength = upperGuideBarLength;
        // Links the model and this frame to each other; a null modelFrame throws here.
        modelFrame.Frame = this;
        // For example, a Second.First display value of 8 gives a bolt gap of 6 display units.
        boltGap = new Measurement2(boltAssembly.Second.First.ToDisplayValue() * 0.75f, DimensionUnit.Display);
        boltSetItem = new Glyph(boltAssembly.Second.First);
    }

    public Measurement2 BaseDim
    {
        get => baseDim;
        private set => baseDim = value;
    }

    public TileSpan BoltAssembly
    {
        get => boltAssembly;
        private set => boltAssembly = value;
    }

    public int BoltCount => BoltAssembly.HalfExtentSum;

    public Measurement2 Width => width;

    /// <summary>
    /// Recomputed on each read as half of Width minus the model's MinorExtent, in native units; a
    /// width of 100 and an extent of 80 give 10. The result is negative when the model is wider
    /// than the frame.
    /// </summary>
    public Measurement2 CenteredOffset => new Measurement2((Width.ToNativeValue() - FrameModel.MinorExtent.ToNativeValue()) / 2f, DimensionUnit.Native);

    public Measurement2 Height
    {
        get => height;
        internal set => height = value;
    }

    public LayoutBase FrameModel
    {
        get => frameModel;
        private set => frameModel = value;
    }

    public Measurement2 MoveableFrameHeight
    {
        get => moveableFrameHeight;
        internal set => moveableFrameHeight = value;
    }

    public Measurement2 Clearance
    {
        get => clearance;
    }

    public HxData.Model.PressureClassCodes PressureClass
    {
        get => pressureClass;
        private set => pressureClass = value;
    }

    public NozzleFlange PostD => postD;

    public NozzleFlange PostA => postA;

    /// <summary>
    /// Always false for this type.
    /// </summary>
    public bool IsCompact => false;

    public bool DrawBackPost => drawBackPost;

    public bool HasSpecialFrameType
    {
        get
        {
            // Only DoubleSlide returns true; TripleSlide and every other anchor value return
            // false.
            if (FrameModel.Anchor == SortOrder.TripleSlide)
            {
                return false;
            }
            if (FrameModel.Anchor != SortOrder.DoubleSlide)
            {
                return false;
            }
            return true;
        }
    }

    public NozzleFlange PostC => postC;

    public NozzleFlange PostB => postB;

    public NozzleFlange MountA => mountA;

    public NozzleFlange MountD => mountD;

    public NozzleFlange MountB => mountB;

    public NozzleFlange MountC => mountC;

    public Glyph BoltSetItem => boltSetItem;

    public Measurement2 Thickness
    {
        get => thickness;
        set => thickness = value;
    }

    public Measurement2 UpperGuideBarLength
    {
        get => upperGuideBarLength;
        private set => upperGuideBarLength = value;
    }

    public Measurement2 LowerGuideBarLength
    {
        get => lowerGuideBarLength;
        private set => lowerGuideBarLength = value;
    }
}
