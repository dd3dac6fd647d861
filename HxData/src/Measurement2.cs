using System;

using Measurements;

public class Measurement2
{
    #region Fields

    /// <summary>
    /// 25.4 mm times this factor gives about 1.0 inch.
    /// </summary>
    private const float MM_TO_INCH = 0.03937008f;

    /// <summary>
    /// Shared by every instance; changing UnitScale changes all later conversions.
    /// </summary>
    private static float mmpix = 5F;

    private float _value;

    private DimensionUnit _type;

    #endregion Fields

    public Measurement2(float value, DimensionUnit type)
    {
        _value = value;
        _type = type;
    }

    #region Properties

    public static float UnitScale
    {
        get
        {
            return mmpix;
        }
        set
        {
            mmpix = value;
        }
    }

    /// <summary>
    /// The globally measured value of this Element.
    /// </summary>
    public float Magnitude
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
        }
    }

    /// <summary>
    /// Tells us what type this element represents - maybe, referred to,
    /// only for developers.
    /// </summary>
    public DimensionUnit UnitKind
    {
        get
        {
            return _type;
        }
    }

    #endregion Properties

    #region Methods

    public float ToDisplayValue()
    {
        switch (UnitKind)
        {
            case DimensionUnit.mmpix: return ScaleDown(Magnitude);
            case DimensionUnit.mm: return MillimetersToInches(Magnitude);
            case DimensionUnit.pix: return Magnitude;
            // Any unit not listed converts to 0.
            default: return 0F;
        }
    }

    public float ToNativeValue()
    {
        switch (UnitKind)
        {
            // Divides by the scale, then treats the result as inches and converts it to
            // millimetres.
            case DimensionUnit.mmpix: return ConvertScaledToInches(Magnitude);
            case DimensionUnit.mm: return Magnitude;
            case DimensionUnit.pix: return InchesToMillimeters(Magnitude);
            default: return 0F;
        }
    }

    public float ToAlternateValue()
    {
        switch (UnitKind)
        {
            case DimensionUnit.mmpix: return Magnitude;
            case DimensionUnit.mm: return ConvertInchesToScaled(Magnitude);
            case DimensionUnit.pix: return ScaleUp(Magnitude);
            default: return 0F;
        }
    }

    public static float ScaleUp(float a)
    {
        double y = (double)(mmpix * a);
        return (float)y;
    }

    public static int ScaleUpInt(int a)
    {
        // The result is truncated: with a scale of 2.5, 3 becomes 7, not 7.5.
        int y = (int)(mmpix * a);
        return y;
    }

    public static float ScaleDown(float meas)
    {
        // A scale of zero makes this return infinity or NaN rather than throwing.
        double val = Convert.ToDouble(meas / mmpix);
        return (float)val;
    }

    /// <summary>
    /// assumes a is in mm
    /// </summary>
    public static float MillimetersToInches(float a)
    {
        return a * MM_TO_INCH;
    }

    /// <summary>
    /// assume a is in inch
    /// </summary>
    public static float InchesToMillimeters(float a)
    {
        return a / MM_TO_INCH;
    }

    /// <summary>
    /// Assumes a is in mm
    /// </summary>
    public static float ConvertInchesToScaled(float a)
    {
        return ScaleUp(MillimetersToInches(a));
    }

    /// <summary>
    /// assume a is not measure in the real unit
    /// </summary>
    public static float ConvertScaledToInches(float a)
    {
        return InchesToMillimeters(ScaleDown(a));
    }

    /// <summary>
    /// Make a 'deep' copy of this object.
    /// </summary>
    /// <returns>A deep copy of this object.</returns>
    public Measurement2 Clone()
    {
        // Copies value and unit only; the scale is static and stays shared.
        return new Measurement2(_value, _type);
    }

    #region Cast operators

    public static implicit operator Measurement2(Length length)
    {
        // Always stored as millimetres, whatever unit the source length used.
        float value = Convert.ToSingle(length.Convert(LengthType.MilliMeter));
        return new Measurement2(value, DimensionUnit.mm);
    }

    public static implicit operator Length(Measurement2 length)
    {
        // The native value is always read as millimetres.
        return new Length(LengthType.MilliMeter, (double)length.ToNativeValue());
    }

    #endregion
    #endregion
}
