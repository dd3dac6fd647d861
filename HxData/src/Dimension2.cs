using Measurements;

/// <summary>
/// The unit a <see cref="Dimension2"/> is given in.
/// </summary>
public enum UnitSystem2
{
    Inches,
}

/// <summary>
/// A length on the tank drawing of the conversion form: the <see cref="LengthValue"/> of the
/// platecoil tank drawing under the names the conversion form uses. Its scale (pixels per inch)
/// is <see cref="LengthValue.UnitScale"/>.
/// </summary>
public class Dimension2 : LengthValue
{
    public Dimension2(float value, UnitSystem2 unit)
        : base(value, LengthScale.Inch)
    {
    }

    private Dimension2(LengthValue length)
        : base(length.Magnitude, length.Unit)
    {
    }

    /// <summary>
    /// The length in pixels at the current scale.
    /// </summary>
    public float AsFloat()
    {
        return ToImperialValue();
    }

    public static explicit operator Dimension2(Length length)
    {
        return new Dimension2((LengthValue)length);
    }
}
