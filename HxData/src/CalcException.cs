using System;

/// <summary>
/// How a calculation failure is handled: Error drops the one candidate and keeps the message,
/// Fatal ends the whole sizing.
/// </summary>
public enum CalcFailureKind
{
    Fatal,
    Error
}

/// <summary>
/// A failure inside an exchanger calculation.
/// </summary>
public class CalcException : Exception
{
    public CalcException(string message)
        : this(message, CalcFailureKind.Fatal)
    {
    }

    public CalcException(string message, CalcFailureKind kind)
        : base(message)
    {
        Kind = kind;
    }

    public CalcFailureKind Kind { get; private set; }
}
