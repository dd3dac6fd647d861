/// <summary>
/// Plain records hold counters, marker characters, FlagSet references and channel types, and some
/// of them offer DeepCopy methods that keep the copy from sharing reference fields with the source.
/// LookupTables maps between 2x2 grid positions, integer weights and letters in three symbol
/// tables. Its static constructor allocates the arrays, and every lookup calls Initialize first,
/// which rewrites the same fixed values, so lookups need no separate setup call.
/// </summary>
public class ProbeState
{
	public int Counter;

	public bool IsActive;

	public ProbeState()
	{
		Counter = 0;
		IsActive = false;
	}
}
public class ChannelConfig
{
	public int Width;

	public int Height;

	public string Title;

	public string Label;

	public FlagSet Inner;

	public string Description;

	public char Separator;

	public Sequencing.ChannelType Channel;

	public string Caption;

	public FlagSet Fallback;
}
public struct CharPair
{
	public char First;

	public char Second;
}
public class GlyphLayout
{
	public char Left;

	public char Right;

	public short Offset;

	public string Name;

	public bool[] Flags;

	public short Span;

	public char Marker;

	public GlyphLayout()
	{
		Flags = new bool[4];
	}

	/// <summary>
	/// MemberwiseClone copies the Flags reference, so the next line swaps in a cloned array;
	/// without it, writing a flag on one instance would change the other.
	/// </summary>
	public GlyphLayout DeepCopy()
	{
		GlyphLayout copy = (GlyphLayout)MemberwiseClone();
		copy.Flags = (bool[])Flags.Clone();
		return copy;
	}
}
public struct RecordHeader
{
	public bool IsLocked;

	public int Sequence;

	public int Length;

	public char Prefix;

	public char Suffix;
}
public struct IntPair
{
	public int Row;

	public int Column;
}
public class SessionOptions
{
	public int Priority;

	public char Grade;

	public FlagSet Details;

	public bool IsOpen;

	public string Note;

	public bool IsLoaded;

	public bool IsDirty;

	public SessionOptions()
	{
		Priority = 0;
		Grade = 'Z';
		Details = new FlagSet();
		IsOpen = false;
		Note = string.Empty;
		IsLoaded = false;
		IsDirty = false;
	}
}
public class RouteSettings
{
	public int Rank;

	public char Tag;

	public char Code;

	public char Symbol;

	public FlagSet Extras;

	public bool IsPinned;

	public string Key;

	public bool IsHidden;

	public Sequencing.ChannelType Mode;

	public string Alias;

	public FlagSet Backup;

	/// <summary>
	/// No constructor here sets Extras or Backup, so both stay null unless they are assigned before
	/// this is called.
	/// </summary>
	public RouteSettings DeepCopy()
	{
		RouteSettings copy = (RouteSettings)MemberwiseClone();
		copy.Extras = Extras.Clone();
		copy.Backup = Backup.Clone();
		return copy;
	}
}
public class RangeCounter
{
	public int Start;

	public int Position;

	public RangeCounter()
	{
		Start = 0;
		Position = 0;
	}
}
public class Endpoint
{
	public int Retries;

	public char Prefix;

	public char Suffix;

	public string Host;

	public FlagSet Options;

	public string Path;

	public Sequencing.ChannelType Kind;

	public string Token;

	public FlagSet Meta;

	public Endpoint()
	{
		Retries = 0;
		Prefix = ' ';
		Suffix = ' ';
		Host = string.Empty;
		Options = new FlagSet();
		Path = string.Empty;
		Kind = Sequencing.ChannelType.None;
		Token = string.Empty;
		Meta = new FlagSet();
	}
}
public class TrackCell
{
	public int Level;

	public char Start;

	public char End;

	public char Mid;

	public char Fill;

	public int Ticks;

	public TrackCell()
	{
		Level = 0;
		Start = 'Z';
		End = 'Z';
		Mid = 'Z';
		Fill = 'Z';
		Ticks = 0;
	}
}
public class Route
{
	public int Ordinal;

	public char Spacer;

	public char Gap;

	public char Pad;

	public FlagSet Detail;

	public Sequencing.ChannelType Channel;

	public string Hint;

	public string Summary;

	public FlagSet Reserve;

	public Route()
	{
		Ordinal = 0;
		Spacer = ' ';
		Gap = ' ';
		Pad = ' ';
		Detail = new FlagSet();
		Channel = Sequencing.ChannelType.None;
		Hint = string.Empty;
		Summary = string.Empty;
		Reserve = new FlagSet();
	}

	/// <summary>
	/// The constructor creates both FlagSets, so a freshly built Route copies without further
	/// setup, and each copy gets cloned FlagSets instead of shared references.
	/// </summary>
	public Route DeepCopy()
	{
		Route copy = (Route)MemberwiseClone();
		copy.Detail = Detail.Clone();
		copy.Reserve = Reserve.Clone();
		return copy;
	}
}
/// <summary>
/// Every table is 2x2 and fully filled by Initialize, and the values within each table are
/// distinct, so each reverse search can match at most one cell.
/// </summary>
public sealed class LookupTables
{
	public const byte Sentinel = 90;

	public static char[,] Primary;

	public static int Generation;

	public static int[,] Weights;

	public static int Threshold;

	public static char[,] Secondary;

	public static char[,] Tertiary;

	static LookupTables()
	{
		Weights = new int[2, 2];
		Primary = new char[2, 2];
		Secondary = new char[2, 2];
		Tertiary = new char[2, 2];
	}

	public static void Initialize()
	{
		Weights[0, 0] = 1;
		Weights[1, 0] = -1;
		Primary[0, 0] = 'C';
		Tertiary[1, 0] = 'B';
		Tertiary[0, 0] = 'C';
		Primary[1, 0] = 'B';
		Secondary[1, 1] = 'R';
		Primary[0, 1] = 'G';
		Tertiary[1, 1] = 'R';
		Secondary[0, 1] = 'S';
		Tertiary[0, 1] = 'S';
		Secondary[1, 0] = 'K';
		Primary[1, 1] = 'E';
		Weights[1, 1] = -2;
		Secondary[0, 0] = 'L';
		Weights[0, 1] = 2;
	}

	/// <summary>
	/// Position needs at least two entries, each 0 or 1, or indexing throws
	/// IndexOutOfRangeException; for example {0,1} yields 2.
	/// </summary>
	public static int ReadWeight(int[] position)
	{
		Initialize();
		return Weights[position[0], position[1]];
	}

	/// <summary>
	/// 'H' reads Primary, 'L' reads Secondary and 'M' reads Tertiary, while any other table letter
	/// returns 'Z' without touching position; for example ('L', {1,0}) yields 'K'.
	/// </summary>
	public static char GetSymbol(char table, int[] position)
	{
		Initialize();
		switch (table)
		{
		case 'H':
			return Primary[position[0], position[1]];
		case 'L':
			return Secondary[position[0], position[1]];
		case 'M':
			return Tertiary[position[0], position[1]];
		default:
			return 'Z';
		}
	}

	/// <summary>
	/// The loops scan every cell and keep the last match; a weight that is not in the table
	/// (anything but 1, -1, 2 or -2) leaves {0,0}, which callers cannot tell apart from the cell
	/// that holds 1; for example -2 yields {1,1}.
	/// </summary>
	public static int[] FindCoordinates(int weight)
	{
		int[] array = new int[2];
		Initialize();
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				if (weight == Weights[i, j])
				{
					array[0] = i;
					array[1] = j;
				}
			}
		}
		return array;
	}

	/// <summary>
	/// An unknown table letter or an absent symbol returns {0,0}, which is also the real position
	/// of 'C' in the 'H' and 'M' tables; for example ('H', 'E') yields {1,1}.
	/// </summary>
	public static int[] FindPosition(char table, char symbol)
	{
		char c = '\0';
		int[] array = new int[2];
		Initialize();
		c = table;
		switch (c)
		{
		case 'H':
		{
			for (int j = 0; j < 2; j++)
			{
				for (int k = 0; k < 2; k++)
				{
					if (symbol == Primary[j, k])
					{
						array[0] = j;
						array[1] = k;
					}
				}
			}
			break;
		}
		case 'M':
		{
			for (int j = 0; j < 2; j++)
			{
				for (int k = 0; k < 2; k++)
				{
					if (symbol == Tertiary[j, k])
					{
						array[0] = j;
						array[1] = k;
					}
				}
			}
			break;
		}
		case 'L':
		{
			for (int i = 0; i < 2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					if (symbol == Secondary[i, j])
					{
						array[0] = i;
						array[1] = j;
					}
				}
			}
			break;
		}
		}
		return array;
	}
}
