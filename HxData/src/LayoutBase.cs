/*
 * Holds the shared geometry and mode settings for a frame layout and derives the dependent values
 * once the layout is attached to a frame. The constructor fills defaults, choosing between two
 * sets of sizes by SketchRenderer.SketchStyle. Most properties are plain get/set wrappers over the
 * fields. A few getters fall back to another value when their own field is unset. Assigning a
 * different Frame triggers OnFrameChanged, which fills missing sizes, recomputes offsets and the
 * thumb position, and writes heights back into the frame. Because of that, settings should be in
 * place before Frame is assigned.
 */
using System;
using System.Drawing;
using System.Text;

public abstract partial class LayoutBase
{
    /// <summary>
    /// The attached frame, read and changed by OnFrameChanged. It is null until Frame is assigned.
    /// </summary>
    private GuideFrame m_owner;
    /// <summary>
    /// Backing field for PreferredSize. The constructor sets it to zero, and a zero display value
    /// makes PreferredSize fall back to the frame's boltGap.
    /// </summary>
    Measurement2 m_diameter;
    /// <summary>
    /// Backing field for ItemSpacing. While it is null, ItemSpacing returns SeparatorWidth instead.
    /// </summary>
    Measurement2 m_length;
    /// <summary>
    /// Backing field for RightMargin. While it is null, RightMargin returns DefaultSize instead.
    /// </summary>
    Measurement2 m_heigth;
    Measurement2 m_leftMargin;
    ArrangementMode m_headerKind;
    ArrangementMode m_footerKind;
    ArrangementMode m_kind;
    Measurement2 m_iconSize;
    Measurement2 m_minimumWidth;
    Measurement2 m_shadowSize;
    Measurement2 m_borderWidth;
    Measurement2 m_titleWidth;
    Measurement2 m_bodyWidth;
    bool m_isCompact;
    ExportFormat m_layout;
    Measurement2 m_contentWidth;
    Measurement2 m_contentHeight;
    bool m_isVisible;
    Orientation2 m_axis;
    AlignmentMode m_alignment;
    Measurement2 m_defaultSize;
    Measurement2 m_thumbPosition;
    AnchoredPoint m_gap;
    SortOrder m_anchor;
    Stage m_state;
    bool m_isExpanded;
    Measurement2 m_buttonSize;
    Measurement2 m_separatorWidth;
    Measurement2 m_separatorHeight;
    Measurement2 m_headerOffset;
    Measurement2 m_footerOffset;
    Glyph m_scaleFactor;
    ChangerKind m_direction;
    Measurement2 m_leftPadding;
    Measurement2 m_trackWidth;
    Measurement2 m_trackHeight;
    Measurement2 m_thumbWidth;
    Measurement2 m_thumbHeight;
    Measurement2 m_gutter;
    Measurement2 m_overlayPosition;
    Measurement2 m_markerSize;
    Measurement2 m_markerOffset;
    Measurement2 m_tickSize;
    Measurement2 m_tickOffset;
    Measurement2 m_labelOffset;
    Glyph m_labelScale;
    FlangeKind m_mode;
    Measurement2 m_margin;
    Measurement2 m_radius;
    Priority m_style;
    Measurement2 m_origin;
    Measurement2 m_inset;
    Measurement2 m_offset;
    /// <summary>
    /// Subclasses supply these three extents. Nothing in this class reads them.
    /// </summary>
    internal abstract Measurement2 MinorExtent { get; }
    internal abstract Measurement2 MajorExtent { get; }
    internal abstract Measurement2 ExtraExtent { get; }
    /// <summary>
    /// Sets the defaults that OnFrameChanged later builds on. Anything left null here, such as
    /// ContentHeight, ShadowSize, HeaderOffset or Origin, is filled in when a frame is attached.
    /// </summary>
    public LayoutBase()
    {
        this.m_owner = null;
        this.FooterKind = ArrangementMode.None;
        this.HeaderKind = ArrangementMode.None;
        this.Kind = ArrangementMode.None;
        this.IconSize = new Measurement2(0f, DimensionUnit.Millimeters);
        this.MinimumWidth = new Measurement2(0f, DimensionUnit.Millimeters);
        this.Alignment = AlignmentMode.Start;
        this.Anchor = SortOrder.Unsorted;
        this.SeparatorWidth = new Measurement2(15f, DimensionUnit.Millimeters);
        this.Direction = ChangerKind.None;
        this.m_diameter = new Measurement2(0f, DimensionUnit.Inches);
        this.State = Stage.Initial;
        this.ButtonSize = new Measurement2(1f, DimensionUnit.Inches);
        this.TitleWidth = new Measurement2(0f, DimensionUnit.Millimeters);
        this.Mode = FlangeKind.Flat;
        this.LabelScale = new Glyph(0.5f, DimensionUnit.Inches);
        this.LabelOffset = new Measurement2(0.625f, DimensionUnit.Inches);
        this.Radius = new Measurement2(5f, DimensionUnit.Millimeters);
        this.BorderWidth = new Measurement2(0f, DimensionUnit.Inches);
        // Imperial style gets inch sizes and compact layout. Every other style takes the
        // millimetre set in the else branch, including ThumbHeight, ContentWidth and Margin, which
        // this branch leaves unset.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            this.Axis = Orientation2.Horizontal;
            this.Style = Priority.High;
            this.Inset = new Measurement2(2f, DimensionUnit.Inches);
            this.Offset = new Measurement2(3f, DimensionUnit.Inches);
            this.LeftPadding = new Measurement2(0.5f, DimensionUnit.Inches);
            this.TrackWidth = new Measurement2(2.5f, DimensionUnit.Inches);
            this.TrackHeight = new Measurement2(2.5f, DimensionUnit.Inches);
            this.ThumbWidth = new Measurement2(2.5f, DimensionUnit.Inches);
            this.ScaleFactor = new Glyph(0.75f, DimensionUnit.Inches);
            this.IsCompact = true;
            this.Layout = ExportFormat.Imperial;
            // Left null on purpose. The metric path of OnFrameChanged reads BodyWidth, so a
            // non-null body width is needed if the style later reads as Metric.
            this.BodyWidth = null;
        }
        else
        {
            this.Axis = Orientation2.Vertical;
            this.Style = Priority.Normal;
            this.Inset = new Measurement2(10f, DimensionUnit.Millimeters);
            this.Offset = new Measurement2(50f, DimensionUnit.Millimeters);
            this.LeftPadding = new Measurement2(8f, DimensionUnit.Millimeters);
            this.TrackWidth = new Measurement2(40f, DimensionUnit.Millimeters);
            this.TrackHeight = new Measurement2(40f, DimensionUnit.Millimeters);
            this.ThumbWidth = new Measurement2(40f, DimensionUnit.Millimeters);
            this.ScaleFactor = new Glyph(16f, DimensionUnit.Millimeters);
            this.ThumbHeight = new Measurement2(105f, DimensionUnit.Millimeters);
            this.ContentWidth = new Measurement2(45f, DimensionUnit.Millimeters);
            this.IsCompact = false;
            this.Layout = ExportFormat.Metric;
            this.Mode = FlangeKind.Raised;
            this.LabelOffset = new Measurement2(35f, DimensionUnit.Millimeters);
            this.LabelScale = new Glyph(12f, DimensionUnit.Millimeters);
            this.Margin = new Measurement2(0f, DimensionUnit.Millimeters);
            this.BodyWidth = new Measurement2(40f, DimensionUnit.Millimeters);
        }
        // These defaults apply whatever the sketch style. DefaultSize starts at zero, and the
        // margin getters fall back to it.
        this.IsVisible = true;
        this.DefaultSize = new Measurement2(0f, DimensionUnit.Inches);
        this.Gap = new AnchoredPoint(AnchorKind.None, 0f, DimensionUnit.Inches);
        this.TickSize = new Measurement2(9f, DimensionUnit.Inches);
        this.TickOffset = new Measurement2(5f, DimensionUnit.Inches);
        this.MarkerOffset = new Measurement2(21f, DimensionUnit.Inches);
        this.MarkerSize = new Measurement2(1.875f, DimensionUnit.Inches);
    }
    /// <summary>
    /// Registers the assembly resolver before the first instance is made or any static member is
    /// used.
    /// </summary>
    static LayoutBase()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    /// <summary>
    /// Set by the owning frame. OnFrameChanged reads this property, so the new value is stored
    /// before the method runs.
    /// </summary>
    internal GuideFrame Frame
    {
        get
        {
            return this.m_owner;
        }
        set
        {
            // Assigning the same frame again does not recompute anything. Only a change of
            // reference reruns OnFrameChanged.
            if (this.m_owner != value)
            {
                this.m_owner = value;
                this.OnFrameChanged();
            }
        }
    }
    internal virtual ArrangementMode HeaderKind
    {
        get
        {
            return this.m_headerKind;
        }
        set
        {
            this.m_headerKind = value;
        }
    }
    internal virtual ArrangementMode FooterKind
    {
        get
        {
            return this.m_footerKind;
        }
        set
        {
            this.m_footerKind = value;
        }
    }
    internal ArrangementMode Kind
    {
        get
        {
            return this.m_kind;
        }
        set
        {
            this.m_kind = value;
        }
    }
    internal Measurement2 IconSize
    {
        get
        {
            return this.m_iconSize;
        }
        set
        {
            this.m_iconSize = value;
        }
    }
    internal Measurement2 MinimumWidth
    {
        get
        {
            return this.m_minimumWidth;
        }
        set
        {
            this.m_minimumWidth = value;
        }
    }
    internal Measurement2 ShadowSize
    {
        get
        {
            return this.m_shadowSize;
        }
        set
        {
            this.m_shadowSize = value;
        }
    }
    internal Measurement2 BorderWidth
    {
        get
        {
            return this.m_borderWidth;
        }
        set
        {
            this.m_borderWidth = value;
        }
    }
    internal Measurement2 TitleWidth
    {
        get
        {
            return this.m_titleWidth;
        }
        set
        {
            this.m_titleWidth = value;
        }
    }
    internal Measurement2 BodyWidth
    {
        get
        {
            return this.m_bodyWidth;
        }
        set
        {
            this.m_bodyWidth = value;
        }
    }
    internal bool IsCompact
    {
        get
        {
            return this.m_isCompact;
        }
        set
        {
            this.m_isCompact = value;
        }
    }
    internal ExportFormat Layout
    {
        get
        {
            return this.m_layout;
        }
        set
        {
            this.m_layout = value;
        }
    }
    internal Measurement2 ContentWidth
    {
        get
        {
            return this.m_contentWidth;
        }
        set
        {
            this.m_contentWidth = value;
        }
    }
    internal Measurement2 ContentHeight
    {
        get
        {
            return this.m_contentHeight;
        }
        set
        {
            this.m_contentHeight = value;
        }
    }
    internal bool IsVisible
    {
        get
        {
            return this.m_isVisible;
        }
        set
        {
            this.m_isVisible = value;
        }
    }
    internal Orientation2 Axis
    {
        get
        {
            return this.m_axis;
        }
        set
        {
            this.m_axis = value;
        }
    }
    internal AlignmentMode Alignment
    {
        get
        {
            return this.m_alignment;
        }
        set
        {
            this.m_alignment = value;
        }
    }
    public virtual Measurement2 DefaultSize
    {
        get
        {
            return this.m_defaultSize;
        }
        set
        {
            this.m_defaultSize = value;
        }
    }
    internal virtual Measurement2 ThumbPosition
    {
        get
        {
            return this.m_thumbPosition;
        }
        set
        {
            this.m_thumbPosition = value;
        }
    }
    /// <summary>
    /// An explicit positive size wins. Otherwise the frame's boltGap is used, so reading this
    /// property without a frame attached only works after a positive value has been set.
    /// </summary>
    public Measurement2 PreferredSize
    {
        get
        {
            // Zero or negative counts as unset. With the constructor's 0 inches, the getter
            // returns Frame.boltGap.
            if (this.m_diameter.ToDisplayValue() > 0f)
            {
                return this.m_diameter;
            }
            return this.Frame.boltGap;
        }
        set
        {
            this.m_diameter = value;
        }
    }
    internal AnchoredPoint Gap
    {
        get
        {
            return this.m_gap;
        }
        set
        {
            this.m_gap = value;
        }
    }
    internal virtual SortOrder Anchor
    {
        get
        {
            return this.m_anchor;
        }
        set
        {
            this.m_anchor = value;
        }
    }
    internal Stage State
    {
        get
        {
            return this.m_state;
        }
        set
        {
            this.m_state = value;
        }
    }
    public bool IsExpanded
    {
        get
        {
            return this.m_isExpanded;
        }
        set
        {
            this.m_isExpanded = value;
        }
    }
    /// <summary>
    /// Falls back to SeparatorWidth, which is 15 mm by default, until a spacing is set explicitly.
    /// </summary>
    public Measurement2 ItemSpacing
    {
        get
        {
            if (this.m_length == null)
            {
                return this.SeparatorWidth;
            }
            return this.m_length;
        }
        set
        {
            this.m_length = value;
        }
    }
    public Measurement2 ButtonSize
    {
        get
        {
            return this.m_buttonSize;
        }
        set
        {
            this.m_buttonSize = value;
        }
    }
    /// <summary>
    /// Both margins fall back to DefaultSize. OnFrameChanged may rewrite DefaultSize, so an unset
    /// margin follows that new value.
    /// </summary>
    public Measurement2 LeftMargin
    {
        get
        {
            if (this.m_leftMargin != null)
            {
                return this.m_leftMargin;
            }
            return this.DefaultSize;
        }
        set
        {
            this.m_leftMargin = value;
        }
    }
    public Measurement2 RightMargin
    {
        get
        {
            if (this.m_heigth != null)
            {
                return this.m_heigth;
            }
            return this.DefaultSize;
        }
        set
        {
            this.m_heigth = value;
        }
    }
    public Measurement2 SeparatorWidth
    {
        get
        {
            return this.m_separatorWidth;
        }
        set
        {
            this.m_separatorWidth = value;
        }
    }
    public Measurement2 SeparatorHeight
    {
        get
        {
            return this.m_separatorHeight;
        }
        set
        {
            this.m_separatorHeight = value;
        }
    }
    internal Measurement2 HeaderOffset
    {
        get
        {
            return this.m_headerOffset;
        }
        set
        {
            this.m_headerOffset = value;
        }
    }
    internal Measurement2 FooterOffset
    {
        get
        {
            return this.m_footerOffset;
        }
        set
        {
            this.m_footerOffset = value;
        }
    }
    internal virtual Glyph ScaleFactor
    {
        get
        {
            return this.m_scaleFactor;
        }
        set
        {
            this.m_scaleFactor = value;
        }
    }
    internal ChangerKind Direction
    {
        get
        {
            return this.m_direction;
        }
        set
        {
            this.m_direction = value;
        }
    }
    internal Measurement2 LeftPadding
    {
        get
        {
            return this.m_leftPadding;
        }
        set
        {
            this.m_leftPadding = value;
        }
    }
    internal Measurement2 TrackWidth
    {
        get
        {
            return this.m_trackWidth;
        }
        set
        {
            this.m_trackWidth = value;
        }
    }
    internal Measurement2 TrackHeight
    {
        get
        {
            return this.m_trackHeight;
        }
        set
        {
            this.m_trackHeight = value;
        }
    }
    internal Measurement2 ThumbWidth
    {
        get
        {
            return this.m_thumbWidth;
        }
        set
        {
            this.m_thumbWidth = value;
        }
    }
    internal Measurement2 ThumbHeight
    {
        get
        {
            return this.m_thumbHeight;
        }
        set
        {
            this.m_thumbHeight = value;
        }
    }
    internal Measurement2 Gutter
    {
        get
        {
            return this.m_gutter;
        }
        set
        {
            this.m_gutter = value;
        }
    }
    internal Measurement2 OverlayPosition
    {
        get
        {
            return this.m_overlayPosition;
        }
        set
        {
            this.m_overlayPosition = value;
        }
    }
    internal Measurement2 MarkerSize
    {
        get
        {
            return this.m_markerSize;
        }
        set
        {
            this.m_markerSize = value;
        }
    }
    internal Measurement2 MarkerOffset
    {
        get
        {
            return this.m_markerOffset;
        }
        set
        {
            this.m_markerOffset = value;
        }
    }
    internal Measurement2 TickSize
    {
        get
        {
            return this.m_tickSize;
        }
        set
        {
            this.m_tickSize = value;
        }
    }
    internal Measurement2 TickOffset
    {
        get
        {
            return this.m_tickOffset;
        }
        set
        {
            this.m_tickOffset = value;
        }
    }
    internal Measurement2 LabelOffset
    {
        get
        {
            return this.m_labelOffset;
        }
        set
        {
            this.m_labelOffset = value;
        }
    }
    internal Glyph LabelScale
    {
        get
        {
            return this.m_labelScale;
        }
        set
        {
            this.m_labelScale = value;
        }
    }
    internal FlangeKind Mode
    {
        get
        {
            return this.m_mode;
        }
        set
        {
            this.m_mode = value;
        }
    }
    internal Measurement2 Margin
    {
        get
        {
            return this.m_margin;
        }
        set
        {
            this.m_margin = value;
        }
    }
    internal Measurement2 Radius
    {
        get
        {
            return this.m_radius;
        }
        set
        {
            this.m_radius = value;
        }
    }
    internal Priority Style
    {
        get
        {
            return this.m_style;
        }
        set
        {
            this.m_style = value;
        }
    }
    internal Measurement2 Origin
    {
        get
        {
            return this.m_origin;
        }
        set
        {
            this.m_origin = value;
        }
    }
    internal Measurement2 Inset
    {
        get
        {
            return this.m_inset;
        }
        set
        {
            this.m_inset = value;
        }
    }
    internal Measurement2 Offset
    {
        get
        {
            return this.m_offset;
        }
        set
        {
            this.m_offset = value;
        }
    }
    /// <summary>
    /// Hook for subclasses to draw their handle. The base version draws nothing.
    /// </summary>
    internal virtual void DrawHandle(Point hotleg1, Point c, Point cb, Graphics gra)
    {
    }
    /// <summary>
    /// Runs after each change of Frame. It fills defaults and derives sizes, and writes Height and
    /// MoveableFrameHeight into the frame, so running it twice on the same frame would shrink the
    /// frame height twice. The steps are ordered: each later one reads values set by earlier ones.
    /// </summary>
    protected virtual void OnFrameChanged()
    {
        // ContentHeight mirrors ContentWidth when missing. Because of this, the later FooterKind
        // check only fails when both are null.
        if (this.ContentHeight == null && this.ContentWidth != null)
        {
            this.ContentHeight = this.ContentWidth.Clone();
        }
        // Shadow is 85% of the minimum width, kept in millimetres. For example, 20 mm gives 17 mm,
        // and the constructor's 0 mm gives 0.
        if (this.ShadowSize == null && this.MinimumWidth != null)
        {
            this.ShadowSize = new Measurement2(this.MinimumWidth.ToNativeValue() * 0.85f, DimensionUnit.Millimeters);
        }
        // Only the Metric style adjusts frame heights here. The frame loses the border width, and
        // the movable part loses the body width.
        if (SketchRenderer.SketchStyle == global::Alignment.Metric)
        {
            this.Frame.Height = new Measurement2(this.Frame.Height.ToNativeValue() - this.BorderWidth.ToNativeValue(), DimensionUnit.Millimeters);
            if (BoltFrameDrawer.ShowDetails)
            {
                // When the header kind is Fixed, the title width is not taken off here, because
                // the Fixed branch further down subtracts it. Doing both would subtract it twice.
                // For example, Height 500, BodyWidth 40 and TitleWidth 20 with a non-fixed header
                // give 440.
                this.Frame.MoveableFrameHeight = new Measurement2(this.Frame.Height.ToNativeValue() - this.BodyWidth.ToNativeValue() - (this.HeaderKind == ArrangementMode.Fixed ? 0f : this.TitleWidth.ToNativeValue()), DimensionUnit.Millimeters);
            }
            else
            {
                this.Frame.MoveableFrameHeight = new Measurement2(this.Frame.Height.ToNativeValue() - this.BodyWidth.ToNativeValue(), DimensionUnit.Millimeters);
            }
        }
        if (this.HeaderOffset == null)
        {
            // The code treats display values as inches here. With the imperial defaults this gives
            // 2.5 / 2 + 0.5 = 1.75.
            this.HeaderOffset = new Measurement2(this.TrackWidth.ToDisplayValue() / 2f + this.LeftPadding.ToDisplayValue(), DimensionUnit.Inches);
        }
        // Works out to frame width minus thumb width. For example, width 10 and thumb 2.5 give
        // 7.5. It is recomputed on every call, not only when unset.
        float wx = (this.Frame.Width.ToDisplayValue() / 2f - this.ThumbWidth.ToDisplayValue() / 2f) * 2f;
        this.FooterOffset = new Measurement2(wx, DimensionUnit.Inches);
        if (this.Direction == ChangerKind.Overlay)
        {
            this.Gutter = this.HeaderOffset.Clone();
            // Works out to TickSize minus 2.25. With a tick display value of 9, OverlayPosition
            // becomes 6.75.
            wx = (this.TickSize.ToDisplayValue() / 2f - 1.125f) * 2f;
            this.OverlayPosition = new Measurement2(wx, DimensionUnit.Inches);
        }
        // Only layouts that are not Final and are visible get an anchor-derived thumb position.
        // Other anchors keep ThumbPosition as it was.
        if (this.State != Stage.Final && this.IsVisible)
        {
            if (this.Anchor == SortOrder.Ascending || this.Anchor == SortOrder.Descending)
            {
                // RightMargin is read before DefaultSize is reassigned. If its field is unset,
                // this adds SeparatorWidth on top of the old DefaultSize.
                this.DefaultSize = new Measurement2(this.RightMargin.ToDisplayValue() + this.SeparatorWidth.ToDisplayValue(), DimensionUnit.Inches);
                // LeftMargin is read after DefaultSize changes, so an unset left margin picks up
                // the value just computed.
                this.ThumbPosition = new Measurement2(this.LeftMargin.ToDisplayValue() - this.Frame.BoltSetItem.Diameter.ToDisplayValue(), DimensionUnit.Inches);
                float boltEdge = this.ThumbPosition.ToDisplayValue() - this.Frame.BoltSetItem.Diameter.ToDisplayValue() / 2f;
                float clearanceEdge = boltEdge - this.Frame.BoltSetItem.Clearance.ToDisplayValue() / 2f;
                // The clearance edge lies half a diameter plus half a clearance below the thumb
                // centre. If it falls inside the track, the thumb is pushed out so that the edge
                // sits exactly on TrackWidth.
                if (clearanceEdge < this.TrackWidth.ToDisplayValue())
                {
                    // Example: diameter 0.5, clearance 0.25, TrackWidth 2.5 and LeftMargin 2 give
                    // an initial position of 1.5 and an edge of 1.125. The position is then reset
                    // to 2.5 + 0.125 + 0.25 = 2.875.
                    this.ThumbPosition = new Measurement2(this.TrackWidth.ToDisplayValue() + this.Frame.BoltSetItem.Clearance.ToDisplayValue() / 2f + this.Frame.BoltSetItem.Diameter.ToDisplayValue() / 2f, DimensionUnit.Inches);
                }
                boltEdge = this.ThumbPosition.ToDisplayValue() - this.Frame.BoltSetItem.Diameter.ToDisplayValue() / 2f;
                clearanceEdge = boltEdge - this.Frame.BoltSetItem.Clearance.ToDisplayValue() / 2f;
                // The non-movable height of the frame forms a second lower bound. It is checked
                // after the track bound, so the final clearance edge is at least the larger of the
                // two.
                float hy = this.Frame.Height.ToDisplayValue() - this.Frame.MoveableFrameHeight.ToDisplayValue();
                if (clearanceEdge < hy)
                {
                    this.ThumbPosition = new Measurement2(hy + this.Frame.BoltSetItem.Clearance.ToDisplayValue() / 2f + this.Frame.BoltSetItem.Diameter.ToDisplayValue() / 2f, DimensionUnit.Inches);
                }
            }
        }
        // Falls back to DefaultSize when no thumb position was derived or it came out as zero.
        if (this.ThumbPosition == null || this.ThumbPosition.ToDisplayValue() == 0f)
        {
            this.ThumbPosition = this.DefaultSize.Clone();
        }
        // Frames without a special type drop the flange mode. On special frames a Blind flange
        // switches the layout to the Intermediate stage used just below.
        if (!this.Frame.HasSpecialFrameType)
        {
            this.Mode = FlangeKind.None;
        }
        else if (this.Mode == FlangeKind.Blind)
        {
            this.State = Stage.Intermediate;
        }
        // The Intermediate stage makes the separator square by copying its width into its height.
        if (this.State == Stage.Intermediate)
        {
            this.SeparatorHeight = this.SeparatorWidth.Clone();
        }
        // An expanded layout sizes its button from ItemSpacing, which falls back to SeparatorWidth
        // when unset.
        if (this.IsExpanded)
        {
            this.ButtonSize = this.ItemSpacing.Clone();
        }
        // Origin is only derived once. Metric uses the full frame height; otherwise it depends on
        // the stage and on RightMargin.
        if (this.Origin == null)
        {
            if (SketchRenderer.SketchStyle == global::Alignment.Metric)
            {
                this.Origin = this.Frame.Height.Clone();
            }
            else if (this.State == Stage.Final)
            {
                this.Origin = new Measurement2(this.Frame.Height.ToDisplayValue() - (this.RightMargin.ToDisplayValue() + this.SeparatorWidth.ToDisplayValue()), DimensionUnit.Inches);
            }
            else if (this.RightMargin.ToDisplayValue() > 0f)
            {
                // Sits 10 mm, converted to inches, above the point RightMargin below the frame
                // height. For example, height 20 and margin 4 give 16 plus about 0.39.
                this.Origin = new Measurement2(this.Frame.Height.ToDisplayValue() - this.RightMargin.ToDisplayValue() + Measurement2.MillimetersToInches(10f), DimensionUnit.Inches);
            }
            else
            {
                this.Origin = this.Frame.Height.Clone();
            }
        }
        // Imperial layouts keep the track square.
        if (SketchRenderer.SketchStyle == global::Alignment.Imperial)
        {
            this.TrackHeight = this.TrackWidth.Clone();
        }
        // A fixed header or footer needs a content size. These checks come after the frame has
        // already been changed above, and the exception does not undo those changes.
        if (this.ContentWidth == null && this.HeaderKind == ArrangementMode.Fixed)
        {
            throw new Exception(StringTable.GetString(109814));
        }
        if (this.ContentHeight == null && this.FooterKind == ArrangementMode.Fixed)
        {
            throw new Exception(StringTable.GetString(109814));
        }
        // A fixed header takes its title width from ContentWidth when no positive width is set. It
        // then removes that width from the movable frame height, making up for the title width
        // skipped in the metric step above.
        if (this.HeaderKind == ArrangementMode.Fixed)
        {
            if (this.TitleWidth.ToNativeValue() <= 0f)
            {
                this.TitleWidth = this.ContentWidth.Clone();
            }
            this.Frame.MoveableFrameHeight = new Measurement2(this.Frame.MoveableFrameHeight.ToNativeValue() - this.TitleWidth.ToNativeValue(), DimensionUnit.Millimeters);
        }
        // These flange modes get a margin of the title width plus 90 mm. For example, a title
        // width of 0 gives 90 mm.
        if (this.Mode == FlangeKind.Raised || this.Mode == FlangeKind.WeldNeck || this.Mode == FlangeKind.SlipOn)
        {
            this.Margin = new Measurement2(this.TitleWidth.ToNativeValue() + 55 + 35, DimensionUnit.Millimeters);
        }
    }
}
