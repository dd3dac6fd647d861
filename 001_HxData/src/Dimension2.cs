using Measurements;

/// <summary>
/// The unit a <see cref="Dimension2"/> is given in.
/// </summary>
public enum UnitSystem2
{
    Inches,
}

/// <summary>
/// A length on the tank drawing of the conversion form: inches, drawn at the shared scale
/// <see cref="urq"/> (pixels per inch), which the form sets to fit the drawing into its area.
/// </summary>
public class Dimension2
{
    public static float urq = 1f;

    private readonly float inches;

    public Dimension2(float value, UnitSystem2 unit)
    {
        inches = value;
    }

    /// <summary>
    /// The length in pixels at the current scale.
    /// </summary>
    public float AsFloat()
    {
        return inches * urq;
    }

    public static explicit operator Dimension2(Length length)
    {
        return new Dimension2((float)length.Convert(LengthType.Inch), UnitSystem2.Inches);
    }
}
