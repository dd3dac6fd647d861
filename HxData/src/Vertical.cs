/*
 * Two ShellSketch subclasses that set up a saddle-support sketch with fixed presets. Each
 * constructor passes its arguments to the base with a literal false after wallLegs and holds
 * levelHeight back. It then sets ShellDiameter2 from levelHeight, or from a default when that is
 * null, and overwrites the plate, support, inset, offset and scale presets. The DrawBase and
 * DrawLegs overrides only delegate, so the drawing comes from ShellSketch run with these values.
 */
using System.Drawing;

public class SaddleSupportStandard : ShellSketch
{
    public SaddleSupportStandard(NozzleFlange shellMaterial, NozzleFlange shellClad, NozzleFlange shellSupport, NozzleFlange tubes, NozzleFlange channelTube, NozzleFlange channelShell, NozzleFlange channelFlange,
        NozzleFlange waterBox, Measurement2 wallThickness, int nHead, Measurement2 odHead, Measurement2 wallHead, Measurement2 wallLegs, Measurement2 levelHeight, bool ASME,
        int insulThk, bool insulationinside, Measurement2 latticeWidth, Measurement2 latticeHeight)
        : base(shellMaterial, shellClad, shellSupport, tubes, channelTube, channelShell, channelFlange,
        waterBox, wallThickness, nHead, odHead, wallHead, wallLegs, false, ASME,
        insulThk, insulationinside, latticeWidth, latticeHeight)
    {
        // A null levelHeight falls back to 646 mm. Any other value is assigned to ShellDiameter2
        // as given, with no range check.
        if (levelHeight == null) ShellDiameter2 = new Measurement2(646f, DimensionUnit.mm);
        else ShellDiameter2 = levelHeight;
        // The base constructor has already run, so these presets replace anything it assigned to
        // the same members, and code in that constructor never sees them. Each value carries its
        // own unit: m stands for inches here, as in the other presets' 0.5 in and 24 in.
        PlateSpan = new Measurement2(0.5f, DimensionUnit.m);
        SupportLength = new Measurement2(24f, DimensionUnit.m);
        BaseInset = new Measurement2(1f, DimensionUnit.m);
        ExtraLength = new Measurement2(1f, DimensionUnit.m);
        DimensionOffset = new Measurement2(210f, DimensionUnit.mm);
        // Scale is the same 0.106 in both classes, so only the measurement presets set the two
        // sketches apart.
        Scale = 0.106f;
    }

    /// <summary>
    /// Every argument goes to the base unchanged, including both ref points. Whatever the base
    /// moves p and pAfterPlates to reaches the caller, and its float result is returned as is.
    /// </summary>
    protected override float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    /// <summary>
    /// Pure delegation: the legs are drawn exactly as ShellSketch draws them, using the presets set
    /// in the constructor.
    /// </summary>
    protected override void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
/// <summary>
/// Takes the same arguments as SaddleSupportStandard, with the last two renamed lWidth and lHeight.
/// Only the numeric presets and the fallback diameter differ.
/// </summary>
public class SaddleSupportHeavy : ShellSketch
{
    public SaddleSupportHeavy(NozzleFlange shellMaterial, NozzleFlange shellClad, NozzleFlange shellSupport, NozzleFlange tubes, NozzleFlange channelTube, NozzleFlange channelShell, NozzleFlange channelFlange, NozzleFlange waterBox,
        Measurement2 wallThickness, int nHead, Measurement2 odHead, Measurement2 wallHead, Measurement2 wallLegs, Measurement2 levelHeight, bool ASME,
        int insulThk, bool insulationinside, Measurement2 lWidth, Measurement2 lHeight)
        : base(shellMaterial, shellClad, shellSupport, tubes, channelTube, channelShell, channelFlange,
        waterBox, wallThickness, nHead, odHead, wallHead, wallLegs, false, ASME,
           insulThk, insulationinside, lWidth, lHeight)
    {
        // A null levelHeight falls back to 845 mm here, against 646 mm in the standard class.
        if (levelHeight == null) ShellDiameter2 = new Measurement2(845f, DimensionUnit.mm);
        else ShellDiameter2 = levelHeight;
        // Each preset is at least as large as in SaddleSupportStandard. For example, 0.75 in here
        // against 0.5 in, and 31 in against 24 in.
        PlateSpan = new Measurement2(0.75f, DimensionUnit.m);
        SupportLength = new Measurement2(31f, DimensionUnit.m);
        BaseInset = new Measurement2(2f, DimensionUnit.m);
        ExtraLength = new Measurement2(1.5f, DimensionUnit.m);
        // The dimension offset is 275 mm, against 210 mm in the standard class.
        DimensionOffset = new Measurement2(275f, DimensionUnit.mm);
        Scale = 0.106f;
    }

    /// <summary>
    /// Delegates unchanged, so the heavy base differs only through the larger presets.
    /// </summary>
    protected override float DrawBase(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, ref Point pAfterPlates,
        float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        return base.DrawBase(shellDiameter, supportThickness, ref p, g, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }

    /// <summary>
    /// Same pure delegation as in SaddleSupportStandard.DrawLegs.
    /// </summary>
    protected override void DrawLegs(Measurement2 shellDiameter, Measurement2 supportThickness, ref Point p, Graphics g, float ToBase, ref Point pAfterPlates, float ToLeftEdgeOfLeftSupport, float ToLeftEdgeOfRightSupport)
    {
        base.DrawLegs(shellDiameter, supportThickness, ref p, g, ToBase, ref pAfterPlates, ToLeftEdgeOfLeftSupport, ToLeftEdgeOfRightSupport);
    }
}
