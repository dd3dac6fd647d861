/// <summary>
/// How grave a BaseAppException is. The first members are general grades; the named ones after
/// them are the sizing and costing outcomes that handlers test for.
/// </summary>
public enum ErrorSeverity
{
    Error,
    Warning,
    Information,
    Critical,
    InternalError,
    OutOfScope,
    SIZING_WARNING,
    NTU_UPPERLIMIT_EXCEEDS,
    XL_PLATES,
    OSP_ERROR,
    USER_CANCELLED
}
