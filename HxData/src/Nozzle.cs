using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using HxData.Model;

/// <summary>
/// A nozzle drawn from its nominal size and length. Sizes are converted to metric and used directly
/// as drawing units. Dimension.ConvertToMetric(2f) is a fixed two-imperial-unit gap used
/// throughout. The flange renderer is chosen once, in the constructor.
/// </summary>
public sealed class Nozzle
{
    #region Constructors
    #region Normal

    /// <summary> 
    /// Initializes a new instance of the <see cref="Nozzle"/> class. 
    /// </summary>
    public Nozzle()
        : this(new Dimension(0f, DimensionUnit.Imperial), new Dimension(0f, DimensionUnit.Imperial), false)
    { }

    /// <summary> 
    /// Initializes a new instance of the <see cref="Nozzle"/> class. 
    /// </summary>
    /// <param name="nominalSize">The nominal size.</param>
    /// <param name="length">The length.</param>
    /// <param name="isElbow">if set to <c>true</c> [is elbow].</param>
    public Nozzle(Dimension nominalSize, Dimension length, bool isElbow)
        : this(nominalSize, length, isElbow, FlangeTypes.None, Common.NozzleFlow.NotSet)
    {
    }

    public Nozzle(Dimension nominalSize, Dimension length, bool isElbow, Common.NozzleFlow nozzleFlow)
        : this(nominalSize, length, isElbow, FlangeTypes.None, nozzleFlow)
    { }

    #endregion

    #region Overloads
    /// <summary>
    ///                                 Initializes a new instance of the <see cref="Nozzle" /> class.</summary>
    /// <param name="nominalSize">       The nominal size.</param>
    /// <param name="length">            The length.</param>
    /// <param name="isElbow">           if set to <c>true</c> [is elbow].</param>
    /// <param name="flange">            The flange.</param>
    public Nozzle(Dimension nominalSize, Dimension length, bool isElbow, FlangeTypes flange)
        : this(nominalSize, length, isElbow, flange, Common.NozzleFlow.NotSet) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="Nozzle" /> class.</summary>
    /// <param name="nominalSize">The nominal size.</param>
    /// <param name="length">The length.</param>
    /// <param name="isElbow">if set to <c>true</c> [is elbow].</param>
    /// <param name="flange">             The flange.</param>
    /// <param name="nozzleFlow">The nozzle flow.</param>
    public Nozzle(Dimension nominalSize, Dimension length, bool isElbow, FlangeTypes flange, Common.NozzleFlow nozzleFlow)
    {
        this.nominalSize = nominalSize;
        this.length = length;
        this.IsElbow = isElbow;
        this.flangeType = flange;
        this.nozzleFlow = nozzleFlow;

        #region Select Case
        // Picks the renderer for the flange type. None and any type not listed leave it null, and
        // flange drawing and flange widths are then skipped. PEP and THREADED always get one here,
        // which DrawFlangeWithLabel relies on, and the threaded branches of DrawFlangeOutline and
        // DrawFlangeSeat too.
        switch (flange)
        {
            case FlangeTypes.PEP:
                threaded = new NullTickRenderer();

                break;
            case FlangeTypes.RFWN:
                threaded = new NodeShapeRenderer();

                break;
            case FlangeTypes.RFSO:
                threaded = new ShapeRenderer();

                break;
            case FlangeTypes.STUDDED:
                threaded = new EmptyNodeRenderer();

                break;
            case FlangeTypes.LJSE:
                threaded = new GlyphPainter();

                break;
            case FlangeTypes.THREADED:
                threaded = new TickMarkRenderer();

                break;
            default:
                threaded = null;

                break;
        }
        #endregion
    }
    #endregion
    #endregion

    #region Properties
    /// <summary>
    /// Flow only picks the label text; NotSet gives an empty label.
    /// </summary>
    public Common.NozzleFlow Flow
    {
        get
        {
            return nozzleFlow;
        }
        set
        {
            nozzleFlow = value;
        }
    }
    /// <summary>
    /// Setting NominalSize or Length does not change the renderer. Only the constructor picks it,
    /// from the flange type, which has no setter. Sizes are read anew on every draw.
    /// </summary>
    public Dimension NominalSize
    {
        get { return nominalSize; }
        set { nominalSize = value; }
    }
    /// <summary> 
    /// Gets or sets the length. 
    /// </summary>
    /// <value>The length.</value>
    public Dimension Length
    {
        get { return length; }
        set { length = value; }
    }

    /// <summary> 
    /// Gets the type of the flange. 
    /// </summary>
    /// <value>The type of the flange.</value>
    public FlangeTypes FlangeType
    {
        get { return flangeType; }
    }

    /// <summary> 
    /// Gets a value indicating whether this instance is elbow. 
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is elbow; otherwise, <c>false</c>.
    /// </value>
    public bool IsElbow { get; private set; }
    #endregion

    #region Methods
    #region Overloads

    /// <summary>
    /// Draws the nozzle onto the graphics provided, with the point starting on the center of the nozzle, outside of the shell.</summary>
    /// <param name="p">The starting point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    /// <param name="angle">The angle of rotation of the graphics object.</param>
    /// <param name="isCW">True to extend the nozzle by a fifth of its nominal size.</param>
    /// <param name="drawArrow">True to draw the flow label beside the nozzle, false to not.</param>
    /// <param name="whereToDrawArrow">Which side of the nozzle to draw the name on.</param>
    public void DrawNozzle(Point p, Graphics g, float angle, bool isCW, bool drawArrow, BoltSide whereToDrawArrow)
    {
        // This is the non-vessel case of DrawNozzleAligned.
        DrawNozzleAligned(p, g, angle, isCW, drawArrow, whereToDrawArrow, false);
    }

    /// <summary>
    /// Draws the nozzle onto the graphics provided, with the point starting on the center of the nozzle, outside of the shell.</summary>
    /// <param name="p">The starting point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    /// <param name="angle">The angle of rotation of the graphics object.</param>
    /// <param name="isCW">True to extend the nozzle by a fifth of its nominal size.</param>
    /// <param name="drawArrow">True to draw the flow label beside the nozzle, false to not.</param>
    /// <param name="whereToDrawArrow">Which side of the nozzle to draw the name on.</param>
    /// <param name="isVessel">True if the nozzle is for a vessel.</param>
    public void DrawNozzleAligned(Point p, Graphics g, float angle, bool isCW, bool drawArrow, BoltSide whereToDrawArrow, bool isVessel)
    {
        FlangeTypes ft = this.FlangeType;

        // Threaded nozzles draw nothing here and return before the transform is touched.
        if (ft == FlangeTypes.THREADED)
        {
            return;
        }

        // Any length below one whole imperial unit, such as 0.75, draws nothing. The parameterless
        // constructor's zero length always lands here.
        if (Math.Floor(Length.ConvertToImperial()) == 0)
        {
            return;
        }

        int cap;

        int swap;

        float s = nominalSize.ConvertToMetric();

        float l = length.ConvertToMetric();

        Point start = p;

        // Moves p up and left by the nominal size and the length. For example, p (400, 300) with s
        // 50 and l 200 gives (350, 100).
        p = Point.Subtract(p, new Size((int)s, (int)l));

        float flgwdth = 0;

        // After RotateTransform the start point is read in rotated coordinates, so it is converted
        // first. For 270 the point becomes (-Y, X), which a 270 degree rotation carries back to
        // (X, Y). For 180 both coordinates are negated, which a 180 degree rotation carries back
        // to (X, Y). Any other angle, 90 included, gets no conversion, so a caller at 90 passes a
        // point already mapped, as DrawBranchStub does.
        if (angle == 180f)
        {
            p.X *= -1;
            p.Y *= -1;
        }
        else if (angle == 270f)
        {
            p.Y *= -1;
            swap = p.X;
            p.X = p.Y;
            p.Y = swap;
        }

        g.RotateTransform(angle);

        if (isCW)
        {
            // Extends the body by a fifth of the nominal size; with s 50 that is 10.
            cap = (int)(NominalSize.ConvertToMetric() / 5f);
        }
        else
        {
            cap = 0;
        }

        // The flange width comes out of the body, so body plus flange stays within the length plus
        // cap. For example, l 200, cap 10 and flange 30 give a 180-high body. Without a renderer
        // the width stays 0.
        if (threaded != null)
        {
            if (isVessel)
            {
                flgwdth = threaded.ComputeSpacingOf(NominalSize);
            }
            else
            {
                flgwdth = threaded.ComputeOffsetOf(NominalSize);
            }
        }

        Size recSize = new Size((int)s, (int)(l + cap - flgwdth));

        Rectangle recAll;

        // p.X was moved left by s, so adding s/2 puts the body from start.X - s/2 to start.X +
        // s/2, centred on the start point. A vessel body starts at the top and the renderer is
        // given its bottom edge. Otherwise the body starts below the flange width.
        if (isVessel)
        {
            recAll = new Rectangle(Point.Add(p, new Size((int)(s / 2f), 0)), recSize);
        }
        else
        {
            recAll = new Rectangle(Point.Add(p, new Size((int)(s / 2f), (int)flgwdth)), recSize);
        }

        // The body is filled before the flange is rendered and outlined after it, so the outline
        // stays on top.
        g.FillRectangle(Brushes.White, recAll);

        if (threaded != null)
        {
            if (isVessel)
            {
                threaded.ComputeSpacing(NominalSize, Length, Point.Add(p, new Size(0, recAll.Height)), g);
            }
            else
            {
                threaded.ComputeOffset(NominalSize, Length, p, g);
            }
        }

        g.DrawRectangle(Pens.Black, recAll);

        // The flow label is placed only when unrotated.
        if (angle == 0 && drawArrow)
        {
            Point labelPoint = (isVessel ? Point.Add(start, new Size(0, recAll.Height)) : start);

            // Left puts the label right of the start by s plus half the text width, and Right
            // mirrors it. Both raise it by the length plus half an imperial unit.
            if (whereToDrawArrow == BoltSide.Left)
            {
                SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(labelPoint, new Size((int)(s + g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont()).Width / 2f), -(int)(length.ConvertToMetric() + Dimension.ConvertToMetric(0.5f)))), g, false);
            }
            else if (whereToDrawArrow == BoltSide.Right)
            {
                SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(labelPoint, new Size(-(int)(s + g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont()).Width / 2f), -(int)(length.ConvertToMetric() + Dimension.ConvertToMetric(0.5f)))), g, false);
            }
        }

        // This clears the whole transform, not only the rotation added above, so any transform the
        // caller set on g before the call is gone afterwards. The early returns above leave before
        // RotateTransform and need no reset.
        g.ResetTransform();
    }

    /// <summary>
    /// Draws an elbow branch that turns to the right of the given point.</summary>
    /// <param name="span">The span the branch must clear.</param>
    /// <param name="offset">The offset subtracted from half the span.</param>
    /// <param name="dashedOnly">True to only draw the dashed outline, false to draw it solid and also blank the area behind it.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="newGraph">The Graphics object to draw on.</param>
    public void DrawBranchStub(Dimension span, Dimension offset, bool dashedOnly, Point p, Graphics newGraph)
    {
        if (Math.Floor(Length.ConvertToImperial()) == 0)
        {
            return;
        }

        float remaining = Length.ConvertToMetric();

        float width = NominalSize.ConvertToMetric();

        float spanWidth = span.ConvertToMetric();

        // compPnt is the stub's left edge 2 imperial units below p. Subtract with a negative
        // height moves it down.
        Point compPnt = Point.Subtract(p, new Size((int)(NominalSize.ConvertToMetric() / 2f), -(int)Dimension.ConvertToMetric(2f)));

        p = Point.Subtract(p, new Size((int)(width / 2f), 0));

        Pen p2 = new Pen(Brushes.Black);

        if (dashedOnly)
        {
            p2.DashStyle = DashStyle.Custom;

            p2.DashPattern = new float[] { 8f, 4f, 4f, 2f };
        }

        else
        {
            p2.DashStyle = DashStyle.Solid;

            double x4 = 0; double y = 0; int a = 0;

            // Blanks a slanted band one row at a time, 1.5w rows deep. Each row is nw wide and
            // shifted 0.44 further right than the one above, less 0.08 nw. With nw 50 that is 75
            // rows, the first shifted -3 and the last (int)(33 - 4) = 29.
            for (int x0 = 0; x0 < 1.5f * NominalSize.ConvertToMetric(); x0++)
            {
                x4 += 0.44;

                a++;
                Point pt2 = Point.Add(compPnt, new Size((int)(x4 - NominalSize.ConvertToMetric() * 0.08), a));

                newGraph.FillRectangle(Brushes.White, new Rectangle(pt2, new Size((int)(NominalSize.ConvertToMetric() - y), 1)));
            }

            // Then blanks a 1.5w by w block, w right of compPnt and w - 1 below it, where the
            // horizontal run sits.
            newGraph.FillRectangle(Brushes.White, new Rectangle(Point.Add(compPnt, new Size((int)NominalSize.ConvertToMetric(), (int)(1.5f * NominalSize.ConvertToMetric() - NominalSize.ConvertToMetric() / 2f - 1f))), new Size((int)(1.5f * NominalSize.ConvertToMetric()), (int)NominalSize.ConvertToMetric())));
        }

        // The bounding square is 4w on a side, with its left edge at p.X and its centre 2 imperial
        // units below p. The arc from 180 back to 90 degrees therefore runs from the left point
        // down to the bottom point. Inflating by -0.5w per side twice gives radii 2w, 1.5w and w:
        // outer wall, centreline and inner wall. With w 50 these are 100, 75 and 50, and the pipe
        // spans p.X to p.X + 50 at the top.
        RectangleF ptG = new RectangleF(PointF.Add(p, new SizeF(0f, 4f * width / -2f + Dimension.ConvertToMetric(2f))), new SizeF(4f * width, 4f * width));

        newGraph.DrawArc(p2, ptG, 180F, -90F);

        ptG.Inflate(-.5f * width, -.5f * width);

        newGraph.DrawArc(p2, ptG, 180F, -90F);

        ptG.Inflate(-.5f * width, -.5f * width);

        newGraph.DrawArc(p2, ptG, 180F, -90F);

        // This is the stub above the elbow: w wide, from a fifth of w above p to 2 imperial units
        // below it.
        newGraph.DrawRectangle(p2, new Rectangle(Point.Add(p, new Size(0, -(int)(NominalSize.ConvertToMetric() / 5f))), new Size((int)width, (int)(Dimension.ConvertToMetric(2f) + NominalSize.ConvertToMetric() / 5f))));

        int extra = 0;

        Point pt1 = Point.Add(p, new Size((int)(1.5f * NominalSize.ConvertToMetric()), 0));

        // Half the span less the offset, measured from the stub's left edge, is how far the branch
        // must reach.
        Point limit = Point.Add(p, new Size((int)(spanWidth / 2f - offset.ConvertToMetric()), 0));

        Nozzle hxns2;

        // The elbow's turn already reaches 1.5 nominal sizes right of p. When that meets half the
        // span less the offset there is no room for a straight run, and the flange is drawn right
        // at the elbow exit. With w 50 and a limit of 60, 75 >= 60, so there is no run.
        if (pt1.X >= limit.X)
        {
            // The four-argument constructor leaves FlangeType as None, so the helper nozzle's own
            // switch gives it no renderer. Copying threaded across lets it draw this nozzle's
            // flange, while its own THREADED and LJSE checks still see None.
            hxns2 = new Nozzle(NominalSize, new Dimension(Length.ConvertToImperial(), DimensionUnit.Imperial), IsElbow);

            hxns2.threaded = threaded;

            // The flange body sits at the elbow exit, 2w right of p and on the run's centreline
            // 1.5w + 2 units below it.
            hxns2.DrawFlangeBolts(BoltSide.Down, Point.Add(p, new Size((int)(1.5f * NominalSize.ConvertToMetric() + NominalSize.ConvertToMetric() / 2f), (int)(1.5f * NominalSize.ConvertToMetric() + Dimension.ConvertToMetric(2f)))), newGraph);
        }
        else
        {
            // X is the elbow exit at 2w, where the arcs end. Y is the top of the horizontal run:
            // the inner arc's bottom at 2 imperial units + w, plus one.
            PointF flgXandY = new PointF(2f * width, Dimension.ConvertToMetric(2f) + 1f + (float)(1.5 * width) - width / 2f);

            Point pt3 = Point.Add(p, new Size((int)(spanWidth / 2f) - (int)offset.ConvertToMetric(), 0));

            // This is the length of the straight run, measured from the same 1.5w mark as the test
            // above. For example, span 600, offset 50 and w 50 give 250 - 75 = 175.
            extra = pt3.X - Point.Add(p, new Size((int)(width * 1.5f), 0)).X;

            newGraph.FillRectangle(Brushes.White, new Rectangle(Point.Add(p, new Size((int)flgXandY.X, (int)flgXandY.Y)), new Size(extra - 1, (int)width)));

            newGraph.DrawRectangle(p2, new Rectangle(Point.Add(p, new Size((int)flgXandY.X, (int)flgXandY.Y)), new Size(extra - 1, (int)width)));

            // The straight run counts against the nozzle length, so the helper nozzle at its end
            // gets only what is left, as a metric Dimension.
            remaining -= extra;

            // The run's far end is made absolute and moved down w/2 to the run's centreline, the
            // centre point DrawNozzle starts from.
            flgXandY.X += p.X + extra;

            flgXandY.Y += p.Y + (int)(width / 2f);

            // DrawNozzle does no point conversion at 90 degrees, so the absolute point (x, y) is
            // passed as (y, -x). Rotating by 90 degrees in GDI+ carries that back to (x, y). For
            // example, (400, 300) is passed as (300, -400).
            int oldX = (int)flgXandY.X;

            flgXandY.X = flgXandY.Y;

            flgXandY.Y = -oldX;

            hxns2 = new Nozzle(NominalSize, new Dimension(remaining, DimensionUnit.Metric), IsElbow);

            hxns2.threaded = threaded;

            // Adding 0.5 before the int cast rounds positive coordinates to nearest. For negative
            // ones the cast truncates toward zero.
            hxns2.DrawNozzle(new Point((int)(flgXandY.X + 0.5f), (int)(flgXandY.Y + 0.5f)), newGraph, 90f, false, false, BoltSide.Left);
        }

        // This is the dashed centreline of the horizontal run, 2 units + 1.5w below p, midway
        // between the inner and outer arc bottoms. It stops 1.5 scale steps plus one short of the
        // elbow exit plus extra plus the remaining length.
        newGraph.DrawLine(p2, PointF.Add(p, new SizeF(2f * width, (int)(Dimension.ConvertToMetric(2f) + 4f * width / 2f - width / 2f))), PointF.Add(p, new SizeF(width / 2f + width * 1.5f + extra + (remaining - (ShapeScaler.PickScaleStep(NominalSize).ConvertToMetric() * 1.5f + 1f)), (int)(Dimension.ConvertToMetric(2f) + 4f * width / 2f - width / 2f))));
    }

    /// <summary>
    /// Draws an elbow branch that turns to the left of the given point.</summary>
    /// <param name="span">The span the branch must clear.</param>
    /// <param name="offset">The offset subtracted from half the span.</param>
    /// <param name="dashedOnly">True to only draw the dashed outline, false to draw it solid and also blank the area behind it.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="graph">The Graphics object to draw on.</param>
    public void DrawMirroredBranchStub(Dimension span, Dimension offset, bool dashedOnly, Point p, Graphics graph)
    {
        if (Math.Floor(Length.ConvertToImperial()) == 0)
        {
            return;
        }

        float remaining = Length.ConvertToMetric();

        float hghth = NominalSize.ConvertToMetric();

        float spanWidth = span.ConvertToMetric();

        Point compPnt = Point.Subtract(p, new Size((int)(NominalSize.ConvertToMetric() / 2f), -(int)Dimension.ConvertToMetric(2f)));

        p = Point.Subtract(p, new Size((int)(hghth / 2f), 0));

        Pen p2 = new Pen(Brushes.Black);

        if (dashedOnly)
        {
            p2.DashStyle = DashStyle.Custom;

            p2.DashPattern = new float[] { 8f, 4f, 4f, 2f };
        }

        else
        {
            p2.DashStyle = DashStyle.Solid;

            double x = 0; double y = 0; int a = 0;

            for (int x0 = 0; x0 < 1.5f * NominalSize.ConvertToMetric(); x0++)
            {
                x += 0.44;

                a++;

                Point pt2 = Point.Add(compPnt, new Size((int)(x - NominalSize.ConvertToMetric() * 0.08), a));

                graph.FillRectangle(Brushes.White, new Rectangle(pt2, new Size((int)(NominalSize.ConvertToMetric() - y), 1)));
            }

            graph.FillRectangle(Brushes.White, new Rectangle(Point.Add(compPnt, new Size((int)NominalSize.ConvertToMetric(), (int)(1.5f * NominalSize.ConvertToMetric() - NominalSize.ConvertToMetric() / 2f - 1f))), new Size((int)(1.5f * NominalSize.ConvertToMetric()), (int)NominalSize.ConvertToMetric())));
        }

        // This is the same square as in DrawBranchStub shifted 3w left, so its centre is w left of
        // p. Arcs from 0 to 90 degrees run from the right point down to the bottom. The pipe spans
        // p.X to p.X + w at the top, and the run leaves leftward at p.X - w.
        RectangleF ptG = new RectangleF(PointF.Add(p, new SizeF(-(3f * hghth), 4f * hghth / -2f + Dimension.ConvertToMetric(2f))), new SizeF(4f * hghth, 4f * hghth));

        graph.DrawArc(p2, ptG, 0F, 90F);

        ptG.Inflate(-.5f * hghth, -.5f * hghth);

        graph.DrawArc(p2, ptG, 0F, 90F);

        ptG.Inflate(-.5f * hghth, -.5f * hghth);

        graph.DrawArc(p2, ptG, 0F, 90F);

        graph.DrawRectangle(p2, new Rectangle(Point.Add(p, new Size(0, -(int)(NominalSize.ConvertToMetric() / 5f))), new Size((int)hghth, (int)(Dimension.ConvertToMetric(2f) + NominalSize.ConvertToMetric() / 5f))));

        int extra = 0;

        Point comp3 = Point.Add(p, new Size((int)(1.5f * NominalSize.ConvertToMetric()), 0));

        Point limit = Point.Add(p, new Size((int)(spanWidth / 2f - offset.ConvertToMetric()), 0));

        Nozzle hxns2;

        // The reach test matches DrawBranchStub and compares distances to the right of p, although
        // this branch turns left.
        if (comp3.X >= limit.X)
        {
            hxns2 = new Nozzle(NominalSize, new Dimension(Length.ConvertToImperial(), DimensionUnit.Imperial), IsElbow);

            hxns2.threaded = threaded;

            // With no straight run, the flange face goes at the elbow exit, w left of p, on the
            // run's centreline 1.5w + 2 units down.
            hxns2.DrawFlangeFace(BoltSide.Up, Point.Subtract(p, new Size((int)(1.5f * NominalSize.ConvertToMetric() - NominalSize.ConvertToMetric() / 2f), -(int)(1.5f * NominalSize.ConvertToMetric() + Dimension.ConvertToMetric(2f)))), graph);
        }
        else
        {
            PointF rightPt = new PointF(-(2f * hghth), Dimension.ConvertToMetric(2f) + 1f + (float)(1.5 * hghth) - hghth / 2f);

            Point revComp = Point.Add(p, new Size((int)(spanWidth / 2f) - (int)offset.ConvertToMetric(), 0));

            extra = revComp.X - Point.Add(p, new Size((int)(hghth * 1.5f), 0)).X;

            // The straight run lies left of the elbow exit, from p.X - w - extra, extra - 1 wide,
            // and is outlined only.
            graph.DrawRectangle(p2, new Rectangle(Point.Add(p, new Size(-(int)(hghth + extra), (int)rightPt.Y)), new Size(extra - 1, (int)hghth)));

            remaining -= extra;

            hxns2 = new Nozzle(NominalSize, new Dimension(remaining, DimensionUnit.Metric), IsElbow);

            hxns2.threaded = threaded;

            // The helper's flange face goes at the run's left end, 1.5w + 2 units below p, on the
            // run's centreline.
            hxns2.DrawFlangeFace(BoltSide.Up, Point.Add(p, new Size(-(int)(hghth + extra), (int)(Dimension.ConvertToMetric(2f) + (float)(1.5 * hghth)))), graph);
        }

        graph.DrawLine(p2, PointF.Subtract(p, new SizeF(hghth * 1.5f - hghth / 2f, -(int)(Dimension.ConvertToMetric(2f) + 4f * hghth / 2f - hghth / 2f))), PointF.Subtract(p, new SizeF(hghth * 1.5f - hghth / 2f + extra + (remaining - (ShapeScaler.PickScaleStep(NominalSize).ConvertToMetric() * 1.5f + 1f)), -(int)(Dimension.ConvertToMetric(2f) + 4f * hghth / 2f - hghth / 2f))));
    }

    /// <summary>
    /// Draws a straight nozzle stub pointing down from the given point, with its flange and flow label.</summary>
    /// <param name="drawAName">Which side of the nozzle to draw the name on.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawNozzleStub(BoltSide drawAName, Point p, Graphics g)
    {
        // Same length rule as DrawNozzleAligned: under one whole imperial unit, nothing is drawn.
        if (Math.Floor(Length.ConvertToImperial()) == 0)
        {
            return;
        }

        float nw = NominalSize.ConvertToMetric();

        int mountWidth = (int)nw;

        int top = (int)Dimension.ConvertToMetric(2f);

        Pen pen = new Pen(Brushes.Black);

        pen.DashStyle = DashStyle.Custom;

        pen.DashPattern = new float[] { 2f, 2f };

        SizeF textSize;

        #region Actual Drawing
        // Blanks the neck, nw wide and 2 imperial units high, before its side lines are drawn over
        // it.
        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size((int)(mountWidth / 2f), 0)), new Size((int)nw, (int)Dimension.ConvertToMetric(2f))));

        g.DrawLine(Pens.Black, PointF.Add(p, new SizeF(mountWidth / 2f, 0f)), PointF.Add(p, new SizeF(mountWidth / 2f, top)));

        // Dashed centreline from the neck bottom to 2nw below p.
        g.DrawLine(pen, Point.Add(p, new Size(0, top)), Point.Add(p, new Size(0, (int)(2f * nw))));

        g.DrawLine(Pens.Black, PointF.Subtract(p, new SizeF(mountWidth / 2f, 0f)), PointF.Subtract(p, new SizeF(mountWidth / 2f, -1f * top)));

        //Draw the pipe
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(p, new Size(-(mountWidth / 2), (int)Dimension.ConvertToMetric(2f))), new Size((int)nw, (int)(1.5 * nw))));

        // The flange sits at the pipe's bottom end, 2 units + 1.5nw below p.
        DrawFlangeBody(Point.Add(p, new Size(0, (int)(top + 1.5 * nw))), g);
        #endregion

        // Right moves the label left by a quarter of the text width, and Left moves it right. Both
        // put it 2.5nw plus 3 imperial units below p.
        if (drawAName == BoltSide.Right)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size(-(int)(textSize.Width / 4f), (int)(top + nw * 2.5f + Dimension.ConvertToMetric(1f)))), g, false);
        }

        if (drawAName == BoltSide.Left)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size((int)(textSize.Width / 4f), (int)(top + nw * 2.5f + Dimension.ConvertToMetric(1f)))), g, false);
        }
    }

    /// <summary>
    /// Draws a pipe section pointing down from the given point, with a pair of ring symbols and its flow label.</summary>
    /// <param name="drawAName">Which side of the nozzle to draw the name on.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawPipeSection(BoltSide drawAName, Point p, Graphics g)
    {
        // There is no length check here, so a nozzle shorter than one imperial unit still draws.
        float nw = NominalSize.ConvertToMetric();

        int mountWidth = (int)nw;

        int top = (int)Dimension.ConvertToMetric(2f);

        Pen pen = new Pen(Brushes.Black);

        pen.DashStyle = DashStyle.Custom;

        pen.DashPattern = new float[] { 2f, 2f };

        SizeF textSize;

        // The flange is drawn first. The white-filled rings below paint over it where they
        // overlap: they reach 2.125nw below the neck, while the flange starts at 1.5nw.
        DrawFlangeBody(Point.Add(p, new Size(0, (int)(top + 1.5 * nw))), g);

        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size((int)(mountWidth / 2f), 0)), new Size((int)nw, (int)Dimension.ConvertToMetric(2f))));

        g.DrawLine(Pens.Black, PointF.Add(p, new SizeF(mountWidth / 2f, 0f)), PointF.Add(p, new SizeF(mountWidth / 2f, top)));

        g.DrawLine(Pens.Black, PointF.Subtract(p, new SizeF(mountWidth / 2f, 0f)), PointF.Subtract(p, new SizeF(mountWidth / 2f, -1f * top)));

        g.FillRectangle(Brushes.White, new Rectangle(Point.Add(p, new Size(-(mountWidth / 2), (int)Dimension.ConvertToMetric(2f))), new Size((int)nw, (int)(1.5 * nw))));

        // Two rings of diameter nw: a solid one nw/8 lower and a dashed one starting nw below the
        // neck. Each is filled white before its outline.
        g.FillEllipse(Brushes.White, new Rectangle(Point.Add(p, new Size(-(mountWidth / 2), (int)(Dimension.ConvertToMetric(2f) + nw + 0.125f * nw))), new Size((int)nw, (int)nw)));

        g.DrawEllipse(Pens.Black, new Rectangle(Point.Add(p, new Size(-(mountWidth / 2), (int)(Dimension.ConvertToMetric(2f) + nw + 0.125f * nw))), new Size((int)nw, (int)nw)));

        g.FillEllipse(Brushes.White, new Rectangle(Point.Add(p, new Size(-(mountWidth / 2), (int)(Dimension.ConvertToMetric(2f) + nw))), new Size((int)nw, (int)nw)));

        g.DrawEllipse(pen, new Rectangle(Point.Add(p, new Size(-(mountWidth / 2), (int)(Dimension.ConvertToMetric(2f) + nw))), new Size((int)nw, (int)nw)));

        // Centreline to 2.125nw below the neck, the bottom of the lower ring.
        g.DrawLine(Pens.Black, Point.Add(p, new Size(0, top)), Point.Add(p, new Size(0, (int)(top + 2f * nw + 0.125f * nw))));

        g.DrawLine(Pens.Black, Point.Add(p, new Size(-(mountWidth / 2), top)), Point.Add(p, new Size(-(mountWidth / 2), (int)(top + 1.5f * nw))));

        g.DrawLine(Pens.Black, Point.Add(p, new Size(mountWidth / 2, top)), Point.Add(p, new Size(mountWidth / 2, (int)(top + 1.5f * nw))));

        g.DrawLine(Pens.Black, Point.Add(p, new Size(-(mountWidth / 2), top)), Point.Add(p, new Size(mountWidth / 2, top)));

        if (drawAName == BoltSide.Right)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size(-(int)(textSize.Width / 4f), (int)(top + nw * 2.5f + Dimension.ConvertToMetric(1f)))), g, false);
        }

        if (drawAName == BoltSide.Left)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size((int)(textSize.Width / 4f), (int)(top + nw * 2.5f + Dimension.ConvertToMetric(1f)))), g, false);
        }
    }
    #endregion

    #region Flanges
    /// <summary>
    /// Renders the flange at twice the nominal size; with no renderer nothing is drawn.
    /// </summary>
    public void DrawFlangeBody(Point p, Graphics g)
    {
        FlangeTypes ft = this.flangeType;

        if (threaded != null && ft == HxData.Model.FlangeTypes.THREADED)
        {
            threaded.RenderAt(new Dimension(NominalSize.ConvertToMetric() * 2f, DimensionUnit.Metric), p, g);
        }
        else
        {
            if (threaded != null)
            {
                threaded.RenderAt(new Dimension(NominalSize.ConvertToMetric() * 2f, DimensionUnit.Metric), p, g);
            }
        }
    }

    /// <summary>
    /// Draws the flange at the given point and the flow label above or below it.</summary>
    /// <param name="ln">Where to draw the label.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawFlangeWithLabel(BoltSide ln, Point p, Graphics g)
    {
        // THREADED and PEP put the label half the nominal size from p; other types put it a full
        // nominal size away. Point.Subtract with a negative height moves the label down.
        if (this.flangeType == FlangeTypes.THREADED || this.flangeType == FlangeTypes.PEP)
        {
            threaded.RenderAt(new Dimension(NominalSize.ConvertToMetric() * 2f, DimensionUnit.Metric), p, g);

            if (ln == BoltSide.Down)
            {
                SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size(0, -(int)(nominalSize.ConvertToMetric() / 2f + g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont()).Height))), g, false);
            }

            if (ln == BoltSide.Up)
            {
                SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size(0, (int)(nominalSize.ConvertToMetric() / 2f + g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont()).Height))), g, false);
            }

            return;
        }

        // Without a renderer no flange is drawn, but the label still is.
        if (threaded != null)
        {
            threaded.RenderAt(new Dimension(NominalSize.ConvertToMetric() * 2f, DimensionUnit.Metric), p, g);
        }

        if (ln == BoltSide.Down)
        {
            SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size(0, -(int)(nominalSize.ConvertToMetric() + g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont()).Height))), g, false);
        }

        if (ln == BoltSide.Up)
        {
            SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size(0, (int)(nominalSize.ConvertToMetric() + g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont()).Height))), g, false);
        }
    }

    /// <summary>
    /// Draws the nozzle body to the left of the given point, with its flange face.</summary>
    /// <param name="ln">Where to draw the label.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawFlangeFace(BoltSide ln, Point p, Graphics g)
    {
        if (this.flangeType == FlangeTypes.THREADED)
        {
            return;
        }

        float nw = NominalSize.ConvertToMetric();

        float len = Length.ConvertToMetric();

        float f = 0f;

        SizeF textSize;

        // f is what the body gives up to the flange: the renderer's skew, or for LJSE the lap
        // ring's scaled width. ComputeSkew is still called for LJSE and its result replaced.
        if (threaded != null)
        {
            if (this.flangeType != FlangeTypes.LJSE)
            {
                f = threaded.ComputeSkew(NominalSize, Length, p, g);
            }

            else
            {
                f = threaded.ComputeSkew(NominalSize, Length, p, g);

                f = GlyphPainter.CreateScaledMetric(NominalSize).ConvertToMetric();
            }
        }

        // The body ends at p and runs left for len - f + 2. For example, len 200 and f 30 give
        // 172.
        Rectangle recAll = new Rectangle(Point.Subtract(p, new Size((int)(len - f + 2f), (int)(nw / 2f))), new Size((int)(len - f + 2f), (int)nw));

        g.FillRectangle(Brushes.White, recAll);

        g.DrawRectangle(Pens.Black, recAll);

        if (this.flangeType == FlangeTypes.LJSE)
        {
            // The lap ring sits at the far end, len left of p, 1.5nw high and centred on p.Y.
            Rectangle lapRing = new Rectangle(Point.Subtract(p, new Size((int)len, (int)(nw * 0.75f))), new Size((int)GlyphPainter.CreateScaledMetric(NominalSize).ConvertToMetric(), (int)(nw * 1.5f)));

            g.FillRectangle(Brushes.White, lapRing);

            g.DrawRectangle(Pens.Black, lapRing);
        }

        if (threaded != null)
        {
            if (this.flangeType != FlangeTypes.LJSE)
            {
                f = threaded.ComputeSkew(NominalSize, Length, p, g);
            }

            else
            {
                f = threaded.ComputeSkew(NominalSize, Length, p, g);

                f = GlyphPainter.CreateScaledMetric(NominalSize).ConvertToMetric();
            }
        }

        if (ln == BoltSide.Down)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            // The label goes at the body's far end, nw plus the text height below p for Down and
            // above for Up.
            SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size((int)len, -(int)(nw + textSize.Height))), g);
        }

        if (ln == BoltSide.Up)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size((int)len, (int)(nw + textSize.Height))), g);
        }
    }

    /// <summary>
    /// Draws the nozzle body to the right of the given point, with its flange.</summary>
    /// <param name="ln">Where to draw the label.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawFlangeBolts(BoltSide ln, Point p, Graphics g)
    {
        if (this.flangeType == FlangeTypes.THREADED)
        {
            return;
        }

        float nw = NominalSize.ConvertToMetric();

        float len = Length.ConvertToMetric();

        float f = 0f;

        SizeF textSize;

        // The fill happens while f is still 0, so it spans the full length. The outline below is
        // len - f long, and both run right from p.
        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size(0, (int)(nw / 2f))), new Size((int)(len - f), (int)nw)));

        if (threaded != null)
        {
            if (this.flangeType != FlangeTypes.LJSE)
            {
                f = threaded.ComputeTaper(NominalSize, Length, p, g);
            }

            else
            {
                f = threaded.ComputeTaper(NominalSize, Length, p, g);

                f = GlyphPainter.CreateScaledMetric(NominalSize).ConvertToMetric();
            }
        }

        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new Size(0, (int)(nw / 2f))), new Size((int)(len - f), (int)nw)));

        if (this.flangeType == FlangeTypes.LJSE)
        {
            // The lap ring sits at the body's far right end, 1.5nw high and centred on p.Y.
            Rectangle lapRing = new Rectangle(Point.Subtract(p, new Size(-(int)(len - f), (int)(nw * 0.75f))), new Size((int)GlyphPainter.CreateScaledMetric(NominalSize).ConvertToMetric(), (int)(nw * 1.5f)));

            g.FillRectangle(Brushes.White, lapRing);

            g.DrawRectangle(Pens.Black, lapRing);
        }

        if (threaded != null)
        {
            if (this.flangeType != FlangeTypes.LJSE)
            {
                f = threaded.ComputeTaper(NominalSize, Length, p, g);
            }

            else
            {
                f = threaded.ComputeTaper(NominalSize, Length, p, g);

                f = GlyphPainter.CreateScaledMetric(NominalSize).ConvertToMetric();
            }
        }

        if (ln == BoltSide.Down)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            // The label goes len right of p; Down puts it nw plus the text height below, Up above.
            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size((int)len, (int)(nw + textSize.Height))), g, false);
        }

        if (ln == BoltSide.Up)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size((int)len, -(int)(nw + textSize.Height))), g, false);
        }
    }

    /// <summary>
    /// Draws a gate symbol to the right of the given point, followed by the flange.</summary>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawGateSymbol(Point p, Graphics g)
    {
        if (this.flangeType == FlangeTypes.THREADED)
        {
            return;
        }

        Pen pen = new Pen(Brushes.Black);

        float nw = NominalSize.ConvertToMetric();

        pen.DashStyle = DashStyle.Custom;

        pen.DashPattern = new float[] { 4f, 4f };

        // The flange is drawn first, at the body's end 2 units + 1.5nw right of p. The body and
        // rings drawn after cover it where they overlap.
        DrawFlangeBody(Point.Add(p, new Size((int)(Dimension.ConvertToMetric(2f) + 1.5f * nw), 0)), g);

        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size(0, (int)(nw / 2f))), new Size((int)(Dimension.ConvertToMetric(2f) + nw * 1.5f), (int)nw)));

        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new Size(0, (int)(nw / 2f))), new Size((int)(Dimension.ConvertToMetric(2f) + nw * 1.5f), (int)nw)));

        // Rings of diameter nw near the body's end, one solid and one dashed; each fill is white
        // and comes before its outline.
        g.FillEllipse(Brushes.White, new Rectangle(Point.Subtract(p, new Size(-(int)(Dimension.ConvertToMetric(2f) + 1.125f * nw), (int)(nw / 2f))), new Size((int)nw, (int)nw)));

        g.DrawEllipse(Pens.Black, new Rectangle(Point.Subtract(p, new Size(-(int)(Dimension.ConvertToMetric(2f) + 1f * nw), (int)(nw / 2f))), new Size((int)nw, (int)nw)));

        g.FillEllipse(Brushes.White, new Rectangle(Point.Subtract(p, new Size(-(int)(Dimension.ConvertToMetric(2f) + (1.5f * nw - 10f) - nw / 2f), (int)(nw / 2f))), new Size((int)nw, (int)nw)));

        g.DrawEllipse(pen, new Rectangle(Point.Subtract(p, new Size(-(int)(Dimension.ConvertToMetric(2f) + 1.5f * nw - nw / 2f), (int)(nw / 2f))), new Size((int)nw, (int)nw)));

        g.DrawLine(Pens.Black, Point.Add(p, new Size(0, 0)), Point.Add(p, new Size((int)(2.5f * nw), 0)));
    }

    /// <summary>
    /// Draws a check symbol to the right of the given point, followed by the flange.</summary>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawCheckSymbol(Point p, Graphics g)
    {
        if (this.flangeType == FlangeTypes.THREADED)
        {
            return;
        }

        Pen pen = new Pen(Brushes.Black);

        float nw = NominalSize.ConvertToMetric();

        pen.DashStyle = DashStyle.Custom;

        pen.DashPattern = new float[] { 4f, 4f };

        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size(0, (int)(nw / 2f))), new Size((int)(Dimension.ConvertToMetric(2f) + nw * 1.5f), (int)nw)));

        // Only the first 2 units get a closed box. The remaining 1.5nw has top and bottom edges as
        // lines, with a dashed centreline reaching 2.1nw past the box. Here the flange is drawn
        // last, over the symbol.
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new Size(0, (int)(nw / 2f))), new Size((int)Dimension.ConvertToMetric(2f), (int)nw)));

        g.DrawLine(Pens.Black, Point.Subtract(p, new Size(-(int)Dimension.ConvertToMetric(2f), (int)(nw / 2f))), Point.Subtract(p, new Size(-(int)(Dimension.ConvertToMetric(2f) + 1.5f * nw), (int)(nw / 2f))));

        g.DrawLine(pen, Point.Add(p, new Size((int)Dimension.ConvertToMetric(2f), 0)), Point.Add(p, new Size((int)(Dimension.ConvertToMetric(2f) + 2.1f * nw), 0)));

        g.DrawLine(Pens.Black, Point.Add(p, new Size((int)Dimension.ConvertToMetric(2f), (int)(nw / 2f))), Point.Add(p, new Size((int)(Dimension.ConvertToMetric(2f) + 1.5f * nw), (int)(nw / 2f))));

        DrawFlangeBody(Point.Add(p, new Size((int)(Dimension.ConvertToMetric(2f) + 1.5f * nw), 0)), g);
    }

    /// <summary>
    /// Draws the nozzle running to the right of a ring at the given point, with its flange.</summary>
    /// <param name="ln">Where to draw the label.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawFlangeOutline(BoltSide ln, Point p, Graphics g)
    {
        SizeF textSize;

        // Threaded nozzles get only the renderer at twice the nominal size and a label half the
        // nominal size from p.
        if (this.flangeType == FlangeTypes.THREADED)
        {
            threaded.RenderAt(new Dimension(NominalSize.ConvertToMetric() * 2f, DimensionUnit.Metric), p, g);

            if (ln == BoltSide.Down)
            {
                textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

                SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size(0, (int)(nominalSize.ConvertToMetric() / 2f + textSize.Height))), g, false);
            }

            if (ln == BoltSide.Up)
            {
                textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

                SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size(0, -(int)(nominalSize.ConvertToMetric() / 2f + textSize.Height))), g, false);
            }

            return;
        }

        Pen pen = new Pen(Brushes.Black);

        float nw = NominalSize.ConvertToMetric();

        pen.DashStyle = DashStyle.Custom;

        pen.DashPattern = new float[] { 4f, 4f };

        // The taper is asked for with an imperial length of 1.5 nominal sizes + 2 + the length,
        // the full reach of the drawn nozzle.
        float taper = threaded != null ? threaded.ComputeTaper(NominalSize, new Dimension(1.5f * NominalSize.ConvertToImperial() + 2f + length.ConvertToImperial(), DimensionUnit.Imperial), p, g) : 0f;

        // Ring of diameter nw centred on p; the body starts at its centre and runs right.
        Rectangle ring = new Rectangle(Point.Subtract(p, new Size((int)(nw / 2f), (int)(nw / 2f))), new Size((int)nw, (int)nw));

        g.DrawEllipse(Pens.Black, ring);

        Rectangle recAll = new Rectangle(Point.Subtract(p, new Size(0, (int)(nw / 2f))), new Size((int)(1.5f * nw + length.ConvertToMetric()), (int)nw));

        // The body is filled after the first ring outline. The ring is then refilled and redrawn
        // dashed, with its left half, from 90 to 270 degrees, redrawn solid.
        g.FillRectangle(Brushes.White, recAll);

        g.FillEllipse(Brushes.White, ring);

        g.DrawEllipse(pen, ring);

        g.DrawArc(Pens.Black, ring, 90f, 180f);

        // Reach is 1.5nw + 2 units + the length, less the taper. For example, nw 50, length 200
        // and taper 20 give 255 plus the 2-unit gap.
        int reach = (int)(1.5f * nw - taper + Dimension.ConvertToMetric(2f) + length.ConvertToMetric());

        g.DrawLine(Pens.Black, Point.Add(p, new Size(0, -(int)(nw / 2f))), Point.Add(p, new Size(reach, -(int)(nw / 2f))));

        // The middle line starts at the ring's left edge, so it crosses the ring.
        g.DrawLine(Pens.Black, Point.Add(p, new Size(-(int)(nw / 2f), 0)), Point.Add(p, new Size(reach, 0)));

        g.DrawLine(Pens.Black, Point.Add(p, new Size(0, (int)(nw / 2f))), Point.Add(p, new Size(reach, (int)(nw / 2f))));

        if (this.flangeType == FlangeTypes.LJSE)
        {
            // The lap ring starts a quarter imperial unit less 2 before the reach.
            Rectangle lapRing = new Rectangle(Point.Add(p, new Size((int)(1.5f * nw - taper + Dimension.ConvertToMetric(2f) + length.ConvertToMetric() - Dimension.ConvertToMetric(0.25f) + 2f), -(int)(nw * 0.75f))), new Size((int)GlyphPainter.CreateScaledMetric(nominalSize).ConvertToMetric(), (int)(nw * 1.5f)));

            g.FillRectangle(Brushes.White, lapRing);

            g.DrawRectangle(Pens.Black, lapRing);
        }

        taper = threaded != null ? threaded.ComputeTaper(NominalSize, new Dimension(1.5f * NominalSize.ConvertToImperial() + 2f + length.ConvertToImperial(), DimensionUnit.Imperial), p, g) : 0f;

        if (ln == BoltSide.Down)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size((int)(1.5f * nw - taper + Dimension.ConvertToMetric(2f) + length.ConvertToMetric()), (int)(nominalSize.ConvertToMetric() + textSize.Height))), g, false);
        }

        if (ln == BoltSide.Up)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Add(p, new Size((int)(1.5f * nw - taper + Dimension.ConvertToMetric(2f) + length.ConvertToMetric()), -(int)(nominalSize.ConvertToMetric() + textSize.Height))), g, false);
        }
    }

    /// <summary>
    /// Draws the nozzle running to the left of a ring at the given point, with its flange.</summary>
    /// <param name="ln">Where to draw the label.</param>
    /// <param name="p">The point to draw at.</param>
    /// <param name="g">The Graphics object to draw on.</param>
    public void DrawFlangeSeat(BoltSide ln, Point p, Graphics g)
    {
        SizeF textSize;

        if (this.flangeType == FlangeTypes.THREADED)
        {
            threaded.RenderAt(new Dimension(NominalSize.ConvertToMetric() * 2f, DimensionUnit.Metric), p, g);

            if (ln == BoltSide.Up)
            {
                textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

                SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size(0, (int)(nominalSize.ConvertToMetric() / 2f + textSize.Height))), g, false);
            }

            if (ln == BoltSide.Down)
            {
                textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

                SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size(0, -(int)(nominalSize.ConvertToMetric() / 2f + textSize.Height))), g, false);
            }

            return;
        }

        Pen pen = new Pen(Brushes.Black);

        float nw = NominalSize.ConvertToMetric();

        pen.DashStyle = DashStyle.Custom;

        pen.DashPattern = new float[] { 4f, 4f };

        // Mirror of DrawFlangeOutline: skew in place of taper, body to the left, and the ring's
        // right half, from -90 to 90 degrees, solid.
        float skew = threaded != null ? threaded.ComputeSkew(NominalSize, new Dimension(1.5f * NominalSize.ConvertToImperial() + 2f + length.ConvertToImperial(), DimensionUnit.Imperial), p, g) : 0f;

        Rectangle ring = new Rectangle(Point.Subtract(p, new Size((int)(nw / 2f), (int)(nw / 2f))), new Size((int)nw, (int)nw));

        g.DrawEllipse(Pens.Black, ring);

        Rectangle recAll = new Rectangle(Point.Subtract(p, new Size((int)(1.5f * nw + length.ConvertToMetric()), (int)(nw / 2f))), new Size((int)(1.5f * nw + length.ConvertToMetric()), (int)nw));

        g.FillRectangle(Brushes.White, recAll);

        g.FillEllipse(Brushes.White, ring);

        g.DrawEllipse(pen, ring);

        g.DrawArc(Pens.Black, ring, -90f, 180f);

        int reach = (int)(1.5f * nw - skew + Dimension.ConvertToMetric(2f) + length.ConvertToMetric());

        g.DrawLine(Pens.Black, Point.Subtract(p, new Size(0, (int)(nw / 2f))), Point.Subtract(p, new Size(reach, (int)(nw / 2f))));

        g.DrawLine(Pens.Black, Point.Subtract(p, new Size(-(int)(nw / 2f), 0)), Point.Subtract(p, new Size(reach, 0)));

        g.DrawLine(Pens.Black, Point.Subtract(p, new Size(0, -(int)(nw / 2f))), Point.Subtract(p, new Size(reach, -(int)(nw / 2f))));

        if (this.flangeType == FlangeTypes.LJSE)
        {
            // The lap ring sits at the far left end, reach left of p.
            Rectangle lapRing = new Rectangle(Point.Subtract(p, new Size(reach, (int)(nw * 0.75f))), new Size((int)GlyphPainter.CreateScaledMetric(nominalSize).ConvertToMetric(), (int)(nw * 1.5f)));

            g.FillRectangle(Brushes.White, lapRing);

            g.DrawRectangle(Pens.Black, lapRing);
        }

        skew = threaded != null ? threaded.ComputeSkew(NominalSize, new Dimension(1.5f * NominalSize.ConvertToImperial() + 2f + length.ConvertToImperial(), DimensionUnit.Imperial), p, g) : 0f;

        if (ln == BoltSide.Down)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size((int)(1.5f * nw - skew + Dimension.ConvertToMetric(2f) + length.ConvertToMetric()), -(int)(nominalSize.ConvertToMetric() + textSize.Height))), g, false);
        }

        if (ln == BoltSide.Up)
        {
            textSize = g.MeasureString(this.RenderFlow(), SketchBase.GetLabelFont());

            SketchBase.RenderLabelName(this.RenderFlow(), Point.Subtract(p, new Size((int)(1.5f * nw - skew + Dimension.ConvertToMetric(2f) + length.ConvertToMetric()), (int)(nominalSize.ConvertToMetric() + textSize.Height))), g, false);
        }
    }
    #endregion

    #region Privates
    private string RenderFlow()
    {
        // Labels come from the string table by id. NotSet and any unlisted value give an empty
        // string, which the label calls still measure and render.
        switch (nozzleFlow)
        {
            case Common.NozzleFlow.HotInlet:
                return StringTable.GetText2(108528);
            case Common.NozzleFlow.HotOutlet:
                return StringTable.GetText2(108532);
            case Common.NozzleFlow.ColdInlet:
                return StringTable.GetText2(108536);
            case Common.NozzleFlow.ColdOutlet:
                return StringTable.GetText2(108540);
            case Common.NozzleFlow.Other:
                return StringTable.GetText2(107326);
            case Common.NozzleFlow.NotSet:
            default:
                return "";
        }
    }
    #endregion
    #endregion

    #region Fields
    private Dimension nominalSize;
    private Dimension length;
    /// <summary>
    /// Flange renderer; null when the flange type has none. Helper nozzles in the branch methods
    /// are given this same reference.
    /// </summary>
    private ShapeScaler threaded;
    private FlangeTypes flangeType;
    private Common.NozzleFlow nozzleFlow;
    #endregion
}
