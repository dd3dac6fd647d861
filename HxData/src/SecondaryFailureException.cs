/*
 * Signals a failure at Error rather than Warning severity; the parameterless form takes its
 * default message from the project resources.
 */
using IxdeTec.Properties;

public class SecondaryFailureException
    : BaseAppException
{
    public SecondaryFailureException()
        : base(ErrorSeverity.Error, Resources.CheckSheetDataGroupNamesTransposedException)
    {
    }

    public SecondaryFailureException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }

    /// <summary>
    /// Passes no severity, so the level comes from the base overload rather than Error.
    /// </summary>
    public SecondaryFailureException(string message, System.Exception innerException)
        : base(message, innerException)
    {
    }
}
