using System.Windows.Forms;

/// <summary>
/// Builds channel patterns and flag masks from the sequencing settings.
/// </summary>
public sealed class PatternBuilder
{
    /// <summary>
    /// Builds the channel pattern for the given settings.
    /// </summary>
    /// <param name="isQuadMode">Whether the quad channel mode is used.</param>
    /// <param name="standardCount">The number of standards, from 1 to 8.</param>
    /// <param name="stateIndex">The index the feature state is created from.</param>
    /// <param name="slotIndex">The one-based slot to check.</param>
    /// <param name="letter">The decoded letter.</param>
    /// <param name="lowerChannel">The last set channel among channels 1 to 4.</param>
    /// <param name="upperChannel">The last set channel among channels 5 to 8.</param>
    /// <param name="slots">The slot mask.</param>
    /// <param name="slotSet">Whether the checked slot is set.</param>
    /// <param name="status">-1 if the number of standards is out of range, otherwise 0.</param>
    public static void BuildPattern(
        bool isQuadMode,
        int standardCount,
        int stateIndex,
        int slotIndex,
        out char letter,
        out int lowerChannel,
        out int upperChannel,
        out FlagList slots,
        out bool slotSet,
        out int status)
    {
        bool[] flags;
        char mirroredLetter;
        FeatureFlags state;
        CalcMode mode;
        bool valid;
        int position = 1;
        // Every output is set before the range check, so the -1 path returns 'F', zero channels,
        // eight false slots and slotSet false.
        letter = 'F';
        lowerChannel = 0;
        upperChannel = 0;
        slots = new FlagList();
        slotSet = false;
        status = 0;

        if (standardCount < 1 || standardCount > 8)
        {
            status = -1;
            return;
        }
        mode = isQuadMode ? CalcMode.Quad : CalcMode.Straight;
        letter = SegmentCodec.ReadDecodedChar(mode, standardCount, out valid);
        // The slot mask is built from the mirrored letter, not the decoded one.
        mirroredLetter = SegmentCodec.MirrorSide(letter);
        slots = SegmentCodec.BuildSlotMask(mode, mirroredLetter, out valid);
        state = CreateState(stateIndex);
        // standardCount is passed as the index, and the mask always has eight entries.
        flags = BuildFlagMask(standardCount, state, mode);
        // Later positions overwrite earlier ones, so each output keeps the highest set channel in
        // its half, or 0 if none is set. Example: with flags 2 and 6 set, lowerChannel is 2 and
        // upperChannel is 6.
        while (position <= flags.Length)
        {
            if (flags[position - 1])
            {
                if (position < 5)
                {
                    lowerChannel = position;
                }
                else
                {
                    upperChannel = position;
                }
            }
            ++position;
        }
        // slotIndex is one-based and must lie within the mask, or the indexer throws
        // ArgumentOutOfRangeException.
        if (slots[slotIndex - 1])
        {
            slotSet = true;
        }
        else
        {
            slotSet = false;
        }
    }

    /// <summary>
    /// Creates the feature state for the index given.
    /// </summary>
    /// <param name="index">The index the state is created from.</param>
    public static FeatureFlags CreateState(int index)
    {
        FeatureFlags state = new FeatureFlags();

        // IsCollapsed is always true, and IsHighlighted and IsEnabled are never both true.
        // Example: 1 highlights, 3 leaves both off, and 4 or 0 enables. Negative odd indexes take
        // the odd branch, since -1 % 2 is -1.
        if (index == 1)
        {
            state.IsHighlighted = true;
            state.IsCollapsed = true;
            state.IsEnabled = false;
        }
        else if (index % 2 != 0)
        {
            state.IsHighlighted = false;
            state.IsCollapsed = true;
            state.IsEnabled = false;
        }
        else
        {
            state.IsHighlighted = false;
            state.IsCollapsed = true;
            state.IsEnabled = true;
        }

        return state;
    }

    /// <summary>
    /// Gets the flags of the channels used for the given index, state and mode.
    /// </summary>
    /// <param name="index">The index to map.</param>
    /// <param name="state">The feature state.</param>
    /// <param name="mode">The channel mode.</param>
    public static bool[] BuildFlagMask(int index, FeatureFlags state, CalcMode mode)
    {
        bool valid;
        bool[] flags = new bool[8];
        for (int position = 0; position < flags.Length; position++)
        {
            flags[position] = false;
        }
        if (state.IsHighlighted)
        {
            // CreateState never sets both flags, so this throws only for states built elsewhere.
            if (state.IsEnabled)
            {
                throw new SequenceException("The instrument is scheduled to be dual, yet the quad parameter is selected.");
            }
            if (state.IsCollapsed)
            {
                // The map results are one-based, and a value outside 1 to 8 throws
                // IndexOutOfRangeException. The pair of the index and the pair of its channel may
                // coincide, so one or two flags end up true.
                flags[SegmentCodec.MapPairIndex(mode, index, out valid) - 1] = true;
                flags[SegmentCodec.MapPairIndex(mode, SegmentCodec.MapChannelIndex(mode, index, out valid), out valid) - 1] = true;
            }
            else
            {
                flags[SegmentCodec.MapPairIndex(mode, index, out valid) - 1] = true;
            }
        }
        else if (state.IsEnabled)
        {
            flags[SegmentCodec.MapChannelIndex(mode, index, out valid) - 1] = true;
        }
        else
        {
            // Odd indexes other than 1 from CreateState end up here.
            flags[SegmentCodec.MapPairIndex(mode, SegmentCodec.MapChannelIndex(mode, index, out valid), out valid) - 1] = true;
        }
        return flags;
    }
}
