/*
 * Choices and outcomes for a custom message box: the icon, the button set, the button pressed, the
 * single buttons, and what a timeout yields.
 */
namespace CustomForms
{
    public enum CustomMessageBoxIcon
    {
        None,
        Asterisk,
        Error,
        Exclamation,
        Hand,
        Information,
        Question,
        Warning
    }

    public enum CustomMessageBoxButtons
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel,
        CommitRollback
    }

    /// <summary>
    /// After OK = 0 each result is its own power of two, but the numbering differs from
    /// CustomMessageBoxButton. Button Commit is 64, and cast to this type that reads as Timeout.
    /// </summary>
    public enum CustomMessageBoxResult
    {
        OK = 0,
        Cancel = 1,
        Yes = 2,
        No = 4,
        Abort = 8,
        Retry=16,
        Ignore=32,
        Timeout=64,
        NotSet=128,
        Commit=256,
        Rollback=512,
        SaveResponse=1024
    }

    public enum CustomMessageBoxButton
    {
        OK = 0,
        Cancel = 1,
        Yes = 2,
        No = 4,
        Abort = 8,
        Retry = 16,
        Ignore = 32,
        Commit = 64,
        Rollback = 128,
        SaveResponse = 256
    }

    public enum TimeoutResult
    {
        Default,
        Cancel,
        Timeout
    }
}
