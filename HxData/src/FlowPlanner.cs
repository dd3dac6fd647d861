/*
 * Works out which of eight ports carries each hot and cold flow, then records each flow's 1-based
 * port number. Compute runs ResolveSlots, which pairs inlet codes with outlet codes through
 * MarkCandidates and marks the remaining coded ports for resolution. PickFlowType then gives each
 * marked port a second inlet or outlet role, based on neighbours that already hold primary roles.
 * ApplyFlows turns the finished per-port flow array into per-flow positions. The eight-entry flows
 * array is the shared state, so pairing must finish before PickFlowType reads it. CounterSet is a
 * separate holder of four counters.
 */
using System;

public static class FlowPlanner
{
    /// <summary>
    /// Port codes as they appear in codes; ApplyFlows also uses them as offsets into positions.
    /// </summary>
    const int HotInlet = 1;
    const int HotOutlet = 2;
    const int ColdInlet = 3;
    const int ColdOutlet = 4;
    const int OpenPort = 5;

    /// <summary>
    /// codes needs at least eight entries, one per port, and positions at least eight slots. The
    /// paired hot and cold port numbers found by ResolveSlots are not passed on; only the flows
    /// array is.
    /// </summary>
    public static void Compute(int hotPasses, int coldPasses, bool horizontal, IntList codes, ref IntList positions)
    {
        Sequencing.tFlwType[] flows = new Sequencing.tFlwType[8];
        int hotIn, hotOut, coldIn, coldOut;
        ResolveSlots(ref flows, hotPasses, coldPasses, horizontal, codes, out hotIn, out hotOut, out coldIn, out coldOut);
        ApplyFlows(flows, ref positions);
    }

    /// <summary>
    /// Inverts the per-port array so each flow type gets the 1-based number of the port holding it,
    /// in positions order HI1, HI2, HO1, HO2, CI1, CI2, CO1, CO2 (indexes 0 to 7). If two ports
    /// hold the same type, the later port wins. Positions for types that no port holds are left
    /// untouched, and ports still ftNone or Invalid write nothing.
    /// </summary>
    internal static void ApplyFlows(Sequencing.tFlwType[] flows, ref IntList positions)
    {
        for (int index = 0; index < flows.Length; index++)
        {
            switch (flows[index])
            {
                case Sequencing.tFlwType.ftHI1:
                    positions[HotInlet - 1] = index + 1;
                    break;
                case Sequencing.tFlwType.ftHI2:
                    positions[HotOutlet - 1] = index + 1;
                    break;
                case Sequencing.tFlwType.ftHO1:
                    positions[ColdInlet - 1] = index + 1;
                    break;
                case Sequencing.tFlwType.ftHO2:
                    positions[ColdOutlet - 1] = index + 1;
                    break;
                case Sequencing.tFlwType.ftCI1:
                    positions[OpenPort - 1] = index + 1;
                    break;
                case Sequencing.tFlwType.ftCI2:
                    // OpenPort is 5, so this case and the next two write indexes 5, 6 and 7.
                    positions[OpenPort] = index + 1;
                    break;
                case Sequencing.tFlwType.ftCO1:
                    positions[OpenPort + 1] = index + 1;
                    break;
                case Sequencing.tFlwType.ftCO2:
                    positions[OpenPort + 2] = index + 1;
                    break;
            }
        }
    }

    /// <summary>
    /// Fills flows in three passes. The out values give the 1-based ports of the paired hot and
    /// cold inlet and outlet, or 0 where no pair was found.
    /// </summary>
    internal static void ResolveSlots(ref Sequencing.tFlwType[] flows, int hotPasses, int coldPasses, bool horizontal, IntList codes, out int hotIn, out int hotOut, out int coldIn, out int coldOut)
    {
        int index;
        hotIn = 0;
        hotOut = 0;
        coldIn = 0;
        coldOut = 0;
        // Only the first eight codes are passed, so codes must hold at least eight.
        MarkCandidates(horizontal, true, hotPasses, coldPasses, HotInlet, HotOutlet, ColdInlet, ColdOutlet, ref hotIn, ref hotOut, ref coldIn, ref coldOut, new int[] { codes[0], codes[1], codes[2], codes[3], codes[4], codes[5], codes[6], codes[7] });
        // A stream left unpaired by MarkCandidates keeps index 0 and is not written here, so
        // the loops below give its coded ports a role.
        if (hotIn > 0) flows[hotIn - 1] = Sequencing.tFlwType.ftHI1;
        if (hotOut > 0) flows[hotOut - 1] = Sequencing.tFlwType.ftHO1;
        if (coldIn > 0) flows[coldIn - 1] = Sequencing.tFlwType.ftCI1;
        if (coldOut > 0) flows[coldOut - 1] = Sequencing.tFlwType.ftCO1;
        // Example: if codes[2] is ColdInlet but no cold outlet was paired with it, flows[2] is
        // still ftNone here and becomes Invalid, which marks it for PickFlowType. Codes outside 1
        // to 5 are left alone.
        for (index = 0; index < codes.ItemCount; index++)
        {
            switch (codes[index])
            {
                case HotInlet:
                case HotOutlet:
                case ColdInlet:
                case ColdOutlet:
                case OpenPort:
                    if (flows[index] == Sequencing.tFlwType.ftNone) flows[index] = Sequencing.tFlwType.Invalid;
                    break;
            }
        }
        // Hot passes come first, so PickFlowType tries the hot stream before the cold one. A
        // marked port for which no rule matches gets ftNone back, so it ends unassigned rather
        // than Invalid.
        int[] passes = new int[] { hotPasses, coldPasses };
        for (int slot = 0; slot < flows.Length; slot++)
        {
            if (flows[slot] != Sequencing.tFlwType.Invalid) continue;
            flows[slot] = PickFlowType(flows, passes, slot + 1, horizontal);
        }
    }

    /// <summary>
    /// Scans ports 1 to 8 for inlet codes and pairs each with an outlet code among the two
    /// candidate ports that BuildPattern gives for that port and pass count, taking first before
    /// second. A port with the hot inlet code is only tried as hot; any other port is tried as a
    /// cold inlet. Each new pair overwrites the earlier values, so the last pair found per stream
    /// is the result, and the ref values stay as given when none is found.
    /// </summary>
    internal static void MarkCandidates(bool horizontal, bool fullCheck, int hotPasses, int coldPasses, int hotInCode, int hotOutCode, int coldInCode, int coldOutCode, ref int hotIn, ref int hotOut, ref int coldIn, ref int coldOut, int[] codes)
    {
        for (int slot = 1; slot <= 8; slot++)
        {
            bool[] used = new bool[8];
            FlagList flags = new FlagList();
            int next, first, second, extra;
            char symbol;
            bool found;
            if ((codes[slot - 1] == hotInCode) && !used[slot - 1])
            {
                // Port 8 wraps around to port 1 as the next port.
                next = (slot == 8) ? 1 : slot + 1;
                PatternBuilder.BuildPattern(horizontal, slot, hotPasses, next, out symbol, out first, out second, out flags, out found, out extra);
                if ((first > 0) && !used[first - 1] && (codes[first - 1] == hotOutCode))
                {
                    hotIn = slot;
                    hotOut = first;
                    used[hotIn - 1] = true;
                    used[hotOut - 1] = true;
                }
                else if ((second > 0) && !used[second - 1] && (codes[second - 1] == hotOutCode))
                {
                    hotIn = slot;
                    hotOut = second;
                    used[hotIn - 1] = true;
                    used[hotOut - 1] = true;
                }
                // Skips the cold check for a port that carries the hot inlet code, whether or not
                // it was paired.
                continue;
            }

            if ((codes[slot - 1] != coldInCode) || used[slot - 1]) continue;
            next = (slot == 8) ? 1 : slot + 1;
            PatternBuilder.BuildPattern(horizontal, slot, coldPasses, next, out symbol, out first, out second, out flags, out found, out extra);
            if ((first > 0) && !used[first - 1] && (codes[first - 1] == coldOutCode))
            {
                coldIn = slot;
                coldOut = first;
                used[coldIn - 1] = true;
                used[coldOut - 1] = true;
            }
            else if ((second > 0) && !used[second - 1] && (codes[second - 1] == coldOutCode))
            {
                coldIn = slot;
                coldOut = second;
                used[coldIn - 1] = true;
                used[coldOut - 1] = true;
            }
        }
    }

    /// <summary>
    /// Chooses a second role for one 1-based port by looking at neighbour ports that already hold
    /// primary roles. It tries the hot stream, then the cold one, and returns ftNone if neither
    /// matches.
    /// </summary>
    internal static Sequencing.tFlwType PickFlowType(Sequencing.tFlwType[] flows, int[] passes, int slot, bool horizontal)
    {
        Sequencing.tFlwType secondMatch, firstMatch;
        int near, far;
        FlagList flags = new FlagList();
        CalcMode mode = (horizontal) ? CalcMode.Horizontal : CalcMode.Vertical;
        int next = (slot == 8) ? 1 : slot + 1;
        int extra;
        char side, symbol;
        int first, second;
        Sequencing.tFlwType result = Sequencing.tFlwType.ftNone;
        bool secondFound = false;
        bool found;
        for (int stream = 0; stream < passes.Length; stream++)
        {
            if (stream == 0)
            {
                side = 'H';
            }
            else
            {
                side = 'C';
            }
            // The enum names are built from the side letter, giving ftHO1 and ftHI1 for hot and
            // ftCO1 and ftCI1 for cold.
            firstMatch = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format("ft{0}O1", side));
            secondMatch = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format("ft{0}I1", side));
            // With more than one pass, only a single neighbour, taken from the second table, is
            // checked.
            if (passes[stream] > 1)
            {
                near = SymbolDecoder.LookupSecondTable(mode, slot, out secondFound);
                far = 0;
            }
            else
            {
                PatternBuilder.BuildPattern(horizontal, slot, passes[stream], next, out symbol, out first, out second, out flags, out found, out extra);
                // Ports 1 to 4 take BuildPattern's first candidate as near, and ports 5 to 8 take
                // its second. Example: if BuildPattern gave first 6 and second 2 for port 3, near
                // is 6; with flows[5] at ftHO1, the result is ftHI2.
                near = (slot < OpenPort) ? first : second;
                far = (slot < OpenPort) ? second : first;
            }

            // A port across a channel from the stream's outlet is its second inlet, one across
            // from its inlet its second outlet. Near matches beat far matches. Within each,
            // firstMatch is checked before secondMatch.
            if ((near > 0) && (flows[near - 1] == firstMatch))
            {
                result = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format("ft{0}I2", side));
            }
            else if ((near > 0) && (flows[near - 1] == secondMatch))
            {
                result = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format("ft{0}O2", side));
            }
            else if ((far > 0) && (flows[far - 1] == firstMatch))
            {
                result = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format("ft{0}I2", side));
            }
            else if ((far > 0) && (flows[far - 1] == secondMatch))
            {
                result = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format("ft{0}O2", side));
            }

            // Stops at the first stream that gives a role, so a hot match hides any cold one.
            if (result != Sequencing.tFlwType.ftNone) break;
        }
        return result;
    }
}

/// <summary>
/// Holds four public counters, all set to zero when created.
/// </summary>
public class CounterSet
{
    public int PrimaryCount;
    public int SecondaryCount;
    public int TertiaryCount;
    public int QuaternaryCount;

    public CounterSet()
    {
        this.PrimaryCount = 0;
        this.SecondaryCount = 0;
        this.TertiaryCount = 0;
        this.QuaternaryCount = 0;
    }
}
