/*
 * Signals a warning-level failure; the parameterless form takes its default message from the
 * project resources.
 */
using IxdeTec.Properties;

public class SenaryFailureException
    : BaseAppException
{
    public SenaryFailureException()
        : base(ErrorSeverity.Warning, Resources.XLocatorDataTypeException)
    {
    }

    public SenaryFailureException(string message)
        : base(ErrorSeverity.Warning, message)
    {
    }

    /// <summary>
    /// Unlike the other constructors, this one passes no severity, so the level comes from the base
    /// overload.
    /// </summary>
    public SenaryFailureException(string message, System.Exception innerException)
        : base(message, innerException)
    {
    }
}
