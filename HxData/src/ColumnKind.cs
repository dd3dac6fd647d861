/// <summary>What a NumericTextBox accepts.</summary>
public enum ColumnKind
{
    Default,
    Any,
    Integer,
    Double,
    Decimal
}

/// <summary>What a numeric editing cell accepts (AnyText, Integer, Decimal, Number) or how it aligns (Left, Right).</summary>
public enum Alignment2
{
    AnyText,
    Integer,
    Decimal,
    Number,
    Left,
    Right
}
