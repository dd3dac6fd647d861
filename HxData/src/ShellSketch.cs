using System.Drawing;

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
    /// and the outer and inner ring sizes (the rings and the cutout flag are not drawn).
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
        PlacementIndex = otherSideCount;
        IsRemoveable = isRemoveable;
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
        SizeF table = SketchRenderer.IsDrawingSuspended ? MeasureTable(g) : SizeF.Empty;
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
        Point tableAt = outline.Draw(g, r, table, Scale, ppi => Measurement2.UnitScale = ppi, IsRemoveable, (p, pAfterPlates) =>
        {
            DrawBase(ShellDiameter2, PlateSpan, ref p, g, ref pAfterPlates, outline.ToLeftEdgeOfLeftSupport, outline.ToLeftEdgeOfRightSupport);
            DrawLegs(ShellDiameter2, PlateSpan, ref p, g, outline.ToBase, ref pAfterPlates, outline.ToLeftEdgeOfLeftSupport, outline.ToLeftEdgeOfRightSupport);
        }, (i, upright) => nozzles[i]?.DrawNozzle(Point.Empty, g, 0f, false, upright, BoltSide.Left), NoOfDecimals);
        if (!table.IsEmpty)
        {
            DrawTable(tableAt, g);
        }
    }

    /// <summary>
    /// Draws a base plate under each support, reaching <see cref="BaseInset"/> beyond it on both
    /// sides, with its top half an inch above the supports' foot. Returns the right plate's far
    /// end from <paramref name="pAfterPlates"/>.
    /// </summary>
    protected virtual float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        float top = shellDiameter.ToAlternateValue() / 2f + SupportLength.ToAlternateValue() - Measurement2.ScaleUp(0.5f);
        return ShellOutline.DrawBasePlates(g, p, pAfterPlates, top, BaseInset.ToAlternateValue(), supportThickness.ToAlternateValue(), ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    /// <summary>
    /// Draws each support straight down from where a saddle meets the shell to the base plate.
    /// </summary>
    protected virtual void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        ShellOutline.DrawLegs(g, p, pAfterPlates, shellDiameter.ToAlternateValue(), supportThickness.ToAlternateValue(), ToBase, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
