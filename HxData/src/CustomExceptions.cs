/*
 * Defines an exception hierarchy rooted in BaseAppException, which adds a settable Severity to
 * Exception so that one catch of the base type gives access to Severity for any subclass. Most
 * subclasses offer three constructors. The parameterless one stores a fixed severity and takes its
 * message from StringTable.tne with a fixed key. The message one keeps the same severity with
 * caller text. The inner-exception one chains to the two-argument base form and stores no
 * severity.
 */
using System;

/// <summary>
/// Generic Custom Exception Type for HX Sizing
/// </summary>
public class BaseAppException : Exception
{
    /// <summary>
    /// Only this constructor sets Information. The message-only and inner-exception constructors leave
    /// Severity at the enum's zero value.
    /// </summary>
    public BaseAppException()
        : base()
    {
        Severity = ErrorSeverity.Information;
    }
    public BaseAppException(string message)
        : base(message)
    {
    }
    public BaseAppException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
    /// <summary>
    /// The subclasses' parameterless and message constructors all chain to this overload, so
    /// whatever severity a subclass picks is stored here.
    /// </summary>
    public BaseAppException(ErrorSeverity severity, string message)
        : base(message)
    {
        this.Severity = severity;
    }
    /// <summary>
    /// This is the only overload that sets both a severity and an inner exception; the two-argument
    /// wrapping form leaves Severity unset.
    /// </summary>
    public BaseAppException(ErrorSeverity severity, string message, Exception innerException)
        : base(message, innerException)
    {
        this.Severity = severity;
    }

    /// <summary>
    /// The public setter lets any holder of the exception change the severity a constructor stored,
    /// for example after catching and before rethrowing.
    /// </summary>
    public ErrorSeverity Severity { get; set; }
}

/// <summary>
/// Like most subclasses below, it uses Error and a StringTable message when built without
/// arguments, and Error with the caller's text when given a message.
/// </summary>
public class ServiceUnavailableException : BaseAppException
{
    /// <summary>
    /// The key passed to StringTable.tne is fixed for each class, so the default text is whatever
    /// that table holds for the key.
    /// </summary>
    public ServiceUnavailableException()
        : base(ErrorSeverity.Error, StringTable.tne(86401))
    {
    }
    public ServiceUnavailableException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    /// <summary>
    /// Chains to base(message, innerException) with no severity, so a wrapping
    /// ServiceUnavailableException reports the enum's zero value rather than Error.
    /// </summary>
    public ServiceUnavailableException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class RequestFailedException : BaseAppException
{
    public RequestFailedException()
        : base(ErrorSeverity.Error, StringTable.tne(86573))
    {
    }
    public RequestFailedException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public RequestFailedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class ResourceMissingException : BaseAppException
{
    public ResourceMissingException()
        : base(ErrorSeverity.Error, StringTable.tne(86612))
    {
    }
    public ResourceMissingException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public ResourceMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class AccessDeniedException : BaseAppException
{
    public AccessDeniedException()
        : base(ErrorSeverity.Error, StringTable.tne(86657))
    {
    }
    public AccessDeniedException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public AccessDeniedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class QuotaExceededException : BaseAppException
{
    public QuotaExceededException()
        : base(ErrorSeverity.Error, StringTable.tne(86685))
    {
    }
    public QuotaExceededException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public QuotaExceededException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class ConnectionLostException : BaseAppException
{
    public ConnectionLostException()
        : base(ErrorSeverity.Error, StringTable.tne(86734))
    {
    }
    public ConnectionLostException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public ConnectionLostException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class ProtocolViolationException : BaseAppException
{
    public ProtocolViolationException()
        : base(ErrorSeverity.Error, StringTable.tne(86774))
    {
    }
    public ProtocolViolationException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public ProtocolViolationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class DataCorruptionException : BaseAppException
{
    public DataCorruptionException()
        : base(ErrorSeverity.Error, StringTable.tne(86814))
    {
    }
    public DataCorruptionException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public DataCorruptionException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class TimeoutExpiredException : BaseAppException
{
    public TimeoutExpiredException()
        : base(ErrorSeverity.Error, StringTable.tne(86869))
    {
    }
    public TimeoutExpiredException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public TimeoutExpiredException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

/// <summary>
/// Has no parameterless constructor, so a message must always be supplied; the text is also copied
/// into msg for the Message override.
/// </summary>
public class CustomMessageException : BaseAppException
{
    /// <summary>
    /// Both constructors overwrite this field, so Message returns exactly the string passed in,
    /// including null.
    /// </summary>
    string msg = string.Empty;

    public CustomMessageException(string message)
        : base(ErrorSeverity.Error, message)
    {
        // Assigned after the base constructor has already stored the same text, so Message and the
        // base message start out equal.
        msg = message;
    }
    public CustomMessageException(string message, Exception innerException)
        : base(message, innerException)
    {
        msg = message;
    }

    /// <summary>
    /// Reads the stored field instead of the base class's Message, so the reported text is the
    /// caller's string unchanged.
    /// </summary>
    public override string Message
    {
        get
        {
            return msg;
        }
    }
}

/// <summary>
/// Same shape as CustomMessageException: two constructors only, Error severity unless an inner
/// exception is passed, and a Message override returning the stored string.
/// </summary>
public class DetailedMessageException : BaseAppException
{
    string msg = string.Empty;

    public DetailedMessageException(string message)
        : base(ErrorSeverity.Error, message)
    {
        msg = message;
    }
    public DetailedMessageException(string message, Exception innerException)
        : base(message, innerException)
    {
        msg = message;
    }

    public override string Message
    {
        get
        {
            return msg;
        }
    }
}

public class InvalidInputException : BaseAppException
{
    public InvalidInputException()
        : base(ErrorSeverity.Error, StringTable.tne(87167))
    {
    }
    public InvalidInputException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public InvalidInputException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class OperationNotSupportedException : BaseAppException
{
    public OperationNotSupportedException()
        : base(ErrorSeverity.Error, StringTable.tne(87206))
    {
    }
    public OperationNotSupportedException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public OperationNotSupportedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

/// <summary>
/// Its parameterless and message constructors store Critical rather than Error.
/// FatalStateException, HardwareFaultException, StorageFullException, SyncFailureException and
/// ShutdownException do the same.
/// </summary>
public class CriticalFailureException : BaseAppException
{
    public CriticalFailureException()
        : base(ErrorSeverity.Critical, StringTable.tne(87260))
    {
    }
    public CriticalFailureException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    public CriticalFailureException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class ParseFailureException : BaseAppException
{
    public ParseFailureException()
        : base(ErrorSeverity.Error, StringTable.tne(87300))
    {
    }
    public ParseFailureException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public ParseFailureException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class EncodingException : BaseAppException
{
    public EncodingException()
        : base(ErrorSeverity.Error, StringTable.tne(87377))
    {
    }
    public EncodingException(string message)
        : base(ErrorSeverity.Error, message)
    {
    }
    public EncodingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class FatalStateException : BaseAppException
{
    public FatalStateException()
        : base(ErrorSeverity.Critical, StringTable.tne(87406))
    {
    }
    public FatalStateException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    public FatalStateException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class HardwareFaultException : BaseAppException
{
    public HardwareFaultException()
        : base(ErrorSeverity.Critical, StringTable.tne(87445))
    {
    }
    public HardwareFaultException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    public HardwareFaultException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class LimitReachedException : BaseAppException
{
    public LimitReachedException()
        : base(ErrorSeverity.Error, StringTable.tne(87483))
    {
    }
    public LimitReachedException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    public LimitReachedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class StorageFullException : BaseAppException
{
    public StorageFullException()
        : base(ErrorSeverity.Critical, StringTable.tne(87531))
    {
    }
    public StorageFullException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    public StorageFullException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class SyncFailureException : BaseAppException
{
    public SyncFailureException()
        : base(ErrorSeverity.Critical, StringTable.tne(87573))
    {
    }
    public SyncFailureException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    public SyncFailureException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

/// <summary>
/// The only subclass whose parameterless and message constructors store Warning.
/// </summary>
public class NotificationException2 : BaseAppException
{
    public NotificationException2()
        : base(ErrorSeverity.Warning, StringTable.tne(87615))
    {
    }
    public NotificationException2(string message)
        : base(ErrorSeverity.Warning, message)
    {
    }
    /// <summary>
    /// Wrapping another exception skips Warning as well, leaving Severity at the enum's zero value.
    /// </summary>
    public NotificationException2(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class ShutdownException : BaseAppException
{
    public ShutdownException()
        : base(ErrorSeverity.Critical, StringTable.tne(87656))
    {
    }
    public ShutdownException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    public ShutdownException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

public class LicenseExpiredException : BaseAppException
{
    public LicenseExpiredException()
        : base(ErrorSeverity.Error, StringTable.tne(87931))
    {
    }
    public LicenseExpiredException(string message)
        : base(ErrorSeverity.Critical, message)
    {
    }
    /// <summary>
    /// In every subclass, passing an inner exception bypasses the severity the other constructors
    /// store, so code that relies on Severity must not assume it from the type alone.
    /// </summary>
    public LicenseExpiredException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
