/// <summary>
/// The output report's model 55 and 75 supports: the sizes of <see cref="SaddleSupportStandard"/>
/// and <see cref="SaddleSupportHeavy"/>, which the exchanger builder draws for the same models,
/// on <see cref="VesselNozzleSketch"/>.
/// </summary>
public class SaddleSupportMedium3 : VesselNozzleSketch
{
    public SaddleSupportMedium3(Nozzle nozzle1, Nozzle nozzle2, Nozzle nozzle3, Nozzle nozzle4, Nozzle nozzle5, Nozzle nozzle6, Nozzle nozzle7, Nozzle nozzle8, Dimension length, int count, Dimension height, Dimension width, Dimension thickness, Dimension shellDiameter, bool showDetails, int index, bool option, Dimension offset, Dimension spacing)
        : base(nozzle1, nozzle2, nozzle3, nozzle4, nozzle5, nozzle6, nozzle7, nozzle8, length, count, height, width, thickness, false, showDetails, index, option, offset, spacing)
    {
        // A null shell diameter falls back to 646 mm. The other sizes are fixed and mix units:
        // inches for closure, plate, support and projection, millimetres for the leg offset.
        ShellDiameter = shellDiameter ?? new Dimension(646f, DimensionUnit.Millimeter);
        ClosureWidth = new Dimension(0.5f, DimensionUnit.Inch);
        PlateOffset = new Dimension(24f, DimensionUnit.Inch);
        SupportWidth = new Dimension(1f, DimensionUnit.Inch);
        ProjectionLength = new Dimension(1f, DimensionUnit.Inch);
        LegOffset = new Dimension(210f, DimensionUnit.Millimeter);
        ZoomLevel = 0.106f;
    }
}

/// <summary>
/// Same fields as SaddleSupportMedium3 with larger sizes: closure 0.75 in against 0.5 in, plate
/// offset 31 in against 24 in, leg offset 275 mm against 210 mm, and a default shell of 845 mm.
/// </summary>
public class SaddleSupportLarge3 : VesselNozzleSketch
{
    public SaddleSupportLarge3(Nozzle nozzle1, Nozzle nozzle2, Nozzle nozzle3, Nozzle nozzle4, Nozzle nozzle5, Nozzle nozzle6, Nozzle nozzle7, Nozzle nozzle8, Dimension length, int count, Dimension height, Dimension width, Dimension thickness, Dimension shellDiameter, bool showDetails, int index, bool option, Dimension offset, Dimension spacing)
        : base(nozzle1, nozzle2, nozzle3, nozzle4, nozzle5, nozzle6, nozzle7, nozzle8, length, count, height, width, thickness, false, showDetails, index, option, offset, spacing)
    {
        ShellDiameter = shellDiameter ?? new Dimension(845f, DimensionUnit.Millimeter);
        ClosureWidth = new Dimension(0.75f, DimensionUnit.Inch);
        PlateOffset = new Dimension(31f, DimensionUnit.Inch);
        SupportWidth = new Dimension(2f, DimensionUnit.Inch);
        ProjectionLength = new Dimension(1.5f, DimensionUnit.Inch);
        LegOffset = new Dimension(275f, DimensionUnit.Millimeter);
        // Both models keep the same zoom, 0.106.
        ZoomLevel = 0.106f;
    }
}
