/// <summary>
/// Maps a two-valued mode and a position from 1 to 8 to a symbol, a partner position or a set of
/// eight flags. CalcMode gives many alias names to just two values, 0 and 1. Every method therefore
/// branches only on Standard or Alternate, and any other integer cast to CalcMode falls through to
/// failure. Range and mode errors are reported through the out flag, with 'F' or 99 returned as
/// filler, so callers must check failed before using the result. The methods are static and keep no
/// state between calls.
/// </summary>
public enum CalcMode : int
{
    Standard = 0,
    Alternate = 1,
    SS4 = Standard,
    SC4 = Alternate,
    Primary = Standard,
    Secondary = Alternate,
    Vertical = Standard,
    Horizontal = Alternate,
    Downflow = Standard,
    Upflow = Alternate,
    Single = Standard,
    Dual = Alternate,
    Straight = Standard,
    Crossed = Alternate,
    Quad = Alternate,
    Delta = Alternate,
    FullFlow = Alternate,
    HotPass = Alternate,
    ColdPass = Standard,
}

public sealed class SymbolDecoder
{
    /// <summary>
    /// Each text id is the sum of two constants, and both texts are fetched before the position
    /// check, so rejected positions still cost two lookups. Position p reads character p-1 of the
    /// text chosen by mode, so each text needs at least eight characters or the indexing throws.
    /// </summary>
    public static char GetSymbol(
        CalcMode mode,
        int position,
        out bool failed)
    {
        string firstTable;
        string secondTable;

        CalcMode selected;
        int textId;

        failed = false;

        textId = 61132;
        textId += 46995;
        firstTable = StringTable.GetText2(textId);

        textId = 66377;
        textId += 41759;
        secondTable = StringTable.GetText2(textId);

        if (position < 1)
        {
            failed = true;
            return 'F';
        }
        if (position > 8)
        {
            failed = true;
            return 'F';
        }

        selected = mode;
        switch (selected)
        {
            case CalcMode.Standard:
                {
                    return firstTable[position - 1];
                }

            case CalcMode.Alternate:
                {
                    return secondTable[position - 1];
                }
        }

        failed = true;
        return 'F';
    }

    /// <summary>
    /// Both tables hold the same values, so the mode only decides whether failure is reported.
    /// Positions 1-4 map to 5-8 and 5-8 map back to 1-4: for example, 2 gives 6 and 7 gives 3.
    /// </summary>
    public static int LookupFirstTable(
        CalcMode mode,
        int position,
        out bool failed)

    {
        int[] standardTable = 
            {
                5, 6, 7, 8, 1, 2, 3, 4
            };
        int[] alternateTable = 
            {
                5, 6, 7, 8, 1, 2, 3, 4
            };

        CalcMode selected = mode;

        failed = false;

        if (position < 1)
        {
            failed = true;
            return 99;
        }
        if (position > 8)
        {
            failed = true;
            return 99;
        }

        switch (selected)
        {
            case CalcMode.Standard:
                {
                    return standardTable[position - 1];
                }

            case CalcMode.Alternate:
                {
                    return alternateTable[position - 1];
                }
        }

        failed = true;
        return 99;
    }

    /// <summary>
    /// Standard swaps neighbours within each pair (1 and 2, 3 and 4, and so on). Alternate swaps
    /// pairs within each group of four (1 and 3, 2 and 4, 5 and 7, 6 and 8). For position 5 that
    /// gives 6 and 7 respectively, and applying the same table twice returns the starting position.
    /// </summary>
    public static int LookupSecondTable(
        CalcMode mode,
        int position,
        out bool failed)
    {
        int[] standardTable = 
    {
        2, 1, 4, 3, 6, 5, 8, 7
    };

        int[] alternateTable = 
    {
        3, 4, 1, 2, 7, 8, 5, 6
    };

        CalcMode selected = mode;

        failed = false;

        if (position < 1)
        {
            failed = true;
            return 99;
        }
        if (position > 8)
        {
            failed = true;
            return 99;
        }
        switch (selected)
        {
            case CalcMode.Standard:
                {
                    return standardTable[position - 1];
                }

            case CalcMode.Alternate:
                {
                    return alternateTable[position - 1];
                }
        }

        failed = true;
        return 99;
    }

    /// <summary>
    /// 'A' and 'R' give 'L'; every other character, including 'L', 'B' and lowercase letters, gives
    /// 'R'.
    /// </summary>
    public static char FlipSide(char side)
    {
        if (side == 'A' || side == 'R')
        {
            return 'L';
        }

        return 'R';
    }

    /// <summary>
    /// 'A' is handled like 'L', and 'B' like 'R'. For one mode the left and right sets never
    /// overlap and together cover indices 0 to 7. Standard splits them as 0, 1, 4, 5 against 2, 3,
    /// 6, 7, and Alternate as odd against even indices.
    /// </summary>
    public static FlagList BuildFlags(
        CalcMode mode,
        char side,
        out bool failed)
    {
        FlagList flags = new FlagList();

        failed = false;

        for (int index = 0; index < flags.ItemCount; index++)
        {
            FlagList target = flags;
            int slot = index;

            bool value = false;

            target[slot] = value;
        }

        char selectedSide = side;
        switch (selectedSide)
        {
            case 'A':
            case 'L':
                {
                    CalcMode leftMode = mode;
                    switch (leftMode)
                    {
                        case CalcMode.Alternate:
                            {
                                flags[1] = true;
                                flags[3] = true;
                                flags[5] = true;
                                flags[7] = true;

                                break;
                            }

                        case CalcMode.Standard:
                            {
                                flags[0] = true;
                                flags[1] = true;
                                flags[4] = true;
                                flags[5] = true;

                                break;
                            }

                        default:
                            {
                                failed = true;
                                break;
                            }
                    }

                    break;
                }

            case 'B':
            case 'R':
                {
                    CalcMode rightMode = mode;
                    switch (rightMode)
                    {
                        case CalcMode.Alternate:
                            {
                                flags[0] = true;
                                flags[2] = true;
                                flags[4] = true;
                                flags[6] = true;

                                break;
                            }

                        case CalcMode.Standard:
                            {
                                flags[2] = true;
                                flags[3] = true;
                                flags[6] = true;
                                flags[7] = true;

                                break;
                            }

                        default:
                            {
                                failed = true;
                                break;
                            }
                    }

                    break;
                }

            // An unknown side sets failed and skips every flag assignment.
            default:
                {
                    failed = true;
                    break;
                }
        }

        return flags;
    }
}
