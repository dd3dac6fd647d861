/*
 * Lays out and draws a three-view sketch of a bolted frame, with an optional table, on a Graphics
 * surface. DrawSketch first calls ComputeLayout, which picks one scale for the whole drawing,
 * stores it in the static Measurement2.UnitScale and records in the static skipLabels whether
 * height was the limiting direction. MeasureOffset and the placement code in DrawSketch read that
 * flag, so ComputeLayout must run before them. Each view's width is built in inches from the
 * nozzle ends through ComputeSpan plus fixed clearances, then turned into pixels through the scale
 * to place the three view origins. DrawSupport and its helpers then draw the first view's plates,
 * frame, supports and markers relative to its origin.
 */
using System;
using System.Drawing;

public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{
    private GuideFrame barLayout;
    private LayoutBase frameSettings;
    private TileSpan layout;
    private Annotations annotations;
    private Measurement2 bodyWidth;
    private Measurement2 bottomMeasure;
    private Measurement2 baseMeasure;
    private Measurement2 baseMeasure2;
    /// <summary>
    /// Static, so one layout pass sets it for every instance; true means the vertical scale won and
    /// the spare room goes to horizontal spacing.
    /// </summary>
    private static bool skipLabels;
    private static bool showDetails;

    public static bool ShowDetails
    {
        get { return showDetails; }
        set { showDetails = value; }
    }

    internal GuideFrame Geometry
    {
        get { return barLayout; }
    }

    internal LayoutBase Settings
    {
        get { return frameSettings; }
    }

    internal Measurement2 BaseMeasure
    {
        get { return baseMeasure2.Clone(); }
    }

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        // A frame with no arrangement kind cannot be laid out, so the sketch stops with a
        // formatted message.
        if (this.Settings.Kind == ArrangementMode.None)
            throw new Exception(string.Format(StringTable.GetString(110960), this.Settings.Kind));

        // UnitScale is static and shared, so it is reset before measuring; ComputeLayout then
        // replaces it with the chosen scale.
        Measurement2.UnitScale = 1f;

        float width, height;
        Measurement2 widthMeasure, heightMeasure;
        this.ComputeLayout(r, g, out width, out widthMeasure, out height, out heightMeasure);

        int offsetY = this.MeasureOffset(r, g);
        Measurement2 offsetX = new Measurement2(0f, DimensionUnit.Inch);
        Measurement2 marginY = new Measurement2(0f, DimensionUnit.Inch);

        if (skipLabels)
        {
            // The spare width is split into four equal gaps: one on the left, one before each of
            // the next two views and one on the right. For example, 800 px wide with 700 px of
            // scaled views leaves 100 px, so each gap is 25 px.
            float freeWidth = width - widthMeasure.ToAlternateValue();
            offsetX = new Measurement2(freeWidth / 4f, DimensionUnit.Pixel);
        }
        else
        {
            // When labels are kept, a third of the spare height becomes the top margin instead.
            float freeHeight = height - offsetY - heightMeasure.ToAlternateValue();
            marginY = new Measurement2(freeHeight / 3f, DimensionUnit.Pixel);
        }

        // The first view starts after the scaled left clearance plus the horizontal gap.
        Point origin = Point.Add(r.Location, new Size((int)(this.GetBottomMeasure().ToAlternateValue() + offsetX.ToAlternateValue()), (int)marginY.ToAlternateValue()));
        // The same gap is passed as extra width, so each following origin moves by the previous
        // view's width plus one gap.
        Point second = this.OffsetPointX(origin, offsetX);
        Point third = this.OffsetPointY(second, offsetX);
        Size shift = new Size(0, offsetY);

        this.DrawSupport(Point.Add(origin, shift), g);
        this.DrawFrame(Point.Add(second, shift), g);
        this.DrawAssembly(Point.Add(third, shift), g);
        this.DrawJoint(Point.Add(origin, shift), Point.Add(second, shift), Point.Add(third, shift), g);

        // The table is drawn only while IsDrawingSuspended is set, which matches the height
        // reserved for it in ComputeLayout and MeasureOffset.
        if (!SketchRenderer.IsDrawingSuspended)
            return;

        SizeF tableSize = this.MeasureTable(g);
        // The table is centred horizontally and sits on the bottom edge of the sketch.
        float x = (((SketchRenderer)this).SketchSize.Width - tableSize.Width) / 2f;
        float y = ((SketchRenderer)this).SketchSize.Height - tableSize.Height;
        this.DrawTable(new Point((int)x, (int)y), g);
    }

    private void ComputeLayout(Rectangle a, Graphics b, out float c, out Measurement2 d, out float e, out Measurement2 f)
    {
        // Outputs c and e are the raw pixel width and height of a, d is the total width in inches,
        // and f is the header height in inches.
        f = this.CreateHeaderMeasure(b);

        Measurement2 bottom = this.GetBottomMeasure();
        Measurement2 top = this.GetTopMeasure();
        Measurement2 baseSize = this.CreateBaseMeasure();

        // The total width holds the left clearance twice plus the three views. For example, bottom
        // 13, top 116, base 90 and width 200 give 432 in.
        d = new Measurement2(bottom.ToDisplayValue() * 2f + top.ToDisplayValue() + baseSize.ToDisplayValue() + barLayout.Width.ToDisplayValue(), DimensionUnit.Inch);

        float textHeight = this.MeasureTextHeight(b);
        // Table height is reserved only when the table will be drawn.
        if (SketchRenderer.IsDrawingSuspended)
            textHeight += this.MeasureTable(b).Height;

        // The smaller of the two scales wins, so both directions fit. For example, 800 px over 400
        // in gives 2, and (600 - 2*50) px over 200 in gives 2.5, so the scale is 2 and labels stay
        // on.
        float scaleX = a.Width / d.Magnitude;
        // Text height is reserved twice, once above and once below the views.
        float scaleY = (a.Height - textHeight * 2f) / f.Magnitude;

        c = a.Width;
        e = a.Height;

        // Choosing the vertical scale also sets skipLabels, which later switches DrawSketch and
        // MeasureOffset to the horizontal-gap layout.
        if (scaleY < scaleX)
        {
            Measurement2.UnitScale = scaleY;
            skipLabels = true;
        }
        else
        {
            Measurement2.UnitScale = scaleX;
            skipLabels = false;
        }
    }

    private float MeasureTextHeight(Graphics g)
    {
        // The tallest of the three formatted label lines, in a 14 pt bold font, gives the text
        // height used when reserving vertical room.
        string fontName = SketchRenderer.ResolveFont(true).Name;
        Font font = new Font(fontName, 14f, FontStyle.Bold);
        string format = StringTable.GetString(48428);

        string[] lines = new string[3];
        lines[0] = string.Format(format, base.Page.FirstLabel, this.FormatDimension(base.Page.FirstDimension));
        lines[1] = string.Format(format, base.Page.SecondLabel, this.FormatDimension(base.Page.SecondDimension));
        lines[2] = string.Format(format, base.Page.ThirdLabel, this.FormatDimension(base.Page.ThirdDimension));

        return this.MeasureMaxHeight(lines, g, font);
    }

    private Measurement2 CreateBaseMeasure()
    {
        return this.ComputeTotalMeasure(new Measurement2(0f, DimensionUnit.Inch));
    }

    private Measurement2 ComputeTotalMeasure(Measurement2 extra)
    {
        Measurement2 minimum = new Measurement2(10f, DimensionUnit.Inch);
        // A computed span that equals the 10 in fallback exactly is treated the same as the
        // fallback.
        Measurement2 span = this.ComputeSpan(this.GetTrailingEnd(true), minimum);

        // The 6 in clearance is added only when a real elbow span was computed. The 10 in fallback
        // is used as it is.
        if (span.ToDisplayValue() != minimum.ToDisplayValue())
            span = new Measurement2(span.ToDisplayValue() + 6f, DimensionUnit.Inch);

        // The result adds the guide thickness and upper guide bar length to the span and the extra
        // width.
        Measurement2 guide = new Measurement2(this.Geometry.Thickness.ToDisplayValue() + this.Geometry.UpperGuideBarLength.ToDisplayValue(), DimensionUnit.Inch);
        return new Measurement2(guide.ToDisplayValue() + span.ToDisplayValue() + extra.ToDisplayValue(), DimensionUnit.Inch);
    }

    private Measurement2 GetTopMeasure()
    {
        return this.ComputeTopMeasure(new Measurement2(0f, DimensionUnit.Inch));
    }

    private Measurement2 ComputeTopMeasure(Measurement2 extra)
    {
        Measurement2 minimum = new Measurement2(2f, DimensionUnit.Inch);
        Measurement2 span = this.ComputeSpan(this.GetTrailingEnd(true), minimum);

        // The 2 in fallback grows to 16 in, while a computed span gets 6 in.
        if (span.ToDisplayValue() == minimum.ToDisplayValue())
            span = new Measurement2(span.ToDisplayValue() + 14f, DimensionUnit.Inch);
        else
            span = new Measurement2(span.ToDisplayValue() + 6f, DimensionUnit.Inch);

        // For example, width 200 and no elbow give 200 + 16 plus the shortest node length.
        return new Measurement2(this.Geometry.Width.ToDisplayValue() + span.ToDisplayValue() + this.FindMinimumNode(barLayout).Length.ToDisplayValue() + extra.ToDisplayValue(), DimensionUnit.Inch);
    }

    private Measurement2 GetBottomMeasure()
    {
        Measurement2 span = this.ComputeSpan(this.GetLeadingEnd(true), new Measurement2(3f, DimensionUnit.Inch));
        // With no elbow this gives 3 + 10 = 13 in of left clearance.
        return new Measurement2(span.ToDisplayValue() + 10f, DimensionUnit.Inch);
    }

    private Measurement2 ComputeSpan(NozzleFlange flange, Measurement2 fallback)
    {
        // A nozzle shorter than 1 scaled unit, or one that is not an elbow, contributes only the
        // fallback.
        if (flange.Length.ToAlternateValue() < 1f || !flange.IsElbow)
            return fallback.Clone();

        // For example, nominal 50 and length 100 give 175, and with a centred offset of 25 the
        // span is 150 in.
        float reach = flange.NominalSize.ToDisplayValue() * 1.5f + flange.Length.ToDisplayValue();
        return new Measurement2(reach - barLayout.CenteredOffset.ToDisplayValue(), DimensionUnit.Inch);
    }

    private Measurement2 CreateHeaderMeasure(Graphics g)
    {
        // For example, height 150 and border 5 give 175 in; a special frame type makes it 177.5,
        // and a right margin of -4 makes it 181.5.
        float result = barLayout.Height.ToDisplayValue() + this.Settings.BorderWidth.ToDisplayValue() + 20f;

        if (barLayout.HasSpecialFrameType)
            result += 2.5f;

        // A negative right margin places parts above the frame, so its size is added as extra
        // height.
        if (this.Settings.RightMargin.ToDisplayValue() < 0f)
            result += Math.Abs(this.Settings.RightMargin.ToDisplayValue());

        return new Measurement2(result, DimensionUnit.Inch);
    }

    private int MeasureOffset(Rectangle r, Graphics g)
    {
        // In the horizontal-gap layout the vertical offset is a fixed 6 in, plus the same
        // special-frame and negative-margin additions as the header, scaled to pixels.
        if (skipLabels)
        {
            float offset = 6f;

            if (barLayout.HasSpecialFrameType)
                offset += 2.5f;

            if (this.Settings.RightMargin.ToDisplayValue() < 0f)
                offset += (float)Math.Abs(this.Settings.RightMargin.ToDisplayValue());

            return (int)Measurement2.ScaleUp(offset);
        }

        float textHeight = this.MeasureTextHeight(g);
        if (SketchRenderer.IsDrawingSuspended)
            textHeight += this.MeasureTable(g).Height;

        // Otherwise the offset is half the height left after the scaled header and text. For
        // example, 600 px with a 400 px header and 50 px of text gives 75 px.
        return (int)(Math.Abs(r.Height - (this.CreateHeaderMeasure(g).ToAlternateValue() + textHeight)) * 0.5f);
    }

    private Point OffsetPointX(Point p, Measurement2 offset)
    {
        return Point.Add(p, new Size((int)this.ComputeTopMeasure(offset).ToAlternateValue(), 0));
    }

    private Point OffsetPointY(Point p, Measurement2 offset)
    {
        // Shifts only the x coordinate, by the scaled total measure plus the offset.
        return Point.Add(p, new Size((int)this.ComputeTotalMeasure(offset).ToAlternateValue(), 0));
    }

    /// <summary>
    /// Drawing order matters: later calls paint over earlier ones, so the frame is painted after
    /// the nozzles and plates, and the supports, nuts and labels after the frame.
    /// </summary>
    protected void DrawSupport(Point p, Graphics g)
    {
        this.DrawNozzles(p, g);
        this.DrawPlates(p, g);

        if (barLayout.HasSpecialFrameType)
            this.DrawSymbol(p, g, true);

        Rectangle frame = new Rectangle(p, new Size((int)barLayout.Width.ToAlternateValue(), (int)barLayout.Height.ToAlternateValue()));

        this.PaintFrame(frame, g, true);
        this.PaintPhases(this.Settings.HeaderKind, p, g);
        this.DrawFrame(frame, g);

        if (this.Settings.Direction == ChangerKind.Paired)
        {
            // Paired marks sit symmetrically about the centre, OverlayPosition apart and Gutter
            // above the bottom edge. For example, width 200 and overlay 120 place them at 40 and
            // 160.
            float inset = (this.Geometry.Width.ToAlternateValue() - this.Settings.OverlayPosition.ToAlternateValue()) / 2f;
            int y = (int)(this.Geometry.Height.ToAlternateValue() - this.Settings.Gutter.ToAlternateValue());

            Point left = Point.Add(p, new Size((int)inset, y));
            this.Settings.ScaleFactor.Draw(left, g);

            Point right = Point.Add(p, new Size((int)(this.Geometry.Width.ToAlternateValue() - inset), y));
            this.Settings.ScaleFactor.Draw(right, g);
        }

        this.DrawBaseSupports(p, g);
        this.PaintMarker(p, g, true);
        this.DrawNuts(p, g);
        this.DrawLabels(p, g);
        this.DrawFrontLines(p, g);
    }

    private void DrawPlates(Point p, Graphics g)
    {
        // The plate's width comes from SeparatorHeight and its height from SeparatorWidth; it is
        // centred horizontally and placed RightMargin below the origin.
        float plateWidth = this.Settings.SeparatorHeight.ToAlternateValue();
        float plateHeight = this.Settings.SeparatorWidth.ToAlternateValue();
        SizeF plateSize = new SizeF(plateWidth, plateHeight);

        Point location = Point.Add(p, new Size((int)(barLayout.Width.ToAlternateValue() / 2f - plateSize.Width / 2f), (int)this.Settings.RightMargin.ToAlternateValue()));
        Rectangle plate = new Rectangle(location, plateSize.ToSize());

        if (this.Settings.State == Stage.Stepped)
        {
            // The stepped plate is drawn as a half-width cap 0.25 in tall, a 0.25 in neck 1.5 in
            // tall centred under it, and a 1.5 in stem at the plate's left edge filling the rest
            // of the height.
            Rectangle top = new Rectangle(location, new Size((int)(plateSize.Width / 2f), (int)Measurement2.ScaleUp(0.25f)));
            top.Offset(plate.Width / 2 - top.Width / 2, 0);
            g.DrawRectangle(Pens.Black, top);

            Rectangle neck = new Rectangle(top.Location, new Size((int)Measurement2.ScaleUp(0.25f), (int)Measurement2.ScaleUp(1.5f)));
            neck.Offset(top.Width / 2 - neck.Width / 2, top.Height);
            g.DrawRectangle(Pens.Black, neck);

            Rectangle stem = new Rectangle(location, new Size((int)Measurement2.ScaleUp(1.5f), (int)(plateSize.Height - (top.Height + neck.Height))));
            stem.Offset(0, top.Height + neck.Height);
            g.DrawRectangle(Pens.Black, stem);

            // Inflate(-1, 2) narrows the neck by 1 px each side and stretches it 2 px up and down,
            // so the white fill erases the lines where the neck meets the cap and stem while
            // keeping its side lines.
            neck.Inflate(-1, 2);
            g.FillRectangle(Brushes.White, neck);
        }
        else if (this.Settings.State == Stage.Round)
        {
            Pen pen = (Pen)Pens.Black.Clone();
            pen.Width = 1.75f;
            g.DrawEllipse(pen, plate);
        }
        else
        {
            g.DrawRectangle(Pens.Black, plate);
        }

        // The 0.5 in mark sits centred directly above the plate.
        if (this.Settings.Mode == FlangeKind.Top && !this.Geometry.DrawBackPost)
        {
            SizeF markSize = new SizeF(Measurement2.ScaleUp(0.5f), Measurement2.ScaleUp(0.5f));
            Point markLocation = Point.Add(p, new Size((int)(this.Geometry.Width.ToAlternateValue() / 2f - markSize.Width / 2f), (int)(this.Settings.RightMargin.ToAlternateValue() - markSize.Height)));
            Rectangle mark = new Rectangle(markLocation, markSize.ToSize());
            g.DrawRectangle(Pens.Black, mark);
        }

        if (this.Settings.IsCompact && this.Settings.Layout == ExportFormat.Detailed)
        {
            Point bottomLeft = new Point(plate.Left, plate.Bottom);

            Rectangle leg = new Rectangle(Point.Add(bottomLeft, new Size((int)(plate.Width / 2f - Measurement2.ScaleUp(0.125f)), 0)), new Size((int)Measurement2.ScaleUp(0.25f), (int)Measurement2.ScaleUp(1.5f)));
            g.DrawRectangle(Pens.Black, leg);

            // The foot is 0.5 in narrower than the plate and as tall as the leg is wide; its
            // offset puts its bottom on the leg's bottom, and the white fill hides the leg lines
            // behind it.
            float footWidth = plate.Width - Measurement2.ScaleUp(0.5f);
            Rectangle foot = new Rectangle(Point.Add(bottomLeft, new Size((int)(plate.Width / 2f - footWidth / 2f), leg.Height - leg.Width)), new Size((int)footWidth, leg.Width));
            g.FillRectangle(Brushes.White, foot);
            g.DrawRectangle(Pens.Black, foot);
        }
    }

    internal virtual void DrawOutline(Point p, Graphics g, Pen pen)
    {
        // No outline is drawn when the back post is drawn.
        if (barLayout.DrawBackPost)
            return;

        float centerX = barLayout.Width.ToAlternateValue() / 2f;
        float height = barLayout.Height.ToAlternateValue();
        float size = this.Settings.DefaultSize.ToAlternateValue();
        float diameter = barLayout.BoltSetItem.Diameter.ToAlternateValue();

        // Both rectangles and the four-point shape end on the frame's bottom edge: the 5 in
        // rectangle rises size/2 - diameter/2, the 10 in rectangle rises size - diameter.
        g.DrawRectangle(pen, new Rectangle(Point.Add(p, new Size((int)(centerX - Measurement2.ScaleUp(2.5f)), (int)(height - size / 2f + diameter / 2f))), new Size((int)Measurement2.ScaleUp(5f), (int)(size / 2f - diameter / 2f))));

        Point[] points = new Point[4];
        points[0] = Point.Add(p, new Size((int)(centerX - Measurement2.ScaleUp(2.5f)), (int)height));
        points[1] = Point.Add(p, new Size((int)(centerX - Measurement2.ScaleUp(2.125f)), (int)(height - (size / 2f - diameter * 0.75f))));
        points[2] = Point.Add(p, new Size((int)(centerX + Measurement2.ScaleUp(2.125f)), (int)(height - (size / 2f - diameter * 0.75f))));
        points[3] = Point.Add(p, new Size((int)(centerX + Measurement2.ScaleUp(2.5f)), (int)height));
        // The four-point shape is always drawn in black, whatever pen is passed.
        g.DrawPolygon(Pens.Black, points);

        g.DrawRectangle(pen, new Rectangle(Point.Add(p, new Size((int)(centerX - Measurement2.ScaleUp(5f)), (int)(height - size + diameter))), new Size((int)Measurement2.ScaleUp(10f), (int)(size - diameter))));

        // Two glyphs of 0.75 times the bolt diameter are placed 3.75 in either side of the centre,
        // level with the top of the small rectangle.
        Glyph glyph = new Glyph(new Measurement2(barLayout.BoltSetItem.Diameter.ToDisplayValue() * 0.75f, DimensionUnit.Inch));
        glyph.Draw(Point.Add(p, new Size((int)(centerX + Measurement2.ScaleUp(3.75f)), (int)(height - size / 2f + diameter / 2f))), g);
        glyph.Draw(Point.Add(p, new Size((int)(centerX - Measurement2.ScaleUp(3.75f)), (int)(height - size / 2f + diameter / 2f))), g);
    }

    protected virtual void DrawBaseSupports(Point p, Graphics g)
    {
        if (this.Settings.Direction == ChangerKind.None)
            return;

        // A centred direction gives a single marker at the bottom centre of the frame.
        if (this.Settings.Direction == ChangerKind.Center)
        {
            float center = this.Geometry.Width.ToAlternateValue() / 2f;
            this.DrawMarker(Point.Add(p, new Size((int)center, (int)this.Geometry.Height.ToAlternateValue())), g);
            return;
        }

        // Any other direction gives two markers FooterOffset apart, centred on the bottom edge.
        // For example, width 200 and offset 160 place them at 20 and 180.
        float inset = (this.Geometry.Width.ToAlternateValue() - this.Settings.FooterOffset.ToAlternateValue()) / 2f;
        this.DrawMarker(Point.Add(p, new Size((int)inset, (int)this.Geometry.Height.ToAlternateValue())), g);
        this.DrawMarker(Point.Add(p, new Size((int)(this.Geometry.Width.ToAlternateValue() - inset), (int)this.Geometry.Height.ToAlternateValue())), g);
    }
}
