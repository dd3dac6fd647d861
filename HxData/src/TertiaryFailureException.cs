/// <summary>
/// Signals a warning-level failure; the default message is a verbatim literal spanning two lines.
/// </summary>
public class TertiaryFailureException
    : BaseAppException
{
    public TertiaryFailureException() : base(ErrorSeverity.Warning, @"group header error
x-locator information unreachable or invalid")
    {
    }

    public TertiaryFailureException(string message) : base(ErrorSeverity.Warning, message)
    {
    }

    /// <summary>
    /// Passes no severity, so the level comes from the base overload rather than Warning.
    /// </summary>
    public TertiaryFailureException(string message, System.Exception innerException) : base(message, innerException)
    {
    }
}
