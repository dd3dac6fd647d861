/*
 * Signals a warning-level failure; the parameterless form takes its default message from the
 * project resources instead of a literal.
 */
using IxdeTec.Properties;

public class PrimaryFailureException
    : BaseAppException
{
    public PrimaryFailureException()
        : base(ErrorSeverity.Warning, Resources.CrossCalculationException)
    {
    }

    public PrimaryFailureException(string message)
        : base(ErrorSeverity.Warning, message)
    {
    }

    /// <summary>
    /// Unlike the other constructors, this one passes no severity, so the level comes from the base
    /// overload.
    /// </summary>
    public PrimaryFailureException(string message, System.Exception innerException)
        : base(message, innerException)
    {
    }
}
