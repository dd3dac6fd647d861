// The enums of the exchanger sketches. Their members are the names the drawing code uses.

/// <summary>
/// How a frame's changer (end, guide, side count) is built.
/// </summary>
public enum ChangerKind
{
    _4_Sides,
    Standard,
    Prediction,
    Imperial,
    Metric,
    _8_Sides,
    None,
    Compact,
    pressure,
    Extended,
    Raised,
    DoubleOffset,
    Double,
    Sliding,
    Hinged,
    Dual,
    _6_Sides,
    Paired,
    Center,
    Horizontal,
    Vertical,
    Rotated,
    Manual,
    Diagonal,
    thickness,
    GeometryLine_Horizontal_Continuous_Vertical_Hinged,
    GeometryLine_Vertical_Continuous_Horizontal_Hinged,
    Overlay,
    Forward,
    Hanging,
    HangingDouble,
    RightSide,
    LeftSide,
    Suspended,
}

/// <summary>
/// The kind of flange or connection drawn on a nozzle.
/// </summary>
public enum FlangeKind
{
    Flanges,
    Bolted,
    Threaded,
    Vertical,
    Atypical,
    Single,
    Double,
    Integral,
    Welded,
    None,
    typeB,
    WeldNeck,
    Heavy,
    Top,
    SlipOn,
    LapJoint,
    typeC,
    typeA,
    typeD,
    Flat,
    Raised,
    Blind,
    Plate,
    Left,
    Right,
    Both,
    PRESURSITE_SIMPLEX,
    PRESURSITE_VANNE,
    TUBULAIRE_RADIANT,
    MINIT_BRULEUR,
    VANNE_MIMIQUE,
    DDGM,
}

/// <summary>
/// How the parts of a frame sketch are arranged.
/// </summary>
public enum ArrangementMode
{
    Modified,
    Standard,
    Pyramidal,
    Flat,
    Inline,
    black,
    codeBlack,
    Double,
    Single,
    Stacked,
    Alternating,
    None,
    Detailed,
    Simple,
    Extended,
    Staggered,
    Angled,
    Hooked,
    HookedWithMarkers,
    Fixed,
    Offset,
}

/// <summary>
/// Where a part of a frame sketch is aligned.
/// </summary>
public enum AlignmentMode
{
    F,
    Near,
    R,
    Center,
    center,
    Far,
    End,
    Start,
    start,
    Framed,
    Ruled,
    Straight,
    Slotted,
}

/// <summary>
/// How the tie bolts of a frame sketch are drawn.
/// </summary>
public enum BoltMode
{
    Down,
    Offset,
    Single,
    Chamfered,
    Straight,
    StraightWithTicks,
    None,
    Double,
    Tapered,
    Extended,
    Standard,
    Closed,
    NO,
    YES,
    Slotted,
    Staggered,
}

/// <summary>
/// How many tie bolts, or which bolt option, a frame carries.
/// </summary>
public enum BoltCount
{
    // Four frame types under the names the files give them: the drawing draws one tie bar, two,
    // the bracket, or nothing behind the frame.
    CODE_0_BASIC_STUFFING_BOX = 0,
    One = CODE_0_BASIC_STUFFING_BOX,
    Single = CODE_0_BASIC_STUFFING_BOX,
    CODE_1_MECHANICAL_SEAL_STUFFING_BOX = 1,
    Two = CODE_1_MECHANICAL_SEAL_STUFFING_BOX,
    CODE_2_WITHOUT_REAR_GUIDE = 2,
    Three = CODE_2_WITHOUT_REAR_GUIDE,
    Triple = CODE_2_WITHOUT_REAR_GUIDE,
    CODE_3_STANDALONE_WITHOUT_REAR_GUIDE = 3,
    Four = CODE_3_STANDALONE_WITHOUT_REAR_GUIDE,
    None = CODE_3_STANDALONE_WITHOUT_REAR_GUIDE,
    Default = CODE_3_STANDALONE_WITHOUT_REAR_GUIDE,
}

/// <summary>
/// How a sketch part lines up with its neighbour.
/// </summary>
public enum AlignKind
{
    Fixed,
    Half,
    Near,
    Center,
    Right,
    Boxed,
    Rails,
    Far,
    Left,
    CODE_0_SIDEBEAM_BOLT,
}

/// <summary>
/// The side of a part a bolt, nozzle or label is drawn on.
/// </summary>
public enum BoltSide
{
    Top,
    Bottom,
    Left,
    Right,
    Down,
    Up,
    LeftBottom,
    RightVertical,
    LeftVertical,
    Middle,
}

/// <summary>
/// The end or profile drawn for a sketch line or frame bar.
/// </summary>
public enum ArrowKind
{
    None,
    Start,
    Both,
    Inside,
    Top,
    Open,
    Closed,
    Tick,
    Filled,
    Dot,
    Round,
    End,
    Arc,
    Center,
    Left,
    Bottom,
    CODE_0_SINGLE_FRAME,
    CODE_7_DOUBLE_BACK_FRAME,
    Right,
    TwoPostUShaped,
    TwoPostPipe,
    RectTube,
    UChannelOriented,
    UChannel,
    Upright,
    Custom,
    Half,
    Double,
    DoubleClosed,
}

/// <summary>
/// How a sketch part is clamped or mounted.
/// </summary>
public enum ClampKind
{
    Default,
    Single,
    Bolted,
    Fixed,
    Tee,
    Round,
    None,
    Clamped,
    CODE_0_NO_JUNCTION_BOX,
    CODE_2_JUNCTION_BOX_HIDE,
    CODE_1_STANDARD_JUNCTION_BOX,
    Open,
    Ribbed,
    Sliding,
}

/// <summary>
/// What a sketch length is measured from.
/// </summary>
public enum Anchor
{
    Edge,
    In,
    Start,
    Left,
    MATERIAL_ANGLE_IMPERIAL,
}

/// <summary>
/// Where the jacking bolts or slots of a frame sit.
/// </summary>
public enum Anchor2
{
    Bottom,
    Default,
    Horizontal,
    CODE_1_JACKING_BOLT_FRAME_ASSEMBLY,
    CODE_0_WITHOUT_JACKING_BOLT_FRAME,
    Slot,
    Holes,
    xkp,
}

/// <summary>
/// The movable-frame option of a frame sketch.
/// </summary>
public enum Anchor3
{
    Bottom,
    Both,
    Upper,
    None,
    Inline,
    Offset,
    Angled,
    Split,
    Lower,
    Center,
    Top,
    Default,
    Alternate,
    Reversed,
    CODE_1_STANDARD_FRAME,
    CODE_2_WITH_15_5_MOVABLE_FRAME_,
    CODE_0_NONE,
    CODE_5_LARGE_JUNCTION_BOX,
    CODE_3_WITH_16_75_MOVABLE_FRAME_,
    CODE_4_WITH_20_MOVABLE_FRAME_,
    Left,
    Right,
    Counter,
    Clockwise,
    xli,
    xlj,
    xln,
    xlo,
    xlk,
    xll,
    xlm,
}

/// <summary>
/// How the bolt holes of a frame are laid out.
/// </summary>
public enum BoltPattern
{
    Staggered,
    Standard,
    Even,
    None,
    CODE_0_FLATBAR_BOLT,
    CODE_1_ANGLE_BOLT,
}

/// <summary>
/// The axis a frame sketch runs along.
/// </summary>
public enum Orientation2
{
    L,
    no,
    Horizontal,
    Vertical,
}

/// <summary>
/// The family of exchanger a sketch or calculation is made for.
/// </summary>
public enum FamilyKind
{
    SPW_Normal,
    HPW_Normal,
    HPW_OversizeBypass,
    SuperMax,
    PureCounterflow,
    Maxchanger,
    表圆8,
    表圆10,
    表圆14,
    表圆16,
    表方6,
    表方7,
    表方8,
    表方12,
    表方13,
}

/// <summary>
/// The kind of tip a tooltip icon shows.
/// </summary>
public enum TipKind
{
    Help,
    Information,
}

/// <summary>
/// Where a bolt is anchored: its head nut, its start or both ends.
/// </summary>
public enum AnchorKind
{
    Extended,
    headNut,
    Start,
    None,
    BothEnds,
}

/// <summary>
/// The nozzle code of a model's connection size.
/// </summary>
public enum NozzleCode
{
    None,
    GC8,
    GC9,
    GC10,
    GC12,
    GC16,
    GC26,
    GC30,
    GC44,
    GC51,
    GC54,
    GC60,
    GX7,
    GX12,
    GX18,
    GX26,
    GX37,
    GX42,
    GX51,
    GX60,
    GX64,
    GX85,
    GX91,
    GX100,
    GX118,
    GX140,
    GX145,
    GX180,
    GX205,
    GX265,
    GX325,
    GF30,
    GF57,
    GF80,
    GF97,
    GF145,
    GF187,
    GF205,
    GD7,
    GD9,
    GD13,
    GD16,
    GD26,
    GD42,
    GL8,
    GL9,
    GL13,
    GL85,
    GL145,
    GL152,
    GL205,
    GL218,
    GL230,
    GL240,
    GL265,
    GL284,
    GL325,
    GL330,
    GL340,
    GL430,
    GL440,
    GW,
    UM5,
    UM10,
    UM60,
    UM200,
    UM400,
    UX5,
    UX10,
    UX60,
    UX100,
    UX110,
    UX130,
    UX200,
    UX400,
    UX800,
    UX960,
    UD200,
    TL4,
    TL8,
    TL14,
    TL21,
    GC19,
    GC52,
    GT206,
    GT210,
    GT215,
    GT410,
    GT420,
    GT430,
}

/// <summary>
/// The layout type of an exchanger model.
/// </summary>
public enum ModelType
{
    SeriesUnit,
    Standard,
    Narrow,
    Wide,
    Fixed,
    Stacked,
    Proportional,
    Mirrored,
    Symmetric,
    Centered,
    Single11,
}

/// <summary>
/// How strongly a sketch label is drawn.
/// </summary>
public enum Emphasis
{
    Bold,
    Default,
    None,
    Strong,
    Normal,
    Light,
    Before,
    After,
}

/// <summary>
/// The unit style of a sketch: the default (imperial) style or the alternate (metric) one. The
/// drawing code names each style several ways.
/// </summary>
public enum Alignment
{
    Default = 0,
    English = Default,
    Imperial = Default,
    Near = Default,
    Left = Default,
    Horizontal = Default,

    Alternate = 1,
    SI = Alternate,
    Metric = Alternate,
    metric = Alternate,
    Far = Alternate,
    Vertical = Alternate,
}

/// <summary>
/// The mode a sketch is drawn in: imperial (the standard one) or metric, or text export. The
/// drawing code names each unit mode several ways.
/// </summary>
public enum ComponentMode
{
    Imperial = 0,
    UNIT_IMPERIAL = Imperial,
    Standard = Imperial,
    Square = Imperial,

    Metric = 1,
    UNIT_METRIC = Metric,
    Extended = Metric,
    Row = Metric,

    Text = 2,
}

/// <summary>
/// The unit a <see cref="LengthValue"/> is given in.
/// </summary>
public enum LengthScale
{
    Pixel,
    Inch,
    MilliMeter,
}
