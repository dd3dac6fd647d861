using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Measurements;

/// <summary>
/// The shell-and-plate exchanger sketch that measures with <see cref="Dimension"/> (the output
/// report's sketch; <see cref="ShellSketch"/> is the same drawing on <see cref="Measurement2"/>):
/// the shell seen from the side with its plate pack and end covers, the eight nozzles, two
/// supports and the overall dimensions, with the four summary boxes below when the footer is on.
/// The size classes set the support and shell sizes in their constructors and may draw the base
/// plates and legs their own way.
/// </summary>
public class VesselNozzleSketch : ComponentBase<ComponentBase2>
{
    private readonly Nozzle[] nozzles;

    /// <summary>
    /// Takes the nozzles by position in the order 5, 6, 8, 7, 4, 3, 1, 2 (a position without a
    /// nozzle is null), the room kept for the nozzles, the plate count and thickness, the two end
    /// covers' thicknesses, the channel count on the other side, whether the pack is removable,
    /// and the outer and inner ring sizes.
    /// </summary>
    public VesselNozzleSketch(Nozzle n5, Nozzle n6, Nozzle n8, Nozzle n7, Nozzle n4, Nozzle n3, Nozzle n1, Nozzle n2,
        Dimension nozzleRoom, int plateCount, Dimension plateThickness, Dimension coverOne, Dimension coverTwo,
        bool sameCovers, bool noCutout, int otherSideCount, bool isRemoveable, Dimension outerRing, Dimension innerRing)
    {
        nozzles = new Nozzle[] { n5, n6, n8, n7, n4, n3, n1, n2 };
        NozzleRoom = nozzleRoom;
        NozzleCount = plateCount;
        PlateThickness = plateThickness;
        CoverOne = coverOne;
        CoverTwo = sameCovers ? coverOne : coverTwo;
        NoCutout = noCutout;
        PlacementIndex = otherSideCount;
        IsRemoveable = isRemoveable;
        OuterRing = outerRing;
        InnerRing = innerRing;
        // The smallest size's values; every size class sets its own after this.
        ShellDiameter = new Dimension(14f, DimensionUnit.Inch);
        ZoomLevel = 0.098f;
        LegOffset = new Dimension(113f, DimensionUnit.Millimeter);
        PlateOffset = new Dimension(9f, DimensionUnit.Inch);
        ProjectionLength = new Dimension(1f, DimensionUnit.Inch);
        SupportWidth = new Dimension(1f, DimensionUnit.Inch);
        ClosureWidth = new Dimension(0.5f, DimensionUnit.Inch);
    }

    #region Sizes

    /// <summary>The shell's outside diameter.</summary>
    public Dimension ShellDiameter { get; set; }

    /// <summary>Pixels per inch for each pixel of the area's width per inch of <see cref="Zoom"/>.</summary>
    public float ZoomLevel { get; set; }

    /// <summary>Half the plate diameter, in inches; 0 fits the sketch to its area only.</summary>
    public float Zoom { get; set; }

    /// <summary>Where each support stands, from its shell end.</summary>
    public Dimension LegOffset { get; set; }

    /// <summary>How far the supports reach below the shell.</summary>
    public Dimension PlateOffset { get; set; }

    /// <summary>How far the shell runs on beyond the plate pack at each end.</summary>
    public Dimension ProjectionLength { get; set; }

    /// <summary>How far the base plates and covers reach beyond a support and the shell.</summary>
    public Dimension SupportWidth { get; set; }

    /// <summary>The supports' plate thickness.</summary>
    public Dimension ClosureWidth { get; set; }

    public Dimension NozzleRoom { get; private set; }
    public Dimension PlateThickness { get; private set; }
    public Dimension CoverOne { get; private set; }
    public Dimension CoverTwo { get; private set; }
    public Dimension OuterRing { get; private set; }
    public Dimension InnerRing { get; private set; }
    public bool NoCutout { get; private set; }
    public bool IsRemoveable { get; private set; }

    /// <summary>The plate count.</summary>
    public int NozzleCount { get; private set; }

    /// <summary>The channel count on the other side; its parity says which way the pack turns.</summary>
    public int PlacementIndex { get; private set; }

    #endregion

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        SizeF footer = SizeF.Empty;
        if (SketchBase.ShowFooter)
        {
            footer = MeasureFooter(g);
        }
        Rectangle area = new Rectangle(r.X, r.Y, r.Width, r.Height - (int)footer.Height);
        ShellOutline outline = new ShellOutline
        {
            Diameter = ShellDiameter.spz(),
            PlateDiameter = 2f * Zoom,
            CoverLeft = CoverOne.spz(),
            CoverRight = CoverTwo.spz(),
            Pack = NozzleCount * PlateThickness.spz(),
            Projection = ProjectionLength.spz(),
            LegOffset = LegOffset.spz(),
            LegThickness = ClosureWidth.spz(),
            SupportLength = PlateOffset.spz(),
            BaseReach = SupportWidth.spz(),
            NozzleLength = NozzleRoom.spz(),
        };
        // Dimension.xmz is static: every Dimension of this sketch converts at the fitted scale.
        Dimension.xmz = outline.Fit(area, Zoom > 0 ? ZoomLevel * r.Width / Zoom : 0f);
        outline.DrawShell(g, IsRemoveable);

        Point p = outline.PackStart;
        Point pAfterPlates = outline.PackEnd;
        float toLeft = outline.ToLeftEdgeOfLeftSupport;
        float toRight = outline.ToLeftEdgeOfRightSupport;
        // The plates first: the legs open their ends into the bends.
        DrawBase(ShellDiameter, ClosureWidth, ref p, g, ref pAfterPlates, toLeft, toRight);
        DrawLegs(ShellDiameter, ClosureWidth, ref p, g, outline.ToBase, ref pAfterPlates, toLeft, toRight);

        Point[] places;
        float[] turns;
        outline.NozzlePlaces(out places, out turns);
        for (int i = 0; i < nozzles.Length; i++)
        {
            if (nozzles[i] == null)
            {
                continue;
            }
            // The nozzle draws upwards from its point; the turn points it out of its face. Only
            // the upright ones carry their flow label, so no label stands on its side.
            Matrix saved = g.Transform;
            g.TranslateTransform(places[i].X, places[i].Y);
            g.RotateTransform(turns[i]);
            nozzles[i].DrawNozzle(Point.Empty, g, 0f, false, turns[i] == 0f, BoltSide.Left);
            g.Transform = saved;
        }

        outline.DrawDimensions(g, FormatInches, ClosureWidth.spz());
        if (!footer.IsEmpty)
        {
            DrawFooter(new Point((int)(r.Left + (r.Width - footer.Width) / 2f), (int)(r.Bottom - footer.Height)), g);
        }
    }

    /// <summary>
    /// Draws a base plate under each support, reaching <see cref="SupportWidth"/> beyond it on
    /// both sides, with its top at <c>ToBase</c> below the centre line. Returns the right plate's
    /// far end from <paramref name="pAfterPlates"/>.
    /// </summary>
    protected virtual float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        float reach = SupportWidth.sqb();
        float thickness = supportThickness.sqb();
        float top = shellDiameter.sqb() / 2f + PlateOffset.sqb() - Dimension.spz(0.5f);
        Size plate = new Size((int)(2f * reach + thickness), (int)thickness);
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(p, new Size((int)(-ToLeftEdgeOfLeftSupport - reach), (int)top)), plate));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(pAfterPlates, new Size((int)(ToLeftEdgeOfRightSupport - reach), (int)top)), plate));
        return ToLeftEdgeOfRightSupport + thickness + reach;
    }

    /// <summary>
    /// Draws each support straight down from where a saddle meets the shell (a quarter of the
    /// diameter below the centre line) to the base plate, in front of the shell.
    /// </summary>
    protected virtual void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        int horn = (int)(shellDiameter.sqb() / 4f);
        Size leg = new Size((int)supportThickness.sqb(), (int)(ToBase - horn));
        foreach (Rectangle rect in new[]
        {
            new Rectangle(Point.Add(p, new Size((int)-ToLeftEdgeOfLeftSupport, horn)), leg),
            new Rectangle(Point.Add(pAfterPlates, new Size((int)ToLeftEdgeOfRightSupport, horn)), leg),
        })
        {
            g.FillRectangle(Brushes.White, rect);
            g.DrawRectangle(Pens.Black, rect);
        }
    }

    /// <summary>
    /// A length in inches as the label shows it: in the display unit, to <see cref="NoOfDecimals"/>.
    /// </summary>
    private string FormatInches(float inches)
    {
        double value = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Inch, SketchBase.DisplayUnit, inches), NoOfDecimals);
        return value + " " + Measurement<LengthType, Length>.ToString(SketchBase.DisplayUnit);
    }
}
