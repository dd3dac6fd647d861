/*
 * Draws a scaled sketch of a frame into a rectangle. DrawSketch resets the shared scale, then
 * MeasureLayout sums inch widths and heights and keeps the smaller of the horizontal and vertical
 * fit scales. The static isMeasuring flag records which scale won, and later steps read it to pick
 * a left or a top margin. Three views and their guide links are then drawn from left, middle and
 * right origins, each shifted down by a centering offset. Every pixel figure depends on the static
 * Dimension.PixelsPerInch, so measuring must finish before any drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


public partial class DiagramPainter : ComponentBase<SettingsDefaults>
{
    /// <summary>
    /// Geometry built in the constructor; the source of frame width, height, thickness, guide bar
    /// lengths and the nozzle data used for sizing.
    /// </summary>
    private FrameLayout2 layout;

    /// <summary>
    /// Frame model exposed through Parameters; the layout also receives it when it is built.
    /// </summary>
    private FrameModel layout2;

    private DualPanel arrangement;

    private Descriptor header;

    /// <summary>
    /// Holds the B base dimension given to the constructor.
    /// </summary>
    private Dimension baseLength;

    private Dimension middleOffset;

    /// <summary>
    /// Holds the C dimension given to the constructor.
    /// </summary>
    private Dimension baseSize;

    /// <summary>
    /// Holds the A dimension; ScaledDimension returns it through Copy.
    /// </summary>
    private Dimension cellSize;

    /// <summary>
    /// Static, so shared by every instance: true when the vertical scale was the smaller one, so
    /// spare width becomes a left margin; false when spare height becomes a top margin instead.
    /// </summary>
    private static bool isMeasuring;

    /// <summary>
    /// Static flag shared by all instances, read and written only through IsLocked.
    /// </summary>
    private static bool isLocked;

    /// <summary>
    /// The bolted frame of a model: frame plates, bolt panel, plate pack, guide bars, the A, base
    /// and total lengths, and the eight nozzle positions. The frame model is built before the
    /// layout, whose last step hands the layout to it and recomputes it.
    /// </summary>
    public DiagramPainter(Dimension frameHeight, Dimension frameWidth, Dimension frameThickness,
        Dimension moveableFrameHeight, bool drawBackPost, DualPanel boltAssy, Descriptor plateAssy,
        Dimension upperGuideBarLength, Dimension lowerGuideBarLength, Dimension aDim, Dimension bBaseDim,
        Dimension cDim, HxData.Model.PressureClassCodes pressureClass, Nozzle s1, Nozzle s2, Nozzle s3,
        Nozzle s4, Nozzle m1, Nozzle m2, Nozzle m3, Nozzle m4, NozzleCode superChangerType)
    {
        this.arrangement = boltAssy;
        this.header = plateAssy;
        this.cellSize = aDim;
        this.baseLength = bBaseDim;
        this.baseSize = cDim;
        // The frame model is created first because the FrameLayout2 constructor takes it as its
        // last argument.
        this.layout2 = CreateFrameModel(superChangerType);
        this.layout = new FrameLayout2(frameHeight, frameWidth, frameThickness, moveableFrameHeight, drawBackPost,
            boltAssy, bBaseDim, pressureClass, upperGuideBarLength, lowerGuideBarLength, s1, s2, s3, s4,
            m1, m2, m3, m4, this.layout2);
    }

    /// <summary>
    /// No table ties a model's nozzle code to one of the frame presets, so every model takes the
    /// configurable layout, the preset the others derive from.
    /// </summary>
    private static FrameModel CreateFrameModel(NozzleCode code)
    {
        return new ConfigurableLayout();
    }

    internal FrameLayout2 Layout
    {
        get
        {
            return layout;
        }
    }

    internal FrameModel Parameters
    {
        get
        {
            return layout2;
        }
    }

    internal Dimension ScaledDimension
    {
        get
        {
            return cellSize.Copy();
        }
    }

    public static bool IsLocked
    {
        get
        {
            return isLocked;
        }
        set
        {
            isLocked = value;
        }
    }

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        // A model with no bottom end type is rejected before anything is drawn. The message comes
        // from the string table, formatted with the offending value.
        if (this.Parameters.BottomEndType == BoltMode.None)
        {
            throw new Exception(string.Format(StringTable.GetText2(109533), this.Parameters.BottomEndType));
        }

        // Dimension.PixelsPerInch is static and MeasureLayout replaces it with the fitted scale; resetting
        // it first means measuring starts from the same value whatever the last sketch left there.
        Dimension.PixelsPerInch = 1f;
        float width;
        float height;
        Dimension contentWidth;
        Dimension contentHeight;
        // This call sets Dimension.PixelsPerInch and isMeasuring, so every ToPixels below depends
        // on it running first.
        this.MeasureLayout(r, g, out width, out contentWidth, out height, out contentHeight);
        int headerOffset = this.MeasureCenteringOffset(r, g);
        Dimension left = new Dimension(0f, DimensionUnit.Inches);
        Dimension top = new Dimension(0f, DimensionUnit.Inches);
        // When height limits the scale, a quarter of the spare width becomes the left margin. For
        // example, 800 px of width and 600 px of content give 50 px. Otherwise a third of the
        // spare height, after the header offset, becomes the top margin.
        if (DiagramPainter.isMeasuring)
        {
            left = new Dimension((width - contentWidth.ToPixels()) / 4f, DimensionUnit.Pixels);
        }
        else
        {
            top = new Dimension((height - headerOffset - contentHeight.ToPixels()) / 3f, DimensionUnit.Pixels);
        }

        // The first origin is pushed right by the label width plus the margin, so the margin also
        // shows before the first view.
        Point p = Point.Add(r.Location, new Size((int)(this.ComputeLabelSize().ToPixels() + left.ToPixels()), (int)top.ToPixels()));
        // The middle origin follows the full-size width and the right origin follows the row
        // width, and each is widened by the same margin.
        Point middle = this.OffsetRight(p, left);
        Point right = this.OffsetRightBy(middle, left);
        // All three views and the links between them get the same vertical shift, so they stay
        // aligned.
        this.DrawBody2(Point.Add(p, new Size(0, headerOffset)), g);
        this.DrawSlot(Point.Add(middle, new Size(0, headerOffset)), g);
        this.DrawDiagram(Point.Add(right, new Size(0, headerOffset)), g);
        this.DrawGuideLink(Point.Add(p, new Size(0, headerOffset)), Point.Add(middle, new Size(0, headerOffset)), Point.Add(right, new Size(0, headerOffset)), g);
        if (SketchBase.ShowFooter)
        {
            SizeF size = this.MeasureFooter(g);
            // The footer is centered across CanvasSize and placed flush with its bottom edge.
            var x = (this.CanvasSize.Width - size.Width) / 2f;
            var y = this.CanvasSize.Height - size.Height;
            this.DrawFooter(new Point((int)x, (int)y), g);
        }
    }

    private void MeasureLayout(Rectangle bounds, Graphics graphics, out float width, out Dimension contentWidth, out float height, out Dimension contentHeight)
    {
        contentHeight = this.MeasureContentSize(graphics);
        Dimension labelSize = this.ComputeLabelSize();
        Dimension nominalSize = this.ComputeNominalSize();
        Dimension minimumWidth = this.GetMinimumWidth();
        // The content width counts the label width twice, plus the nominal size, the minimum row
        // width and the frame width. These match the horizontal gaps DrawSketch later places
        // between the origins.
        contentWidth = new Dimension(labelSize.ToInches() * 2f + nominalSize.ToInches() + minimumWidth.ToInches() + this.layout.Width.ToInches(), DimensionUnit.Inches);
        float headerHeight = this.MeasureHeaderHeight(graphics);
        if (SketchBase.ShowFooter)
        {
            // The footer height is added to the header height. The sum is doubled in the vertical
            // scale, so room is kept both above and below the content.
            headerHeight += this.MeasureFooter(graphics).Height;
        }

        // Each scale is pixels per inch for one axis, and the smaller one is kept so the content
        // fits both ways. For example, bounds of 1000×700, 50 in wide content, a 50 px header and
        // 40 in tall content give 20 and (700−100)/40 = 15. The scale becomes 15 and isMeasuring
        // is set to true.
        float horizontalScale = bounds.Width / contentWidth.InchValue;
        float verticalScale = (bounds.Height - headerHeight * 2f) / contentHeight.InchValue;
        width = bounds.Width;
        height = bounds.Height;
        if (verticalScale < horizontalScale)
        {
            Dimension.PixelsPerInch = verticalScale;
            DiagramPainter.isMeasuring = true;
            return;
        }

        Dimension.PixelsPerInch = horizontalScale;
        DiagramPainter.isMeasuring = false;
    }

    /// <summary>
    /// Returns what MeasureMaxWidth reports for three 14 pt bold lines. Each line pairs a page
    /// setting with a formatted bolt spacing, plate width or plate height.
    /// </summary>
    private float MeasureHeaderHeight(Graphics graphics)
    {
        string fontName = SketchBase.ResolveFont(true).Name;
        var font = new Font(fontName, 14f, FontStyle.Bold);
        var format = StringTable.GetText2(46937);
        var lines = new string[3];
        lines[0] = string.Format(format, base.Settings.PageTitle, this.FormatDimension(base.Settings.BoltSpacing));
        lines[1] = string.Format(format, base.Settings.PageSubtitle, this.FormatDimension(base.Settings.PlateWidth));
        lines[2] = string.Format(format, base.Settings.PageFooter, this.FormatDimension(base.Settings.PlateHeight));
        return this.MeasureMaxWidth(lines, graphics, font);
    }

    private Dimension GetMinimumWidth()
    {
        return this.ComputeRowWidth(new Dimension(0f, DimensionUnit.Inches));
    }

    /// <summary>
    /// The secondary label nozzle gives a segment, falling back to 10 in. A computed segment gains
    /// 6 in, but one that comes out at exactly 10 in is treated as the fallback. Frame thickness,
    /// upper guide bar length and the extra amount are then added.
    /// </summary>
    private Dimension ComputeRowWidth(Dimension extra)
    {
        Dimension minimum = new Dimension(10f, DimensionUnit.Inches);
        Dimension segment = this.ComputeSegment(this.SelectSecondaryLabel(true), minimum);
        if (segment.ToInches() != minimum.ToInches())
        {
            segment = new Dimension(segment.ToInches() + 6f, DimensionUnit.Inches);
        }

        Dimension guide = new Dimension(this.Layout.Thickness.ToInches() + this.Layout.UpperGuideBarLength.ToInches(), DimensionUnit.Inches);
        return new Dimension(guide.ToInches() + segment.ToInches() + extra.ToInches(), DimensionUnit.Inches);
    }

    private Dimension ComputeNominalSize()
    {
        return this.ComputeFullSize(new Dimension(0f, DimensionUnit.Inches));
    }

    /// <summary>
    /// Falls back to 2 in and adds 14, giving 16 in, when the nozzle yields no segment; a computed
    /// segment gets only 6 in added. The result then adds the frame width, the widest section's
    /// length and the extra amount.
    /// </summary>
    private Dimension ComputeFullSize(Dimension extra)
    {
        Dimension minimum = new Dimension(2f, DimensionUnit.Inches);
        Dimension segment = this.ComputeSegment(this.SelectSecondaryLabel(true), minimum);
        if (segment.ToInches() == minimum.ToInches())
        {
            segment = new Dimension(segment.ToInches() + 14f, DimensionUnit.Inches);
        }
        else
        {
            segment = new Dimension(segment.ToInches() + 6f, DimensionUnit.Inches);
        }

        return new Dimension(this.Layout.Width.ToInches() + segment.ToInches() + this.FindWidestSection(this.layout).Length.ToInches() + extra.ToInches(), DimensionUnit.Inches);
    }

    /// <summary>
    /// Uses the primary label nozzle with a 3 in fallback, then adds 10 in; with no usable nozzle
    /// the label width is 13 in.
    /// </summary>
    private Dimension ComputeLabelSize()
    {
        var segment = this.ComputeSegment(this.SelectPrimaryLabel(true), new Dimension(3f, DimensionUnit.Inches));
        return new Dimension(segment.ToInches() + 10f, DimensionUnit.Inches);
    }

    /// <summary>
    /// Length is tested in pixels. While measuring, the scale has just been reset to 1, so the test
    /// means under one inch; after scaling, as OffsetRight calls it, it means under one pixel.
    /// </summary>
    private Dimension ComputeSegment(Nozzle nozzle, Dimension fallback)
    {
        float length = nozzle.Length.ToPixels();
        Dimension result;
        if (length < 1f || !nozzle.IsElbow)
        {
            // Short or non-elbow nozzles get a copy of the fallback, and the caller detects this
            // case by comparing the result with that fallback.
            result = fallback.Copy();
        }
        else
        {
            // For example, a nominal size of 4 in, a length of 6 in and a centered offset of 2 in
            // give 4×1.5+6−2 = 10 in.
            float span = nozzle.NominalSize.ToInches() * 1.5f + nozzle.Length.ToInches();
            result = new Dimension(span - this.layout.CenteredOffset.ToInches(), DimensionUnit.Inches);
        }

        return result;
    }

    private Dimension MeasureContentSize(Graphics graphics)
    {
        // The frame height plus clearance gets a fixed 20 in allowance. A rear guide adds 2.5 in,
        // and a negative LeftOffset, which places the head above the origin, adds its absolute
        // value.
        float size = this.layout.Height.ToInches() + this.Parameters.ClearanceOffset.ToInches() + 20f;
        if (this.layout.HasRearGuide)
        {
            size += 2.5f;
        }

        if (this.Parameters.LeftOffset.ToInches() < 0f)
        {
            size += Math.Abs(this.Parameters.LeftOffset.ToInches());
        }

        return new Dimension(size, DimensionUnit.Inches);
    }

    /// <summary>
    /// When height limited, the offset is a fixed 6 in plus the same rear-guide and negative-offset
    /// additions used for content height, converted at the new scale.
    /// </summary>
    private int MeasureCenteringOffset(Rectangle bounds, Graphics graphics)
    {
        if (DiagramPainter.isMeasuring)
        {
            float offset = 6f;
            if (this.layout.HasRearGuide)
            {
                offset += 2.5f;
            }

            if (this.Parameters.LeftOffset.ToInches() < 0f)
            {
                offset += Math.Abs(this.Parameters.LeftOffset.ToInches());
            }

            return (int)Dimension.ToPixels(offset);
        }

        // Otherwise the offset is half the gap between the bounds height and the content plus
        // header. Math.Abs keeps it positive even when the content is taller than the bounds.
        float headerHeight = this.MeasureHeaderHeight(graphics);
        if (SketchBase.ShowFooter)
        {
            headerHeight += this.MeasureFooter(graphics).Height;
        }

        return (int)(Math.Abs(bounds.Height - (this.MeasureContentSize(graphics).ToPixels() + headerHeight)) * 0.5f);
    }

    /// <summary>
    /// Places the middle view: the full-size width, widened by the margin, to the right of the
    /// first origin.
    /// </summary>
    private Point OffsetRight(Point location, Dimension extra)
    {
        return Point.Add(location, new Size((int)this.ComputeFullSize(extra).ToPixels(), 0));
    }

    /// <summary>
    /// Places the right view: the row width, widened by the margin, to the right of the middle
    /// origin.
    /// </summary>
    private Point OffsetRightBy(Point location, Dimension extra)
    {
        return Point.Add(location, new Size((int)this.ComputeRowWidth(extra).ToPixels(), 0));
    }

    /// <summary>
    /// Later steps paint over earlier ones. The cell fill and frame come after the end caps and
    /// head, and the supports, bar frame, nuts, labels and front lines are laid on top.
    /// </summary>
    protected void DrawBody2(Point origin, Graphics graphics)
    {
        this.DrawEndCaps(origin, graphics);
        this.DrawHead(origin, graphics);
        if (this.layout.HasRearGuide)
        {
            this.DrawDimension(origin, graphics, true);
        }

        // The cell is the frame outline itself, anchored at the origin and sized by the layout
        // width and height.
        Rectangle cell = new Rectangle(origin, new Size((int)this.layout.Width.ToPixels(), (int)this.layout.Height.ToPixels()));
        this.PaintCell(cell, graphics, true);
        this.PaintStage(this.Parameters.LeftEndType, origin, graphics);
        this.DrawFrame(cell, graphics);
        if (this.Parameters.Alignment == ArrowKind.Arc)
        {
            // For arc alignment, two circles sit inset by (Width − ArcWidth)/2 from each side,
            // ArcTop above the frame bottom.
            float inset = (this.Layout.Width.ToPixels() - this.Parameters.ArcWidth.ToPixels()) / 2f;
            Point leftArc = Point.Add(origin, new Size((int)inset, (int)(this.Layout.Height.ToPixels() - this.Parameters.ArcTop.ToPixels())));
            this.Parameters.ExtentSize.DrawCircle(leftArc, graphics);
            Point rightArc = Point.Add(origin, new Size((int)(this.Layout.Width.ToPixels() - inset), (int)(this.Layout.Height.ToPixels() - this.Parameters.ArcTop.ToPixels())));
            this.Parameters.ExtentSize.DrawCircle(rightArc, graphics);
        }

        this.DrawBaseSupports(origin, graphics);
        this.PaintBarFrame(origin, graphics, true);
        this.DrawNuts(origin, graphics);
        this.DrawLabels(origin, graphics);
        this.DrawFrontLines(origin, graphics);
    }

    private void DrawHead(Point origin, Graphics graphics)
    {
        // The head box is ExtraOffset wide and LabelSize tall, centered horizontally, with its top
        // at LeftOffset below the origin.
        SizeF size = new SizeF(this.Parameters.ExtraOffset.ToPixels(), this.Parameters.LabelSize.ToPixels());
        Point location = Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f - size.Width / 2f), (int)this.Parameters.LeftOffset.ToPixels()));
        var bounds = new Rectangle(location, size.ToSize());
        if (this.Parameters.MountType == ClampKind.Tee)
        {
            // Tee mount: a cap half the head width and 0.25 in tall is centered on top. A 0.25×1.5
            // in stem is centered below it, and a 1.5 in wide foot at the left fills the remaining
            // height.
            var cap = new Rectangle(location, new Size((int)(size.Width / 2f), (int)Dimension.ToPixels(0.25f)));
            cap.Offset(bounds.Width / 2 - cap.Width / 2, 0);
            graphics.DrawRectangle(Pens.Black, cap);
            var stem = new Rectangle(cap.Location, new Size((int)Dimension.ToPixels(0.25f), (int)Dimension.ToPixels(1.5f)));
            stem.Offset(cap.Width / 2 - stem.Width / 2, cap.Height);
            graphics.DrawRectangle(Pens.Black, stem);
            var foot = new Rectangle(location, new Size((int)Dimension.ToPixels(1.5f), (int)(size.Height - (cap.Height + stem.Height))));
            foot.Offset(0, cap.Height + stem.Height);
            graphics.DrawRectangle(Pens.Black, foot);
            // The stem is narrowed by a pixel on each side and stretched two pixels up and down,
            // then filled white. This erases the edges it shares with the cap and foot, so the
            // three shapes read as one outline.
            stem.Inflate(-1, 2);
            graphics.FillRectangle(Brushes.White, stem);
        }
        else if (this.Parameters.MountType == ClampKind.Round)
        {
            // The stock pens from Pens cannot be modified, so the width change is made on a clone.
            var pen = (Pen)Pens.Black.Clone();
            pen.Width = 1.75f;
            graphics.DrawEllipse(pen, bounds);
        }
        else
        {
            graphics.DrawRectangle(Pens.Black, bounds);
        }

        // With top plate mode and no back post, a 0.5 in square sits centered directly above the
        // head.
        if (this.Parameters.PlateMode == Anchor3.Top)
        {
            if (!this.Layout.DrawBackPost)
            {
                var plateSize = new SizeF(Dimension.ToPixels(0.5f), Dimension.ToPixels(0.5f));
                var plateLocation = Point.Add(origin, new Size((int)(this.Layout.Width.ToPixels() / 2f - plateSize.Width / 2f), (int)(this.Parameters.LeftOffset.ToPixels() - plateSize.Height)));
                var plate = new Rectangle(plateLocation, plateSize.ToSize());
                graphics.DrawRectangle(Pens.Black, plate);
            }
        }

        if (this.Parameters.IsSimple && this.Parameters.Orientation == Anchor2.Bottom)
        {
            // A simple bottom orientation adds a 0.25×1.5 in post below the head's center. A
            // crossbar, 0.25 in tall and 0.5 in narrower than the head, sits at the post's foot
            // and is filled white first so it covers the post end.
            var bottomLeft = new Point(bounds.Left, bounds.Bottom);
            var post = new Rectangle(Point.Add(bottomLeft, new Size((int)(bounds.Width / 2f - Dimension.ToPixels(0.125f)), 0)), new Size((int)Dimension.ToPixels(0.25f), (int)Dimension.ToPixels(1.5f)));
            graphics.DrawRectangle(Pens.Black, post);
            float barWidth = bounds.Width - Dimension.ToPixels(0.5f);
            var bar = new Rectangle(Point.Add(bottomLeft, new Size((int)(bounds.Width / 2f - barWidth / 2f), post.Height - post.Width)), new Size((int)barWidth, post.Width));
            graphics.FillRectangle(Brushes.White, bar);
            graphics.DrawRectangle(Pens.Black, bar);
        }
    }

    internal virtual void DrawOutline(Point origin, Graphics graphics, Pen pen)
    {
        // Nothing is drawn when the layout draws a back post.
        if (this.layout.DrawBackPost)
        {
            return;
        }

        // Heights are measured up from the frame bottom H using DefaultOffset D and bolt base B.
        // This rectangle is 5 in wide, spanning from H − D/2 + B/2 down to H.
        graphics.DrawRectangle(pen, new Rectangle(Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f - Dimension.ToPixels(2.5f)), (int)(this.layout.Height.ToPixels() - this.Parameters.DefaultOffset.ToPixels() / 2f + this.layout.BoltGeometry.Base.ToPixels() / 2f))), new Size((int)Dimension.ToPixels(5f), (int)(this.Parameters.DefaultOffset.ToPixels() / 2f - this.layout.BoltGeometry.Base.ToPixels() / 2f))));
        // This trapezoid is 5 in wide at the frame bottom and narrows to 4.25 in at H − (D/2 −
        // 0.75B). It is drawn with the black stock pen, not the pen passed in.
        var outline = new Point[4];
        outline[0] = Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f - Dimension.ToPixels(2.5f)), (int)this.layout.Height.ToPixels()));
        outline[1] = Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f - Dimension.ToPixels(2.125f)), (int)(this.layout.Height.ToPixels() - (this.Parameters.DefaultOffset.ToPixels() / 2f - this.layout.BoltGeometry.Base.ToPixels() * 0.75f))));
        outline[2] = Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f + Dimension.ToPixels(2.125f)), (int)(this.layout.Height.ToPixels() - (this.Parameters.DefaultOffset.ToPixels() / 2f - this.layout.BoltGeometry.Base.ToPixels() * 0.75f))));
        outline[3] = Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f + Dimension.ToPixels(2.5f)), (int)this.layout.Height.ToPixels()));
        graphics.DrawPolygon(Pens.Black, outline);
        // A wider 10 in rectangle spans from H − D + B down to H.
        graphics.DrawRectangle(pen, new Rectangle(Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f - Dimension.ToPixels(5f)), (int)(this.layout.Height.ToPixels() - this.Parameters.DefaultOffset.ToPixels() + this.layout.BoltGeometry.Base.ToPixels()))), new Size((int)Dimension.ToPixels(10f), (int)(this.Parameters.DefaultOffset.ToPixels() - this.layout.BoltGeometry.Base.ToPixels()))));
        // Arrows sized at 0.75 of the bolt base are placed 3.75 in to each side of center, level
        // with the top of the small rectangle.
        var marker = new Marker(new Dimension(this.layout.BoltGeometry.Base.ToInches() * 0.75f, DimensionUnit.Inches));
        marker.DrawArrow(Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f + Dimension.ToPixels(3.75f)), (int)(this.layout.Height.ToPixels() - this.Parameters.DefaultOffset.ToPixels() / 2f + this.layout.BoltGeometry.Base.ToPixels() / 2f))), graphics);
        marker.DrawArrow(Point.Add(origin, new Size((int)(this.layout.Width.ToPixels() / 2f - Dimension.ToPixels(3.75f)), (int)(this.layout.Height.ToPixels() - this.Parameters.DefaultOffset.ToPixels() / 2f + this.layout.BoltGeometry.Base.ToPixels() / 2f))), graphics);
    }

    protected virtual void DrawBaseSupports(Point p, Graphics g)
    {
        if (this.Parameters.Alignment == ArrowKind.None)
        {
            return;
        }

        // Center alignment puts a single post base at the bottom center of the frame.
        if (this.Parameters.Alignment == ArrowKind.Center)
        {
            var center = this.Layout.Width.ToPixels() / 2f;
            this.DrawPostBase(Point.Add(p, new Size((int)center, (int)this.Layout.Height.ToPixels())), g);
            return;
        }

        // Every other alignment, arc included, gets two post bases inset by (Width − ArcRadius)/2.
        // The inset uses ArcRadius here, whereas the arc circles in DrawBody2 use ArcWidth.
        var inset = (this.Layout.Width.ToPixels() - this.Parameters.ArcRadius.ToPixels()) / 2f;
        this.DrawPostBase(Point.Add(p, new Size((int)inset, (int)this.Layout.Height.ToPixels())), g);
        this.DrawPostBase(Point.Add(p, new Size((int)(this.Layout.Width.ToPixels() - inset), (int)this.Layout.Height.ToPixels())), g);
    }
}
