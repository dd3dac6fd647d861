using System.Collections.Generic;
using System.Drawing;
using HxData.Model;

/// <summary>
/// The constructor, the frame flanges, the dimension arrows and the length texts of the bolted
/// frame drawing. They draw as their twins in the Dimension version of this drawing
/// (DiagramPainter) do, in this drawing's names.
/// </summary>
public partial class BoltFrameDrawer : TableRenderer<DefaultSettings>
{
    /// <summary>
    /// The bolted frame of a model: frame plates, bolt panel, plate pack, guide bars, the A, base
    /// and total lengths, and the eight nozzle positions. The layout is built before the frame,
    /// whose last step hands the frame to it and recomputes it.
    /// </summary>
    public BoltFrameDrawer(Measurement2 frameHeight, Measurement2 frameWidth, Measurement2 frameThickness,
        Measurement2 moveableFrameHeight, bool drawBackPost, TileSpan boltAssy, Annotations plateAssy,
        Measurement2 upperGuideBarLength, Measurement2 lowerGuideBarLength, Measurement2 aDim, Measurement2 bBaseDim,
        Measurement2 cDim, PressureClassCodes pressureClass, NozzleFlange s1, NozzleFlange s2, NozzleFlange s3,
        NozzleFlange s4, NozzleFlange m1, NozzleFlange m2, NozzleFlange m3, NozzleFlange m4, NozzleCode superChangerType)
    {
        this.layout = boltAssy;
        this.annotations = plateAssy;
        this.baseMeasure2 = aDim;
        this.bodyWidth = bBaseDim;
        this.baseMeasure = cDim;
        this.frameSettings = CreateLayout(superChangerType);
        this.barLayout = new GuideFrame(frameHeight, frameWidth, frameThickness, moveableFrameHeight, drawBackPost, boltAssy,
            bBaseDim, pressureClass, upperGuideBarLength, lowerGuideBarLength, s1, s2, s3, s4, m1, m2, m3, m4, this.frameSettings);
    }

    /// <summary>
    /// No table ties a model's nozzle code to one of the frame presets, so every model takes
    /// ProfileSpecB, the preset the fittings derive from and the twin (same values) of the
    /// configurable layout the Dimension version takes.
    /// </summary>
    private static LayoutBase CreateLayout(NozzleCode code)
    {
        return new ProfileSpecB();
    }

    /// <summary>
    /// The flanges of the frame plate: only Double or Single bottom ends get them. Single draws the
    /// middle pair only, and Double adds the top and bottom pairs.
    /// </summary>
    private void DrawFrame(Rectangle frameRect, Graphics g)
    {
        if (Settings.Kind != ArrangementMode.Double && Settings.Kind != ArrangementMode.Single)
            return;

        // A Single header takes ContentWidth off the top; the top flange still ends on the same line.
        float extraHeight = Settings.DefaultSize.ToAlternateValue() + Geometry.BoltAssembly.First.Second.ToAlternateValue();
        if (Settings.HeaderKind == ArrangementMode.Single)
        {
            frameRect.Height -= (int)Settings.ContentWidth.ToAlternateValue();
            frameRect.Offset(0, (int)Settings.ContentWidth.ToAlternateValue());
            extraHeight -= (int)Settings.ContentWidth.ToAlternateValue();
        }

        float margin = Measurement2.ScaleUp(50f);
        float additionalY = frameRect.Height - Settings.ThumbPosition.ToAlternateValue();
        float topFlangeHeight = extraHeight + margin;
        float additionalX = frameRect.Height - additionalY + margin;
        float flangeThickness = Settings.MinimumWidth.ToAlternateValue();
        float innerHeight = Settings.ShadowSize.ToAlternateValue();
        float flangeWidth = Settings.IconSize.ToAlternateValue();

        Rectangle leftExtraFlange = new Rectangle(frameRect.Location, new SizeF(flangeWidth, topFlangeHeight).ToSize());
        Point middle = Point.Add(frameRect.Location, new SizeF(0, (frameRect.Height - flangeThickness) / 2).ToSize());
        Rectangle bottomFlange = new Rectangle(middle, new SizeF(flangeWidth, flangeThickness).ToSize());
        Point lower = Point.Add(frameRect.Location, new SizeF(0, additionalY - margin).ToSize());
        Rectangle rightExtraFlange = new Rectangle(lower, new SizeF(flangeWidth, additionalX).ToSize());

        if (Settings.Kind == ArrangementMode.Double)
        {
            DiagramPainter.DrawMachinedFlange(g, leftExtraFlange, BoltSide.Left | BoltSide.Top);
            Point topLeft = Point.Add(leftExtraFlange.Location, new Size(leftExtraFlange.Width, 0));
            Point topMiddle = Point.Add(topLeft, new SizeF(0, extraHeight).ToSize());
            g.DrawLine(Pens.Black, topLeft, topMiddle);
            g.DrawLine(Pens.Black, topMiddle, Point.Add(leftExtraFlange.Location, new Size(0, leftExtraFlange.Height)));
        }

        DiagramPainter.DrawMachinedFlange(g, bottomFlange, BoltSide.Left);
        DrawFlangeStep(g, bottomFlange.Location, bottomFlange.Width, flangeThickness, innerHeight);

        if (Settings.Kind == ArrangementMode.Double)
        {
            DiagramPainter.DrawMachinedFlange(g, rightExtraFlange, BoltSide.Left | BoltSide.Bottom);
            Point downMiddle = Point.Add(rightExtraFlange.Location, new SizeF(rightExtraFlange.Width, margin).ToSize());
            g.DrawLine(Pens.Black, rightExtraFlange.Location, downMiddle);
            g.DrawLine(Pens.Black, downMiddle, Point.Add(rightExtraFlange.Location, new Size(rightExtraFlange.Width, rightExtraFlange.Height)));

            // The top flange is mirrored to the right edge by moving the rectangle itself.
            leftExtraFlange.Offset(frameRect.Width - leftExtraFlange.Width, 0);
            DiagramPainter.DrawMachinedFlange(g, leftExtraFlange, BoltSide.Right | BoltSide.Top);
            Point topMiddle = Point.Add(leftExtraFlange.Location, new SizeF(0, extraHeight).ToSize());
            g.DrawLine(Pens.Black, leftExtraFlange.Location, topMiddle);
            g.DrawLine(Pens.Black, topMiddle, Point.Add(leftExtraFlange.Location, new Size(leftExtraFlange.Width, leftExtraFlange.Height)));
        }

        bottomFlange.Offset(frameRect.Width - bottomFlange.Width, 0);
        DiagramPainter.DrawMachinedFlange(g, bottomFlange, BoltSide.Right);
        DrawFlangeStep(g, Point.Add(bottomFlange.Location, new Size(bottomFlange.Width, 0)), -bottomFlange.Width, flangeThickness, innerHeight);

        if (Settings.Kind != ArrangementMode.Double)
            return;

        rightExtraFlange.Offset(frameRect.Width - rightExtraFlange.Width, 0);
        DiagramPainter.DrawMachinedFlange(g, rightExtraFlange, BoltSide.Right | BoltSide.Bottom);
        Point bottomTop = Point.Add(rightExtraFlange.Location, new Size(rightExtraFlange.Width, 0));
        Point bottomStep = Point.Add(rightExtraFlange.Location, new SizeF(0, margin).ToSize());
        g.DrawLine(Pens.Black, bottomTop, bottomStep);
        g.DrawLine(Pens.Black, bottomStep, Point.Add(rightExtraFlange.Location, new Size(0, rightExtraFlange.Height)));
    }

    /// <summary>
    /// The middle flange's inner edge: it tapers from the flange thickness to the inner height.
    /// </summary>
    private static void DrawFlangeStep(Graphics g, Point top, int width, float flangeThickness, float innerHeight)
    {
        Point step1 = Point.Add(top, new SizeF(width, (flangeThickness - innerHeight) / 2).ToSize());
        Point step2 = Point.Add(step1, new SizeF(0, innerHeight).ToSize());
        g.DrawLine(Pens.Black, top, step1);
        g.DrawLine(Pens.Black, step1, step2);
        g.DrawLine(Pens.Black, step2, Point.Add(top, new SizeF(0, flangeThickness).ToSize()));
    }

    protected void DrawJoint(Point start, Point middle, Point end, Graphics g)
    {
        Settings.DrawHandle(start, middle, end, g);
    }

    /// <summary>
    /// The longest of the posts, checked D, A, C, B with a strict comparison; a fresh flange when
    /// every post is null or none is longer.
    /// </summary>
    private NozzleFlange FindMinimumNode(GuideFrame frame)
    {
        NozzleFlange widest = new NozzleFlange();
        foreach (NozzleFlange post in new[] { frame.PostD, frame.PostA, frame.PostC, frame.PostB })
        {
            if (post != null && post.Length.ToAlternateValue() > widest.Length.ToAlternateValue())
                widest = post;
        }
        return widest;
    }

    /// <summary>A dimension arrow head with its tip on location, as DiagramPainter draws it.</summary>
    protected void DrawBoltMarker(BoltSide side, Point location, Graphics graphics)
    {
        DiagramPainter.DrawBoltGroove2(side, location, graphics);
    }

    protected string FormatDimension(Measurement2 dimension)
    {
        return FormatLength(dimension.ToDisplayValue());
    }

    protected string FormatLength(float length)
    {
        return FormatLengthWithUnit(length, true);
    }

    /// <summary>
    /// Lengths arrive in inches and are shown in the sketch's unit: three decimals in inches,
    /// none in any other unit.
    /// </summary>
    protected string FormatLengthWithUnit(float length, bool withUnit)
    {
        var unit = SketchRenderer.MeasurementUnit;
        double value = Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(
            Measurements.LengthType.Inch, unit, (double)length);
        int decimals = unit == Measurements.LengthType.Inch ? 3 : 0;
        if (withUnit)
            return FormatHelper.Format(value, decimals, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(unit));
        return FormatHelper.Format(value, decimals);
    }

    protected void DrawBoltConnection(BoltSide firstSide, Point first, BoltSide secondSide, Point second, bool connect, Graphics graphics)
    {
        // The line goes first so both arrow heads paint over its ends.
        if (connect)
            graphics.DrawLine(Pens.Black, first, second);
        DrawBoltMarker(firstSide, first, graphics);
        DrawBoltMarker(secondSide, second, graphics);
    }
}
