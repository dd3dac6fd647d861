/// <summary>
/// An input control whose entered value can be applied (FluidInputPanel copies EnteredValue to
/// AppliedValue) and that reports whether it holds an error (ActionButton stays inactive then).
/// </summary>
public interface ApplyEventArgs
{
    object AppliedValue { get; set; }

    object EnteredValue { get; }

    bool HasError();
}

/// <summary>A view that tells whether its flag (its dirty state) is set.</summary>
public interface FlagChangedEventArgs
{
    bool IsSet { get; }
}
