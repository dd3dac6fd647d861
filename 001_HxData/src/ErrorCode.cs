/// <summary>
/// Severity and kind of a calculation message or failure.
/// </summary>
public enum ErrorCode
{
    NA,
    info,
    warning,
    serious,
    NotFound,
    BadData,
    Busy,
    InputOptionsError,
    InvalidInput,
    InvalidData,
    Cancelled,
    CalculationFailed,
    SettingLimitExceeded,
    ProcessCalcResponseFault,
    OutOfRange,
    OptErr,
    NotConverged,
    ModularConstructionFailed,
    ModelErr,
    InterupptErr,
    InsufficientNozzles,
    InputErr,
    Exception
}

/// <summary>
/// Construction kinds and shapes that the sizing rules tell apart.
/// </summary>
public enum ErrorCode2
{
    Kind1,
    Kind2,
    Kind3,
    Kind4,
    Kind5,
    Type1,
    Type2,
    Type5,
    Rectangular,
    Elliptic,
    Oval,
    Slot,
    Octagon,
    Depth24,
    StackHeight72,
    WidthSingle,
    FixDpDepth2Length,
    FixDpDepth2Frontal,
    FixDpLengthFrontal,
    FixDepth2LengthFrontal,
    FixDepth1Depth2OrLengthFrontal
}
