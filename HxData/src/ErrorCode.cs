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
/// Construction kinds and shapes that the sizing rules tell apart. The platecoil's five styles
/// are numbered 1 to 5 (a style's number less one is its place in the style list) and stand under
/// the names of each reader: the style list's (FixDp...), the pass tables' (Kind), the pressure
/// profile's (Type) and the style hints' (Rectangular...).
/// </summary>
public enum ErrorCode2
{
    Kind1 = 1,
    Kind2,
    Kind3,
    Kind4,
    Kind5,
    Type1 = Kind1,
    Type2 = Kind2,
    Type5 = Kind5,
    Rectangular = Kind1,
    Elliptic = Kind2,
    Oval = Kind3,
    Slot = Kind4,
    Octagon = Kind5,
    Depth24 = 6,
    StackHeight72,
    WidthSingle,
    FixDpDepth2Length = Kind1,
    FixDpDepth2Frontal = Kind2,
    FixDpLengthFrontal = Kind3,
    FixDepth2LengthFrontal = Kind4,
    FixDepth1Depth2OrLengthFrontal = Kind5
}
