/*
 * Represents one selectable size: a millimetre length converted to a chosen unit and rounded to
 * two decimals, with an integer multiplier and a unit symbol from the string table. The
 * constructor is the only way to set Multiplier, UnitSymbol and Unit. Text and ToString render the
 * size as a whole number plus its symbol, or as one fixed string-table entry when the value is
 * zero or negative. That lets a placeholder entry share this type.
 */
using System;
using Measurements;

public class LengthSize
{
    private double _thickness;
    private Length _thicknessL;
    private int _windingNumber;
    private string _units;
    private LengthType _lengthType;
    public double Value
    {
        get { return _thickness; }
        set { _thickness = value; }
    }

    public Length Measure
    {
        get { return _thicknessL; }
        set { _thicknessL = value; }
    }

    public int Multiplier
    {
        get { return _windingNumber; }
        private set { _windingNumber = value; }
    }

    public string UnitSymbol
    {
        get { return _units; }
        private set { _units = value; }
    }

    public LengthType Unit
    {
        get { return _lengthType; }
        private set { _lengthType = value; }
    }

    public string Text
    {
        get { return ToString(); }
    }

    private LengthSize() // Hide the default constructor
    {

    }
    public LengthSize(double size, int multiplier, LengthType lengthType)
    {
        // Conversion runs with MilliMeter as the other unit, so a MilliMeter lengthType, which is
        // what BuildSizeList passes, keeps the size as given.
        Value = Measurement<LengthType, Length>.Convert(LengthType.MilliMeter, lengthType, size);
        // Rounding happens before Measure is built, so Measure and Value hold the same number.
        Value = Math.Round(Value, 2);
        Measure = new Length(lengthType, Value);
        Multiplier = multiplier;
        Unit = lengthType;

        // A lengthType not listed here leaves UnitSymbol null, and ToString then prints the number
        // with no suffix.
        switch (lengthType)
        {
            case LengthType.Inch:
                UnitSymbol = StringTable.GetText2(89940);//"in";
                break;
            case LengthType.MilliMeter:
                UnitSymbol = StringTable.GetText2(89943);//"mm";
                break;
            case LengthType.Foot:
                UnitSymbol = StringTable.GetText2(89947);//"ft";
                break;
            case LengthType.Meter:
                UnitSymbol = StringTable.GetText2(89951);//"m";
                break;
            case LengthType.Kilometer:
                UnitSymbol = StringTable.GetText2(89954);//"km";
                break;
            case LengthType.Mile:
                UnitSymbol = StringTable.GetText2(89958);//"mi";
                break;
        }
    }

    public override string ToString()
    {
        if (this.Value > 0)
        {
            // Math.Round uses banker's rounding by default, so 2.5 shows as 2 and 3.5 as 4.
            return Math.Round(this.Value) + this.UnitSymbol;
        }
        else
        {
            return StringTable.GetText2(12355);//"Custom";
        }
    }


}
