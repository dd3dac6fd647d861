using System;

/// <summary>
/// A length on a sketch: a value with the unit it was given in (millimetres, inches or drawing
/// pixels). Pixels are inches times the scale <see cref="xmz"/>, which is static and shared by
/// every sketch, like <see cref="Measurement2.UnitScale"/> for the other drawing family. The
/// drawing code names the same conversions several ways; each name below is one of them.
/// </summary>
public partial class Dimension
{
    private const float MillimetersPerInch = 25.4f;

    /// <summary>
    /// Pixels per inch; the painters set it to the scale that fits the sketch into its area.
    /// </summary>
    public static float xmz = 1f;

    private float value;

    private DimensionUnit unit;

    public Dimension(float value, DimensionUnit unit)
    {
        this.value = value;
        this.unit = unit;
    }

    public DimensionUnit Unit
    {
        get { return unit; }
    }

    /// <summary>
    /// The length in inches, the unit the drawings compute in.
    /// </summary>
    public float GetValue()
    {
        return xmx;
    }

    public float Value() { return value; }

    /// <summary>
    /// The length in inches.
    /// </summary>
    public float xmx
    {
        get
        {
            switch (unit)
            {
                case DimensionUnit.Millimeter: return value / MillimetersPerInch;
                case DimensionUnit.Pixel: return value / xmz;
                default: return value;
            }
        }
    }

    public Dimension Copy()
    {
        return new Dimension(value, unit);
    }

    public Dimension ygr() { return Copy(); }

    #region Inches

    public float ToInches() { return xmx; }
    public float Inches() { return xmx; }
    public float Length() { return xmx; }
    public float Scale() { return xmx; }
    public float ToImperial() { return xmx; }
    public float ConvertToImperial() { return xmx; }
    public float PntSize() { return xmx; }
    public float spz() { return xmx; }

    #endregion

    #region Millimetres

    public float ToMillimeters() { return xmx * MillimetersPerInch; }
    public float ToMetric() { return ToMillimeters(); }

    #endregion

    #region Pixels

    public float ToPixels() { return xmx * xmz; }
    public float GetPixels() { return ToPixels(); }
    public float Pixels() { return ToPixels(); }
    public float Scaled() { return ToPixels(); }
    public float Dmeter() { return ToPixels(); }
    public float sqb() { return ToPixels(); }
    public float ConvertToMetric() { return ToPixels(); }
    public float DecimalValue { get { return ToPixels(); } }

    #endregion

    #region Static conversions

    /// <summary>
    /// Inches to pixels at the current scale.
    /// </summary>
    public static float ToPixels(float inches) { return inches * xmz; }
    public static float InchesToPixels(float inches) { return ToPixels(inches); }
    public static float FromInches(float inches) { return ToPixels(inches); }
    public static float Scale(float inches) { return ToPixels(inches); }
    public static float Scaled(float inches) { return ToPixels(inches); }
    public static float ScaleToPixels(float inches) { return ToPixels(inches); }
    public static float ConvertToMetric(float inches) { return ToPixels(inches); }
    public static float spz(float inches) { return ToPixels(inches); }

    /// <summary>
    /// Millimetres to pixels at the current scale.
    /// </summary>
    public static float MillimetersToPixels(float millimeters) { return ToPixels(millimeters / MillimetersPerInch); }
    public static float MetricToPixels(float millimeters) { return MillimetersToPixels(millimeters); }
    public static float sqf(float millimeters) { return MillimetersToPixels(millimeters); }

    /// <summary>
    /// Pixels to inches at the current scale.
    /// </summary>
    public static float FromPixels(float pixels) { return pixels / xmz; }
    public static float ToUnits(float pixels) { return FromPixels(pixels); }
    public static float sqa(float pixels) { return FromPixels(pixels); }
    public static float GetThickness(float pixels) { return FromPixels(pixels); }
    public static float ScaleLength(float pixels) { return FromPixels(pixels); }

    #endregion
}
