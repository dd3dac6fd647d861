using System;

/// <summary>
/// How a calculation failure is handled: Error drops the one candidate and keeps the message,
/// Fatal ends the whole sizing.
/// </summary>
public enum acj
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
        : this(message, acj.Fatal)
    {
    }

    public CalcException(string message, acj kind)
        : base(message)
    {
        wmi = kind;
    }

    public acj wmi { get; private set; }
}
