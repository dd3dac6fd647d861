/// <summary>
/// Pairs a value with an enabled flag, both fixed at construction; the implicit conversion to T
/// returns Value whatever IsEnabled holds.
/// </summary>
public class PhaseInput<T>
{
    public PhaseInput( T value, bool isEnabled )
    {
        this.Value = value;
        IsEnabled = isEnabled;
    }

    public T Value
    {
        get;
        private set;
    }

    public bool IsEnabled
    {
        get;
        private set;
    }

    public static implicit operator T( PhaseInput<T> phaseInputValue )
    {
        return phaseInputValue.Value;
    }
}
