/// <summary>
/// Holds three 2x2 symbol tables and one 2x2 table of signed indices, and converts between a cell
/// position, given as a two-element row/column array, and the value or symbol stored there. Every
/// lookup first calls Initialize, which rewrites all sixteen cells, so callers need no setup step.
/// Forward lookups read a cell directly, while reverse lookups scan all four cells for a match.
/// </summary>
public sealed class CodeTables
{
    public const byte DefaultCode = 90;
    public static char[,] HTable;
    public static int Reserved;
    public static int[,] IndexTable;
    public static int Spare;
    public static char[,] LTable;
    public static char[,] MTable;
    static CodeTables()
    {
        // Only sizes the arrays; every cell stays zero or '\0' until Initialize runs.
        CodeTables.IndexTable = new int[2, 2];
        CodeTables.HTable = new char[2, 2];
        CodeTables.MTable = new char[2, 2];
        CodeTables.LTable = new char[2, 2];
    }
    public static void Initialize()
    {
        CodeTables.IndexTable[0, 0] = 1;
        CodeTables.IndexTable[0, 1] = 2;
        CodeTables.IndexTable[1, 0] = -1;
        CodeTables.IndexTable[1, 1] = -2;
        CodeTables.HTable[0, 0] = 'C';
        CodeTables.HTable[0, 1] = 'G';
        CodeTables.HTable[1, 0] = 'B';
        CodeTables.HTable[1, 1] = 'E';
        CodeTables.LTable[0, 0] = 'L';
        CodeTables.LTable[0, 1] = 'S';
        CodeTables.LTable[1, 0] = 'K';
        CodeTables.LTable[1, 1] = 'R';
        CodeTables.MTable[0, 0] = 'C';
        CodeTables.MTable[0, 1] = 'S';
        CodeTables.MTable[1, 0] = 'B';
        CodeTables.MTable[1, 1] = 'R';
    }
    public static int GetIndexValue(int[] a)
    {
        CodeTables.Initialize();
        // Both entries of a must be 0 or 1 or the array access throws; for example [1, 0] gives
        // -1.
        return CodeTables.IndexTable[a[0], a[1]];
    }
    public static char GetSymbol(char a, int[] b)
    {
        CodeTables.Initialize();
        switch (a)
        {
        case 'H':
            return CodeTables.HTable[b[0], b[1]];
        case 'M':
            return CodeTables.MTable[b[0], b[1]];
        case 'L':
            return CodeTables.LTable[b[0], b[1]];
        // Any selector other than H, M or L yields 'Z' without reading the position array.
        default:
            return 'Z';
        }
    }
    public static int[] FindPositionOfValue(int a)
    {
        int[] array = new int[2];
        CodeTables.Initialize();
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                // The loop never stops early, so the last matching cell wins, and with no match
                // the result stays [0, 0], the position of value 1.
                if (a == CodeTables.IndexTable[i, j])
                {
                    array[0] = i;
                    array[1] = j;
                }
            }
        }
        return array;
    }
    public static int[] FindPositionOfSymbol(char a, char b)
    {
        int[] array = new int[2];
        CodeTables.Initialize();
        char c = a;
        char[,] table;
        switch (c)
        {
        case 'H':
            table = CodeTables.HTable;
            break;
        case 'M':
            table = CodeTables.MTable;
            break;
        case 'L':
            table = CodeTables.LTable;
            break;
        // An unknown table selector returns [0, 0] without scanning; a known one, such as ('M',
        // 'R'), gives [1, 1].
        default:
            return array;
        }
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                if (b == table[i, j])
                {
                    array[0] = i;
                    array[1] = j;
                }
            }
        }
        return array;
    }
}
