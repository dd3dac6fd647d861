/*
 * Sets up a saddle-support drawing on top of ShellSketch: the constructor forwards the saddle,
 * shell and pad values to the base and then fixes its own measurements and scale. The DrawBase and
 * DrawLegs overrides add no drawing of their own; each passes every argument straight to the
 * ShellSketch version. A static constructor registers an assembly resolver before any instance
 * exists.
 */
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Summary description for DrawVessel
/// This saddle class inherits from ShellSketch
/// </summary>
public class SaddleSupportDrawing : ShellSketch
{
    #region Constructors

    /// <summary>
    /// The runtime runs a static constructor once, before the first instance is created or a static
    /// member is used, so RegisterResolver is called before any drawing is built.
    /// </summary>
    static SaddleSupportDrawing()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    /// <summary>
    /// The base receives the same values in the same order, except that false is passed where
    /// bedWidth would sit; bedWidth is handled in the body instead.
    /// </summary>
    public SaddleSupportDrawing(
               NozzleFlange saddleAngleOfContact,
               NozzleFlange maxTangentialSaddleDistance,
               NozzleFlange minTangentialSaddleDistance,
               NozzleFlange saddleHorizontalDimensionMin,
               NozzleFlange saddleHorizontalDimensionMax,
               NozzleFlange saddleHorizontalDimensionDesign,
               NozzleFlange distanceBetweenSaddles,
               NozzleFlange supportThickness,
               Measurement2 shellDiameter,
               int i1,
               Measurement2 offsetSupport,
               Measurement2 offsetEdgeToShell,
               Measurement2 offsetSaddleToShell,
               Measurement2 bedWidth,
               bool saddlePadsPresent,
               int saddlePadMaterialIndexInTheCatalog,
               bool isAllowablesAdjustmentRequired,
               Measurement2 saddlePadThickness,
               Measurement2 saddlePadWidth)
        : base(saddleAngleOfContact,
               maxTangentialSaddleDistance,
               minTangentialSaddleDistance,
               saddleHorizontalDimensionMin,
               saddleHorizontalDimensionMax,
               saddleHorizontalDimensionDesign,
               distanceBetweenSaddles,
               supportThickness,
               shellDiameter,
               i1,
               offsetSupport,
               offsetEdgeToShell,
               offsetSaddleToShell,
               false,
               saddlePadsPresent,
               saddlePadMaterialIndexInTheCatalog,
               isAllowablesAdjustmentRequired,
               saddlePadThickness,
               saddlePadWidth)
    {
        // A null bedWidth gives ShellDiameter2 a fixed 516 mm default; otherwise the given object
        // itself is stored.
        if (bedWidth == null)
        {
            ShellDiameter2 = new Measurement2(516f, DimensionUnit.Millimeter);
        }
        else
        {
            ShellDiameter2 = bedWidth;
        }
        // These fixed values mix inch and millimetre units, each carrying its own DimensionUnit,
        // and they replace whatever the base set for these properties.
        PlateSpan = new Measurement2(0.375f, DimensionUnit.Inch);
        BaseInset = new Measurement2(1f, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1f, DimensionUnit.Inch);
        SupportLength = new Measurement2(21f, DimensionUnit.Inch);
        DimensionOffset = new Measurement2(145f, DimensionUnit.Millimeter);
        Scale = 0.106f;
    }
    #endregion

    /// <summary>
    /// Draw base of the saddle.
    /// </summary>
    protected override float DrawBase(
        Measurement2 shellDiameter,
        Measurement2 supportThickness,
        ref Point p,
        Graphics g,
                ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport,
        float ToLeftEdgeOfRightSupport)
    {
        // Both ref points go straight to the base, so any moves the base makes to p and
        // pAfterPlates reach the caller, and its float result is returned unchanged.
        float toRightEdgeOfGroundFloat = base.DrawBase(
            shellDiameter,
            supportThickness,
            ref p,
            g,
            ref pAfterPlates,
            ToLeftEdgeOfLeftSupport,
            ToLeftEdgeOfRightSupport);
        return toRightEdgeOfGroundFloat;
    }

    /// <summary>
    /// do draw the legs.
    /// </summary>
    protected override void DrawLegs
        (Measurement2 shellDiameter,
        Measurement2 supportThickness,
        ref Point p,
        Graphics g,
        float ToBase,
        ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport,
        float ToLeftEdgeOfRightSupport)
    {
        // This forwards all arguments unchanged, so the legs are drawn exactly as ShellSketch
        // draws them, including any updates to the ref points.
        base.DrawLegs(
            shellDiameter,
            supportThickness,
            ref p,
            g,
            ToBase,
            ref pAfterPlates,
            ToLeftEdgeOfLeftSupport,
            ToLeftEdgeOfRightSupport);
    }
}
