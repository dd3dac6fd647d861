using System.Collections.Generic;
using Measurements;

/// <summary>
/// Tank shapes of the platecoil form (ConversionForm) and the pass arrangements its report names.
/// A shape's number is the tank type a saved input holds: its place in the form's list, from 1.
/// </summary>
public enum ConversionMode
{
    Box = 3,
    Cone = 1,
    ConeCylinder = 4,
    Dished = 5,
    Horizontal = 2,
    PartialFill = 6,
    Vertical,
    VerticalExtended,
    VerticalRounded,
    VerticalShort,
    ConeBottom,
    Capsule,
    Combined,
    Single,
    Dual,
    DualParallel,
    DualCrossed,
    Triple,
    Return,
    Offset
}

/// <summary>
/// One tank shape of the platecoil form's shape list with its label: the ConversionForm version of
/// ElementOption. ToString gives the label so the list shows it.
/// </summary>
public sealed class ConversionSource
{
    public ConversionSource(ConversionMode mode, string name)
    {
        Mode = mode;
        Name = name;
    }

    public ConversionMode Mode { get; private set; }
    public ConversionMode ShapeType { get { return Mode; } }
    public ConversionMode Kind { get { return Mode; } }
    public string Name { get; private set; }

    public override string ToString() { return Name; }

    /// <summary>
    /// The shapes in list order (those of the other form's list, ElementOption); a tank type is its
    /// index plus one, as ConversionForm selects them.
    /// </summary>
    public static List<ConversionSource> GetSources()
    {
        return new List<ConversionSource>
        {
            new ConversionSource(ConversionMode.Cone, StringTable.getText(57278)),
            new ConversionSource(ConversionMode.Horizontal, StringTable.getText(57288)),
            new ConversionSource(ConversionMode.Box, StringTable.getText(57297)),
            new ConversionSource(ConversionMode.ConeCylinder, StringTable.getText(57320)),
            new ConversionSource(ConversionMode.Dished, StringTable.getText(57361)),
            new ConversionSource(ConversionMode.PartialFill, StringTable.getText(57400))
        };
    }

    /// <summary>
    /// The full tank's volume from the form's three lengths (height, diameter, third length), as
    /// AreaCalculator works it out for this shape; null for a shape Tank does not compute.
    /// </summary>
    public Volume CalculateVolume(CustomCommon.Conversion.LengthUserControl heightInput, CustomCommon.Conversion.LengthUserControl diameterInput, CustomCommon.Conversion.LengthUserControl depthInput)
    {
        AreaCalculator calculator = new AreaCalculator();
        calculator.Mode = Mode;
        calculator.ConeHeight = heightInput.SelectedMeasure as Length;
        calculator.Diameter = diameterInput.SelectedMeasure as Length;
        calculator.CylinderLength = depthInput.SelectedMeasure as Length;
        return AreaCalculator.ComputeVolume(calculator, false);
    }
}

/// <summary>
/// What the platecoil form and its report read from a ConversionMode: whether a tank shape is
/// round, and the name a mode is shown under.
/// </summary>
public static class FlowTypeResolver
{
    /// <summary>True for the round tank shapes: every shape but the box.</summary>
    public static bool IsMatch(ConversionMode kind)
    {
        return kind != ConversionMode.Box;
    }

    public static string GetName(ConversionMode mode)
    {
        return mode.ToString();
    }

    public static string Resolve(ConversionMode mode)
    {
        return GetName(mode);
    }
}
