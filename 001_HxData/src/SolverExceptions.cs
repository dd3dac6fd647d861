using System;

/// <summary>
/// Raised when a segment solve ends with the streams' temperatures crossed: the colder outlet above
/// the hotter inlet, or the hotter outlet below the colder inlet.
/// </summary>
public class ConvergenceException : Exception
{
    public ConvergenceException()
    {
    }

    public ConvergenceException(string message)
        : base(message)
    {
    }
}

/// <summary>
/// Raised when a stream's outlet moves the wrong way for its side (a hot stream warming or a cold
/// one cooling).
/// </summary>
public class InvalidStateException : Exception
{
}
