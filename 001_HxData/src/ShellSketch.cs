using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Measurements;

/// <summary>
/// The shell-and-plate exchanger sketch that measures with <see cref="Measurement2"/> (the
/// exchanger builder's sketch; <see cref="VesselNozzleSketch"/> is the same drawing on
/// <see cref="Dimension"/>): the shell seen from the side with its plate pack and end covers, the
/// eight nozzles, two supports and the overall dimensions, with the four flange boxes below while
/// <see cref="SketchRenderer.IsDrawingSuspended"/> is set. The size classes set the support and
/// shell sizes in their constructors and may draw the base plates and legs their own way.
/// </summary>
public class ShellSketch : TableRenderer<SlotSet>
{
    private readonly NozzleFlange[] nozzles;

    /// <summary>
    /// Takes the nozzles by position in the order 5, 6, 8, 7, 4, 3, 1, 2 (a position without a
    /// nozzle is null), the room kept for the nozzles, the plate count and thickness, the two end
    /// covers' thicknesses, the channel count on the other side, whether the pack is removable,
    /// and the outer and inner ring sizes.
    /// </summary>
    public ShellSketch(NozzleFlange n5, NozzleFlange n6, NozzleFlange n8, NozzleFlange n7, NozzleFlange n4, NozzleFlange n3, NozzleFlange n1, NozzleFlange n2,
        Measurement2 nozzleRoom, int plateCount, Measurement2 plateThickness, Measurement2 coverOne, Measurement2 coverTwo,
        bool sameCovers, bool noCutout, int otherSideCount, bool isRemoveable, Measurement2 outerRing, Measurement2 innerRing)
    {
        nozzles = new NozzleFlange[] { n5, n6, n8, n7, n4, n3, n1, n2 };
        NozzleRoom = nozzleRoom;
        SupportCount = plateCount;
        PlateThickness = plateThickness;
        CoverOne = coverOne;
        CoverTwo = sameCovers ? coverOne : coverTwo;
        NoCutout = noCutout;
        PlacementIndex = otherSideCount;
        IsRemoveable = isRemoveable;
        OuterRing = outerRing;
        InnerRing = innerRing;
        // The smallest size's values; every size class sets its own after this.
        ShellDiameter2 = new Measurement2(14f, DimensionUnit.Inch);
        Scale = 0.098f;
        DimensionOffset = new Measurement2(113f, DimensionUnit.Millimeter);
        SupportLength = new Measurement2(9f, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1f, DimensionUnit.Inch);
        BaseInset = new Measurement2(1f, DimensionUnit.Inch);
        PlateSpan = new Measurement2(0.5f, DimensionUnit.Inch);
    }

    #region Sizes

    /// <summary>The shell's outside diameter.</summary>
    public Measurement2 ShellDiameter2 { get; set; }

    /// <summary>Pixels per inch for each pixel of the area's width per inch of <see cref="SketchScale"/>.</summary>
    public float Scale { get; set; }

    /// <summary>Half the plate diameter, in inches; 0 fits the sketch to its area only.</summary>
    public float SketchScale { get; set; }

    /// <summary>Where each support stands, from its shell end.</summary>
    public Measurement2 DimensionOffset { get; set; }

    /// <summary>How far the supports reach below the shell.</summary>
    public Measurement2 SupportLength { get; set; }

    /// <summary>How far the shell runs on beyond the plate pack at each end.</summary>
    public Measurement2 ExtraLength { get; set; }

    /// <summary>How far the base plates and covers reach beyond a support and the shell.</summary>
    public Measurement2 BaseInset { get; set; }

    /// <summary>The supports' plate thickness.</summary>
    public Measurement2 PlateSpan { get; set; }

    public Measurement2 NozzleRoom { get; private set; }
    public Measurement2 PlateThickness { get; private set; }
    public Measurement2 CoverOne { get; private set; }
    public Measurement2 CoverTwo { get; private set; }
    public Measurement2 OuterRing { get; private set; }
    public Measurement2 InnerRing { get; private set; }
    public bool NoCutout { get; private set; }
    public bool IsRemoveable { get; private set; }

    /// <summary>The plate count.</summary>
    public int SupportCount { get; private set; }

    /// <summary>The channel count on the other side.</summary>
    public int PlacementIndex { get; private set; }

    #endregion

    /// <summary>A length in inches, whatever its unit.</summary>
    private static float Inches(Measurement2 length)
    {
        return Measurement2.ScaleDown(length.ToAlternateValue());
    }

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        SizeF table = SizeF.Empty;
        if (SketchRenderer.IsDrawingSuspended)
        {
            table = MeasureTable(g);
        }
        Rectangle area = new Rectangle(r.X, r.Y, r.Width, r.Height - (int)table.Height);
        ShellOutline outline = new ShellOutline
        {
            Diameter = Inches(ShellDiameter2),
            PlateDiameter = 2f * SketchScale,
            CoverLeft = Inches(CoverOne),
            CoverRight = Inches(CoverTwo),
            Pack = SupportCount * Inches(PlateThickness),
            Projection = Inches(ExtraLength),
            LegOffset = Inches(DimensionOffset),
            LegThickness = Inches(PlateSpan),
            SupportLength = Inches(SupportLength),
            BaseReach = Inches(BaseInset),
            NozzleLength = Inches(NozzleRoom),
        };
        // Measurement2.UnitScale is static: every Measurement2 of this sketch converts at the
        // fitted scale.
        Measurement2.UnitScale = outline.Fit(area, SketchScale > 0 ? Scale * r.Width / SketchScale : 0f);
        outline.DrawShell(g, IsRemoveable);

        Point p = outline.PackStart;
        Point pAfterPlates = outline.PackEnd;
        float toLeft = outline.ToLeftEdgeOfLeftSupport;
        float toRight = outline.ToLeftEdgeOfRightSupport;
        // The plates first: the legs open their ends into the bends.
        DrawBase(ShellDiameter2, PlateSpan, ref p, g, ref pAfterPlates, toLeft, toRight);
        DrawLegs(ShellDiameter2, PlateSpan, ref p, g, outline.ToBase, ref pAfterPlates, toLeft, toRight);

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

        outline.DrawDimensions(g, FormatInches, Inches(PlateSpan));
        if (!table.IsEmpty)
        {
            DrawTable(new Point((int)(r.Left + (r.Width - table.Width) / 2f), (int)(r.Bottom - table.Height)), g);
        }
    }

    /// <summary>
    /// Draws a base plate under each support, reaching <see cref="BaseInset"/> beyond it on both
    /// sides, with its top at <c>ToBase</c> below the centre line. Returns the right plate's far
    /// end from <paramref name="pAfterPlates"/>.
    /// </summary>
    protected virtual float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        float reach = Measurement2.ScaleUp(Inches(BaseInset));
        float thickness = supportThickness.ToAlternateValue();
        float top = shellDiameter.ToAlternateValue() / 2f + SupportLength.ToAlternateValue() - Measurement2.ScaleUp(0.5f);
        Size plate = new Size((int)(2f * reach + thickness), (int)thickness);
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(p, new Size((int)(-ToLeftEdgeOfLeftSupport - reach), (int)top)), plate));
        g.DrawRectangle(Pens.Black, new Rectangle(Point.Add(pAfterPlates, new Size((int)(ToLeftEdgeOfRightSupport - reach), (int)top)), plate));
        return ToLeftEdgeOfRightSupport + thickness + reach;
    }

    /// <summary>
    /// Draws each support straight down from where a saddle meets the shell (a quarter of the
    /// diameter below the centre line) to the base plate, in front of the shell.
    /// </summary>
    protected virtual void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        int horn = (int)(shellDiameter.ToAlternateValue() / 4f);
        Size leg = new Size((int)supportThickness.ToAlternateValue(), (int)(ToBase - horn));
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
    /// A length in inches as the label shows it: in the sketch unit, to <see cref="SketchRenderer.NoOfDecimals"/>.
    /// </summary>
    private string FormatInches(float inches)
    {
        double value = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Inch, SketchRenderer.MeasurementUnit, inches), NoOfDecimals);
        return value + " " + Measurement<LengthType, Length>.ToString(SketchRenderer.MeasurementUnit);
    }
}
