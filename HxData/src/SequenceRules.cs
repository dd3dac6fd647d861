/*
 * Builds and reshapes lists of SessionOptions, Route, RouteSettings and Endpoint records. The
 * three Build*Entries methods produce SessionOptions entries, each with a priority number, a side
 * letter and four flags. BuildSequenceRows and BuildDisplayRows expand such entries into one row
 * per position, and fill the positions between entry priorities with default rows. The Apply*
 * methods then set text fields from StringTable lookups chosen by each row's letter and Model or
 * CalcMode. The Merge* methods and the List<Route> overload of ApplyPrimaryTags insert or combine
 * rows around rows whose flags are cleared, and nearly every list is passed by ref and changed in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sequencing;

public sealed class SequenceRules
{
	/// <summary>
	/// Filled from CreateLayoutEntry on the first BuildLayoutEntries call and reused after that;
	/// static, so every call shares it.
	/// </summary>
	private static Func<SessionOptions> layoutEntryFactory;

	/// <summary>
	/// Filled from CreateExtendedEntry on the first BuildExtendedEntries call and reused after
	/// that.
	/// </summary>
	private static Func<SessionOptions> extendedEntryFactory;

	/// <summary>
	/// Filled from CreateCrossEntry on the first BuildCrossEntries call and reused after that.
	/// </summary>
	private static Func<SessionOptions> crossEntryFactory;

	/// <summary>
	/// Runs Bootstrapper.tew() once, before any static member of this class is first used.
	/// </summary>
	static SequenceRules()
	{
		Bootstrapper.tew();
	}

	/// <summary>
	/// Walks rows from index 0 and stops at the end of the list or at the first row whose Tag is
	/// '\0'. K and L in either case get one Key text, and R and S in either case get another. Any
	/// other Symbol leaves Key as it was; for example 'k' gets the same text as 'L'.
	/// </summary>
	public static void ApplyPrimaryTags(ref List<RouteSettings> a)
	{
		for (int i = 0; i < a.Count && a[i].Tag != '\0'; i++)
		{
			char c = a[i].Symbol;
			switch (c)
			{
				case 'K':
				case 'L':
				case 'k':
				case 'l':
					a[i].Key = StringTable.GetText2(108062);
					break;
				case 'R':
				case 'S':
				case 'r':
				case 's':
					a[i].Key = StringTable.GetText2(108059);
					break;
			}
		}
	}

	/// <summary>
	/// Stops at the first endpoint whose Retries is 0. Each CalcMode branch sets Path from the
	/// letter in Prefix, then appends a suffix when Host matches one of two texts.
	/// </summary>
	public static void ApplyDisplayNames(CalcMode a, ref List<Endpoint> b)
	{
		switch (a)
		{
			case CalcMode.Secondary:
				for (int i = 0; i < b.Count && b[i].Retries != 0; i++)
				{
					// Prefix is uppercased here, so lowercase prefixes match in this branch. The
					// default branch switches on the raw char, so only uppercase letters match
					// there.
					string text = b[i].Prefix.ToString().ToUpper();
					if (text == StringTable.GetText2(94314) || text == StringTable.GetText2(81960))
					{
						b[i].Path = StringTable.GetText2(108065);
					}
					else if (text == StringTable.GetText2(2015) || text == StringTable.GetText2(12531))
					{
						b[i].Path = StringTable.GetText2(108068);
					}
					else if (text == StringTable.GetText2(99951) || text == StringTable.GetText2(36780))
					{
						b[i].Path = StringTable.GetText2(108071);
					}
					else if (text == StringTable.GetText2(10200) || text == StringTable.GetText2(10202))
					{
						b[i].Path = StringTable.GetText2(108059);
					}
					// Runs after the Path assignment, so the separator text and host attach to the
					// new path. When no comparison above matched, they attach to the Path the
					// endpoint already held.
					if (b[i].Host.Equals(StringTable.GetText2(102671), StringComparison.InvariantCultureIgnoreCase) || b[i].Host.Equals(StringTable.GetText2(102677), StringComparison.InvariantCultureIgnoreCase))
					{
						b[i].Path += StringTable.GetText2(2013) + b[i].Host;
					}
				}
				break;
			default:
				{
					for (int j = 0; j < b.Count && b[j].Retries != 0; j++)
					{
						switch (b[j].Prefix)
						{
							case 'B':
								b[j].Path = StringTable.GetText2(108074);
								break;
							case 'C':
								b[j].Path = StringTable.GetText2(108077);
								break;
							case 'D':
								break;
							case 'E':
								b[j].Path = StringTable.GetText2(108080);
								break;
							case 'F':
								break;
							case 'G':
								b[j].Path = StringTable.GetText2(108083);
								break;
							case 'H':
								break;
							case 'I':
								break;
							case 'J':
								break;
							case 'K':
								b[j].Path = StringTable.GetText2(108086);
								break;
							case 'L':
								b[j].Path = StringTable.GetText2(108062);
								break;
							case 'R':
								b[j].Path = StringTable.GetText2(108089);
								break;
							case 'S':
								b[j].Path = StringTable.GetText2(108092);
								break;
						}
						if (b[j].Host.Equals(StringTable.GetText2(102671), StringComparison.InvariantCultureIgnoreCase) || b[j].Host.Equals(StringTable.GetText2(102677), StringComparison.InvariantCultureIgnoreCase))
						{
							b[j].Path += StringTable.GetText2(2013) + b[j].Host;
						}
					}
					break;
				}
		}
	}

	/// <summary>
	/// For each Model group, uppercases Spacer and picks Hint from two texts, one for a Spacer
	/// equal to table text 10200 and one for a Spacer equal to text 36780; other spacers keep their
	/// Hint. GCD/GMD use 108095/99953, GLP uses 108098/108103, GLD uses 108108/108103, and YLP/YLD
	/// use 108113/108098. Models not listed leave the list unchanged.
	/// </summary>
	public static void ApplySequenceLabels(Model a, ref List<Route> b)
	{
		switch (a)
		{
			case Model.GCD:
			case Model.GMD:
				{
					for (int j = 0; j < b.Count && b[j].Ordinal != 0; j++)
					{
						string text = b[j].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[j].Hint = StringTable.GetText2(99953);
						}
						else
						{
							b[j].Hint = StringTable.GetText2(108095);
						}
					}
					break;
				}
			case Model.GLP:
				{
					for (int k = 0; k < b.Count && b[k].Ordinal != 0; k++)
					{
						string text3 = b[k].Spacer.ToString().ToUpper();
						string text4 = text3;
						if (text4 == null)
						{
							continue;
						}
						if (!(text4 == StringTable.GetText2(10200)))
						{
							if (!(text4 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[k].Hint = StringTable.GetText2(108103);
						}
						else
						{
							b[k].Hint = StringTable.GetText2(108098);
						}
					}
					break;
				}
			case Model.GLD:
				{
					for (int l = 0; l < b.Count && b[l].Ordinal != 0; l++)
					{
						string text5 = b[l].Spacer.ToString().ToUpper();
						string text6 = text5;
						if (text6 == null)
						{
							continue;
						}
						if (!(text6 == StringTable.GetText2(10200)))
						{
							if (!(text6 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[l].Hint = StringTable.GetText2(108103);
						}
						else
						{
							b[l].Hint = StringTable.GetText2(108108);
						}
					}
					break;
				}
			case Model.YLP:
				{
					for (int m = 0; m < b.Count && b[m].Ordinal != 0; m++)
					{
						string text7 = b[m].Spacer.ToString().ToUpper();
						string text8 = text7;
						if (text8 == null)
						{
							continue;
						}
						if (!(text8 == StringTable.GetText2(10200)))
						{
							if (!(text8 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[m].Hint = StringTable.GetText2(108098);
						}
						else
						{
							b[m].Hint = StringTable.GetText2(108113);
						}
					}
					break;
				}
			case Model.YLD:
				{
					for (int i = 0; i < b.Count && b[i].Ordinal != 0; i++)
					{
						string text = b[i].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[i].Hint = StringTable.GetText2(108098);
						}
						else
						{
							b[i].Hint = StringTable.GetText2(108113);
						}
					}
					break;
				}
			// These models ignore Spacer and give every row up to the first zero Ordinal the same
			// Hint.
			case Model.GCP:
			case Model.GFP:
			case Model.SXP:
			case Model.UXP:
			case Model.UMP:
			case Model.GMP:
				{
					for (int n = 0; n < b.Count && b[n].Ordinal != 0; n++)
					{
						Route route = b[n];
						string text = StringTable.GetText2(99953);
						route.Hint = text;
					}
					break;
				}
		}
	}

	/// <summary>
	/// Only GMD and GMP are handled. For both, a Spacer equal to text 10200 gives text 108113. For
	/// a Spacer equal to text 36780, GMD gives 108098 and GMP gives 108108.
	/// </summary>
	public static void ApplyGapLabels(Model a, ref List<Route> b)
	{
		switch (a)
		{
			case Model.GMD:
				{
					for (int j = 0; j < b.Count && b[j].Ordinal != 0; j++)
					{
						string text = b[j].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[j].Hint = StringTable.GetText2(108098);
						}
						else
						{
							b[j].Hint = StringTable.GetText2(108113);
						}
					}
					break;
				}
			case Model.GMP:
				{
					for (int i = 0; i < b.Count && b[i].Ordinal != 0; i++)
					{
						string text = b[i].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[i].Hint = StringTable.GetText2(108108);
						}
						else
						{
							b[i].Hint = StringTable.GetText2(108113);
						}
					}
					break;
				}
		}
	}

	/// <summary>
	/// GMD and GMP map the same way here: a Spacer equal to text 10200 gives text 108113, and a
	/// Spacer equal to text 36780 gives text 108098.
	/// </summary>
	public static void ApplyShiftLabels(Model a, ref List<Route> b)
	{
		switch (a)
		{
			case Model.GMD:
				{
					for (int j = 0; j < b.Count && b[j].Ordinal != 0; j++)
					{
						string text = b[j].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[j].Hint = StringTable.GetText2(108098);
						}
						else
						{
							b[j].Hint = StringTable.GetText2(108113);
						}
					}
					break;
				}
			case Model.GMP:
				{
					for (int i = 0; i < b.Count && b[i].Ordinal != 0; i++)
					{
						string text = b[i].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[i].Hint = StringTable.GetText2(108098);
						}
						else
						{
							b[i].Hint = StringTable.GetText2(108113);
						}
					}
					break;
				}
		}
	}

	/// <summary>
	/// GMD gives text 108113 or 108103 by Spacer. GMP gives 108103 for both spacers.
	/// </summary>
	public static void ApplyRunLabels(Model a, ref List<Route> b)
	{
		switch (a)
		{
			case Model.GMD:
				{
					for (int j = 0; j < b.Count && b[j].Ordinal != 0; j++)
					{
						string text = b[j].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[j].Hint = StringTable.GetText2(108103);
						}
						else
						{
							b[j].Hint = StringTable.GetText2(108113);
						}
					}
					break;
				}
			case Model.GMP:
				{
					for (int i = 0; i < b.Count && b[i].Ordinal != 0; i++)
					{
						string text = b[i].Spacer.ToString().ToUpper();
						string text2 = text;
						if (text2 == null)
						{
							continue;
						}
						if (!(text2 == StringTable.GetText2(10200)))
						{
							if (!(text2 == StringTable.GetText2(36780)))
							{
								continue;
							}
							b[i].Hint = StringTable.GetText2(108103);
						}
						else
						{
							b[i].Hint = StringTable.GetText2(108103);
						}
					}
					break;
				}
		}
	}

	/// <summary>
	/// Starting at index 1, each row with any of its four Extras flags cleared gets deep copies of
	/// the next two rows inserted after it. The row order becomes X, Y', Z', Y, Z. The three rows
	/// that follow are then tagged E, P and D, and the loop jumps past them.
	/// </summary>
	public static void MergeSequenceFlags(ref List<RouteSettings> a)
	{
		int count = a.Count;
		for (int i = 1; i < a.Count - 1; i++)
		{
			// The copies read a[i + 1] and a[i + 2], so a row with a cleared flag needs two rows
			// after it.
			if (!a[i].Extras[0] || !a[i].Extras[1] || !a[i].Extras[2] || !a[i].Extras[3])
			{
				RouteSettings settings = a[i + 1].DeepCopy();
				RouteSettings settings2 = a[i + 2].DeepCopy();
				a.Insert(i + 1, settings);
				a.Insert(i + 2, settings2);
				// Gives every row from the first insertion onward a Rank equal to its 1-based
				// position, so ranks stay contiguous after the two inserts.
				for (int j = i + 1; j < a.Count; j++)
				{
					a[j].Rank = j + 1;
				}
				bool[] array = new bool[4];
				// If the copy Y' also has a cleared flag, the triple moves one row down and starts
				// at Y'. Y' takes the AND of its own and X's flags, and X is reset to all true.
				// Example: X {T,F,T,T} and Y' {T,T,F,T} give Y' {T,F,F,T}.
				if (!a[i + 1].Extras[0] || !a[i + 1].Extras[1] || !a[i + 1].Extras[2] || !a[i + 1].Extras[3])
				{
					i++;
					for (int k = 0; k < 4; k++)
					{
						if (a[i - 1].Extras[k] && a[i].Extras[k])
						{
							array[k] = true;
						}
						else
						{
							array[k] = false;
						}
						a[i - 1].Extras[k] = true;
					}
					a[i].Extras = (FlagSet)(bool[])array.Clone();
				}
				else
				{
					// Otherwise the E row keeps its flags, and the same flags are copied to P and
					// D below.
					array = (bool[])a[i].Extras.Clone();
				}
				a[i].Tag = 'E';
				a[i + 1].Tag = 'P';
				a[i + 1].IsHidden = true;
				a[i + 2].IsPinned = true;
				// P becomes a blank hidden row: Symbol and Code are ' ' and Mode is None. D below
				// takes E's Mode, Symbol and Code and is shown and pinned.
				a[i + 1].Code = ' ';
				a[i + 1].Mode = ChannelType.None;
				a[i + 1].Rank = a[i].Rank + 1;
				a[i + 1].Symbol = ' ';
				a[i + 1].Extras = (FlagSet)(bool[])array.Clone();
				a[i + 2].Rank = a[i].Rank + 2;
				a[i + 2].Tag = 'D';
				a[i + 2].Mode = a[i].Mode;
				a[i + 2].Extras = (FlagSet)(bool[])array.Clone();
				a[i + 2].IsHidden = false;
				a[i + 1].IsPinned = false;
				a[i + 2].Symbol = a[i].Symbol;
				a[i + 2].Code = a[i].Code;
				// Moves i to the D row, so the loop's i++ resumes on the next original row. count
				// grows by the two inserted rows.
				i += 2;
				count += 2;
			}
			// count begins as the original length and rises by 2 per insertion, so the loop stops
			// once the next row carries the final rank.
			if (a[i + 1].Rank == count)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Does the same insert-and-tag scheme as MergeSequenceFlags(List&lt;RouteSettings&gt;), but on
	/// Route.Gap, Ordinal and Detail. Here the blank P row also gets the text 2013 Hint, an
	/// all-false Reserve and ' ' for Spacer and Pad. The D row copies Channel, Pad, Spacer and Hint
	/// from E.
	/// </summary>
	public static void ApplyPrimaryTags(ref List<Route> a)
	{
		int count = a.Count;
		for (int i = 1; i < a.Count - 1; i++)
		{
			if (!a[i].Detail[0] || !a[i].Detail[1] || !a[i].Detail[2] || !a[i].Detail[3])
			{
				Route route = a[i + 1].DeepCopy();
				Route route2 = a[i + 2].DeepCopy();
				a.Insert(i + 1, route);
				a.Insert(i + 2, route2);
				for (int j = i + 1; j < a.Count; j++)
				{
					a[j].Ordinal = j + 1;
				}
				bool[] array = new bool[4];
				if (!a[i + 1].Detail[0] || !a[i + 1].Detail[1] || !a[i + 1].Detail[2] || !a[i + 1].Detail[3])
				{
					i++;
					for (int k = 0; k < 4; k++)
					{
						if (a[i - 1].Detail[k] && a[i].Detail[k])
						{
							array[k] = true;
						}
						else
						{
							array[k] = false;
						}
						a[i - 1].Detail[k] = true;
					}
					a[i].Detail = (FlagSet)(bool[])array.Clone();
				}
				else
				{
					for (int l = 0; l < 4; l++)
					{
						array[l] = a[i].Detail[l];
					}
				}
				a[i].Gap = 'E';
				a[i + 1].Gap = 'P';
				a[i + 1].Channel = ChannelType.None;
				a[i + 1].Detail = (FlagSet)(bool[])array.Clone();
				a[i + 1].Ordinal = a[i].Ordinal + 1;
				a[i + 1].Hint = StringTable.GetText2(2013);
				a[i + 1].Spacer = ' ';
				a[i + 1].Reserve = new FlagSet(false, false, false, false);
				a[i + 1].Pad = ' ';
				a[i + 2].Gap = 'D';
				a[i + 2].Channel = a[i].Channel;
				a[i + 2].Ordinal = a[i].Ordinal + 2;
				a[i + 2].Pad = a[i].Pad;
				a[i + 2].Spacer = a[i].Spacer;
				a[i + 2].Detail = (FlagSet)(bool[])array.Clone();
				a[i + 2].Hint = a[i].Hint;
				i += 2;
				count += 2;
			}
			if (a[i + 1].Ordinal == count)
			{
				break;
			}
		}
	}

	/// <summary>
	/// count is taken before the loop, so entries added here are not visited again. Each closed
	/// entry X adds two entries. The first has priority X+1, Grade 'L' and is closed with an empty
	/// Note; the second has priority X+2, X's Grade and is open. Example: closed priority 5 with
	/// Grade 'R' adds 6 'L' closed and 7 'R' open.
	/// </summary>
	public static void AppendEntry(bool a, int b, ref List<SessionOptions> c)
	{
		int count = c.Count;
		for (int i = 0; i < count; i++)
		{
			if (!c[i].IsOpen)
			{
				SessionOptions entry = new SessionOptions();
				entry.Priority = c[i].Priority + 1;
				entry.Grade = 'L';
				entry.Details = (FlagSet)(bool[])c[i].Details.Clone();
				entry.IsOpen = false;
				entry.Note = string.Empty;
				c.Add(entry);
				SessionOptions entry2 = new SessionOptions();
				entry2.Priority = c[i].Priority + 2;
				entry2.Grade = c[i].Grade;
				entry2.Details = (FlagSet)(bool[])c[i].Details.Clone();
				entry2.IsOpen = true;
				c.Add(entry2);
			}
		}
		// Sorting runs once after all additions, so the indices used in the loop refer to the
		// unsorted list.
		IndexQueries.SortBySin(ref c);
	}

	/// <summary>
	/// Emits one Route per position num = 1, 2, and so on. FindSinPosition gives a 1-based index
	/// into d, or 0 for a position with no entry. Positions with an entry copy its priority, grade
	/// and flags. Positions without one get a filler row whose grade alternates by parity and whose
	/// four flags are all set. Each time num reaches the longer header length, the caller's headers
	/// in e are advanced, and the loop ends after the last counted entry's priority.
	/// </summary>
	public static List<Route> BuildSequenceRows(CalcMode a, bool b, int c, List<SessionOptions> d, RecordHeader[] e)
	{
		RecordHeader[] array = new RecordHeader[2];
		List<Route> list = new List<Route>(1500);
		int num = 0;
		// num2 is the longer header length minus one. It is the step by which Sequence and Length
		// advance at each wrap; num3 adds 1 to Sequence on the first wrap only.
		int num2 = Math.Max(e[0].Length, e[1].Length) - 1;
		int num3 = 1;
		while (true)
		{
			// array is refilled from e at the start of every pass, so header changes made below
			// are read from the next position on.
			Array.Copy(e, array, 2);
			num++;
			int num4 = IndexQueries.FindSinPosition(num, d);
			Route route = new Route();
			if (num4 != 0)
			{
				route.Ordinal = d[num4 - 1].Priority;
				route.Spacer = d[num4 - 1].Grade;
				route.Pad = IndexQueries.ResolveSymbol(d[num4 - 1].Priority, array);
				route.Detail = d[num4 - 1].Details.Clone();
				if (num4 == 1)
				{
					route.Gap = 'D';
				}
				else if (d[num4 - 1].Priority == d[IndexQueries.CountNonZeroChannels(d) - 1].Priority && d[IndexQueries.CountNonZeroChannels(d) - 1].Priority == Math.Max(e[0].Length, e[1].Length))
				{
					route.Gap = 'E';
				}
				else
				{
					route.Gap = ' ';
				}
				route.Channel = ChannelTypeFromCode(a, route.Spacer, c);
			}
			else
			{
				route.Ordinal = num;
				if (num % 2 == 0)
				{
					// Filler rows take d[0].Grade on odd positions and its flipped letter on even
					// ones.
					route.Spacer = SymbolDecoder.FlipSide(d[0].Grade);
				}
				else
				{
					route.Spacer = d[0].Grade;
				}
				route.Pad = IndexQueries.ResolveSymbol(num, array);
				for (int i = 0; i < 4; i++)
				{
					route.Detail[i] = true;
				}
				route.Channel = ChannelTypeFromCode(a, route.Spacer, c);
			}
			list.Add(route);
			if (num != Math.Max(array[0].Length, array[1].Length))
			{
				continue;
			}
			bool flag;
			// With both headers locked, both advance, but only e[0].Sequence gets the extra num3.
			// If only e[0] is locked, only e[0] moves; otherwise only e[1] moves.
			if (e[0].IsLocked && e[1].IsLocked)
			{
				// The two sides differ by num2, so for non-negative values flag is true exactly
				// when num2 is odd. Example: lengths 10 give num2 9, Sequence 4 becomes 14, and
				// Prefix and Suffix swap on every wrap.
				flag = (e[0].Sequence + num3) % 2 != (e[0].Sequence + num2 + num3) % 2;
				e[0].Sequence = e[0].Sequence + num2 + num3;
				e[0].Length += num2;
				e[1].Sequence += num2;
				e[1].Length += num2;
				if (flag)
				{
					var prefix = e[0].Prefix;
					e[0].Prefix = e[0].Suffix;
					e[0].Suffix = prefix;
					var prefix2 = e[1].Prefix;
					e[1].Prefix = e[1].Suffix;
					e[1].Suffix = prefix2;
				}
			}
			else if (e[0].IsLocked)
			{
				flag = (e[0].Sequence + num3) % 2 != (e[0].Sequence + num2 + num3) % 2;
				e[0].Sequence = e[0].Sequence + num2 + num3;
				e[0].Length += num2;
				if (flag)
				{
					var prefix = e[0].Prefix;
					e[0].Prefix = e[0].Suffix;
					e[0].Suffix = prefix;
				}
			}
			else
			{
				flag = (e[1].Sequence + num3) % 2 != (e[1].Sequence + num2 + num3) % 2;
				e[1].Sequence = e[1].Sequence + num2 + num3;
				e[1].Length += num2;
				if (flag)
				{
					var prefix = e[1].Prefix;
					e[1].Prefix = e[1].Suffix;
					e[1].Suffix = prefix;
				}
			}
			num3 = 0;
			// The loop ends only once a pass completes at or beyond the priority of the entry
			// picked by IndexQueries.CountNonZeroChannels(d).
			if (num >= d[IndexQueries.CountNonZeroChannels(d) - 1].Priority)
			{
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Emits one Endpoint per position k, from 1 up to the largest Ticks in any of the first three
	/// cells of any track row. Positions with an entry take its priority and flags, and Host comes
	/// from where the entry sits. Positions without one get alternating Host texts and four set
	/// flags.
	/// </summary>
	public static List<Endpoint> BuildDisplayRows(CalcMode a, bool b, int c, List<SessionOptions> d, string e, string f, List<TrackCell[]> g)
	{
		List<Endpoint> list = new List<Endpoint>();
		int num = 0;
		for (int m = 1; m <= g.Count; m++)
		{
			int num2 = Math.Max(g[m - 1][0].Ticks, g[m - 1][1].Ticks);
			num2 = Math.Max(num2, g[m - 1][2].Ticks);
			num = Math.Max(num, num2);
		}
		for (int k = 1; k <= num; k++)
		{
			int num4 = IndexQueries.FindSinPosition(k, d);
			Endpoint endpoint = new Endpoint();
			if (num4 != 0)
			{
				endpoint.Retries = d[num4 - 1].Priority;
				endpoint.Prefix = TrackLayout.FindGlyphAt(k, g);
				endpoint.Suffix = IndexQueries.MapLetterCode(endpoint.Prefix);
				endpoint.Options = d[num4 - 1].Details.Clone();
				// The first entry and the entry whose priority equals the maximum tick get the two
				// end Host texts. Every other entry is classified by its neighbours.
				if (num4 == 1)
				{
					endpoint.Host = StringTable.GetText2(102671);
					endpoint.Kind = ChannelTypeFromLetter(a, b, c, endpoint.Prefix);
				}
				else if (d[num4 - 1].Priority == num)
				{
					endpoint.Host = StringTable.GetText2(102677);
					endpoint.Kind = ChannelTypeFromLetter(a, b, c, endpoint.Prefix);
				}
				else
				{
					StringBuilder stringBuilder = new StringBuilder();
					// For positions k-1, k and k+1, appends one text when an entry exists there
					// and another when it does not. The joined string is parsed as an integer and
					// matched against 11, 111 and 110; any other value falls to the default.
					for (int l = k - 1; l <= k + 1; l++)
					{
						if (IndexQueries.FindSinPosition(l, d) > 0)
						{
							stringBuilder.Append(StringTable.GetText2(4018));
						}
						else
						{
							stringBuilder.Append(StringTable.GetText2(3587));
						}
					}
					switch (Convert.ToInt32(stringBuilder.ToString()))
					{
						case 11:
							endpoint.Host = StringTable.GetText2(102677);
							endpoint.Kind = ChannelTypeFromLetter(a, b, c, endpoint.Prefix);
							break;
						case 111:
							// This case leaves Host unset and sets Kind to None, unlike every
							// other branch.
							endpoint.Kind = ChannelType.None;
							break;
						case 110:
							endpoint.Host = StringTable.GetText2(102671);
							endpoint.Kind = ChannelTypeFromLetter(a, b, c, endpoint.Prefix);
							break;
						default:
							// Host alternates by priority parity here, as it does by position
							// parity for filler rows.
							if (d[num4 - 1].Priority % 2 == 0)
							{
								endpoint.Host = StringTable.GetText2(108118);
							}
							else
							{
								endpoint.Host = StringTable.GetText2(108123);
							}
							endpoint.Kind = ChannelTypeFromLetter(a, b, c, endpoint.Prefix);
							break;
					}
				}
			}
			else
			{
				endpoint.Retries = k;
				endpoint.Prefix = TrackLayout.FindGlyphAt(k, g);
				endpoint.Suffix = IndexQueries.MapLetterCode(endpoint.Prefix);
				if (k % 2 == 0)
				{
					endpoint.Host = StringTable.GetText2(108118);
				}
				else
				{
					endpoint.Host = StringTable.GetText2(108123);
				}
				endpoint.Options = (FlagSet)new bool[4] { true, true, true, true };
				endpoint.Kind = ChannelTypeFromLetter(a, b, c, endpoint.Prefix);
			}
			list.Add(endpoint);
		}
		return list;
	}

	/// <summary>
	/// c is a value parameter, so the found flag written by the lookup stays local to this call.
	/// </summary>
	public static int ResolveIndex(CalcMode a, int b, bool c)
	{
		return SymbolDecoder.LookupFirstTable(a, b, out c);
	}

	public static List<SessionOptions> ClearMarkers(CalcMode a, int b, ParseState c, ref List<SessionOptions> d)
	{
		bool flag = false;
		// The last priority is read before IndexQueries.SortBySin(ref d) runs, so it comes from the list as
		// the caller passed it.
		int num = d[d.Count - 1].Priority;
		IndexQueries.SortBySin(ref d);
		for (int j = 0; j < d.Count; j++)
		{
			// Only closed entries strictly between priority 1 and the pre-sort last priority are
			// changed. Code and Offset are 1-based flag positions, and both advance through
			// LookupSecondTable after each entry, so later entries clear later pairs.
			if (d[j].Priority > 1 && d[j].Priority < num && !d[j].IsOpen)
			{
				d[j].Details[c.Code - 1] = false;
				d[j].Details[c.Offset - 1] = false;
				c.Code = SymbolDecoder.LookupSecondTable(a, c.Code, out flag);
				c.Offset = SymbolDecoder.LookupSecondTable(a, c.Offset, out flag);
			}
		}
		return d;
	}

	public static List<SessionOptions> ClearPairedMarkers(CalcMode a, int b, ParseState c, ref List<SessionOptions> d)
	{
		bool flag = false;
		// The upper bound is the priority of the entry at CountNonZeroSegments(d) - 1, taken
		// before sorting.
		int num = IndexQueries.CountNonZeroSegments(d);
		int num2 = d[num - 1].Priority;
		IndexQueries.SortBySin(ref d);
		for (int j = 0; j < d.Count && d[j].Priority != 0; j++)
		{
			// This targets open entries, unlike ClearMarkers. Flags are cleared on the entry that
			// FindSinPosition locates for this priority, not on d[j] directly, and Code is
			// advanced before Offset is cleared.
			if (d[j].Priority > 1 && d[j].Priority < num2 && d[j].IsOpen)
			{
				int num3 = IndexQueries.FindSinPosition(d[j].Priority, d);
				d[num3 - 1].Details[c.Code - 1] = false;
				c.Code = SymbolDecoder.LookupSecondTable(a, c.Code, out flag);
				d[num3 - 1].Details[c.Offset - 1] = false;
				c.Offset = SymbolDecoder.LookupSecondTable(a, c.Offset, out flag);
			}
		}
		return d;
	}

	/// <summary>
	/// Maps a side and a position parity to a letter. A true side gives 'L' on even and 'R' on odd;
	/// false reverses this. Example: (true, 1) gives 'R'.
	/// </summary>
	public static char PickSideLetter(bool a, int b)
	{
		if (a)
		{
			if (b % 2 == 0)
			{
				return 'L';
			}
			return 'R';
		}
		if (b % 2 == 0)
		{
			return 'R';
		}
		return 'L';
	}

	/// <summary>
	/// Resets every item's Step, then builds a closed first entry at priority 1, e - 1 open middle
	/// entries spaced 2f apart, and a closed last entry. Running items then set one flag on the
	/// first or last entry.
	/// </summary>
	public static List<SessionOptions> BuildLayoutEntries(CalcMode a, PairList b, int c, int d, int e, int f, int g, bool[] i, bool l)
	{
		bool[] array = new bool[4];
		bool[] array2 = new bool[4];
		SplitFlags(a, i, ref array, ref array2);
		for (int k = 0; k < b.ItemCount; k++)
		{
			b[k].Step = 0;
		}
		List<SessionOptions> list = new List<SessionOptions>();
		Func<SessionOptions> func = layoutEntryFactory ?? (layoutEntryFactory = CreateLayoutEntry);
		bool found;
		// The side follows l when c's symbol is 'R' and is inverted otherwise. found from this
		// lookup is passed on to ResolveIndex below.
		bool side = (SymbolDecoder.GetSymbol(a, c, out found) == 'R') ? l : !l;
		SessionOptions entry = func();
		entry.Priority = 1;
		entry.Grade = PickSideLetter(side, 1);
		entry.IsOpen = false;
		entry.Details = (FlagSet)array;
		list.Add(entry);
		int num = 1;
		// Example: e=3 and f=2 give middle priorities 5 and 9. The last entry then lands at
		// 2*2*3+1 = 13.
		for (int j = 1; j <= e - 1; j++)
		{
			num += f * 2;
			entry = func();
			entry.Priority = num;
			entry.Grade = PickSideLetter(side, entry.Priority);
			entry.IsOpen = true;
			list.Add(entry);
		}
		if (e == 1)
		{
			// With a single entry per side, the last priority is f + g + 1. Example: f=2 and g=3
			// give 6.
			num = f + g + 1;
		}
		else
		{
			num = f * 2 * e + 1;
		}
		entry = func();
		entry.Priority = num;
		entry.Grade = PickSideLetter(side, entry.Priority);
		entry.IsOpen = false;
		entry.Details = (FlagSet)array2;
		list.Add(entry);
		for (int n = 0; n < b.ItemCount; n++)
		{
			if (b[n].Running)
			{
				int num2 = 0;
				num2 = ((n != 0) ? ResolveIndex(a, d, found) : ResolveIndex(a, c, found));
				b[n].Step = num2;
				// Item 0 resolves through c and the others through d. Indices 1 to 4 set a flag on
				// the first entry, and 5 to 8 set index minus 4 on the last entry. Example: 6 sets
				// the last entry's flag[1].
				if (num2 <= 4)
				{
					list[0].Details[num2 - 1] = true;
				}
				else
				{
					list.Last().Details[num2 - 4 - 1] = true;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Builds two sides of middle entries between a closed first entry at priority 1 and a closed
	/// last entry at total+1. The first side has i + l rows spaced 2f then 2g, and the second has r
	/// + s rows spaced 2m then 2p. x returns the chosen side letter's orientation. Example: b false
	/// with f=2, i=2, g=3, l=1, m=1, r=2, s=0 gives totals 7 and 2. First-side priorities are then
	/// 4 and 8, the second side adds 3, and the last entry is at 10.
	/// </summary>
	public static List<SessionOptions> BuildExtendedEntries(CalcMode a, bool b, PairList c, int d, int e, int f, int g, int i, int l, int m, int p, int r, int s, bool t, bool[] w, ref bool x)
	{
		bool[] array = new bool[4];
		bool[] array2 = new bool[4];
		bool flag = false;
		for (int num = 0; num < c.ItemCount; num++)
		{
			c[num].Step = 0;
		}
		List<SessionOptions> list = new List<SessionOptions>();
		int num2;
		int num3;
		// When b is set, each side's total uses its own row count i or r for both spacings;
		// otherwise each spacing has its own count.
		if (b)
		{
			num2 = (f + g) * i;
			num3 = (m + p) * r;
		}
		else
		{
			num2 = f * i + g * l;
			num3 = m * r + p * s;
		}
		int num4 = num2 + num3;
		int num5 = i + l;
		int num6 = r + s;
		SplitFlags(a, w, ref array, ref array2);
		int num7;
		// Starting flag positions 1 to 4 are used as given. Positions 5 to 8 drop by 4 and are
		// remapped through LookupSecondTable when that side's row count is odd; anything larger
		// becomes 0.
		if (d <= 4)
		{
			num7 = d;
		}
		else
		{
			switch (d)
			{
				case 5:
				case 6:
				case 7:
				case 8:
					num7 = d - 4;
					break;
				default:
					num7 = 0;
					break;
			}
			if (num5 % 2 != 0)
			{
				num7 = SymbolDecoder.LookupSecondTable(a, num7, out flag);
			}
		}
		int num8;
		if (e <= 4)
		{
			num8 = e;
		}
		else
		{
			switch (e)
			{
				case 5:
				case 6:
				case 7:
				case 8:
					num8 = e - 4;
					break;
				default:
					num8 = 0;
					break;
			}
			if (num6 % 2 != 0)
			{
				num8 = SymbolDecoder.LookupSecondTable(a, num8, out flag);
			}
		}
		Func<SessionOptions> func = extendedEntryFactory ?? (extendedEntryFactory = CreateExtendedEntry);
		SessionOptions entry = func();
		entry.Priority = 1;
		entry.Details = (FlagSet)array;
		entry.IsOpen = false;
		// The first side wins when its total is larger or ties with t false. x equals that result,
		// inverted when d's symbol is 'R'.
		if (SymbolDecoder.GetSymbol(a, d, out flag) == 'R')
		{
			x = !((num2 > num3) || (num2 == num3 && !t));
		}
		else
		{
			x = (num2 > num3) || (num2 == num3 && !t);
		}
		entry.Grade = PickSideLetter(x, entry.Priority);
		list.Add(entry);
		// The winning side counts from 0 and the other from 1. Every step is even, so the two
		// sides' priorities have opposite parity. New middle entries get IsDirty equal to whether
		// the first side won.
		if ((num2 > num3) || (num2 == num3 && !t))
		{
			int num9 = 0;
			for (int j = 1; j <= num5 - 1; j++)
			{
				num9 += ((j > i) ? (g * 2) : (f * 2));
				entry = func();
				entry.Priority = num9;
				entry.Grade = PickSideLetter(x, entry.Priority);
				entry.IsOpen = true;
				entry.IsLoaded = true;
				entry.IsDirty = true;
				// Each middle row clears one flag and then moves the position through
				// LookupSecondTable, so successive rows clear successive positions.
				entry.Details[num7 - 1] = false;
				num7 = SymbolDecoder.LookupSecondTable(a, num7, out flag);
				list.Add(entry);
			}
		}
		else
		{
			int num10 = 1;
			for (int k = 1; k <= num5 - 1; k++)
			{
				num10 += ((k > i) ? (g * 2) : (f * 2));
				entry = func();
				entry.Priority = num10;
				entry.Grade = PickSideLetter(x, entry.Priority);
				entry.IsOpen = true;
				entry.IsLoaded = true;
				entry.IsDirty = false;
				entry.Details[num7 - 1] = false;
				num7 = SymbolDecoder.LookupSecondTable(a, num7, out flag);
				list.Add(entry);
			}
		}
		if ((num3 > num2) || (num3 == num2 && t))
		{
			int num11 = 0;
			for (int n = 1; n <= num6 - 1; n++)
			{
				num11 += ((n > r) ? (p * 2) : (m * 2));
				// A priority that already exists reuses that entry and only clears its flag. A
				// missing one, shown by a negative index, appends a new entry with IsLoaded false.
				int num12 = IndexQueries.FindLastIndexOfSin(num11, list);
				bool added = false;
				if (num12 < 0)
				{
					entry = func();
					list.Add(entry);
					added = true;
				}
				else
				{
					entry = list[num12];
				}
				if (added)
				{
					entry.Priority = num11;
					entry.Grade = PickSideLetter(x, entry.Priority);
					entry.IsOpen = true;
					entry.IsLoaded = false;
					entry.IsDirty = false;
				}
				entry.Details[num8 - 1] = false;
				num8 = SymbolDecoder.LookupSecondTable(a, num8, out flag);
			}
		}
		else
		{
			int num13 = 1;
			for (int q = 1; q <= num6 - 1; q++)
			{
				num13 += ((q > r) ? (p * 2) : (m * 2));
				int num14 = IndexQueries.FindLastIndexOfSin(num13, list);
				bool added = false;
				if (num14 < 0)
				{
					entry = func();
					list.Add(entry);
					added = true;
				}
				else
				{
					entry = list[num14];
				}
				if (added)
				{
					entry.Priority = num13;
					entry.Grade = PickSideLetter(x, entry.Priority);
					entry.IsOpen = true;
					entry.IsLoaded = false;
					entry.IsDirty = true;
				}
				entry.Details[num8 - 1] = false;
				num8 = SymbolDecoder.LookupSecondTable(a, num8, out flag);
			}
		}
		int num15 = num4 + 1;
		entry = func();
		entry.Priority = num15;
		entry.Grade = PickSideLetter(x, entry.Priority);
		entry.Details = (FlagSet)array2;
		entry.IsOpen = false;
		list.Add(entry);
		for (int num16 = 0; num16 < c.ItemCount; num16++)
		{
			if (c[num16].Running)
			{
				int num17 = 0;
				// Item 0 resolves through d and the others through e. As elsewhere, indices above
				// 4 mark the last entry and the rest mark the first.
				num17 = ((num16 != 0) ? ResolveIndex(a, e, flag) : ResolveIndex(a, d, flag));
				c[num16].Step = num17;
				if (num17 > 4)
				{
					list[list.Count - 1].Details[num17 - 4 - 1] = true;
				}
				else
				{
					list[0].Details[c[num16].Step - 1] = true;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Works like BuildLayoutEntries, but leaves Step unchanged on items that are not running and
	/// spaces middle entries 2f + 2 apart. Example: e=3 and f=2 give priorities 1, 5, 11, then 17
	/// for the last entry.
	/// </summary>
	public static List<SessionOptions> BuildCrossEntries(CalcMode a, PairList b, int c, int d, int e, int f, int g, bool[] i, bool l)
	{
		bool[] array = new bool[4];
		bool[] array2 = new bool[4];
		List<SessionOptions> list = new List<SessionOptions>();
		SplitFlags(a, i, ref array, ref array2);
		Func<SessionOptions> func = crossEntryFactory ?? (crossEntryFactory = CreateCrossEntry);
		SessionOptions entry = func();
		entry.Priority = 1;
		entry.Details = (FlagSet)array;
		entry.IsOpen = false;
		bool found;
		bool side = (SymbolDecoder.GetSymbol(a, c, out found) == 'R') ? l : !l;
		entry.Grade = PickSideLetter(side, 1);
		list.Add(entry);
		int num = 1;
		for (int j = 1; j <= e - 1; j++)
		{
			entry = func();
			num += f * 2;
			entry.Priority = num;
			entry.Grade = PickSideLetter(side, entry.Priority);
			entry.IsOpen = true;
			list.Add(entry);
			num += 2;
		}
		entry = func();
		num += f * 2;
		entry.Priority = num;
		entry.Grade = PickSideLetter(side, entry.Priority);
		entry.IsOpen = false;
		list.Add(entry);
		// With an even e, the last entry takes the split upper flags. With an odd e, it takes the
		// negation of the first entry's four input flags.
		if (e % 2 == 0)
		{
			entry.Details = (FlagSet)array2;
		}
		else
		{
			for (int m = 0; m < array.Length; m++)
			{
				entry.Details[m] = !array[m];
			}
		}
		for (int n = 0; n < b.ItemCount; n++)
		{
			if (b[n].Running)
			{
				int num2 = 0;
				num2 = ((n != 0) ? ResolveIndex(a, d, found) : ResolveIndex(a, c, found));
				b[n].Step = num2;
				if (num2 > 4)
				{
					list.Last().Details[num2 - 4 - 1] = true;
				}
				else
				{
					list[0].Details[b[n].Step - 1] = true;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Letters C, B, L and K form one group. In Secondary mode, an even c gives the group Cold and
	/// other letters Hot, and an odd c reverses this. In other modes, c of 1, 2, 5 or 6 gives the
	/// group Hot and the rest Cold, and other c values reverse this.
	/// </summary>
	public static ChannelType ChannelTypeFromLetter(CalcMode a, bool b, int c, char d)
	{
		switch (a)
		{
			case CalcMode.Secondary:
				{
					bool flag = ((d == 'C' || d == 'B' || d == 'L' || d == 'K') ? true : false);
					if (c % 2 == 0)
					{
						if (!flag)
						{
							return ChannelType.Hot;
						}
						return ChannelType.Cold;
					}
					if (flag)
					{
						return ChannelType.Hot;
					}
					return ChannelType.Cold;
				}
			default:
				{
					bool flag = ((d == 'C' || d == 'B' || d == 'L' || d == 'K') ? false : true);
					if (c == 1 || c == 2 || c == 5 || c == 6)
					{
						if (flag)
						{
							return ChannelType.Cold;
						}
						return ChannelType.Hot;
					}
					if (flag)
					{
						return ChannelType.Hot;
					}
					return ChannelType.Cold;
				}
		}
	}

	/// <summary>
	/// Only uppercase 'R' is tested. In Primary mode, c of 3, 4, 7 or 8 makes 'R' Hot and other
	/// letters Cold, and other c values reverse this. In other modes the odd values 1, 3, 5 and 7
	/// play that role.
	/// </summary>
	public static ChannelType ChannelTypeFromCode(CalcMode a, char b, int c)
	{
		switch (a)
		{
			case CalcMode.Primary:
				if (b == 'R')
				{
					if (c == 3 || c == 4 || c == 7 || c == 8)
					{
						return ChannelType.Hot;
					}
					return ChannelType.Cold;
				}
				if (c == 3 || c == 4 || c == 7 || c == 8)
				{
					return ChannelType.Cold;
				}
				return ChannelType.Hot;
			default:
				if (b == 'R')
				{
					switch (c)
					{
						case 1:
						case 3:
						case 5:
						case 7:
							return ChannelType.Hot;
					}
					return ChannelType.Cold;
				}
				switch (c)
				{
					case 1:
					case 3:
					case 5:
					case 7:
						return ChannelType.Cold;
				}
				return ChannelType.Hot;
		}
	}

	/// <summary>
	/// Returns a when it is below 5, otherwise b. Example: (3, 9) gives 3 and (5, 9) gives 9.
	/// </summary>
	public static int SelectCapped(int a, int b)
	{
		if (a >= 5)
		{
			return b;
		}
		return a;
	}

	/// <summary>
	/// Copies b[0..3] into c at the same positions. Each later flag goes into d at the 1-based slot
	/// LookupFirstTable gives for its 1-based position, which must land in 1 to 4. If b is shorter
	/// than four, the rest of c keeps its values.
	/// </summary>
	internal static void SplitFlags(CalcMode a, bool[] b, ref bool[] c, ref bool[] d)
	{
		for (int i = 0; i < b.Length; i++)
		{
			if (i < 4)
			{
				c[i] = b[i];
			}
			else
			{
				d[SymbolDecoder.LookupFirstTable(a, i + 1, out var _) - 1] = b[i];
			}
		}
	}

	/// <summary>
	/// Pairs each row from index 1 with the next row. When each has exactly one cleared flag, the
	/// clear moves onto the next row and the current row resets to all true. Example: {T,F,T,T} and
	/// {T,T,F,T} give all true and {T,F,F,T}. The next row now has two cleared flags, so the merge
	/// does not chain.
	/// </summary>
	public static void MergeAdjacentFlags(ref List<RouteSettings> a)
	{
		for (int i = 1; i + 1 < a.Count; i++)
		{
			if (!a[i].Extras[0] || !a[i].Extras[1] || !a[i].Extras[2] || !a[i].Extras[3])
			{
				if (!a[i + 1].Extras[0] || !a[i + 1].Extras[1] || !a[i + 1].Extras[2] || !a[i + 1].Extras[3])
				{
					int num = 0;
					int num2 = 0;
					for (int j = 0; j < 4; j++)
					{
						if (!a[i].Extras[j])
						{
							num++;
						}
						if (!a[i + 1].Extras[j])
						{
							num2++;
						}
					}
					if (num == 1 && num2 == 1)
					{
						for (int k = 0; k < 4; k++)
						{
							if (!a[i].Extras[k])
							{
								a[i + 1].Extras[k] = false;
							}
						}
						a[i].Extras = (FlagSet)new bool[4] { true, true, true, true };
					}
				}
			}
		}
	}

	/// <summary>
	/// Same merge as the RouteSettings overload, but it starts at index 0 and counts FlagCount
	/// flags. It stops before pairing with the row whose Ordinal equals CountNonZeroChannels(a).
	/// </summary>
	public static void MergeSequenceFlags(ref List<Route> a)
	{
		int num = IndexQueries.CountNonZeroChannels(a);
		for (int i = 0; i + 1 < a.Count && a[i + 1].Ordinal != num; i++)
		{
			if (!a[i].Detail[0] || !a[i].Detail[1] || !a[i].Detail[2] || !a[i].Detail[3])
			{
				if (!a[i + 1].Detail[0] || !a[i + 1].Detail[1] || !a[i + 1].Detail[2] || !a[i + 1].Detail[3])
				{
					int num2 = 0;
					int num3 = 0;
					for (int j = 0; j < a[i].Detail.FlagCount; j++)
					{
						if (!a[i].Detail[j])
						{
							num2++;
						}
						if (!a[i + 1].Detail[j])
						{
							num3++;
						}
					}
					if (num2 == 1 && num3 == 1)
					{
						for (int k = 0; k < a[i].Detail.FlagCount; k++)
						{
							if (!a[i].Detail[k])
							{
								a[i + 1].Detail[k] = false;
							}
						}
						a[i].Detail = (FlagSet)new bool[4] { true, true, true, true };
					}
				}
			}
		}
	}

	/// <summary>
	/// Each new entry starts with all four flags set. The builders rely on this when they clear
	/// single flags on middle entries.
	/// </summary>
	private static SessionOptions CreateLayoutEntry()
	{
		return new SessionOptions
		{
			Details = (FlagSet)new bool[4] { true, true, true, true }
		};
	}

	/// <summary>
	/// Gives every extended-layout entry four set flags. The builder then clears one flag per
	/// middle row.
	/// </summary>
	private static SessionOptions CreateExtendedEntry()
	{
		return new SessionOptions
		{
			Details = (FlagSet)new bool[4] { true, true, true, true }
		};
	}

	/// <summary>
	/// Gives every cross-layout entry four set flags. The builder then overwrites the last entry's
	/// flags with either the split upper flags or the negated first flags.
	/// </summary>
	private static SessionOptions CreateCrossEntry()
	{
		return new SessionOptions
		{
			Details = (FlagSet)new bool[4] { true, true, true, true }
		};
	}
}
