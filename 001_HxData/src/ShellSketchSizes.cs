/// <summary>
/// The exchanger builder's model 30, 54 and 100 supports: the sizes of
/// <see cref="LegSupportLarge"/>, <see cref="SketchedSupport"/> and <see cref="LegSupportSmall"/>,
/// which the output report draws for the same models, on <see cref="ShellSketch"/>. The narrow
/// support has no sizes of its own and draws with the shell sketch's.
/// </summary>
public class SaddleSupportCompact : ShellSketch
{
    public SaddleSupportCompact(NozzleFlange flange1, NozzleFlange flange2, NozzleFlange flange3, NozzleFlange flange4, NozzleFlange flange5, NozzleFlange flange6, NozzleFlange flange7, NozzleFlange flange8, Measurement2 length1, int count1, Measurement2 dimension1, Measurement2 dimension2, Measurement2 dimension3, Measurement2 shellDiameter, bool flag1, int count2, bool flag2, Measurement2 dimension4, Measurement2 dimension5)
        : base(flange1, flange2, flange3, flange4, flange5, flange6, flange7, flange8, length1, count1, dimension1, dimension2, dimension3, false, flag1, count2, flag2, dimension4, dimension5)
    {
        ShellDiameter2 = shellDiameter ?? new Measurement2(368f, DimensionUnit.Millimeter);
        PlateSpan = new Measurement2(0.25f, DimensionUnit.Inch);
        SupportLength = new Measurement2(18f, DimensionUnit.Inch);
        BaseInset = new Measurement2(1f, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1f, DimensionUnit.Inch);
        DimensionOffset = new Measurement2(108f, DimensionUnit.Millimeter);
        Scale = 0.212f;
    }
}

public class SaddleSupportNarrow : ShellSketch
{
    public SaddleSupportNarrow(NozzleFlange flange1, NozzleFlange flange2, NozzleFlange flange3, NozzleFlange flange4, NozzleFlange flange5, NozzleFlange flange6, NozzleFlange flange7, NozzleFlange flange8, Measurement2 length1, int count1, Measurement2 dimension1, Measurement2 dimension2, Measurement2 dimension3, bool flag1, int count2, bool flag2, Measurement2 dimension4, Measurement2 dimension5)
        : base(flange1, flange2, flange3, flange4, flange5, flange6, flange7, flange8, length1, count1, dimension1, dimension2, dimension3, false, flag1, count2, flag2, dimension4, dimension5)
    {
    }
}

public class SaddleSupportDpw : ShellSketch
{
    public SaddleSupportDpw(NozzleFlange flange1, NozzleFlange flange2, NozzleFlange flange3, NozzleFlange flange4, NozzleFlange flange5, NozzleFlange flange6, NozzleFlange flange7, NozzleFlange flange8, Measurement2 length1, int count1, Measurement2 dimension1, Measurement2 dimension2, Measurement2 dimension3, Measurement2 shellDiameter, bool flag1, int count2, bool flag2, Measurement2 dimension4, Measurement2 dimension5)
        : base(flange1, flange2, flange3, flange4, flange5, flange6, flange7, flange8, length1, count1, dimension1, dimension2, dimension3, false, flag1, count2, flag2, dimension4, dimension5)
    {
        ShellDiameter2 = shellDiameter ?? new Measurement2(1180f, DimensionUnit.Millimeter);
        PlateSpan = new Measurement2(0.75f, DimensionUnit.Inch);
        SupportLength = new Measurement2(31f, DimensionUnit.Inch);
        BaseInset = new Measurement2(2f, DimensionUnit.Inch);
        ExtraLength = new Measurement2(1.5f, DimensionUnit.Inch);
        DimensionOffset = new Measurement2(14.25f, DimensionUnit.Inch);
        Scale = 0.212f;
    }
}
