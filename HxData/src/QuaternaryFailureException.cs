/// <summary>
/// Signals a warning-level failure; the default message is a verbatim literal, so the line break
/// inside it is part of the text.
/// </summary>
public class QuaternaryFailureException
    : BaseAppException
{
    public QuaternaryFailureException() : base(ErrorSeverity.Warning, @"group header error
cross setting information unreachable or invalid")
    {
    }

    public QuaternaryFailureException(string message) : base(ErrorSeverity.Warning, message)
    {
    }

    /// <summary>
    /// Passes no severity, so the level comes from the base overload rather than Warning.
    /// </summary>
    public QuaternaryFailureException(string message, System.Exception innerException) : base(message, innerException)
    {
    }
}
