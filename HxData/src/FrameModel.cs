/*
 * Holds a frame model's drawing parameters and derives its layout values when it is attached to a
 * layout. The constructor fills defaults, some shared and some chosen by the global unit mode in
 * SketchBase.Mode. Setting OwnerFrame to a different layout runs OnFrameChanged, which resizes the
 * owner's Height and MoveableFrameHeight and fills derived values such as ArcCenter, ArcRadius,
 * BoltOffset and SpanLength. FrameLayout2's constructor assigns itself as owner in its last
 * statement, so this derivation sees the layout's other fields already set. Several getters fall
 * back to other values while their own field is null, so a derived value can follow later changes.
 */
using System;
using System.Drawing;

/// <summary>
/// This class represents a conceptual model of a frame.
/// </summary>
public abstract partial class FrameModel
{
  /// <summary>
  /// Zero or less means "not set": the Spacing getter then returns the owner's bolt spacing.
  /// </summary>
  private Dimension spacing;

  /// <summary>
  /// While null, LeftOffset returns DefaultOffset.
  /// </summary>
  private Dimension leftOffset;

  /// <summary>
  /// While null, RightOffset returns DefaultOffset.
  /// </summary>
  private Dimension rightOffset;

  /// <summary>
  /// While null, LabelOffset returns LabelSize.
  /// </summary>
  private Dimension labelOffset;

  /// <summary>
  /// The parent frame.
  /// </summary>
  private FrameLayout2 ownerFrame = null;

  private Dimension defaultOffset;

  private Dimension boltOffset;

  private AnchoredShape linkSettings;

  private BoltCount frameType;

  private ClampKind mountType;

  private bool showLabel;

  private Dimension labelPosition;

  private Dimension labelSize;

  private Dimension extraOffset;

  private Dimension arcCenter;

  private Dimension arcRadius;

  private Marker extentSize;

  private ArrowKind alignment;

  private Dimension topPad;

  private Dimension boltPadding;

  private Dimension bottomPad;

  private Dimension sideWidth;

  private Dimension mainSpan;

  private Dimension arcTop;

  private Dimension arcWidth;

  private Dimension minorGap;

  private Dimension boltLength;

  private Dimension edgeSpacing;

  private Dimension edgeMargin;

  private Dimension guideGap;

  private Marker guideSize;

  private Anchor3 plateMode;

  private Dimension resolvedOffset;

  private Dimension innerMargin;

  private Emphasis direction;

  private Dimension spanLength;

  private Dimension topGap;

  private Dimension topClearance;

  /// <summary>
  /// Initialize the defaults for the current unit system.
  /// </summary>
  public FrameModel()
  {
    // The shared defaults come first so that the unit branch below can overwrite some of them:
    // PlateMode, GuideGap and GuideSize get metric values there.
    this.RightEndType = BoltMode.NO;
    this.LeftEndType = BoltMode.NO;
    this.BottomEndType = BoltMode.NO;
    this.LeftMargin = new Dimension(0f, DimensionUnit.Metric);
    this.RightMargin = new Dimension(0f, DimensionUnit.Metric);
    this.FrameStyle = AlignKind.CODE_0_SIDEBEAM_BOLT;
    this.FrameType = BoltCount.CODE_3_STANDALONE_WITHOUT_REAR_GUIDE;
    this.LabelSize = new Dimension(15f, DimensionUnit.Metric);
    this.Alignment = ArrowKind.CODE_0_SINGLE_FRAME;
    this.spacing = new Dimension(0f, DimensionUnit.Imperial);
    this.MountType = ClampKind.CODE_0_NO_JUNCTION_BOX;
    this.LabelPosition = new Dimension(1f, DimensionUnit.Imperial);
    this.FlangeWidth = new Dimension(0f, DimensionUnit.Metric);
    this.PlateMode = Anchor3.CODE_1_STANDARD_FRAME;
    this.GuideSize = new Marker(0.5f, DimensionUnit.Imperial);
    this.GuideGap = new Dimension(0.625f, DimensionUnit.Imperial);
    this.InnerMargin = new Dimension(5f, DimensionUnit.Metric);
    this.ClearanceOffset = new Dimension(0f, DimensionUnit.Imperial);

    // The mode is read once, here. The imperial branch leaves MainSpan, SupportDepth and
    // ResolvedOffset unset and sets ShelfWidth to null; only the metric branch gives them values.
    if (SketchBase.Mode == ComponentMode.UNIT_IMPERIAL)
    {
      this.LayoutMode = BoltPattern.CODE_0_FLATBAR_BOLT;
      this.Direction = Emphasis.Strong;
      this.TopGap = new Dimension(2f, DimensionUnit.Imperial);
      this.TopClearance = new Dimension(3f, DimensionUnit.Imperial);
      this.TopPad = new Dimension(0.5f, DimensionUnit.Imperial);
      this.BoltPadding = new Dimension(2.5f, DimensionUnit.Imperial);
      this.BottomPad = new Dimension(2.5f, DimensionUnit.Imperial);
      this.SideWidth = new Dimension(2.5f, DimensionUnit.Imperial);
      this.ExtentSize = new Marker(0.75f, DimensionUnit.Imperial);
      this.IsSimple = true;
      this.Orientation = Anchor2.CODE_1_JACKING_BOLT_FRAME_ASSEMBLY;
      this.ShelfWidth = null;
    }
    else
    {
      this.LayoutMode = BoltPattern.CODE_1_ANGLE_BOLT;
      this.Direction = Emphasis.Normal;
      this.TopGap = new Dimension(10f, DimensionUnit.Metric);
      this.TopClearance = new Dimension(50f, DimensionUnit.Metric);
      this.TopPad = new Dimension(8f, DimensionUnit.Metric);
      this.BoltPadding = new Dimension(40f, DimensionUnit.Metric);
      this.BottomPad = new Dimension(40f, DimensionUnit.Metric);
      this.SideWidth = new Dimension(40f, DimensionUnit.Metric);
      this.ExtentSize = new Marker(16f, DimensionUnit.Metric);
      this.MainSpan = new Dimension(105f, DimensionUnit.Metric);
      this.SupportDepth = new Dimension(45f, DimensionUnit.Metric);
      this.IsSimple = false;
      this.Orientation = Anchor2.CODE_0_WITHOUT_JACKING_BOLT_FRAME;
      this.PlateMode = Anchor3.CODE_2_WITH_15_5_MOVABLE_FRAME_;
      this.GuideGap = new Dimension(35f, DimensionUnit.Metric);
      this.GuideSize = new Marker(12f, DimensionUnit.Metric);
      this.ResolvedOffset = new Dimension(0f, DimensionUnit.Metric);
      this.ShelfWidth = new Dimension(40f, DimensionUnit.Metric);
    }

    // These are assigned in both unit modes, always in imperial units.
    this.IsAutoLayout = true;
    this.DefaultOffset = new Dimension(0f, DimensionUnit.Imperial);
    this.LinkSettings = new AnchoredShape(Anchor.MATERIAL_ANGLE_IMPERIAL, 0.0f, DimensionUnit.Imperial);
    this.EdgeSpacing = new Dimension(9f, DimensionUnit.Imperial);
    this.EdgeMargin = new Dimension(5f, DimensionUnit.Imperial);
    this.BoltLength = new Dimension(21f, DimensionUnit.Imperial);
    this.MinorGap = new Dimension(1.875f, DimensionUnit.Imperial);
  }
  #region Fields

  #region Properties
  /// <summary>
  /// The width of the base panel.
  /// </summary>
  internal abstract Dimension BasePanelWidth
  {
    // FrameLayout2.CenteredOffset reads this to centre the base panel: (layout width − this width)
    // / 2, in metric.
    get;
  }

  /// <summary>
  /// The height of the base panel.
  /// </summary>
  internal abstract Dimension BasePanelHeight
  {
    get;
  }

  /// <summary>
  /// The depth of the base panel.
  /// </summary>
  internal abstract Dimension BasePanelDepth { get;  }
  

  /// <summary>
  /// The parent. Setting a different parent recomputes the frame.
  /// </summary>
  internal FrameLayout2 OwnerFrame
  {
    get
    {
      return this.ownerFrame;
    }
    set
    {
      // Only a change of owner runs OnFrameChanged. Assigning the same layout again does nothing,
      // so the owner's height is not reduced twice.
      if (this.ownerFrame != value)
      {
        this.ownerFrame = value;
        this.OnFrameChanged();
      }
    }
  }

  internal virtual BoltMode LeftEndType { get;  set; }

  internal virtual BoltMode RightEndType { get;  set; }

  internal BoltMode BottomEndType { get;  set; }

  internal Dimension LeftMargin { get;  set; }

  internal Dimension RightMargin { get;  set; }

  internal Dimension LeftPanelWidth { get;  set; }

  internal Dimension ClearanceOffset {  get; set; }

  internal Dimension FlangeWidth { get;  set; }

  internal Dimension ShelfWidth { get;  set; }

  internal bool IsSimple { get;  set; }

  internal Anchor2 Orientation { get; set; }

  internal Dimension SupportDepth { get; set; }

  internal Dimension SecondarySupport { get; set; }

  internal bool IsAutoLayout { get; set; }

  internal BoltPattern LayoutMode { get;  set; }

  internal AlignKind FrameStyle { get;  set; }

  public virtual Dimension DefaultOffset
  {
    get
    {
      return this.defaultOffset;
    }
    set
    {
      this.defaultOffset = value;
    }
  }

  internal virtual Dimension BoltOffset
  {
    get
    {
      return this.boltOffset;
    }
    set
    {
      this.boltOffset = value;
    }
  }

  /// <summary>
  /// The spacing. Defaults to the bolt spacing of the parent.
  /// </summary>
  public Dimension Spacing
  {
    get
    {
      // Example: with spacing left at 0 and a bolt assembly whose Second.Size is 2 in, the owner's
      // BoltSpacing is 2 × 0.75 = 1.5 in. OwnerFrame must be set before this fallback is read.
      if (this.spacing.ToImperial() > 0f)
        return this.spacing;
      return this.OwnerFrame.BoltSpacing;
    }
    set
    {
      this.spacing = value;
    }
  }

  internal AnchoredShape LinkSettings
  {
    get
    {
      return this.linkSettings;
    }
    set
    {
      this.linkSettings = value;
    }
  }

  /// <summary>
  /// FrameLayout2.HasRearGuide reads this. The values CODE_2 and CODE_3 mean no rear guide, and
  /// OnFrameChanged then sets PlateMode to CODE_0_NONE.
  /// </summary>
  internal virtual BoltCount FrameType
  {
    get
    {
      return this.frameType;
    }
    set
    {
      this.frameType = value;
    }
  }

  internal ClampKind MountType
  {
    get
    {
      return this.mountType;
    }
    set
    {
      this.mountType = value;
    }
  }

  public bool ShowLabel
  {
    get
    {
      return this.showLabel;
    }
    set
    {
      this.showLabel = value;
    }
  }

  /// <summary>
  /// The label offset. Defaults to the label size.
  /// </summary>
  public Dimension LabelOffset
  {
    get
    {
      // A set LabelOffset wins. Otherwise it follows LabelSize, so OnFrameChanged can copy it into
      // LabelPosition without a null check.
      if (this.labelOffset == null)
        return this.LabelSize;
      return this.labelOffset;
    }
    set
    {
      this.labelOffset = value;
    }
  }

  public Dimension LabelPosition
  {
    get
    {
      return this.labelPosition;
    }
    set
    {
      this.labelPosition = value;
    }
  }

  /// <summary>
  /// The right offset. Defaults to the default offset.
  /// </summary>
  public Dimension RightOffset
  {
    get
    {
      // The fallback is read at each call. An unset right offset therefore follows DefaultOffset,
      // including the new value OnFrameChanged gives it before it computes BoltOffset.
      if (this.rightOffset == null)
        return this.DefaultOffset;
      return this.rightOffset;
    }
    set
    {
      this.rightOffset = value;
    }
  }

  /// <summary>
  /// The left offset. Defaults to the default offset.
  /// </summary>
  public Dimension LeftOffset
  {
    get
    {
      // Like RightOffset, an unset left offset follows DefaultOffset live. When OnFrameChanged
      // adds LabelSize to LeftOffset, it is therefore adding to DefaultOffset itself.
      if (this.leftOffset == null)
        return this.DefaultOffset;
      return this.leftOffset;
    }
    set
    {
      this.leftOffset = value;
    }
  }

  public Dimension LabelSize
  {
    get
    {
      return this.labelSize;
    }
    set
    {
      this.labelSize = value;
    }
  }

  public Dimension ExtraOffset
  {
    get
    {
      return this.extraOffset;
    }
    set
    {
      this.extraOffset = value;
    }
  }

  internal Dimension ArcCenter
  {
    get
    {
      return this.arcCenter;
    }
    set
    {
      this.arcCenter = value;
    }
  }

  internal Dimension ArcRadius
  {
    get
    {
      return this.arcRadius;
    }
    set
    {
      this.arcRadius = value;
    }
  }

  internal virtual Marker ExtentSize
  {
    get
    {
      return this.extentSize;
    }
    set
    {
      this.extentSize = value;
    }
  }

  internal ArrowKind Alignment
  {
    get
    {
      return this.alignment;
    }
    set
    {
      this.alignment = value;
    }
  }

  internal Dimension TopPad
  {
    get
    {
      return this.topPad;
    }
    set
    {
      this.topPad = value;
    }
  }

  internal Dimension BoltPadding
  {
    get
    {
      return this.boltPadding;
    }
    set
    {
      this.boltPadding = value;
    }
  }

  internal Dimension BottomPad
  {
    get
    {
      return this.bottomPad;
    }
    set
    {
      this.bottomPad = value;
    }
  }

  internal Dimension SideWidth
  {
    get
    {
      return this.sideWidth;
    }
    set
    {
      this.sideWidth = value;
    }
  }

  internal Dimension MainSpan
  {
    get
    {
      return this.mainSpan;
    }
    set
    {
      this.mainSpan = value;
    }
  }

  internal Dimension ArcTop
  {
    get
    {
      return this.arcTop;
    }
    set
    {
      this.arcTop = value;
    }
  }

  internal Dimension ArcWidth
  {
    get
    {
      return this.arcWidth;
    }
    set
    {
      this.arcWidth = value;
    }
  }

  internal Dimension MinorGap
  {
    get
    {
      return this.minorGap;
    }
    set
    {
      this.minorGap = value;
    }
  }

  internal Dimension BoltLength
  {
    get
    {
      return this.boltLength;
    }
    set
    {
      this.boltLength = value;
    }
  }

  internal Dimension EdgeSpacing
  {
    get
    {
      return this.edgeSpacing;
    }
    set
    {
      this.edgeSpacing = value;
    }
  }

  internal Dimension EdgeMargin
  {
    get
    {
      return this.edgeMargin;
    }
    set
    {
      this.edgeMargin = value;
    }
  }

  internal Dimension GuideGap
  {
    get
    {
      return this.guideGap;
    }
    set
    {
      this.guideGap = value;
    }
  }

  internal Marker GuideSize
  {
    get
    {
      return this.guideSize;
    }
    set
    {
      this.guideSize = value;
    }
  }

  internal Anchor3 PlateMode
  {
    get
    {
      return this.plateMode;
    }
    set
    {
      this.plateMode = value;
    }
  }

  internal Dimension ResolvedOffset
  {
    get
    {
      return this.resolvedOffset;
    }
    set
    {
      this.resolvedOffset = value;
    }
  }

  internal Dimension InnerMargin
  {
    get
    {
      return this.innerMargin;
    }
    set
    {
      this.innerMargin = value;
    }
  }

  /// <summary>
  /// A simple direction flag indicator 
  /// </summary>
  internal Emphasis Direction
  {
    get
    {
      return this.direction;
    }
    set
    {
      this.direction = value;
    }
  }

  internal Dimension SpanLength
  {
    get
    {
      return this.spanLength;
    }
    set
    {
      this.spanLength = value;
    }
  }

  internal Dimension TopGap
  {
    get
    {
      return this.topGap;
    }
    set
    {
      this.topGap = value;
    }
  }

  internal Dimension TopClearance
  {
    get
    {
      return this.topClearance;
    }
    set
    {
      this.topClearance = value;
    }
  }
  #endregion
  #endregion
  #region Methods
  /// <summary>
  /// Draws an overlay. Nothing is drawn by default.
  /// </summary>
  /// <param name="keyTransformInnerTopFlange"></param>
  /// <param name="keyTransformOuterTopFlange"></param>
  /// <param name="keyTransformInnerBottomFlange"></param>
  /// <param name="g"></param>
  internal virtual void DrawOverlay(Point keyTransformInnerTopFlange, Point keyTransformOuterTopFlange, Point keyTransformInnerBottomFlange, Graphics g)
  {
  }

  /// <summary>
  /// The Frame got changed
  /// </summary>
  protected virtual void OnFrameChanged()
  {
    // SecondarySupport is filled from SupportDepth only while it is null. In imperial mode
    // SupportDepth has no default, so both stay null unless a caller sets them.
    if (this.SecondarySupport == null && this.SupportDepth != null)
      this.SecondarySupport = this.SupportDepth.Copy();

    // Example: RightMargin 100 mm gives LeftPanelWidth 85 mm. With the default RightMargin of 0 it
    // becomes 0.
    if ((this.LeftPanelWidth == null) && (this.RightMargin != null))
      this.LeftPanelWidth = new Dimension(this.RightMargin.ToMetric() * .85f, DimensionUnit.Metric);

    // Each run takes ClearanceOffset off the owner's current height. The movable height is then
    // Height − ShelfWidth, and also − FlangeWidth when DiagramPainter.IsLocked. Example: 1000 mm −
    // 0 − 40 mm shelf = 960 mm movable. ShelfWidth has a value here only from the metric defaults
    // or a caller.
    if (SketchBase.Mode == ComponentMode.UNIT_METRIC)
    {
      this.OwnerFrame.Height = new Dimension(this.OwnerFrame.Height.ToMetric() - this.ClearanceOffset.ToMetric(), DimensionUnit.Metric);

      if (DiagramPainter.IsLocked)
        this.OwnerFrame.MoveableFrameHeight = new Dimension(this.OwnerFrame.Height.ToMetric() - this.ShelfWidth.ToMetric() - this.FlangeWidth.ToMetric(), DimensionUnit.Metric);
      else
        this.OwnerFrame.MoveableFrameHeight = new Dimension(this.OwnerFrame.Height.ToMetric() - this.ShelfWidth.ToMetric(), DimensionUnit.Metric);
    }

    // Set only when unset. Example with the imperial defaults: 2.5 / 2 + 0.5 = 1.75 in.
    if (this.ArcCenter == null)
      this.ArcCenter = new Dimension((this.BoltPadding.ToImperial() / 2f) + this.TopPad.ToImperial(), DimensionUnit.Imperial);

    // This reduces to width − SideWidth. Example: a 30 in frame with a 2.5 in side gives (15 −
    // 1.25) × 2 = 27.5 in for ArcRadius. It is recomputed on each run.
    float endCapX = ((this.OwnerFrame.Width.ToImperial() / 2f) - (this.SideWidth.ToImperial() / 2f)) * 2f;

    this.ArcRadius = new Dimension(endCapX, DimensionUnit.Imperial);

    // Double back frames also get ArcTop and ArcWidth. ArcWidth equals EdgeSpacing − 2.25 in; with
    // the default 9 in, (4.5 − 1.125) × 2 = 6.75 in.
    if (this.Alignment == ArrowKind.CODE_7_DOUBLE_BACK_FRAME)
    {
      this.ArcTop = this.ArcCenter.Copy();
      endCapX = ((this.EdgeSpacing.ToImperial() / 2f) - 1.125f) * 2f;
      this.ArcWidth = new Dimension(endCapX, DimensionUnit.Imperial);
    }

    // This uses MountType as it stands on entry. The change to MountType further down, for large
    // junction boxes, does not affect this block in the same run.
    if ((this.MountType != ClampKind.CODE_2_JUNCTION_BOX_HIDE) && (this.IsAutoLayout))
    {
      if ((this.FrameType == BoltCount.CODE_0_BASIC_STUFFING_BOX) || (this.FrameType == BoltCount.CODE_1_MECHANICAL_SEAL_STUFFING_BOX))
      {
        // When leftOffset is unset, LeftOffset is DefaultOffset itself, so this adds LabelSize to
        // DefaultOffset. The unset RightOffset on the next line then reads the new value.
        this.DefaultOffset = new Dimension(this.LeftOffset.ToImperial() + this.LabelSize.ToImperial(), DimensionUnit.Imperial);

        this.BoltOffset = new Dimension(this.RightOffset.ToImperial() - OwnerFrame.BoltGeometry.Base.ToImperial(), DimensionUnit.Imperial);

        // The clamp centre is BoltOffset − Base / 2 − Scaled / 2, using the owner's BoltGeometry.
        float bottomBarCenterOfColumn = (this.BoltOffset.ToImperial() - OwnerFrame.BoltGeometry.Base.ToImperial() / 2f);

        float potenitalCenterOfClamp = bottomBarCenterOfColumn - this.OwnerFrame.BoltGeometry.Scaled.ToImperial() / 2f;

        // If the clamp centre falls below BoltPadding, BoltOffset is raised so the centre lands
        // exactly on BoltPadding. Example: BoltOffset 3, Base 1, Scaled 2 gives centre 1.5 < 2.5,
        // so BoltOffset becomes 2.5 + 1 + 0.5 = 4 and the centre is 2.5.
        if (potenitalCenterOfClamp < this.BoltPadding.ToImperial())
        {
          this.BoltOffset = new Dimension(this.BoltPadding.ToImperial() + (OwnerFrame.BoltGeometry.Scaled.ToImperial() / 2f) + (OwnerFrame.BoltGeometry.Base.ToImperial() / 2f), DimensionUnit.Imperial);
        }

        // The centre is recomputed from the possibly raised BoltOffset, so the second floor
        // compares against the current value.
        bottomBarCenterOfColumn = (this.BoltOffset.ToImperial() - OwnerFrame.BoltGeometry.Base.ToImperial() / 2f);

        potenitalCenterOfClamp = bottomBarCenterOfColumn - this.OwnerFrame.BoltGeometry.Scaled.ToImperial() / 2f;

        // Height − MoveableFrameHeight, which in metric mode is the ShelfWidth (plus FlangeWidth
        // when locked) taken off at the start of this method.
        float realMarkD = this.OwnerFrame.Height.ToImperial() - this.OwnerFrame.MoveableFrameHeight.ToImperial();

        // The second floor is applied last, so the clamp centre ends at least at max(BoltPadding,
        // realMarkD).
        if (potenitalCenterOfClamp < realMarkD)
        {
          this.BoltOffset = new Dimension(realMarkD + (OwnerFrame.BoltGeometry.Scaled.ToImperial() / 2f) + (OwnerFrame.BoltGeometry.Base.ToImperial() / 2f), DimensionUnit.Imperial);
        }
      }
    }

    // If we did not set it, or it is zero...
    if (this.BoltOffset == null || this.BoltOffset.ToImperial() == 0f)
      this.BoltOffset = this.DefaultOffset.Copy();

    // The layout decides: without a rear guide the plate mode is forced to none. This happens with
    // the default FrameType, CODE_3, so the metric default CODE_2 plate mode is reset here and the
    // ResolvedOffset step at the end is skipped. Only with a rear guide does a large junction box
    // plate force the standard junction box mount.
    if (this.OwnerFrame.HasRearGuide == false)
      this.PlateMode = Anchor3.CODE_0_NONE;
    else if (this.PlateMode == Anchor3.CODE_5_LARGE_JUNCTION_BOX)
      this.MountType = ClampKind.CODE_1_STANDARD_JUNCTION_BOX;

    // This sees a MountType just changed by the branch above.
    if (this.MountType == ClampKind.CODE_1_STANDARD_JUNCTION_BOX)
    {
      this.ExtraOffset = this.LabelSize.Copy();
    }

    // LabelOffset falls back to LabelSize, so an unset offset places the label at the label size.
    if (this.ShowLabel)
      this.LabelPosition = this.LabelOffset.Copy();

    // Only filled while null, so a later change of owner keeps the first result. In metric mode it
    // copies the height already reduced by ClearanceOffset. For imperial hidden junction boxes it
    // is Height − (LeftOffset + LabelSize). Otherwise a positive LeftOffset gives Height −
    // LeftOffset plus Dimension.Scale(10f).
    if (this.SpanLength == null)
    {
      if (SketchBase.Mode == ComponentMode.UNIT_METRIC)
        this.SpanLength = this.OwnerFrame.Height.Copy();
      else if (this.MountType == ClampKind.CODE_2_JUNCTION_BOX_HIDE)
        this.SpanLength = new Dimension(this.OwnerFrame.Height.ToImperial() - (this.LeftOffset.ToImperial() + this.LabelSize.ToImperial()), DimensionUnit.Imperial);
      else if (this.LeftOffset.ToImperial() > 0f)
        this.SpanLength = new Dimension(this.OwnerFrame.Height.ToImperial() - this.LeftOffset.ToImperial() + Dimension.Scale(10f), DimensionUnit.Imperial);
      else
        this.SpanLength = this.OwnerFrame.Height.Copy();
    }

    // In imperial mode BottomPad always follows BoltPadding; the defaults are both 2.5 in.
    if (SketchBase.Mode == ComponentMode.UNIT_IMPERIAL)
      this.BottomPad = this.BoltPadding.Copy();

    // A bolted end needs its support value. With the imperial defaults SupportDepth and
    // SecondarySupport are both null, so setting either end to YES without a support depth throws
    // here.
    if (this.SupportDepth == null && this.LeftEndType == BoltMode.YES)
      throw new Exception(StringTable.GetText2(108357));

    if (this.SecondarySupport == null && this.RightEndType == BoltMode.YES)
      throw new Exception(StringTable.GetText2(108357));

    // A missing or zero FlangeWidth takes the support depth. It is then subtracted from the
    // movable height, in addition to any FlangeWidth already taken off in the locked metric case
    // above.
    if (this.LeftEndType == BoltMode.YES)
    {
      if (this.FlangeWidth.ToMetric() <= 0f)
        this.FlangeWidth = this.SupportDepth.Copy();

      this.OwnerFrame.MoveableFrameHeight = new Dimension(this.OwnerFrame.MoveableFrameHeight.ToMetric() - this.FlangeWidth.ToMetric(), DimensionUnit.Metric);
    }

    // The three movable frame plate modes give ResolvedOffset = FlangeWidth + 90 mm. Example: a 45
    // mm flange gives 45 + 55 + 35 = 135 mm. Other plate modes keep the value already there.
    if (this.PlateMode == Anchor3.CODE_2_WITH_15_5_MOVABLE_FRAME_ || this.PlateMode == Anchor3.CODE_3_WITH_16_75_MOVABLE_FRAME_ ||
        this.PlateMode == Anchor3.CODE_4_WITH_20_MOVABLE_FRAME_)
    {
      int firstAllowance = 35;
      int secondAllowance = 55;
      this.ResolvedOffset = new Dimension(this.FlangeWidth.ToMetric() + secondAllowance + firstAllowance, DimensionUnit.Metric);
    }
  }
  #endregion
}
