/*
 * Wraps a four-position flag array, building it empty, from four booleans or as a copy of a given
 * array. Flags, GetFlags and the implicit conversion to bool[] all hand out the internal array
 * itself, so changes through them alter the set, while Clone and conversion from bool[] copy.
 */
using System;

/// <summary>
/// Piercing settings.
/// </summary>
public class FlagSet
{
    private bool[] _piercing;

    public FlagSet()
    {
        this._piercing = new bool[4];
    }

    public FlagSet(bool[] piercing)
    {
        this._piercing = (bool[])piercing.Clone();
    }

    public FlagSet(bool three, bool lb, bool rb, bool ru)
    {
        this._piercing = new bool[] { three, lb, rb, ru };
    }

    public bool[] Flags
    {
        get { return _piercing; }
        // The setter stores the given array without copying it.
        set { _piercing = value; }
    }

    public bool this[int i]
    {
        get { return Flags[i]; }
        set { Flags[i] = value; }
    }

    public int FlagCount
    {
        get { return Flags.Length; }
    }

    /// <summary>
    /// 是否全Open
    /// </summary>
    /// <returns></returns>
    public bool HasAnyFlag()
    {
        // Returns true only when every flag is set, and true for an empty array.
        bool notOpen = true;

        for (int i = 0; i < _piercing.Length; i++)
        {
            notOpen = notOpen && _piercing[i];
        }

        return notOpen;
    }

    public bool[] GetFlags()
    {
        return _piercing;
    }

    public FlagSet Clone()
    {
        return new FlagSet(_piercing);
    }

    public static implicit operator bool[] (FlagSet piercing)
    {
        return piercing._piercing;
    }

    public static implicit operator FlagSet(bool[] piercing)
    {
        return new FlagSet(piercing);
    }
}
