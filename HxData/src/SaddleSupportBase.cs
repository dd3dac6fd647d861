using System.Data.SQLite;
using System.Drawing;

/// <summary>
/// Defines the <see cref="SaddleSupportBase" />
/// </summary>
public class SaddleSupportBase : VesselNozzleSketch
{        
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportBase"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="bool"/></param>
    /// <param name="t">The <see cref="int"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="Dimension"/></param>
    /// <param name="y">The <see cref="Dimension"/></param>
    public SaddleSupportBase(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, bool s, int t, bool w, Dimension x, Dimension y)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, r, true, false, t, w, x, y)
    {
        // SaddleSupportBase overrides the plate and leg drawing of VesselNozzleSketch. The size
        // classes below derive from VesselNozzleSketch directly, so they do not reach these
        // overrides. These defaults are assigned after the base constructor runs and take
        // precedence over anything it sets on the same properties. Units are mixed: LegOffset is
        // in millimetres, the rest in inches. The shell diameter is fixed at 14 inches.
        ShellDiameter = new Dimension(14, DimensionUnit.Inches);
        ZoomLevel = 0.098f;
        LegOffset = new Dimension(113, DimensionUnit.Millimeters);
        PlateOffset = new Dimension(9, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1, DimensionUnit.Inches);
        SupportWidth = new Dimension(1, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.5f, DimensionUnit.Inches);
    }
    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Draws one base plate outboard of each support and returns a value computed from the
        // right support alone. p and pAfterPlates are passed by reference but are never reassigned
        // here. Point.Subtract with a negated height moves the left plate two ways. It goes left
        // by ToLeftEdgeOfLeftSupport plus ToPixels(4.5), and down by shellDiameter/2 + PlateOffset -
        // ToPixels(0.5). The plate is ToPixels(4) wide. With ToPixels(4.5) = 45 and ToPixels(4) = 40, its right edge
        // stops 5 pixels left of the leg's left edge. The vertical offset reads the PlateOffset
        // property set by the constructor, not a parameter.
        Rectangle rectangle6 = new Rectangle(Point.Subtract(p, new Size((int)(ToLeftEdgeOfLeftSupport + Dimension.ToPixels(4.5f)), -(int)(shellDiameter.ToPixels() / 2 + PlateOffset.ToPixels() - Dimension.ToPixels(0.5f)))), new Size((int)Dimension.ToPixels(4), (int)supportThickness.ToPixels()));
        g.DrawRectangle(Pens.Black, rectangle6);
        // The result uses neither p nor pAfterPlates. Example: ToLeftEdgeOfRightSupport 200,
        // thickness 10, ToPixels(4.5) 45 and ToPixels(6) 60 give 200 + 10 + 45 - 60 = 195.
        float result = ToLeftEdgeOfRightSupport + supportThickness.ToPixels() + Dimension.ToPixels(4.5f) - Dimension.ToPixels(6);
        // This mirrors the left plate. It starts ToPixels(0.5) right of the right leg's outer edge, at
        // the same vertical offset from its own anchor. It is drawn one pixel wider than the left
        // plate, so keep the two widths in step when changing either.
        Rectangle rectangle7 = new Rectangle(Point.Add(pAfterPlates, new Size((int)(ToLeftEdgeOfRightSupport + supportThickness.ToPixels() + Dimension.ToPixels(0.5f)), (int)(shellDiameter.ToPixels() / 2 + PlateOffset.ToPixels() - Dimension.ToPixels(0.5f)))), new Size((int)Dimension.ToPixels(4) + 1, (int)supportThickness.ToPixels()));
        g.DrawRectangle(Pens.Black, rectangle7);
        return result;
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Draws both legs, their rounded corners, then white patches over joints. Each leg is
        // filled white before it is outlined. Reversing the order would let the fill cover the
        // outline's top and left lines. The fill stops ToPixels(1) short of ToBase and the outline
        // ToPixels(0.5) short. The outline's bottom edge is thus level with the corner arc centres, and
        // its side lines run into the arcs. Legs begin a quarter of the shell diameter below their
        // anchor. Heights stay positive only while ToBase exceeds shellDiameter/4 plus ToPixels(1).
        g.FillRectangle(Brushes.White, new Rectangle(Point.Subtract(p, new Size((int)ToLeftEdgeOfLeftSupport, -(int)(shellDiameter.ToPixels() / 4.0f))), new Size((int)supportThickness.ToPixels(), (int)(ToBase - shellDiameter.ToPixels() / 4.0f - Dimension.ToPixels(1f)))));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Subtract(p, new Size((int)ToLeftEdgeOfLeftSupport, -(int)(shellDiameter.ToPixels() / 4.0f))), new Size((int)supportThickness.ToPixels(), (int)(ToBase - shellDiameter.ToPixels() / 4.0f - Dimension.ToPixels(0.5f)))));
        // The right leg truncates the quarter diameter to an integer before subtracting, while the
        // left leg does not. The two heights can therefore differ by one pixel for the same
        // inputs.
        g.FillRectangle(Brushes.White, new Rectangle(Point.Add(pAfterPlates, new Size((int)ToLeftEdgeOfRightSupport, (int)(shellDiameter.ToPixels() / 4.0f))), new Size((int)supportThickness.ToPixels(), (int)(ToBase - (int)(shellDiameter.ToPixels() / 4.0f) - Dimension.ToPixels(1f)))));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(pAfterPlates, new Size((int)ToLeftEdgeOfRightSupport, (int)(shellDiameter.ToPixels() / 4.0f))), new Size((int)supportThickness.ToPixels(), (int)(ToBase - (int)(shellDiameter.ToPixels() / 4.0f) - Dimension.ToPixels(0.5f)))));
        // num is the outer corner radius: ToPixels(0.5) plus the support thickness. Shrinking by the
        // thickness later leaves an inner radius of ToPixels(0.5).
        float num = Dimension.ToPixels(0.5f) + supportThickness.ToPixels();
        // The box is placed so the arc centre sits ToPixels(0.5) left of the leg and ToPixels(0.5) above
        // ToBase. The outer arc then starts at the leg's right edge. After the box shrinks by the
        // thickness, the inner arc starts at the leg's left edge. Together they bend the leg
        // outward into a foot band running from ToBase to ToBase plus the thickness, to within a
        // pixel of truncation.
        Point leftCorner = Point.Add(p, new Size((int)(-ToLeftEdgeOfLeftSupport - Dimension.ToPixels(0.5f) - num), (int)(ToBase - Dimension.ToPixels(0.5f) - num)));
        Point rightCorner = Point.Add(pAfterPlates, new Size((int)ToLeftEdgeOfRightSupport, (int)(ToBase - Dimension.ToPixels(0.5f) - num)));
        // The two corner points above use num as the arc radius. From here num is the box size, so
        // this doubling must stay after them. Example: a thickness of 10 and ToPixels(0.5) of 5 give a
        // radius of 15 and a 30 by 30 bounding box.
        num *= 2f;
        Rectangle rectangle3 = new Rectangle(leftCorner, new Size((int)num, (int)num));
        // Rectangle is a value type, so the copy can be shrunk without touching rectangle3, which
        // the arcs still need. Inflating by minus half of each side moves the copy to the arc
        // centre. It ends 0 pixels wide for an even size or 1 for an odd one. For example, 30 by
        // 30 at (x, y) becomes 0 by 0 at (x + 15, y + 15).
        Rectangle rectangle4 = rectangle3;
        Size size = rectangle4.Size;
        int width = -size.Width / 2;
        size = rectangle4.Size;
        rectangle4.Inflate(new Size(width, -size.Height / 2));
        g.DrawRectangle(Pens.Black, rectangle4);
        // GDI+ measures arc angles clockwise from the positive x-axis, so 0 to 90 degrees is the
        // lower-right quarter. It runs from the leg's side down to the foot.
        g.DrawArc(Pens.Black, rectangle3, 0f, 90f);
        // Shrinking by the thickness on every side keeps the same centre. The two arcs are
        // therefore concentric, and the gap between them equals the leg thickness.
        rectangle3.Inflate(new Size(-(int)supportThickness.ToPixels(), -(int)supportThickness.ToPixels()));
        g.DrawArc(Pens.Black, rectangle3, 0f, 90f);
        rectangle3 = new Rectangle(rightCorner, new Size((int)num, (int)num));
        // Starting at 180 and sweeping -90 degrees traces the lower-left quarter, so the right
        // foot turns outward to the right. Here the corner point sits on the leg's left edge
        // itself. The arc centre therefore lands ToPixels(0.5) plus the thickness to the right of it,
        // and the outer arc starts at the right leg's left edge.
        g.DrawArc(Pens.Black, rectangle3, 180f, -90f);
        rectangle3.Inflate(new Size(-(int)supportThickness.ToPixels(), -(int)supportThickness.ToPixels()));
        g.DrawArc(Pens.Black, rectangle3, 180f, -90f);
        // Erases a strip inside the left foot band. It starts one pixel below the band's top line
        // and is two pixels shorter than the band, so both border lines survive. It begins ToPixels(1)
        // left of the leg, is ToPixels(0.75) wide, and covers the point where both corner arcs end.
        // Only what is already drawn gets covered; anything drawn after this method is not. A
        // thickness of 2 pixels or less leaves it no height.
        Rectangle rectangle = new Rectangle(Point.Add(p, new Size((int)(-ToLeftEdgeOfLeftSupport - Dimension.ToPixels(1f)), (int)(ToBase + 1))), new Size((int)Dimension.ToPixels(0.75f), (int)supportThickness.ToPixels() - 2));
        g.FillRectangle(Brushes.White, rectangle);
        // This is the right-hand counterpart at the same height and size. Its offset from
        // ToLeftEdgeOfRightSupport is ToPixels(1) less 2 pixels, and the support thickness is not
        // included.
        Rectangle rectangle2 = new Rectangle(Point.Add(pAfterPlates, new Size((int)(ToLeftEdgeOfRightSupport + Dimension.ToPixels(1f) - 2f), (int)(ToBase + 1))), new Size((int)Dimension.ToPixels(0.75f), (int)(supportThickness.ToPixels() - 2)));
        g.FillRectangle(Brushes.White, rectangle2);
        // Erases a band inside each leg, one pixel in from both side lines. The sides stay visible
        // while anything crossing the leg there is covered. The band is ToPixels(1) tall and is placed
        // from shellDiameter/2 + PlateOffset, the same reference the base plates use, rather than
        // from ToBase. It relies on the thickness exceeding 2 pixels.
        g.FillRectangle(Brushes.White, new Rectangle(Point.Add(p, new Size((int)(-ToLeftEdgeOfLeftSupport + 1), (int)(shellDiameter.ToPixels() / 2 + PlateOffset.ToPixels() - Dimension.ToPixels(1.9f)))), new Size((int)(supportThickness.ToPixels() - 2), (int)Dimension.ToPixels(1f))));
        g.FillRectangle(Brushes.White, new Rectangle(Point.Add(pAfterPlates, new Size((int)(ToLeftEdgeOfRightSupport + 1), (int)(shellDiameter.ToPixels() / 2 + PlateOffset.ToPixels() - Dimension.ToPixels(1.9f)))), new Size((int)(supportThickness.ToPixels() - 2), (int)Dimension.ToPixels(1f))));
    }
}

/// <summary>
/// Defines the <see cref="SaddleSupportSmall2" />
/// </summary>
public class SaddleSupportSmall2 : VesselNozzleSketch
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportSmall2"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="bool"/></param>
    /// <param name="t">The <see cref="int"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="Dimension"/></param>
    /// <param name="y">The <see cref="Dimension"/></param>
    public SaddleSupportSmall2(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, bool s, int t, bool w, Dimension x, Dimension y)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, r, true, false, t, w, x, y)
    {
        // Same layout as SaddleSupportBase, with a fixed 24 inch shell and larger leg and plate
        // offsets. It is set after the base constructor, so these values win.
        ShellDiameter = new Dimension(24, DimensionUnit.Inches);
        ZoomLevel = 0.101f;
        LegOffset = new Dimension(205, DimensionUnit.Millimeters);
        PlateOffset = new Dimension(14, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1, DimensionUnit.Inches);
        SupportWidth = new Dimension(1, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.5f, DimensionUnit.Inches);
    }
    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // This only forwards to VesselNozzleSketch.DrawBase. The class derives from
        // VesselNozzleSketch, not SaddleSupportBase, so the plates drawn in SaddleSupportBase do
        // not appear for it.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // This forwards to VesselNozzleSketch.DrawLegs for the same reason, so the rounded corners
        // and white patches of SaddleSupportBase are not drawn here.
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
/// <summary>
/// Defines the <see cref="SaddleSupportMedium2" />
/// </summary>
public class SaddleSupportMedium2 : VesselNozzleSketch
{        
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportMedium2"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="bool"/></param>
    /// <param name="t">The <see cref="int"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="Dimension"/></param>
    /// <param name="y">The <see cref="Dimension"/></param>
    public SaddleSupportMedium2(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, bool s, int t, bool w, Dimension x, Dimension y)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, r, true, false, t, w, x, y)
    {
        // The shell is fixed at 38 inches. Every other value except LegOffset matches
        // SaddleSupportLarge2 and SaddleSupportXLarge. Here LegOffset is 295 mm, where those
        // classes use 14.25 inches. The classes share no code, so a change in one is not carried
        // to the others.
        ShellDiameter = new Dimension(38, DimensionUnit.Inches);
        ZoomLevel = 0.106f;
        LegOffset = new Dimension(295, DimensionUnit.Millimeters);
        PlateOffset = new Dimension(31, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1.5f, DimensionUnit.Inches);
        SupportWidth = new Dimension(2, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.75f, DimensionUnit.Inches);
    }

    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Both overrides here only forward to VesselNozzleSketch, as in SaddleSupportSmall2.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}

/// <summary>
/// Defines the <see cref="SaddleSupportLarge2" />
/// </summary>
public class SaddleSupportLarge2 : VesselNozzleSketch
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportLarge2"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="Dimension"/></param>
    /// <param name="t">The <see cref="Dimension"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="int"/></param>
    /// <param name="y">The <see cref="bool"/></param>
    /// <param name="ac">The <see cref="Dimension"/></param>
    /// <param name="ap">The <see cref="Dimension"/></param>
    public SaddleSupportLarge2(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, Dimension s, Dimension t, bool w, int x, bool y, Dimension ac, Dimension ap)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, s, false, w, x, y, ac, ap)
    {
        // A null t falls back to the 1120 mm default. Any other Dimension becomes the shell
        // diameter as given, with no range check. Here r and s fill separate base arguments, where
        // the first three classes pass r for both.
        bool flag = t == null;
        if (flag)
        {
            ShellDiameter = new Dimension(1120, DimensionUnit.Millimeters);
        }
        else
        {
            ShellDiameter = t;
        }
        // Apart from the default shell diameter, these values match SaddleSupportXLarge exactly.
        ZoomLevel = 0.106f;
        LegOffset = new Dimension(14.25f, DimensionUnit.Inches);
        PlateOffset = new Dimension(31, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1.5f, DimensionUnit.Inches);
        SupportWidth = new Dimension(2, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.75f, DimensionUnit.Inches);
    }
    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Both overrides here only forward to VesselNozzleSketch.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);

    }
}
/// <summary>
/// Defines the <see cref="SaddleSupportXLarge" />
/// </summary>
public class SaddleSupportXLarge : VesselNozzleSketch
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportXLarge"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="Dimension"/></param>
    /// <param name="t">The <see cref="Dimension"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="int"/></param>
    /// <param name="y">The <see cref="bool"/></param>
    /// <param name="ac">The <see cref="Dimension"/></param>
    /// <param name="ap">The <see cref="Dimension"/></param>
    public SaddleSupportXLarge(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, Dimension s, Dimension t, bool w, int x, bool y, Dimension ac, Dimension ap)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, s, false, w, x, y, ac, ap)
    {
        // Same null fallback as SaddleSupportLarge2, with a 1052 mm default. That default is the
        // only value that differs between the two classes.
        bool flag = t == null;
        if (flag)
        {
            ShellDiameter = new Dimension(1052, DimensionUnit.Millimeters);
        }
        else
        {
            ShellDiameter = t;
        }
        ZoomLevel = 0.106f;
        LegOffset = new Dimension(14.25f, DimensionUnit.Inches);
        PlateOffset = new Dimension(31, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1.5f, DimensionUnit.Inches);
        SupportWidth = new Dimension(2, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.75f, DimensionUnit.Inches);
    }
    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Both overrides here only forward to VesselNozzleSketch.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);

    }
}
/// <summary>
/// Defines the <see cref="SaddleSupportFlange" />
/// </summary>
public class SaddleSupportFlange : VesselNozzleSketch
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportFlange"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="Dimension"/></param>
    /// <param name="t">The <see cref="Dimension"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="int"/></param>
    /// <param name="y">The <see cref="bool"/></param>
    /// <param name="ac">The <see cref="Dimension"/></param>
    /// <param name="ap">The <see cref="Dimension"/></param>
    public SaddleSupportFlange(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, Dimension s, Dimension t, bool w, int x, bool y, Dimension ac, Dimension ap)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, s, false, w, x, y, ac, ap)
    {
        // A null t gives a 207 mm default shell; a supplied value is used unchanged.
        bool flag = t == null;
        if (flag)
        {
            ShellDiameter = new Dimension(207, DimensionUnit.Millimeters);
        }
        else
        {
            ShellDiameter = t;
        }
        ZoomLevel = 0.106f;
        LegOffset = new Dimension(66, DimensionUnit.Millimeters);
        PlateOffset = new Dimension(12, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1, DimensionUnit.Inches);
        SupportWidth = new Dimension(1, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.25f, DimensionUnit.Inches);
    }
    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Both overrides here only forward to VesselNozzleSketch.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);

    }
}
/// <summary>
/// Defines the <see cref="SaddleSupportWide" />
/// </summary>
public class SaddleSupportWide : VesselNozzleSketch
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportWide"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="Dimension"/></param>
    /// <param name="t">The <see cref="Dimension"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="int"/></param>
    /// <param name="y">The <see cref="bool"/></param>
    /// <param name="ac">The <see cref="Dimension"/></param>
    /// <param name="ap">The <see cref="Dimension"/></param>
    public SaddleSupportWide(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, Dimension s, Dimension t, bool w, int x, bool y, Dimension ac, Dimension ap)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, s, false, w, x, y, ac, ap)
    {
        // A null t gives a 368 mm default shell; a supplied value is used unchanged.
        bool flag = t == null;
        if (flag)
        {
            ShellDiameter = new Dimension(368, DimensionUnit.Millimeters);
        }
        else
        {
            ShellDiameter = t;
        }
        ZoomLevel = 0.106f;
        LegOffset = new Dimension(108, DimensionUnit.Millimeters);
        PlateOffset = new Dimension(18, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1, DimensionUnit.Inches);
        SupportWidth = new Dimension(1, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.25f, DimensionUnit.Inches);
    }
    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Both overrides here only forward to VesselNozzleSketch.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
/// <summary>
/// Defines the <see cref="SaddleSupportHeavy2" />
/// </summary>
public class SaddleSupportHeavy2 : VesselNozzleSketch
{        
    /// <summary>
    /// Initializes a new instance of the <see cref="SaddleSupportHeavy2"/> class.
    /// </summary>
    /// <param name="a">The <see cref="Nozzle"/></param>
    /// <param name="b">The <see cref="Nozzle"/></param>
    /// <param name="c">The <see cref="Nozzle"/></param>
    /// <param name="d">The <see cref="Nozzle"/></param>
    /// <param name="e">The <see cref="Nozzle"/></param>
    /// <param name="f">The <see cref="Nozzle"/></param>
    /// <param name="g">The <see cref="Nozzle"/></param>
    /// <param name="i">The <see cref="Nozzle"/></param>
    /// <param name="l">The <see cref="Dimension"/></param>
    /// <param name="m">The <see cref="int"/></param>
    /// <param name="p">The <see cref="Dimension"/></param>
    /// <param name="r">The <see cref="Dimension"/></param>
    /// <param name="s">The <see cref="Dimension"/></param>
    /// <param name="t">The <see cref="Dimension"/></param>
    /// <param name="w">The <see cref="bool"/></param>
    /// <param name="x">The <see cref="int"/></param>
    /// <param name="y">The <see cref="bool"/></param>
    /// <param name="ac">The <see cref="Dimension"/></param>
    /// <param name="ap">The <see cref="Dimension"/></param>
    public SaddleSupportHeavy2(Nozzle a, Nozzle b, Nozzle c, Nozzle d, Nozzle e, Nozzle f, Nozzle g, Nozzle i, Dimension l, int m, Dimension p, Dimension r, Dimension s, Dimension t, bool w, int x, bool y, Dimension ac, Dimension ap)
        : base(a, b, c, d, e, f, g, i, l, m, p, r, s, false, w, x, y, ac, ap)
    {
        // A null t gives a 516 mm default shell; a supplied value is used unchanged.
        bool flag = t == null;
        if (flag)
        {
            ShellDiameter = new Dimension(516, DimensionUnit.Millimeters);
        }
        else
        {
            ShellDiameter = t;
        }
        ZoomLevel = 0.106f;
        LegOffset = new Dimension(145, DimensionUnit.Millimeters);
        PlateOffset = new Dimension(21, DimensionUnit.Inches);
        ProjectionLength = new Dimension(1, DimensionUnit.Inches);
        SupportWidth = new Dimension(1, DimensionUnit.Inches);
        ClosureWidth = new Dimension(0.375f, DimensionUnit.Inches);
    }
    /// <summary>
    /// The DrawBase
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    /// <returns>The <see cref="float"/></returns>
    protected override float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        // Both overrides here only forward to VesselNozzleSketch.
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
    /// <summary>
    /// The DrawLegs
    /// </summary>
    /// <param name="shellDiameter">The <see cref="Dimension"/></param>
    /// <param name="supportThickness">The <see cref="Dimension"/></param>
    /// <param name="p">The <see cref="System.Drawing.Point"/></param>
    /// <param name="g">The <see cref="System.Drawing.Graphics"/></param>
    /// <param name="ToBase">The <see cref="float"/></param>
    /// <param name="pAfterPlates">The <see cref="System.Drawing.Point"/></param>
    /// <param name="ToLeftEdgeOfLeftSupport">The <see cref="float"/></param>
    /// <param name="ToLeftEdgeOfRightSupport">The <see cref="float"/></param>
    protected override void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, System.Drawing.Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
