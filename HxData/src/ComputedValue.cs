/// <summary>
/// A value read from an input together with whether the user entered it (HasValue) or it was
/// computed or left as the control's default.
/// </summary>
public struct ComputedValue<T>
{
    public ComputedValue(T value, bool hasValue)
        : this()
    {
        Value = value;
        HasValue = hasValue;
    }

    public T Value { get; private set; }

    public bool HasValue { get; private set; }

    public static explicit operator T(ComputedValue<T> computed)
    {
        return computed.Value;
    }
}
