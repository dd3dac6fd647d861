using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Sequencing helper functions.
/// </summary>
public static class IndexQueries 
{
    /// <summary>
    /// Finds the one-based position of the last grain that holds the highest value.
    /// </summary>
    /// <param name="grains">The list of grains.</param>
    /// <returns>The one-based position of the last grain with the highest value, or 0 for an empty list.</returns>
    public static int CountNonZeroChannels(List<SessionOptions> grains)
    {
        // FindLastIndex never calls the predicate on an empty list, so Max is not reached and the
        // result is 0. Max is evaluated again for each grain. Example: values 3, 7, 2, 7 give 4.
        return grains.FindLastIndex(item => item.Priority == grains.Max(grain => grain.Priority)) + 1;
    }

    /// <summary>
    /// Finds the last index of a grain with the given value.
    /// </summary>
    /// <param name="value">The value to look for.</param>
    /// <param name="grains">The list of grains.</param>
    /// <returns>The zero-based index, or -1 if no grain has the value.</returns>
    public static int FindLastIndexOfSin(int value, List<SessionOptions> grains)
    {
        // Zero-based, unlike FindSinPosition, which is one-based.
        return grains.FindLastIndex(grain => grain.Priority == value);
    }

    /// <summary>
    /// Gets the letter for the given index from the two layouts: the first character for even indexes, the last one for odd indexes.  Returns Z if the index lies outside the layouts.
    /// </summary>
    /// <param name="index">The index to resolve.</param>
    /// <param name="layouts">The two layouts to look in.</param>
    public static char ResolveSymbol(int index, RecordHeader[] layouts)
    {
        // Only the first layout's Sequence is checked, and the array must hold at least two layouts.
        if (index < layouts[0].Sequence)
        {
            return 'Z';
        }
        // The upper bound is the larger Length alone, not Sequence plus Length.
        if (index <= Math.Max(layouts[0].Length, layouts[1].Length))
        {
            // Example: with lengths 4 and 6, index 5 falls in the second layout and, being odd,
            // gives its Suffix. Index 4 gives the first layout's Prefix.
            return index <= layouts[0].Length ? index % 2 == 0 ? layouts[0].Prefix : layouts[0].Suffix : index % 2 == 0 ? layouts[1].Prefix : layouts[1].Suffix;
        }
        return 'Z';
    }

    /// <summary>
    /// Maps the given letter to its sequencing code.
    /// </summary>
    /// <param name="letter">The letter in question.</param>
    public static char MapLetterCode(char letter)
    {
        // The match is case-sensitive, so lowercase letters reach the default and return a space.
        switch (letter)
        {
            case 'B':
            case 'C':
            case 'E':
            case 'G':
                return 'H';
            case 'K':
                return 'L';
            case 'L':
                return 'L';
            case 'R':
            case 'S':
                return 'L';
            default:
                return ' ';
        }
    }

    /// <summary>
    /// Counts the grains that come before the first grain with a value of zero.
    /// </summary>
    /// <param name="grains">List of the grains to be counted.</param>
    /// <returns>The number of leading grains with a non-zero value.</returns>
    public static int CountNonZeroSegments(List<SessionOptions> grains)
    {
        // Starting at 1 and subtracting 1 at the end gives 0 for an empty list. Negative values
        // count as non-zero. Example: 5, 3, 0, 9 gives 2.
        int index = 1; foreach (var grain in grains)
        {
            if (grain.Priority != 0)
            {
                index += 1;
            }
            else
            {
                break;
            }
        }
        return index - 1;
    }

    /// <summary>
    /// Counts the data points that come before the first data point with a value of zero.
    /// </summary>
    /// <param name="points">The data points to be counted.</param>
    public static int CountNonZeroChannels(List<RouteSettings> points)
    {
        // This counts the same way as CountNonZeroSegments, on Rank.
        int index = 1; foreach (var point in points)
        {
            if (point.Rank != 0)
            {
                index += 1;
            }
            else
            {
                break;
            }
        }
        return index - 1;
    }

    /// <summary>
    /// Counts the standards plot data points that come before the first data point with a value of zero.
    /// </summary>
    /// <param name="plotData">The standards plot data points to be counted.</param>
    public static int CountNonZeroChannels(List<Route> plotData)
    {
        // This counts the same way as CountNonZeroSegments, on Ordinal.
        int index = 1; foreach (var plotPoint in plotData)
        {
            if (plotPoint.Ordinal != 0)
            {
                index += 1;
            }
            else
            {
                break;
            }
        }
        return index - 1;
    }

    /// <summary>
    /// Returns the one-based position of the first grain with the given value.  Returns 0 if it is not there.
    /// </summary>
    /// <param name="value">The value to look for.</param>
    /// <param name="grains">The list of grains.</param>
    public static int FindSinPosition(int value, List<SessionOptions> grains)
    {
        // The result is one-based, so 0 can mean "not found".
        int index; if ((index = grains.FindIndex(grain => grain.Priority == value)) >= 0)
        {
            return index + 1;
        }
        return 0;
    }

    /// <summary>
    /// Sorts the provided list.
    /// </summary>
    /// <param name="data">The list to sort.</param>
    public static void SortBySin(ref List<SessionOptions> data)
    {
        // The list is sorted in place. List.Sort is not stable, so records with equal values may
        // change order.
        data.Sort(new SinComparer());
    }

    /// <summary>
    /// Orders records by value, with zero values first.
    /// </summary>
    private sealed class SinComparer : Comparer<SessionOptions>
    {
        public override int Compare(SessionOptions x, SessionOptions y)
        {
            // This check comes first so that two zeros compare equal.
            if (x.Priority == y.Priority)
            {
                return 0;
            }
            if (x.Priority != 0 && y.Priority != 0)
            {
                return x.Priority.CompareTo(y.Priority);
            }
            // This is reached only when exactly one value is zero. Zero sorts before every
            // non-zero value, negatives included. Example: -2, 5, 0 sorts to 0, -2, 5.
            return x.Priority != 0 ? 1 : -1;
        }
    }
}

/// <summary>
/// A list that starts with two session states.
/// </summary>
public class PairList : List<SessionState2>
{
    /// <summary>
    /// Count is 2 right after construction, because the capacity alone would leave it at 0.
    /// </summary>
    public PairList() : base(2)
    {
        for (int index = 0; index < 2; index++)
        {
            Add(new SessionState2());
        }
    }

    /// <summary>
    /// Gets the count of the list.
    /// </summary>
    public int ItemCount { get { return Count; } }
    /// <summary>
    /// Gets the end of the list.
    /// </summary>
    public int LastIndex(int index)
    {
        // The argument is ignored. The result is -1 once the list is emptied.
        return Count - 1;
    }

    /// <summary>
    /// Gets the start of the list.
    /// </summary>
    public int FirstIndex(int index)
    {
        return 0;
    }
}

/// <summary>
/// A list of eight flags that all start as false.
/// </summary>
public class FlagList : List<bool>
{
    /// <summary>
    /// Count is 8 right after construction, because the capacity alone would leave it at 0.
    /// </summary>
    public FlagList() : base(8)
    {
        for (int index = 0; index < 8; index++)
        {
            Add(false);
        }
    }

    /// <summary>
    /// Gets the count of the list.
    /// </summary>
    public int ItemCount { get { return Count; } }
    /// <summary>
    /// Gets the end of the list.
    /// </summary>
    public int LastIndex(int index)
    {
        return Count - 1;
    }

    /// <summary>
    /// Gets the start of the list.
    /// </summary>
    public int FirstIndex(int index)
    {
        return 0;
    }
}

/// <summary>
/// A list of eight integers that all start as zero.
/// </summary>
public class IntList : List<int>
{
    /// <summary>
    /// Count is 8 right after construction, because the capacity alone would leave it at 0.
    /// </summary>
    public IntList() : base(8)
    {
        for (int index = 0; index < 8; index++)
        {
            Add(0);
        }
    }

    /// <summary>
    /// Gets the count of the list.
    /// </summary>
    public int ItemCount { get { return Count; } }
    /// <summary>
    /// Gets the end of the list.
    /// </summary>
    public int LastIndex(int index)
    {
        return Count - 1;
    }

    /// <summary>
    /// Gets the start of the list.
    /// </summary>
    public int FirstIndex(int index)
    {
        return 0;
    }
}

/// <summary>
/// A list of channel descriptors.
/// </summary>
public class NodeList : List<ChannelDescriptor>
{
    public NodeList()
    {
    }

    /// <summary>
    /// Gets the end of the list.
    /// </summary>
    public int LastIndex(int index)
    {
        // NodeList starts empty, so this returns -1 until items are added.
        return Count - 1;
    }

    /// <summary>
    /// Gets the start of the list.
    /// </summary>
    public int FirstIndex(int index)
    {
        return 0;
    }
}

/// <summary>
/// Exception that stops the operation when the sequencing settings conflict.
/// </summary>
internal sealed class SequenceException : Exception
{
    public SequenceException() : base() {}
    public SequenceException(String message) : base(message) {}
    public SequenceException(String message, Exception innerException)
        : base(message, innerException) { }
}

/// <summary>
/// Helper class to provide functions for the instrument enumerator.
/// </summary>
public static partial class ModelExtensions
{
    public static bool IsDeltaFormat(this Sequencing.Model model)
    {
        // This reads the third character of the enum member name and compares it case-sensitively.
        // A name shorter than three characters throws IndexOutOfRangeException. An undefined value
        // is read as its number in text.
        return
        model.ToString()[2] == 'D';
    }

    public static bool IsPulseFormat(this Sequencing.Model model)
    {
        return
        model.ToString()[2] == 'P';
    }

    public static bool IsDeltaAtSecond(this Sequencing.Model model)
    {
        // This reads the second character, with the same length rule.
        return
        model.ToString()[1] == 'D';
    }

    public static T GetDigitValue<T>(this char digit) where T : IConvertible
    {
		// GetNumericValue returns -1 for a character that is not numeric.
		double value = Char.GetNumericValue(digit);
        // For integer types a fractional value is rounded, so 0.5 becomes 0. Converting -1 to an
        // unsigned type throws OverflowException.
        return (T)Convert.ChangeType(value, typeof(T));
    }
}
