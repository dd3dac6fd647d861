using System;

/// <summary>
/// A calculation that cannot go on, with the code that tells why.
/// </summary>
public class CalculationException2 : Exception
{
    public CalculationException2(ErrorCode code, string message)
        : base(message)
    {
        Code = code;
    }

    public ErrorCode Code { get; private set; }
}
