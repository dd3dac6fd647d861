using System.Collections.Generic;

/// <summary>
/// Two values of one exchanger, In for side 1 and Out for side 2, equal when both are equal.
/// </summary>
sealed class InOutPair<T0, T1>
{
    readonly T0 inValue;
    readonly T1 outValue;

    public InOutPair(T0 _in, T1 _out) { inValue = _in; outValue = _out; }

    public T0 In { get { return inValue; } }

    public T1 Out { get { return outValue; } }

    public override bool Equals(object value)
    {
        var cast = value as InOutPair<T0, T1>;
        return (cast != null)
            && EqualityComparer<T0>.Default.Equals(inValue, cast.inValue)
            && EqualityComparer<T1>.Default.Equals(outValue, cast.outValue);
    }

    public override int GetHashCode()
    {
        int hash = 1013904223;
        hash = hash * -1521134295 + EqualityComparer<T0>.Default.GetHashCode(inValue);
        hash = hash * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(outValue);
        return hash;
    }
}
