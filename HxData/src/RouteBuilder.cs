/*
 * Turns four coded segments into at most two locked slots. FillSlots drives the flow. SumSegments
 * totals the segment lengths per leading letter H, M or L. BuildCell reduces those totals to a
 * two-character class, and FillSlots then fills slots[0] and slots[1] from that class. All methods
 * are static and share no state.
 */
using Sequencing;

public sealed class RouteBuilder
{
    /// <summary>
    /// Only the first character of each code counts, and an empty code makes the index throw
    /// IndexOutOfRangeException. Characters other than uppercase H, M or L add nothing. Example:
    /// codes H, M, H, X with lengths 2, 3, 4, 5 give highTotal 6, mediumTotal 3 and lowTotal 0.
    /// </summary>
    public static void SumSegments(
        string firstCode,
        string secondCode,
        string thirdCode,
        string fourthCode,
        int firstLength,
        int secondLength,
        int thirdLength,
        int fourthLength,
        out int highTotal,
        out int mediumTotal,
        out int lowTotal)
    {
        Segment[] segments = new Segment[4];
        segments[0].Code = firstCode[0];
        segments[0].Length = firstLength;
        segments[1].Code = secondCode[0];
        segments[1].Length = secondLength;
        segments[2].Code = thirdCode[0];
        segments[2].Length = thirdLength;
        segments[3].Code = fourthCode[0];
        segments[3].Length = fourthLength;

        highTotal = 0;
        mediumTotal = 0;
        lowTotal = 0;

        for (int index = 0; index < segments.Length; index++)
        {
            char code = segments[index].Code;
            if (code == 'H')
            {
                highTotal =
                    highTotal
                    +
                    segments[index].Length;
            }
            else
            {
                switch (code)
                {
                    case 'L':
                        lowTotal =
                            lowTotal
                            +
                            segments[index].Length;
                        break;

                    case 'M':
                        mediumTotal =
                            mediumTotal
                            +
                            segments[index].Length;
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Low is tested after high, so when both are positive First ends as 'L'. Second is 'P' when
    /// medium is positive beside high or low, and 'F' otherwise. Medium alone gives 'M','F', and
    /// all zeros leave two spaces. Example: (5, 0, 2) gives 'L','F'.
    /// </summary>
    public static CharPair BuildCell(
        int high,
        int medium,
        int low)
    {
        CharPair cell = new CharPair();

        cell.First = ' ';
        cell.Second = ' ';

        if (high > 0)
        {
            cell.First = 'H';
            if (medium > 0)
            {
                cell.Second = 'P';
            }
            else
            {
                cell.Second = 'F';
            }
        }

        if (low > 0)
        {
            cell.First = 'L';
            if (medium > 0)
            {
                cell.Second = 'P';
            }
            else
            {
                cell.Second = 'F';
            }
        }

        if (medium > 0 && high == 0 && low == 0)
        {
            cell.First = 'M';
            cell.Second = 'F';
        }

        return cell;
    }

    /// <summary>
    /// slots needs at least two elements. Only indices 0 and 1 are written, and every path below
    /// sets both of them.
    /// </summary>
    public static void FillSlots(
        string firstCode,
        string secondCode,
        string thirdCode,
        string fourthCode,
        int firstLength,
        int secondLength,
        int thirdLength,
        int fourthLength,
        int totalLength,
        ref RecordHeader[] slots)
    {
        int highTotal = 0;
        int mediumTotal = 0;
        int lowTotal = 0;
        int splitPoint = 0;

        CharPair cell;
        int isOdd;

        slots[0].IsLocked = false;
        slots[0].Sequence = 0;
        slots[0].Length = 0;
        slots[0].Prefix = ' ';
        slots[0].Suffix = ' ';
        slots[1].IsLocked = false;
        slots[1].Sequence = 0;
        slots[1].Length = 0;
        slots[1].Prefix = ' ';
        slots[1].Suffix = ' ';

        SumSegments(
            firstCode,
            secondCode,
            thirdCode,
            fourthCode,
            firstLength,
            secondLength,
            thirdLength,
            fourthLength,
            out highTotal,
            out mediumTotal,
            out lowTotal);

        cell = BuildCell(highTotal, mediumTotal, lowTotal);

        // Without 'P', medium is not present beside high or low, so only slot 0 is locked, with
        // Sequence 1 and Length totalLength, and slot 1 stays cleared.
        if 
        (
            cell.Second != 'P'
        )
        {
            if (cell.First == 'H' || cell.First == 'L')
            {
                slots[0].IsLocked = true;
                slots[0].Sequence = 1;
                slots[0].Length = totalLength;
                slots[0].Suffix = cell.First;
                slots[0].Prefix = cell.First;
                slots[1].IsLocked = false;
                slots[1].Sequence = 0;
                slots[1].Length = 0;
                slots[1].Suffix = ' ';
                slots[1].Prefix = ' ';
                return;
            }

            // Reached for 'M','F' (medium only) and for two spaces (all totals zero).
            slots[0].IsLocked = true;
            slots[0].Sequence = 1;
            slots[0].Length = totalLength;
            slots[0].Suffix = 'H';
            slots[0].Prefix = 'L';
            slots[1].IsLocked = false;
            slots[1].Sequence = 0;
            slots[1].Length =
                0;
            slots[1].Suffix = ' ';
            slots[1].Prefix = ' ';
            return;
        }

        // From here on Second is 'P'. First 'L' means low and medium are present, with or without
        // high, and is handled in this block. First 'H' means high and medium are present without
        // low.
        if 
        (
            cell.First != 'H'
        )
        {
            int mediumLength = mediumTotal;
            // The parity of mediumTotal only swaps slot 0's boundary letters: even gives Prefix
            // 'H' and Suffix 'L', odd gives the reverse. Example: medium 3 and total 10 give slot
            // 0 Sequence 1, Length 3 and slot 1 Sequence 4, Length 10.
            if (mediumLength % 2 == 0)
            {
                slots[0].IsLocked = true;
                slots[0].Sequence = 1;
                slots[0].Prefix = 'H';
                slots[0].Suffix = 'L';
                slots[0].Length = mediumLength;

                slots[1].IsLocked = true;
                slots[1].Sequence = mediumLength + 1;
                slots[1].Prefix = 'L';
                slots[1].Suffix = 'L';
                slots[1].Length = totalLength;
            }
            else
            {
                slots[0].IsLocked = true;
                slots[0].Sequence = 1;
                slots[0].Suffix = 'H';
                slots[0].Prefix = 'L';
                slots[0].Length = mediumLength;

                slots[1].IsLocked = true;
                slots[1].Sequence = mediumLength + 1;
                slots[1].Prefix = 'L';
                slots[1].Suffix = 'L';
                slots[1].Length = totalLength;
            }
            return;
        }

        // Example: total 10 and medium 4 give splitPoint 7, so slot 0 gets Length 6 and slot 1
        // gets Sequence 7, the two meeting at consecutive positions.
        splitPoint = totalLength - mediumTotal + 1;
        isOdd =
            (
                (splitPoint % 2 == 0)
            )
            ? 0
            : 1;

        // An even splitPoint (total 11 and medium 4 give 8) gives slot 1 Prefix 'L', Suffix 'H',
        // and an odd one gives Prefix 'H', Suffix 'L'. Slot 0 is 'H' on both ends either way.
        if 

        (isOdd == 0)
        {
            slots[0].IsLocked = true;
            slots[0].Sequence = 1;
            slots[0].Prefix = 'H';
            slots[0].Suffix = 'H';
            slots[0].Length = splitPoint - 1;

            slots[1].IsLocked = true;
            slots[1].Sequence = splitPoint;
            slots[1].Prefix = 'L';
            slots[1].Suffix = 'H';
            slots[1].Length = totalLength;
        }
        else
        {
            slots[0].IsLocked = true;
            slots[0].Sequence = 1;
            slots[0].Suffix = 'H';
            slots[0].Prefix = 'H';
            slots[0].Length = splitPoint - 1;

            slots[1].IsLocked = true;
            slots[1].Sequence = splitPoint;
            slots[1].Prefix = 'H';
            slots[1].Suffix = 'L';
            slots[1].Length = totalLength;
        }
    }
}
