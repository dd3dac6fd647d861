using System;
using Measurements;

public partial class Dimension
{
    /// <summary>
    /// A length from the calculations, kept in millimetres, as <see cref="Measurement2"/> keeps it.
    /// </summary>
    public static explicit operator Dimension(Length length)
    {
        return new Dimension(Convert.ToSingle(length.Convert(LengthType.MilliMeter)), DimensionUnit.Millimeter);
    }
}
