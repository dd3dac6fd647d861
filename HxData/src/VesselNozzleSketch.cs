using System.Drawing;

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
    /// and the outer and inner ring sizes (the rings and the cutout flag are not drawn).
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
        PlacementIndex = otherSideCount;
        IsRemoveable = isRemoveable;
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
    public bool IsRemoveable { get; private set; }

    /// <summary>The plate count.</summary>
    public int NozzleCount { get; private set; }

    /// <summary>The channel count on the other side; its parity says which way the pack turns.</summary>
    public int PlacementIndex { get; private set; }

    #endregion

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        SizeF footer = SketchBase.ShowFooter ? MeasureFooter(g) : SizeF.Empty;
        ShellOutline outline = new ShellOutline
        {
            Diameter = ShellDiameter.ToInches(),
            PlateDiameter = 2f * Zoom,
            CoverLeft = CoverOne.ToInches(),
            CoverRight = CoverTwo.ToInches(),
            Pack = NozzleCount * PlateThickness.ToInches(),
            Projection = ProjectionLength.ToInches(),
            LegOffset = LegOffset.ToInches(),
            LegThickness = ClosureWidth.ToInches(),
            SupportLength = PlateOffset.ToInches(),
            BaseReach = SupportWidth.ToInches(),
            NozzleLength = NozzleRoom.ToInches(),
        };
        // Dimension.PixelsPerInch is static: every Dimension of this sketch converts at the fitted scale.
        Point footerAt = outline.Draw(g, r, footer, ZoomLevel, ppi => Dimension.PixelsPerInch = ppi, IsRemoveable, (p, pAfterPlates) =>
        {
            DrawBase(ShellDiameter, ClosureWidth, ref p, g, ref pAfterPlates, outline.ToLeftEdgeOfLeftSupport, outline.ToLeftEdgeOfRightSupport);
            DrawLegs(ShellDiameter, ClosureWidth, ref p, g, outline.ToBase, ref pAfterPlates, outline.ToLeftEdgeOfLeftSupport, outline.ToLeftEdgeOfRightSupport);
        }, (i, upright) => nozzles[i]?.DrawNozzle(Point.Empty, g, 0f, false, upright, BoltSide.Left), NoOfDecimals);
        if (!footer.IsEmpty)
        {
            DrawFooter(footerAt, g);
        }
    }

    /// <summary>
    /// Draws a base plate under each support, reaching <see cref="SupportWidth"/> beyond it on
    /// both sides, with its top half an inch above the supports' foot. Returns the right plate's
    /// far end from <paramref name="pAfterPlates"/>.
    /// </summary>
    protected virtual float DrawBase(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        float top = shellDiameter.ToPixels() / 2f + PlateOffset.ToPixels() - Dimension.ToPixels(0.5f);
        return ShellOutline.DrawBasePlates(g, p, pAfterPlates, top, SupportWidth.ToPixels(), supportThickness.ToPixels(), ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    /// <summary>
    /// Draws each support straight down from where a saddle meets the shell to the base plate.
    /// </summary>
    protected virtual void DrawLegs(Dimension shellDiameter, Dimension supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        ShellOutline.DrawLegs(g, p, pAfterPlates, shellDiameter.ToPixels(), supportThickness.ToPixels(), ToBase, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
