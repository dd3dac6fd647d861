using System;

/// <summary>
/// A length on a sketch: a value with the unit it was given in (millimetres, inches or drawing
/// pixels). Pixels are inches times the scale <see cref="PixelsPerInch"/>, which is static and
/// shared by every sketch, like <see cref="Measurement2.UnitScale"/> for the other drawing family.
/// The drawing code names the same conversions several ways; each name below is one of them.
/// </summary>
public partial class Dimension
{
    private const float MillimetersPerInch = 25.4f;

    /// <summary>
    /// Pixels per inch; the painters set it to the scale that fits the sketch into its area.
    /// </summary>
    public static float PixelsPerInch = 1f;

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
        return InchValue;
    }

    public float Value() { return value; }

    /// <summary>
    /// The length in inches.
    /// </summary>
    public float InchValue
    {
        get
        {
            switch (unit)
            {
                case DimensionUnit.Millimeter: return value / MillimetersPerInch;
                case DimensionUnit.Pixel: return value / PixelsPerInch;
                default: return value;
            }
        }
    }

    public Dimension Copy()
    {
        return new Dimension(value, unit);
    }


    #region Inches

    public float ToInches() { return InchValue; }
    public float Inches() { return InchValue; }
    public float Length() { return InchValue; }
    public float Scale() { return InchValue; }
    public float ToImperial() { return InchValue; }
    public float ConvertToImperial() { return InchValue; }
    public float PntSize() { return InchValue; }

    #endregion

    #region Millimetres

    public float ToMillimeters() { return InchValue * MillimetersPerInch; }
    public float ToMetric() { return ToMillimeters(); }

    #endregion

    #region Pixels

    public float ToPixels() { return InchValue * PixelsPerInch; }
    public float GetPixels() { return ToPixels(); }
    public float Pixels() { return ToPixels(); }
    public float Scaled() { return ToPixels(); }
    public float Dmeter() { return ToPixels(); }
    public float ConvertToMetric() { return ToPixels(); }
    public float DecimalValue { get { return ToPixels(); } }

    #endregion

    #region Static conversions

    /// <summary>
    /// Inches to pixels at the current scale.
    /// </summary>
    public static float ToPixels(float inches) { return inches * PixelsPerInch; }
    public static float InchesToPixels(float inches) { return ToPixels(inches); }
    public static float FromInches(float inches) { return ToPixels(inches); }
    public static float Scale(float inches) { return ToPixels(inches); }
    public static float Scaled(float inches) { return ToPixels(inches); }
    public static float ScaleToPixels(float inches) { return ToPixels(inches); }
    public static float ConvertToMetric(float inches) { return ToPixels(inches); }

    /// <summary>
    /// Millimetres to pixels at the current scale.
    /// </summary>
    public static float MillimetersToPixels(float millimeters) { return ToPixels(millimeters / MillimetersPerInch); }
    public static float MetricToPixels(float millimeters) { return MillimetersToPixels(millimeters); }

    /// <summary>
    /// Pixels to inches at the current scale.
    /// </summary>
    public static float FromPixels(float pixels) { return pixels / PixelsPerInch; }
    public static float ToUnits(float pixels) { return FromPixels(pixels); }
    public static float GetThickness(float pixels) { return FromPixels(pixels); }
    public static float ScaleLength(float pixels) { return FromPixels(pixels); }

    #endregion
}
