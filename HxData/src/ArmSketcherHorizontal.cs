/*
 * Three fixed-size variants of VesselNozzleSketch differ only in the defaults their constructors
 * set after the base constructor runs: a fallback shell diameter used when none is given, closure
 * width, plate offset, support width, projection length, leg offset and zoom level. Each
 * constructor passes its nozzles and layout arguments to the base unchanged, except for a literal
 * false that callers cannot override. The DrawBase and DrawLegs overrides forward every argument,
 * including the ref points, to the base, so all drawing behaviour comes from VesselNozzleSketch
 * and only the property values set here change the result.
 */
using Measurements;
using System.Drawing;

public class ArmSaddleSupportSmall : VesselNozzleSketch
{
    /// <summary>
    /// Runs the base constructor first, so the assignments below replace whatever the base set for
    /// the same properties; shellDiameter is not passed to the base and is applied only here.
    /// </summary>
    public ArmSaddleSupportSmall(
        Nozzle A,
        Nozzle AA,
        Nozzle B,
        Nozzle H,
        Nozzle I,
        Nozzle J,
        Nozzle L,
        Nozzle M,
        Dimension baseHeight,
        int plateNumber, Dimension plateSize,
        Dimension ArmLength,
        Dimension ArmWidth,
        Dimension shellDiameter,
        bool usePlateOrBase, int beamNumber,
        bool armExtendsBeams,
        Dimension SupportThickness,
        Dimension armDistanceOfBoltHoles)
        : base(A, AA, B, H, I, J, L, M, baseHeight, plateNumber, plateSize,
        ArmLength, ArmWidth, false, usePlateOrBase, beamNumber,
        armExtendsBeams, SupportThickness, armDistanceOfBoltHoles)
    {
        // A null shellDiameter falls back to this variant's 516 mm default; any non-null value is
        // used as given.
        if (shellDiameter == null)
            this.ShellDiameter = new Dimension(516f, DimensionUnit.Millimeter);
        else
            this.ShellDiameter = shellDiameter;

        // Defaults mix inches and millimetres, and each Dimension carries its own unit, so a value
        // must be changed together with its unit.
        this.ClosureWidth = new Dimension(0.375f, DimensionUnit.Inch);
        this.PlateOffset = new Dimension(21f, DimensionUnit.Inch);
        this.SupportWidth = new Dimension(1f, DimensionUnit.Inch);
        this.ProjectionLength = new Dimension(1f, DimensionUnit.Inch);
        this.LegOffset = new Dimension(145f, DimensionUnit.Millimeter);
        // Fixed zoom factor for this variant; the Large variant uses a smaller one.
        this.ZoomLevel = 0.212f;
    }

    /// <summary>
    /// Passes its return value and both ref points straight through, so callers see the base's
    /// result and any changes the base makes to p and pAfterPlates.
    /// </summary>
    protected override float DrawBase(
        Dimension shellDiameter,
        Dimension supportThickness,
        ref Point p, Graphics g, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness,
            ref p, g, ref pAfterPlates,
            ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    /// <summary>
    /// Forwards ToBase and both ref points unchanged, so leg placement depends only on the base
    /// implementation and on the properties set in the constructor.
    /// </summary>
    protected override void DrawLegs(
        Dimension shellDiameter,
        Dimension supportThickness, ref Point p,
        Graphics g, float ToBase, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness,
            ref p, g, ToBase, ref pAfterPlates,
            ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}

public class ArmSaddleSupportMedium : VesselNozzleSketch
{
    public ArmSaddleSupportMedium(
        Nozzle A,
        Nozzle AA,
        Nozzle B,
        Nozzle H,
        Nozzle I,
        Nozzle J,
        Nozzle L,
        Nozzle M,
        Dimension baseHeight,
        int plateNumber, Dimension plateSize,
        Dimension ArmLength,
        Dimension ArmWidth,
        Dimension shellDiameter,
        bool usePlateOrBase, int beamNumber,
        bool armExtendsBeams,
        Dimension SupportThickness,
        Dimension armDistanceOfBoltHoles)
        : base(A, AA, B, H, I, J, L, M, baseHeight, plateNumber, plateSize,
        ArmLength, ArmWidth, false, usePlateOrBase, beamNumber,
        armExtendsBeams, SupportThickness, armDistanceOfBoltHoles)
    {
        // Null falls back to 646 mm, the largest default of the three variants.
        if (shellDiameter == null)
            this.ShellDiameter = new Dimension(646f, DimensionUnit.Millimeter);
        else
            this.ShellDiameter = shellDiameter;

        // Closure width and plate offset are larger here than in the other two variants: 0.5 in
        // and 24 in.
        this.ClosureWidth = new Dimension(0.5f, DimensionUnit.Inch);
        this.PlateOffset = new Dimension(24f, DimensionUnit.Inch);
        this.SupportWidth = new Dimension(1f, DimensionUnit.Inch);
        this.ProjectionLength = new Dimension(1f, DimensionUnit.Inch);
        // Leg offset is 210 mm, compared with 145 mm in the Small variant and 108 mm in the Large
        // one.
        this.LegOffset = new Dimension(210f, DimensionUnit.Millimeter);
        this.ZoomLevel = 0.212f;
    }

    protected override float DrawBase(
        Dimension shellDiameter,
        Dimension supportThickness,
        ref Point p, Graphics g, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness,
            ref p, g, ref pAfterPlates,
            ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    protected override void DrawLegs(
        Dimension shellDiameter,
        Dimension supportThickness, ref Point p,
        Graphics g, float ToBase, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness,
            ref p, g, ToBase, ref pAfterPlates,
            ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}

public class ArmSaddleSupportLarge : VesselNozzleSketch
{
    public ArmSaddleSupportLarge(
        Nozzle A,
        Nozzle AA,
        Nozzle B,
        Nozzle H,
        Nozzle I,
        Nozzle J,
        Nozzle L,
        Nozzle M,
        Dimension baseHeight,
        int plateNumber, Dimension plateSize,
        Dimension ArmLength,
        Dimension ArmWidth,
        Dimension shellDiameter,
        bool usePlateOrBase, int beamNumber,
        bool armExtendsBeams,
        Dimension SupportThickness,
        Dimension armDistanceOfBoltHoles)
        : base(A, AA, B, H, I, J, L, M, baseHeight, plateNumber, plateSize,
        ArmLength, ArmWidth, false, usePlateOrBase, beamNumber,
        armExtendsBeams, SupportThickness, armDistanceOfBoltHoles)
    {
        // Null falls back to 368 mm, the smallest default of the three.
        if (shellDiameter == null)
            this.ShellDiameter = new Dimension(368f, DimensionUnit.Millimeter);
        else
            this.ShellDiameter = shellDiameter;

        this.ClosureWidth = new Dimension(0.25f, DimensionUnit.Inch);
        this.PlateOffset = new Dimension(18f, DimensionUnit.Inch);
        this.SupportWidth = new Dimension(1f, DimensionUnit.Inch);
        this.ProjectionLength = new Dimension(1f, DimensionUnit.Inch);
        this.LegOffset = new Dimension(108f, DimensionUnit.Millimeter);
        // Zoom is 0.14734 here, while the other two variants use 0.212.
        this.ZoomLevel = 0.14734f;
    }

    protected override float DrawBase(
        Dimension shellDiameter,
        Dimension supportThickness,
        ref Point p, Graphics g, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness,
            ref p, g, ref pAfterPlates,
            ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    protected override void DrawLegs(
        Dimension shellDiameter,
        Dimension supportThickness, ref Point p,
        Graphics g, float ToBase, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness,
            ref p, g, ToBase, ref pAfterPlates,
            ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
