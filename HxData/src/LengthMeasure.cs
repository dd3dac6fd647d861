/*
 * Converts a millimetre length into the chosen unit and rounds it to two places. It stores that
 * value with a short unit symbol, the drop-list index and a Measurements.Length built from it.
 * ToString shows the value as a whole number with the symbol, or "empty" when the value is not
 * positive.
 */
using System;

public class LengthMeasure // general class for a length and text for the note
{
    /// <summary>
    /// Holds the converted value in the unit given by Unit, whatever that unit is.
    /// </summary>
    double dInInches;
    Measurements.Length oMeasurement;
    int iChoiceIndex;
    string sAbbrev;
    Measurements.LengthType oType;

    private LengthMeasure() { }

    public LengthMeasure(double dLength, int iDropListIndex, Measurements.LengthType oItemType)
    {
        // Rounded to two places, so a converted 1234.567 is stored as 1234.57.
        Value = Math.Round(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.MilliMeter, oItemType, dLength), 2);
        // A LengthType not listed here leaves UnitSymbol null, and ToString then prints only the
        // number.
        switch (oItemType)
        {
            case Measurements.LengthType.Inch:
                {
                    UnitSymbol = "i"; break;
                }
            case Measurements.LengthType.MilliMeter:
                {
                    UnitSymbol = "mm"; break;
                }
            case Measurements.LengthType.Foot:
                {
                    UnitSymbol = "ft"; break;
                }
            case Measurements.LengthType.Meter:
                {
                    UnitSymbol = "m"; break;
                }
            case Measurements.LengthType.Kilometer:
                {
                    UnitSymbol = "km"; break;
                }
            case Measurements.LengthType.Mile:
                {
                    UnitSymbol = "mi"; break;
                }
        }

        Quantity = iDropListIndex;
        Unit = oItemType;
        // Built after Value is set, so it carries the rounded, converted number.
        Measurement = new Measurements.Length(oItemType, Value);
    }


    public double Value
    {
        get { return dInInches; }
        set { dInInches = value; }
    }

    public Measurements.Length Measurement
    {
        get { return oMeasurement; }
        set { oMeasurement = value; }
    }

    public int Quantity
    {
        get { return iChoiceIndex; }
        private set { iChoiceIndex = value; }
    }

    public string UnitSymbol
    {
        get { return sAbbrev; }
        private set { sAbbrev = value; }
    }

    public Measurements.LengthType Unit
    {
        get { return oType; }
        private set { oType = value; }
    }

    public string Display
    {
        get { return this.ToString(); }
    }

    public override string ToString()
    {
        // Math.Round uses banker's rounding, so 12.5 with "ft" gives "12ft" and 12.57 gives
        // "13ft"; zero or negative gives "empty".
        if (Value > 0)
            return Math.Round(Value) + sAbbrev;
        return "empty"; ;
    }

}
