/*
 * Signals a warning-level failure; the parameterless form takes its default message from the
 * project resources.
 */
using IxdeTec.Properties;

public class QuinaryFailureException
    : BaseAppException
{
    public QuinaryFailureException()
        : base(ErrorSeverity.Warning, Resources.ZeroFromToException)
    {
    }

    public QuinaryFailureException(string message)
        : base(ErrorSeverity.Warning, message)
    {
    }

    /// <summary>
    /// Unlike the other constructors, this one passes no severity, so the level comes from the base
    /// overload.
    /// </summary>
    public QuinaryFailureException(string message, System.Exception innerException)
        : base(message, innerException)
    {
    }
}
