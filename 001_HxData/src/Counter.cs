using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The counting and lookup helpers of the sequence planner, over its own records: the same rules
/// as IndexQueries applies to RecordOptions, LayoutInfo and the run records, here for
/// SessionOptions (by Priority), RecordHeader, Route (by Ordinal) and RouteSettings (by Rank).
/// </summary>
internal static class Counter
{
    /// <summary>Sorts the entries by priority, zero priorities first.</summary>
    public static void rrg(ref List<SessionOptions> data)
    {
        data.Sort(delegate (SessionOptions x, SessionOptions y)
        {
            if (x.Priority == y.Priority)
            {
                return 0;
            }
            if (x.Priority != 0 && y.Priority != 0)
            {
                return x.Priority.CompareTo(y.Priority);
            }
            return x.Priority != 0 ? 1 : -1;
        });
    }

    /// <summary>The number of leading entries with a non-zero priority.</summary>
    public static int rrg(List<SessionOptions> data)
    {
        int count = 0;
        while (count < data.Count && data[count].Priority != 0)
        {
            count++;
        }
        return count;
    }

    /// <summary>The number of leading rows with a non-zero ordinal.</summary>
    public static int rrg(List<Route> rows)
    {
        int count = 0;
        while (count < rows.Count && rows[count].Ordinal != 0)
        {
            count++;
        }
        return count;
    }

    /// <summary>The number of leading moves with a non-zero rank.</summary>
    public static int CountRoutes(List<RouteSettings> moves)
    {
        int count = 0;
        while (count < moves.Count && moves[count].Rank != 0)
        {
            count++;
        }
        return count;
    }

    /// <summary>The zero-based index of the last entry with the priority, or -1.</summary>
    public static int rrg(int priority, List<SessionOptions> data)
    {
        return data.FindLastIndex(entry => entry.Priority == priority);
    }

    /// <summary>
    /// The letter of a plate from the two headers: the first letter for even plates, the last for
    /// odd ones, from the first header up to its length and from the second beyond it; Z outside.
    /// </summary>
    public static char rrg(int plate, RecordHeader[] headers)
    {
        if (plate < headers[0].Sequence)
        {
            return 'Z';
        }
        if (plate <= Math.Max(headers[0].Length, headers[1].Length))
        {
            RecordHeader header = plate <= headers[0].Length ? headers[0] : headers[1];
            return plate % 2 == 0 ? header.Prefix : header.Suffix;
        }
        return 'Z';
    }

    /// <summary>The side (H or L) of a corner letter; a space for any other letter.</summary>
    public static char rrg(char letter)
    {
        switch (letter)
        {
            case 'B':
            case 'C':
            case 'E':
            case 'G':
                return 'H';
            case 'K':
            case 'L':
            case 'R':
            case 'S':
                return 'L';
            default:
                return ' ';
        }
    }

    /// <summary>The one-based position of the first entry with the priority, or 0.</summary>
    public static int rrh(int priority, List<SessionOptions> data)
    {
        return data.FindIndex(entry => entry.Priority == priority) + 1;
    }

    /// <summary>The one-based position of the last entry with the highest priority (0 when empty).</summary>
    public static int rrh(List<SessionOptions> data)
    {
        return data.FindLastIndex(entry => entry.Priority == data.Max(other => other.Priority)) + 1;
    }
}
