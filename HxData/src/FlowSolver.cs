/*
 * Works out where the hot and cold inlets and outlets sit on an eight-slot board from a list of
 * port codes, then writes each slot's 1-based number into an output list. Solve calls FillBoard
 * and then RecordPositions. FillBoard first has TraceChain pair each inlet code with an outlet
 * code reachable through PatternBuilder's arms. It then marks every other slot that holds a port
 * code as Invalid. Finally it asks ChooseFlow to pick a flow type for each of those slots from
 * what the board already holds.
 */
using System;

public static class FlowSolver
{
    /// <summary>
    /// Codes compared against entries of the codes list; FillBoard treats PortReserved the same as
    /// the four ports when marking leftover slots Invalid.
    /// </summary>
    const int PortHotInlet = 1;
    const int PortHotOutlet = 2;
    const int PortColdInlet = 3;
    const int PortColdOutlet = 4;
    const int PortReserved = 5;

    /// <summary>
    /// Reads codes at indices 0 to 7 and writes positions at indices 0 to 7; an entry whose flow
    /// type never lands on the board keeps the value it came in with.
    /// </summary>
    public static void Solve(int hotPasses, int coldPasses, bool useSecondary, IntList codes, ref IntList positions)
    {
        Sequencing.tFlwType[] board = new Sequencing.tFlwType[8];
        int hotInlet;
        int hotOutlet;
        int coldInlet;
        int coldOutlet;
        // The four out values are not used here; only the filled board is passed on.
        FlowSolver.FillBoard(ref board, hotPasses, coldPasses, useSecondary, codes, out hotInlet, out hotOutlet, out coldInlet, out coldOutlet);
        FlowSolver.RecordPositions(board, ref positions);
    }

    /// <summary>
    /// Maps each of eight flow types to a fixed output index and stores its 1-based slot number
    /// there, so a board slot at index 2 with HotOutlet1 yields positions[2] = 3.
    /// </summary>
    internal static void RecordPositions(Sequencing.tFlwType[] board, ref IntList positions)
    {
        for (int i = 0; i < board.Length; i++)
        {
            Sequencing.tFlwType flwType = board[i];
            switch (flwType)
            {
                case Sequencing.tFlwType.HotInlet1:
                    // If the same flow type occupies two slots, the higher slot is written last
                    // and wins.
                    positions[0] = i + 1;
                    break;

                case Sequencing.tFlwType.HotInlet2:
                    positions[1] = i + 1;
                    break;

                case Sequencing.tFlwType.HotOutlet1:
                    positions[2] = i + 1;
                    break;

                case Sequencing.tFlwType.HotOutlet2:
                    positions[3] = i + 1;
                    break;

                case Sequencing.tFlwType.ColdInlet1:
                    positions[4] = i + 1;
                    break;

                case Sequencing.tFlwType.ColdInlet2:
                    positions[5] = i + 1;
                    break;

                case Sequencing.tFlwType.ColdOutlet1:
                    positions[6] = i + 1;
                    break;

                case Sequencing.tFlwType.ColdOutlet2:
                    positions[7] = i + 1;
                    break;
                // Any other board value leaves positions untouched.
                default:
                    break;
            }
        }
    }

    internal static void FillBoard(
      ref Sequencing.tFlwType[] board,
      int hotPasses,
      int coldPasses,
      bool useSecondary,
      IntList codes,
      out int hotInlet,
      out int hotOutlet,
      out int coldInlet,
      out int coldOutlet)
    {
        int j;
        int[] k;
        int m;
        hotInlet = 0;
        hotOutlet = 0;
        coldInlet = 0;
        coldOutlet = 0;

        // Only the first eight codes are copied, matching the eight board slots.
        FlowSolver.TraceChain(useSecondary, true, hotPasses, coldPasses, PortHotInlet, PortHotOutlet, PortColdInlet, PortColdOutlet,
            ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet, new int[8]
        {
      codes[0],
      codes[1],
      codes[2],
      codes[3],
      codes[4],
      codes[5],
      codes[6],
      codes[7]
        });
        // TraceChain returns 1-based slots, hence the minus one; it must have found all four,
        // because a value left at 0 would index -1 and throw IndexOutOfRangeException.
        board[hotInlet - 1] = Sequencing.tFlwType.HotInlet1;
        board[hotOutlet - 1] = Sequencing.tFlwType.HotOutlet1;
        board[coldInlet - 1] = Sequencing.tFlwType.ColdInlet1;
        board[coldOutlet - 1] = Sequencing.tFlwType.ColdOutlet1;

        // A slot whose code is a port code but which TraceChain did not place becomes Invalid so
        // the pass below resolves it; slots with other codes stay as they are.
        for (j = 0; j < codes.ItemCount; ++j)
        {
            switch (codes[j])
            {
                case PortHotInlet:
                case PortHotOutlet:
                case PortColdInlet:
                case PortColdOutlet:
                case PortReserved:
                    if (board[j] != Sequencing.tFlwType.ftNone)
                        break;
                    board[j] = Sequencing.tFlwType.Invalid;
                    break;
            }
        }

        // Index 0 is hot and index 1 is cold, matching the side order ChooseFlow loops over.
        k = new int[2] { hotPasses, coldPasses };
        // The board is changed in place, so a type chosen for an earlier slot is visible to
        // ChooseFlow for later slots.
        for (m = 0; m < board.Length; ++m)
        {
            if (board[m] == Sequencing.tFlwType.Invalid)
                board[m] = FlowSolver.ChooseFlow(board, k, m + 1, useSecondary);
        }
    }

    /// <summary>
    /// Scans positions 1 to 8 for the hot and cold inlet codes. For each hit it checks the arms
    /// PatternBuilder returns for a slot holding the matching outlet code.
    /// </summary>
    internal static void TraceChain(
      bool useSecondary,
      bool option,
      int hotPasses,
      int coldPasses,
      int hotInletCode,
      int hotOutletCode,
      int coldInletCode,
      int coldOutletCode,
      ref int hotInlet,
      ref int hotOutlet,
      ref int coldInlet,
      ref int coldOutlet,
      int[] codes)
    {
        // Each new match overwrites the ref results, so the highest matching position wins.
        for (int index1 = 1; index1 <= 8; ++index1)
        {
            int fragmentSel;
            int hiRightArm;
            int hoRightArm;
            int hoLeftArm;
            int hiLeftArm;
            bool preStationOn;
            // The flags are created afresh on each pass, so marks set for one position are not
            // seen when a later position is checked.
            bool[] flag = new bool[8];
            FlagList direct = new FlagList();
            int num1 = codes[index1 - 1];
            int num2 = hotInletCode;
            if (num1 == num2 && !flag[index1 - 1])
            {
                // The next position wraps, so position 8 pairs with 1 and position 3 with 4.
                fragmentSel = index1 == 8 ? 1 : index1 + 1;
                PatternBuilder.BuildPattern(useSecondary, index1, hotPasses, fragmentSel, out char _, out hiRightArm, out hiLeftArm, out direct, out preStationOn, out int _);
                // The right arm is tried before the left; an arm of 0 or less means there is no
                // arm.
                if (hiRightArm > 0 && !flag[hiRightArm - 1] && codes[hiRightArm - 1] == hotOutletCode)
                {
                    hotInlet = index1;
                    hotOutlet = hiRightArm;
                    flag[hotInlet - 1] = true;
                    flag[hotOutlet - 1] = true;
                }
                else if (hiLeftArm > 0 && !flag[hiLeftArm - 1] && codes[hiLeftArm - 1] == hotOutletCode)
                {
                    hotInlet = index1;
                    hotOutlet = hiLeftArm;
                    flag[hotInlet - 1] = true;
                    flag[hotOutlet - 1] = true;
                }
            }
            else if (codes[index1 - 1] == coldInletCode && !flag[index1 - 1])
            {
                // Same search as the hot branch, using coldPasses and the cold codes; a slot only
                // reaches here when its code is not the hot inlet code.
                fragmentSel = index1 == 8 ? 1 : index1 + 1;
                PatternBuilder.BuildPattern(useSecondary, index1, coldPasses, fragmentSel, out char _, out hoRightArm, out hoLeftArm, out direct, out preStationOn, out int _);
                if (hoRightArm > 0 && !flag[hoRightArm - 1] && codes[hoRightArm - 1] == coldOutletCode)
                {
                    coldInlet = index1;
                    coldOutlet = hoRightArm;
                    flag[coldInlet - 1] = true;
                    flag[coldOutlet - 1] = true;
                }
                else if (hoLeftArm > 0 && !flag[hoLeftArm - 1] && codes[hoLeftArm - 1] == coldOutletCode)
                {
                    coldInlet = index1;
                    coldOutlet = hoLeftArm;
                    flag[coldInlet - 1] = true;
                    flag[coldOutlet - 1] = true;
                }
            }
        }
    }

    /// <summary>
    /// Picks a flow type for one 1-based position by looking at the slots linked to it. It tries
    /// the hot side first and then the cold side, and returns the first type found.
    /// </summary>
    internal static Sequencing.tFlwType ChooseFlow(
      Sequencing.tFlwType[] board,
      int[] passes,
      int position,
      bool useSecondary)
    {
        Sequencing.tFlwType tFlwType = Sequencing.tFlwType.ftNone;
        Sequencing.tFlwType tFlwType2 = Sequencing.tFlwType.ftNone;
        // The mode is only used in the multi-pass branch.
        CalcMode mode = !useSecondary ? CalcMode.Primary : CalcMode.Secondary;
        int nextPosition = position == 8 ? 1 : position + 1;
        FlagList pattern = new FlagList();
        int num1 = 0;
        int num2 = 0;
        bool direct = false;
        for (int side = 0; side < passes.Length; ++side)
        {
            char prefix = side == 0 ? 'H' : 'C';
            // Builds member names from string table entries formatted with the side prefix;
            // Enum.Parse throws if a formatted name is not a tFlwType member.
            Sequencing.tFlwType tFlwType1 = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format(StringTable.GetString(109724), prefix));
            tFlwType2 = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format(StringTable.GetString(109732), prefix));
            if (passes[side] <= 1)
            {
                PatternBuilder.BuildPattern(useSecondary, position, passes[side], nextPosition, out char _, out int right, out int left, out pattern, out bool _, out int _);
                // Positions 1 to 4 check the right arm first and positions 5 to 8 the left arm
                // first, e.g. position 3 tests right then left, and position 6 tests left then
                // right.
                num2 = position < 5 ? right : left;
                num1 = position < 5 ? left : right;
            }
            else
            {
                // With more than one pass there is a single linked slot from MapPairIndex and no
                // second candidate; direct is not read afterwards.
                num2 = SegmentCodec.MapPairIndex(mode, position, out direct);
                num1 = 0;
            }
            // Priority order: first candidate against the first type, then the first candidate
            // against the second type, then the same two checks on the second candidate.
            if (num2 > 0 && board[num2 - 1] == tFlwType1)
                tFlwType = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format(StringTable.GetString(109740), prefix));
            else if (num2 > 0 && board[num2 - 1] == tFlwType2)
                tFlwType = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format(StringTable.GetString(109748), prefix));
            else if (num1 > 0 && board[num1 - 1] == tFlwType1)
                tFlwType = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format(StringTable.GetString(109740), prefix));
            else if (num1 > 0 && board[num1 - 1] == tFlwType2)
                tFlwType = (Sequencing.tFlwType)Enum.Parse(typeof(Sequencing.tFlwType), string.Format(StringTable.GetString(109748), prefix));
            // A result from the hot side stops the loop, so the cold side is only consulted when
            // the hot side found nothing.
            if (tFlwType != Sequencing.tFlwType.ftNone)
                break;
        }
        // Returns ftNone when neither side's linked slots hold a matching type, and that value
        // goes back onto the board.
        return tFlwType;
    }
}
