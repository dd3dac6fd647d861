/*
 * Builds four kinds of ordered lists (ChannelConfig, RouteSettings, Endpoint, Route) from a model,
 * a calc mode, a PairList and two eight-slot flag arrays, where slots 1–4 belong to the first
 * entry and slots 5–8 to the last. Each builder computes totals from sums or products of its count
 * parameters and hands most of the construction to SequenceRules, TrackLayout or RouteBuilder. It
 * then replaces the first and last entries' flags with MergeRightFlags and MergeLeftFlags and
 * derives display text through CodeParser. BuildMoves, BuildRows and BuildRoutes update a
 * caller-owned ref bool that records which side is larger and keep its old value on a tie.
 * DescribeModel, MapDirection and NormalizeCodes serve BuildRoutes, and NewSession seeds the
 * sessions in BuildMoves.
 */
using System;
using System.Collections.Generic;

public sealed class PathPlanner
{
	/// <summary>
	/// Always returns exactly four ChannelConfig entries with Width 1 to 4. Entries 0 and 3 carry
	/// the first-end and last-end flags, and entries 1 and 2 carry all-true flags. The heights of
	/// the middle entries come from the total p + r + 1. As a side effect, it rewrites Step on
	/// PairList entries.
	/// </summary>
	public static List<ChannelConfig> BuildSegments(Sequencing.Model a, CalcMode b, PairList c, int d, int e, bool[] f, bool[] g, ParseState i, string l, string m, int p, int r, int s, int t)
	{
		List<ChannelConfig> list = new List<ChannelConfig>(4);
		for (int j = 0; j < 4; j++)
		{
			list.Add(new ChannelConfig());
		}
		bool[] array = new bool[4];
		bool[] array2 = new bool[4];
		bool flag = false;
		// Clears every Step first, so that only the running lanes checked below end up with a
		// non-zero Step.
		for (int k = 0; k < c.Count; k++)
		{
			c[k].Step = 0;
		}
		// Splits f: slots 1–4 are copied into array and slots 5–8 into array2. For example, index
		// 5 gives num2 = 0, so f[4] lands in array2[0].
		for (int index = 1; index < 9; index++)
		{
			if (index <= 4)
			{
				array[index - 1] = f[index - 1];
				continue;
			}
			int num2 = index - 4 - 1;
			array2[num2] = f[index - 1];
		}
		// Only the first two PairList entries are examined, so c needs at least two. Lane 1
		// resolves its Step from d and lane 2 from e, and flag is still false here.
		for (int lane = 1; lane < 3; lane++)
		{
			if (c[lane - 1].Running)
			{
				if (lane == 1)
				{
					c[lane - 1].Step = SequenceRules.ResolveIndex(b, d, flag);
				}
				else
				{
					c[lane - 1].Step = SequenceRules.ResolveIndex(b, e, flag);
				}
				int counter = c[lane - 1].Step;
				// A Step above 4 maps to slot Step − 5 (6 → index 1); otherwise the slot is Step −
				// 1. Both branches mark array2.
				if (counter > 4)
				{
					array2[counter - 4 - 1] = true;
				}
				else
				{
					array2[counter - 1] = true;
				}
			}
		}
		bool flag2;
		// flag2 selects between two labels for entry 0. When p > r it is true for d outside {1, 2,
		// 5, 6}; otherwise it is true for d inside that set, so p == r follows the second rule.
		if (p > r)
		{
			flag2 = ((d == 1 || d == 2 || d == 5 || d == 6) ? false : true);
		}
		else
		{
			flag2 = ((d == 1 || d == 2 || d == 5 || d == 6) ? true : false);
		}
		int num3 = p + r + 1;
		list[0].Width = 1;
		list[0].Height = 1;
		list[0].Title = StringTable.GetText2(-50774 + 54792);
		list[0].Label = (flag2 ? StringTable.GetText2(108187) : StringTable.GetText2(108193));
		for (int n = 0; n < array.Length; n++)
		{
			list[0].Inner[n] = array[n];
		}
		list[0].Inner = MergeRightFlags(f, g);
		list[0].Description = StringTable.GetText2(51421 + 51250);
		list[0].Separator = 'H';
		list[0].Caption = CodeParser.GetModelSuffix(a, 'W');
		// Fallback is decoded from the final Label and Inner, so it must come after both are
		// assigned.
		list[0].Fallback = CodeParser.DecodeFlags(list[0].Label, list[0].Inner);
		list[1].Width = 2;
		// Integer division of the interior count by 4. For num3 = 8, (8 − 2) / 4 = 1, and because
		// 6 / 2 = 3 is odd, the check below raises Height to 2. A fractional half such as 5 / 2 =
		// 2.5 also triggers the increment. Entry 2 uses the same division without the increment.
		list[1].Height = (num3 - 2) / 4;
		if ((double)(num3 - 2) / 2.0 % 2.0 != 0.0)
		{
			list[1].Height++;
		}
		list[1].Title = StringTable.GetText2(108199);
		// Entry 1's label depends on whether entry 0's label equals a table text, and entry 2
		// copies it. The same test decides entry 3's label further down.
		list[1].Label = ((list[0].Label == StringTable.GetText2(61535 + 46652)) ? StringTable.GetText2(108152) : StringTable.GetText2(99953));
		for (int num4 = 1; num4 < 5; num4++)
		{
			list[1].Inner[num4 - 1] = true;
		}
		list[1].Description = StringTable.GetText2(99953);
		list[1].Separator = 'H';
		list[1].Caption = CodeParser.GetModelSuffix(a, 'W');
		list[1].Fallback = CodeParser.DecodeFlags(list[1].Label, list[1].Inner);
		list[2].Width = 3;
		list[2].Height = (num3 - 2) / 4;
		list[2].Title = StringTable.GetText2(66217 + 41995);
		list[2].Label = list[1].Label;
		for (int num4 = 1; num4 < 5; num4++)
		{
			list[2].Inner[num4 - 1] = true;
		}
		list[2].Description = StringTable.GetText2(99953);
		list[2].Separator = 'H';
		list[2].Caption = CodeParser.GetModelSuffix(a, 'W');
		list[2].Fallback = CodeParser.DecodeFlags(list[2].Label, list[2].Inner);
		list[3].Width = 4;
		list[3].Height = 1;
		list[3].Title = num3.ToString();
		list[3].Label = ((list[0].Label == StringTable.GetText2(47778 + 60409)) ? StringTable.GetText2(108196) : StringTable.GetText2(108190));
		for (int num4 = 0; num4 < array2.Length; num4++)
		{
			list[3].Inner[num4] = array2[num4];
		}
		list[3].Inner = MergeLeftFlags(f, g);
		list[3].Description = StringTable.GetText2(52931 + 47022);
		list[3].Separator = 'H';
		list[3].Caption = CodeParser.GetModelSuffix(a, 'W');
		list[3].Fallback = CodeParser.DecodeFlags(list[3].Label, list[3].Inner);
		return list;
	}

	/// <summary>
	/// Produces one RouteSettings per position, p*w + r*x + s*y + t*ac + 1 in all, with alternating
	/// symbols and codes. It then pins the positions named by the generated sessions, marks
	/// PairList steps on the first or last entry, merges flags, and decorates only the entries
	/// counted by CountNonZeroChannels.
	/// </summary>
	public static List<RouteSettings> BuildMoves(Sequencing.Model a, CalcMode b, PairList c, int d, int e, bool[] f, bool[] g, ParseState i, string l, string m, int p, int r, int s, int t, int w, int x, int y, int ac, ref bool ap, bool ar)
	{
		int num3;
		int num4;
		List<SessionOptions> list = new List<SessionOptions>();
		List<RouteSettings> list2 = new List<RouteSettings>();
		for (int k = 0; k < c.ItemCount; k++)
		{
			c[k].Step = 0;
		}
		// ap is set false when the left weighted total is larger and true when the right is
		// larger. On a tie it keeps the caller's value, which then breaks the tie in flag3.
		if (p * w + r * x > s * y + t * ac)
		{
			ap = false;
		}
		if (s * y + t * ac > p * w + r * x)
		{
			ap = true;
		}
		bool flag = false;
		// flag2 holds for d in {3, 4, 7, 8}. flag3 is true when the left total wins, or on a tie
		// when ap is false.
		bool flag2 = d == 3 || d == 4 || d == 7 || d == 8;
		int num5 = p * w + r * x;
		int num6 = s * y + t * ac;
		int num11 = num5 + num6 + 1;
		bool flag3 = num5 > num6 || (num5 == num6 && !ap);
		bool oddLeft;
		char oddSymbol;
		char evenSymbol;
		// Chooses the symbol pair and which side odd ranks take. With l != m the pair is S/K or
		// L/R, depending on flag2 and whether l equals a table text. With l == m the pair is L/K.
		// flag3 flips the order in every case. Example: l == m, flag2 and flag3 true gives odd
		// ranks L with code L and even ranks K with code R.
		if (l != m)
		{
			if (flag2)
			{
				if (l == StringTable.GetText2(10225))
				{
					if (flag3)
					{
						oddLeft = true;
						oddSymbol = 'S';
						evenSymbol = 'K';
					}
					else
					{
						oddLeft = false;
						oddSymbol = 'K';
						evenSymbol = 'S';
					}
				}
				else if (flag3)
				{
					oddLeft = true;
					oddSymbol = 'L';
					evenSymbol = 'R';
				}
				else
				{
					oddLeft = false;
					oddSymbol = 'R';
					evenSymbol = 'L';
				}
			}
			else if (l == StringTable.GetText2(10225))
			{
				if (flag3)
				{
					oddLeft = false;
					oddSymbol = 'R';
					evenSymbol = 'L';
				}
				else
				{
					oddLeft = true;
					oddSymbol = 'L';
					evenSymbol = 'R';
				}
			}
			else if (flag3)
			{
				oddLeft = false;
				oddSymbol = 'K';
				evenSymbol = 'S';
			}
			else
			{
				oddLeft = true;
				oddSymbol = 'S';
				evenSymbol = 'K';
			}
		}
		else if (flag2)
		{
			if (flag3)
			{
				oddLeft = true;
				oddSymbol = 'L';
				evenSymbol = 'K';
			}
			else
			{
				oddLeft = false;
				oddSymbol = 'K';
				evenSymbol = 'L';
			}
		}
		else if (flag3)
		{
			oddLeft = false;
			oddSymbol = 'K';
			evenSymbol = 'L';
		}
		else
		{
			oddLeft = true;
			oddSymbol = 'L';
			evenSymbol = 'K';
		}
		// Ranks run from 1 to num11. Rank 1 is tagged D and takes f slots 1–4, and the last rank
		// is tagged E and takes f slots 5–8. When num11 is 1, the single entry ends up tagged E
		// with last-end flags.
		for (int num12 = 1; num12 <= num11; num12++)
		{
			RouteSettings routeSettings = new RouteSettings();
			routeSettings.Rank = num12;
			routeSettings.Tag = ' ';
			routeSettings.Key = string.Empty;
			routeSettings.Alias = string.Empty;
			if (num12 % 2 == 0)
			{
				routeSettings.Symbol = evenSymbol;
				routeSettings.Code = (oddLeft ? 'R' : 'L');
			}
			else
			{
				routeSettings.Symbol = oddSymbol;
				routeSettings.Code = (oddLeft ? 'L' : 'R');
			}
			// Mode is derived from the per-rank L/R code, so it must be set after Code.
			routeSettings.Mode = SequenceRules.ChannelTypeFromCode(b, routeSettings.Code, d);
			routeSettings.Extras = new FlagSet(true, true, true, true);
			if (num12 == 1)
			{
				routeSettings.Tag = 'D';
				for (int num13 = 0; num13 < 4; num13++)
				{
					routeSettings.Extras[num13] = f[num13];
				}
			}
			if (num12 == num11)
			{
				routeSettings.Tag = 'E';
				for (int num14 = 5; num14 < 9; num14++)
				{
					routeSettings.Extras[num14 - 4 - 1] = f[num14 - 1];
				}
			}
			routeSettings.IsPinned = false;
			routeSettings.IsHidden = false;
			list2.Add(routeSettings);
		}
		// Turns d into a starting slot 1–4. Values up to 4 pass through unchanged. Values 5–8 fold
		// onto two slots by the parity of w + x: d = 7 with w + x = 3 (odd) gives 4. Any other
		// value gives 0.
		if (d <= 4)
		{
			num3 = d;
		}
		else
		{
			switch (d)
			{
			case 5:
				if ((w + x) % 2 == 0)
				{
					num3 = 1;
					break;
				}
				num3 = 2;
				break;
			case 6:
				if ((w + x) % 2 == 0)
				{
					num3 = 2;
					break;
				}
				num3 = 1;
				break;
			case 7:
				if ((w + x) % 2 == 0)
				{
					num3 = 3;
					break;
				}
				num3 = 4;
				break;
			case 8:
				if ((w + x) % 2 == 0)
				{
					num3 = 4;
					break;
				}
				num3 = 3;
				break;
			default:
				num3 = 0;
				break;
			}
		}
		// Same folding for e, using the parity of y + ac.
		if (e <= 4)
		{
			num4 = e;
		}
		else
		{
			switch (e)
			{
			case 5:
				if ((y + ac) % 2 == 0)
				{
					num4 = 1;
					break;
				}
				num4 = 2;
				break;
			case 6:
				if ((y + ac) % 2 == 0)
				{
					num4 = 2;
					break;
				}
				num4 = 1;
				break;
			case 7:
				if ((y + ac) % 2 == 0)
				{
					num4 = 3;
					break;
				}
				num4 = 4;
				break;
			case 8:
				if ((y + ac) % 2 == 0)
				{
					num4 = 4;
					break;
				}
				num4 = 3;
				break;
			default:
				num4 = 0;
				break;
			}
		}
		Func<SessionOptions> func = NewSession;
		// The larger side's sessions take even priorities starting from 0, and the other side's
		// take odd ones starting from 1. flag3 only changes which side is generated first. Each
		// step adds 2p (or 2s) for the first w (or y) steps, then 2r (or 2t). Example: p = 1, w =
		// 2, r = 2, x = 1 gives two left sessions with priorities 2 and 4.
		if (flag3)
		{
			if (w + x > 1)
			{
				int num16;
				if (flag3)
				{
					num16 = 0;
				}
				else
				{
					num16 = 1;
				}
				for (int num17 = 1; num17 <= w + x - 1; num17++)
				{
					SessionOptions session = func();
					num16 = ((num17 > w || num17 == 0) ? (num16 + r * 2) : (num16 + p * 2));
					session.Priority = num16;
					// Clears the current slot in the new session's Details, then advances the slot
					// through LookupSecondTable. That call also sets flag, which later feeds
					// ResolveIndex.
					session.Details[num3 - 1] = false;
					session.IsOpen = true;
					num3 = SymbolDecoder.LookupSecondTable(b, num3, out flag);
					list.Add(session);
				}
			}
			if (y + ac > 1)
			{
				int num16;
				if (flag3)
				{
					num16 = 1;
				}
				else
				{
					num16 = 0;
				}
				for (int num18 = 1; num18 <= y + ac - 1; num18++)
				{
					SessionOptions session2 = func();
					num16 = ((num18 > y || num18 == 0) ? (num16 + t * 2) : (num16 + s * 2));
					session2.Priority = num16;
					session2.IsOpen = true;
					session2.Details[num4 - 1] = false;
					num4 = SymbolDecoder.LookupSecondTable(b, num4, out flag);
					list.Add(session2);
				}
			}
		}
		else
		{
			int num16;
			if (flag3)
			{
				num16 = 1;
			}
			else
			{
				num16 = 0;
			}
			for (int num19 = 1; num19 <= y + ac - 1; num19++)
			{
				SessionOptions session3 = func();
				num16 = ((num19 > y || num19 == 0) ? (num16 + t * 2) : (num16 + s * 2));
				session3.Priority = num16;
				session3.IsOpen = true;
				session3.Details[num4 - 1] = false;
				num4 = SymbolDecoder.LookupSecondTable(b, num4, out flag);
				list.Add(session3);
			}
			if (w + x > 1)
			{
				if (flag3)
				{
					num16 = 0;
				}
				else
				{
					num16 = 1;
				}
				for (int num20 = 1; num20 <= w + x - 1; num20++)
				{
					SessionOptions session4 = func();
					num16 = ((num20 > w || num20 == 0) ? (num16 + r * 2) : (num16 + p * 2));
					session4.Priority = num16;
					session4.Details[num3 - 1] = false;
					session4.IsOpen = true;
					num3 = SymbolDecoder.LookupSecondTable(b, num3, out flag);
					list.Add(session4);
				}
			}
		}
		// num21 is the same total as num11 and serves as the last-entry index plus one.
		int num21 = w * p + x * r + (y * s + ac * t) + 1;
		// Each session pins the entry at Priority − 1 (priority 2 → index 1) and hands it the
		// session's Details. Priorities must stay within 1..num21.
		for (int num22 = 0; num22 < list.Count; num22++)
		{
			int num23 = list[num22].Priority - 1;
			list2[num23].IsPinned = true;
			list2[num23].Extras = list[num22].Details;
		}
		// Every PairList entry gets a Step here: running entries resolve from d and the rest from
		// e, using the flag from the last lookup. A Step above 4 marks slot Step − 5 on the last
		// entry; otherwise slot Step − 1 on the first.
		for (int num24 = 0; num24 < c.ItemCount; num24++)
		{
			if (c[num24].Running)
			{
				c[num24].Step = SequenceRules.ResolveIndex(b, d, flag);
			}
			else
			{
				c[num24].Step = SequenceRules.ResolveIndex(b, e, flag);
			}
			if (c[num24].Step > 4)
			{
				list2[num21 - 1].Extras[c[num24].Step - 4 - 1] = true;
			}
			else
			{
				list2[0].Extras[c[num24].Step - 1] = true;
			}
		}
		// ar selects MergeSequenceFlags. Otherwise MergeAdjacentFlags runs only when both sides
		// have the same count, w + x == y + ac.
		if (ar)
		{
			SequenceRules.MergeSequenceFlags(ref list2);
		}
		else if (w + x == y + ac)
		{
			SequenceRules.MergeAdjacentFlags(ref list2);
		}
		SequenceRules.ApplyPrimaryTags(ref list2);
		// Recounts the entries after the merges. The last-end flags and the decoration loop below
		// apply only to the first num21 entries.
		num21 = IndexQueries.CountNonZeroChannels(list2);
		list2[0].Extras = MergeRightFlags(f, g);
		list2[num21 - 1].Extras = MergeLeftFlags(f, g);
		for (int num25 = 0; num25 < num21; num25++)
		{
			if (list2[num25].Tag == 'D')
			{
				list2[num25].Key += StringTable.GetText2(108224);
			}
			else if (list2[num25].Tag == 'E')
			{
				list2[num25].Key += StringTable.GetText2(108231);
			}
			// Alias is set only for entries with a non-blank Symbol, while Backup is decoded for
			// every counted entry.
			if (list2[num25].Symbol != ' ')
			{
				list2[num25].Alias = CodeParser.GetModelSuffix(a, 'W');
			}
			list2[num25].Backup = CodeParser.DecodeFlags(list2[num25].Symbol.ToString(), list2[num25].Extras);
		}
		return list2;
	}

	public static List<Endpoint> BuildRows(Sequencing.Model a, CalcMode b, PairList c, int d, int e, bool[] f, bool[] g, ParseState i, string l, string m, string p, string r, int s, int t, int w, int x, int y, ref bool ac, bool ap, out CounterSet ar, ref bool @as)
	{
		List<SessionOptions> by = null;
		string text = string.Empty;
		string text2 = string.Empty;
		// ac becomes false when (s + t) * y exceeds (w + x) * y and true in the reverse case. On a
		// tie the caller's value is kept.
		if ((s + t) * y > (w + x) * y)
		{
			ac = false;
		}
		else if ((w + x) * y > (s + t) * y)
		{
			ac = true;
		}
		int num = s + t;
		int num2 = w + x;
		List<TrackCell[]> list;
		// BuildLayout fills ar and the track cell list, and both depend on ac, so ac must be
		// settled first.
		TrackLayout.BuildLayout(b, d, y, ac, l, s, m, t, p, w, r, x, out ar, out list);
		// ap chooses the cross-entry path, which also assigns row starts and appends one entry.
		// Otherwise layout entries are built and only their markers are cleared.
		if (ap)
		{
			TrackLayout.AssignRowStarts(y, ref list);
			by = SequenceRules.BuildCrossEntries(b, c, d, e, y, num, num2, f, ac);
			SequenceRules.ClearPairedMarkers(b, d, i, ref by);
			SequenceRules.AppendEntry(ac, d, ref by);
		}
		else
		{
			by = SequenceRules.BuildLayoutEntries(b, c, d, e, y, num, num2, f, ac);
			SequenceRules.ClearMarkers(b, d, i, ref by);
		}
		List<Endpoint> list2 = SequenceRules.BuildDisplayRows(b, ac, d, by, text, text2, list);
		SequenceRules.ApplyDisplayNames(b, ref list2);
		list2[0].Options = MergeRightFlags(f, g);
		bool[] array3 = MergeLeftFlags(f, g);
		// Only the last row gets a cloned copy of the left flags, so rows never share one array.
		// If its Suffix is L, it becomes H and its Prefix is remapped L→C, S→G, K→B, R→E, with a
		// Path that depends on whether the model is GFP.
		for (int j = 0; j < list2.Count; j++)
		{
			if (j == list2.Count - 1)
			{
				list2[j].Options = (bool[])array3.Clone();
				if (list2[j].Suffix == 'L')
				{
					list2[j].Suffix = 'H';
					switch (list2[j].Prefix)
					{
					case 'L':
						list2[j].Prefix = 'C';
						if (a == Sequencing.Model.GFP)
						{
							list2[j].Path = StringTable.GetText2(108065) + StringTable.GetText2(108231);
						}
						else
						{
							list2[j].Path = StringTable.GetText2(108077) + StringTable.GetText2(108231);
						}
						break;
					case 'S':
						list2[j].Prefix = 'G';
						if (a == Sequencing.Model.GFP)
						{
							list2[j].Path = StringTable.GetText2(108068) + StringTable.GetText2(108231);
						}
						else
						{
							list2[j].Path = StringTable.GetText2(108083) + StringTable.GetText2(108231);
						}
						break;
					case 'K':
						list2[j].Prefix = 'B';
						if (a == Sequencing.Model.GFP)
						{
							list2[j].Path = StringTable.GetText2(108065) + StringTable.GetText2(108231);
						}
						else
						{
							list2[j].Path = StringTable.GetText2(108074) + StringTable.GetText2(108231);
						}
						break;
					case 'R':
						list2[j].Prefix = 'E';
						if (a == Sequencing.Model.GFP)
						{
							list2[j].Path = StringTable.GetText2(108068) + StringTable.GetText2(108231);
						}
						else
						{
							list2[j].Path = StringTable.GetText2(108080) + StringTable.GetText2(108231);
						}
						break;
					}
				}
			}
			// Token and Meta are computed after any remapping, so they reflect the final Suffix
			// and Prefix.
			list2[j].Token = CodeParser.GetModelSuffix(a, list2[j].Suffix);
			list2[j].Meta = CodeParser.DecodeFlags(list2[j].Prefix.ToString(), list2[j].Options);
		}
		// Counter 0 tallies transitions starting at even k (k + 1 odd), and counter 1 tallies odd
		// k. A transition whose two-letter prefix pair matches one of the twelve table texts adds
		// to Start; any other pair adds to Position.
		RangeCounter[] array4 = new RangeCounter[2]
		{
			new RangeCounter(),
			new RangeCounter()
		};
		@as = true;
		// Reads rows up to index num + num2, so list2 must hold at least num + num2 + 1 rows.
		// Pairs involving a Z prefix are skipped.
		for (int k = 0; k < num + num2; k++)
		{
			if (list2[k].Prefix != 'Z' && list2[k + 1].Prefix != 'Z')
			{
				string text3 = string.Concat(list2[k].Prefix, list2[k + 1].Prefix);
				if ((k + 1) % 2 == 0)
				{
					if (string.Compare(text3, StringTable.GetText2(108236)) == 0 || string.Compare(text3, StringTable.GetText2(108239)) == 0 || string.Compare(text3, StringTable.GetText2(108242)) == 0 || string.Compare(text3, StringTable.GetText2(84571)) == 0 || string.Compare(text3, StringTable.GetText2(108245)) == 0 || string.Compare(text3, StringTable.GetText2(108248)) == 0 || string.Compare(text3, StringTable.GetText2(108059)) == 0 || string.Compare(text3, StringTable.GetText2(108251)) == 0 || string.Compare(text3, StringTable.GetText2(108254)) == 0 || string.Compare(text3, StringTable.GetText2(108257)) == 0 || string.Compare(text3, StringTable.GetText2(108260)) == 0 || string.Compare(text3, StringTable.GetText2(84600)) == 0)
					{
						array4[1].Start++;
					}
					else
					{
						array4[1].Position++;
					}
				}
				else if (string.Compare(text3, StringTable.GetText2(108236)) == 0 || string.Compare(text3, StringTable.GetText2(108239)) == 0 || string.Compare(text3, StringTable.GetText2(108242)) == 0 || string.Compare(text3, StringTable.GetText2(84571)) == 0 || string.Compare(text3, StringTable.GetText2(108245)) == 0 || string.Compare(text3, StringTable.GetText2(108248)) == 0 || string.Compare(text3, StringTable.GetText2(108059)) == 0 || string.Compare(text3, StringTable.GetText2(108251)) == 0 || string.Compare(text3, StringTable.GetText2(108254)) == 0 || string.Compare(text3, StringTable.GetText2(108257)) == 0 || string.Compare(text3, StringTable.GetText2(108260)) == 0 || string.Compare(text3, StringTable.GetText2(84600)) == 0)
				{
					array4[0].Start++;
				}
				else
				{
					array4[0].Position++;
				}
			}
		}
		// When the left side is not larger and ac is true, counter 1 must match s*y and t*y and
		// counter 0 must match w*y and x*y. The other branch expects the sides swapped and
		// requires ac to be false.
		if (s * y + t * y <= w * y + x * y && ac)
		{
			if (s * y == array4[1].Start && t * y == array4[1].Position && w * y == array4[0].Start && x * y == array4[0].Position)
			{
				@as = false;
			}
			return list2;
		}
		if (s * y == array4[0].Start && t * y == array4[0].Position && w * y == array4[1].Start && x * y == array4[1].Position && !ac)
		{
			@as = false;
		}
		return list2;
	}

	/// <summary>
	/// Builds sequence rows from two code pairs (m, p) and (r, s) and their counts, applies
	/// model-specific labels, finishes the last row, and tags and decodes rows up to the first row
	/// whose Ordinal is 0.
	/// </summary>
	public static List<Route> BuildRoutes(Sequencing.Model a, int b, CalcMode c, PairList d, int e, int f, bool[] g, bool[] i, ParseState l, string m, string p, string r, string s, int t, int w, int x, int y, int ac, int ap, int ar, int @as, int by, int ca, int cc, int cd, ref bool cp, bool ct, bool dh)
	{
		int num = 0;
		bool flag = false;
		List<Route> list = new List<Route>();
		List<SessionOptions> list2 = new List<SessionOptions>();
		RecordHeader[] array = new RecordHeader[2];
		// flag2 records whether m sorts after p, computed before any of the codes are overwritten
		// below.
		bool flag2 = string.Compare(m, p) > 0;
		// For these model and b combinations, all four codes are replaced with a single table
		// value, which makes both pairs equal.
		if ((a == Sequencing.Model.GFP || a == Sequencing.Model.GFD) && (b == 30 || b == 80))
		{
			m = StringTable.GetText2(36780);
			p = StringTable.GetText2(36780);
			r = StringTable.GetText2(36780);
			s = StringTable.GetText2(36780);
		}
		else if ((a == Sequencing.Model.SXP || a == Sequencing.Model.SXD) && (b == 70 || b == 140 || b == 400))
		{
			m = StringTable.GetText2(10219);
			p = StringTable.GetText2(10219);
			r = StringTable.GetText2(10219);
			s = StringTable.GetText2(10219);
		}
		// When b is 960, each pair is normalized and num is set to 1 or 2. A match on the second
		// pair overrides the first, and MapDirection later uses num.
		if (b == 960)
		{
			NormalizeCodes(ref num, ref m, ref p);
			NormalizeCodes(ref num, ref r, ref s);
		}
		// With both pairs equal, the counts are weighted by by, ca, cc and cd. Otherwise raw
		// counts are used, with the second weights folded into ac + ap and ar + @as and zeros
		// passed in their places. cp follows the larger total and keeps its value on a tie.
		if (string.Compare(m, p) == 0 && string.Compare(r, s) == 0)
		{
			if (t * by + w * ca > x * cc + y * cd)
			{
				cp = false;
			}
			else if (x * cc + y * cd > t * by + w * ca)
			{
				cp = true;
			}
			int num3 = t * by + w * ca + x * cc + y * cd + 1;
			RouteBuilder.FillSlots(m, p, r, s, t * by, w * ca, x * cc, y * cd, num3, ref array);
			list2 = SequenceRules.BuildExtendedEntries(c, flag2, d, e, f, ac, ap, by, ca, ar, @as, cc, cd, cp, g, ref flag);
		}
		else
		{
			if (t + w > x + y)
			{
				cp = false;
			}
			else if (x + y > t + w)
			{
				cp = true;
			}
			int num5 = t + w + x + y + 1;
			RouteBuilder.FillSlots(m, p, r, s, t, w, x, y, num5, ref array);
			list2 = SequenceRules.BuildExtendedEntries(c, flag2, d, e, f, ac + ap, 0, by, 0, ar + @as, 0, cc, 0, cp, g, ref flag);
		}
		list = SequenceRules.BuildSequenceRows(c, cp, e, list2, array);
		// GLP and GLD pick a label style from b (13 only together with dh, then 230/330/430, then
		// 8). Every other case uses the plain sequence labels.
		if (a == Sequencing.Model.GLP || a == Sequencing.Model.GLD)
		{
			if (b == 13 && dh)
			{
				SequenceRules.ApplyGapLabels(a, ref list);
			}
			else if (b == 230 || b == 330 || b == 430)
			{
				SequenceRules.ApplyShiftLabels(a, ref list);
			}
			else if (b == 8)
			{
				SequenceRules.ApplyRunLabels(a, ref list);
			}
			else
			{
				SequenceRules.ApplySequenceLabels(a, ref list);
			}
		}
		else
		{
			SequenceRules.ApplySequenceLabels(a, ref list);
		}
		list[0].Detail = MergeRightFlags(g, i);
		bool[] array3 = MergeLeftFlags(g, i);
		// Only the last row changes here: it gets a clone of the left flags, and its Pad becomes H
		// unless the model is GFP or GFD.
		for (int k = 0; k < list.Count; k++)
		{
			if (k == list.Count - 1)
			{
				if (a != Sequencing.Model.GFP && a != Sequencing.Model.GFD)
				{
					list[k].Pad = 'H';
				}
				list[k].Detail = (bool[])array3.Clone();
			}
		}
		// ct selects ApplyPrimaryTags. Otherwise MergeSequenceFlags runs only when by + ca equals
		// cc + cd.
		if (ct)
		{
			SequenceRules.ApplyPrimaryTags(ref list);
		}
		else if (by + ca == cc + cd)
		{
			SequenceRules.MergeSequenceFlags(ref list);
		}
		// Stops at the first row whose Ordinal is 0. Only D and E gaps get a suffix on Hint.
		for (int num8 = 0; num8 < list.Count && list[num8].Ordinal != 0; num8++)
		{
			if (list[num8].Gap == 'D' || list[num8].Gap == 'E')
			{
				if (list[num8].Gap == 'D')
				{
					list[num8].Hint += StringTable.GetText2(108224);
				}
				else
				{
					list[num8].Hint += StringTable.GetText2(108231);
				}
			}
		}
		// Summary is taken from Pad before MapDirection may change it. With num = 1, a Pad of L
		// becomes M, but Summary still reflects L. Rows with Gap P keep their Reserve. The loop
		// also stops after the row that precedes an Ordinal-0 row.
		for (int num9 = 0; num9 < list.Count; num9++)
		{
			list[num9].Summary = CodeParser.GetModelSuffix(a, list[num9].Pad);
			if (list[num9].Gap != 'P')
			{
				list[num9].Reserve = CodeParser.DecodeFlags(DescribeModel(a, b, dh, list[num9].Spacer), list[num9].Detail);
			}
			if (b == 960)
			{
				list[num9].Pad = MapDirection(num, list[num9].Pad);
			}
			if (num9 + 1 < list.Count && list[num9 + 1].Ordinal == 0)
			{
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Picks a label text by model group and by whether d is R. For GLP and GLD, b = 13 with c set
	/// gives the opposite R/non-R assignment to b = 13, 85 or 145 without it. Unlisted models get
	/// one shared default text.
	/// </summary>
	internal static string DescribeModel(Sequencing.Model a, int b, bool c, char d)
	{
		switch (a)
		{
		case Sequencing.Model.GCD:
		case Sequencing.Model.GMD:
		case Sequencing.Model.GFD:
		case Sequencing.Model.SXD:
		case Sequencing.Model.UXD:
		case Sequencing.Model.UMD:
			if (d == 'R')
			{
				return StringTable.GetText2(108095);
			}
			return StringTable.GetText2(108149);
		case Sequencing.Model.GCP:
		case Sequencing.Model.GMP:
		case Sequencing.Model.GFP:
		case Sequencing.Model.SXP:
		case Sequencing.Model.UXP:
		case Sequencing.Model.UMP:
			if (d == 'R')
			{
				return StringTable.GetText2(108152);
			}
			return StringTable.GetText2(99953);
		case Sequencing.Model.GLP:
		case Sequencing.Model.GLD:
			if (b == 13 && c)
			{
				if (d == 'R')
				{
					return StringTable.GetText2(99956);
				}
				return StringTable.GetText2(108145);
			}
			if (b == 13 || b == 85 || b == 145)
			{
				if (d == 'R')
				{
					return StringTable.GetText2(108145);
				}
				return StringTable.GetText2(99956);
			}
			if (d == 'R')
			{
				return StringTable.GetText2(99956);
			}
			return StringTable.GetText2(108155);
		case Sequencing.Model.YLP:
		case Sequencing.Model.YLD:
			if (d == 'R')
			{
				return StringTable.GetText2(99956);
			}
			return StringTable.GetText2(108155);
		default:
			return StringTable.GetText2(108263);
		}
	}

	/// <summary>
	/// num 1 maps L to M and num 2 maps H to M. Any other combination, including num 0, returns b
	/// unchanged.
	/// </summary>
	internal static char MapDirection(int a, char b)
	{
		if (a == 1 && b == 'L')
		{
			return 'M';
		}
		if (a == 2 && b == 'H')
		{
			return 'M';
		}
		return b;
	}

	/// <summary>
	/// Rewrites a code pair to table values and sets a to 1 or 2, depending on which of nine
	/// combinations matches. The first match wins, and an unmatched pair leaves a, b and c all
	/// unchanged.
	/// </summary>
	internal static void NormalizeCodes(ref int a, ref string b, ref string c)
	{
		if (string.Compare(b, StringTable.GetText2(10219)) == 0 && string.Compare(c, StringTable.GetText2(10219)) == 0)
		{
			a = 1;
			b = StringTable.GetText2(10219);
			c = StringTable.GetText2(10219);
		}
		else if (string.Compare(b, StringTable.GetText2(10219)) == 0 && string.Compare(c, StringTable.GetText2(12520)) == 0)
		{
			a = 1;
			b = StringTable.GetText2(10219);
			c = StringTable.GetText2(9854);
		}
		else if (string.Compare(b, StringTable.GetText2(12520)) == 0 && string.Compare(c, StringTable.GetText2(12520)) == 0)
		{
			a = 1;
			b = StringTable.GetText2(9854);
			c = StringTable.GetText2(9854);
		}
		else if (string.Compare(b, StringTable.GetText2(12520)) == 0 && string.Compare(c, StringTable.GetText2(9854)) == 0)
		{
			a = 1;
			b = StringTable.GetText2(9854);
			c = StringTable.GetText2(36780);
		}
		else if (string.Compare(b, StringTable.GetText2(9854)) == 0 && string.Compare(c, StringTable.GetText2(9854)) == 0)
		{
			a = 1;
			b = StringTable.GetText2(36780);
			c = StringTable.GetText2(36780);
		}
		else if (string.Compare(b, StringTable.GetText2(9854)) == 0 && string.Compare(c, StringTable.GetText2(84665)) == 0)
		{
			a = 2;
			b = StringTable.GetText2(10219);
			c = StringTable.GetText2(9854);
		}
		else if (string.Compare(b, StringTable.GetText2(84665)) == 0 && string.Compare(c, StringTable.GetText2(84665)) == 0)
		{
			a = 2;
			b = StringTable.GetText2(9854);
			c = StringTable.GetText2(9854);
		}
		else if (string.Compare(b, StringTable.GetText2(84665)) == 0 && string.Compare(c, StringTable.GetText2(36780)) == 0)
		{
			a = 2;
			b = StringTable.GetText2(9854);
			c = StringTable.GetText2(36780);
		}
		else if (string.Compare(b, StringTable.GetText2(36780)) == 0 && string.Compare(c, StringTable.GetText2(36780)) == 0)
		{
			a = 2;
			b = StringTable.GetText2(36780);
			c = StringTable.GetText2(36780);
		}
	}

	/// <summary>
	/// Combines slots 5–8 of a and b into a four-element result. A slot is false only when a is
	/// clear and b is set, for example a[5] false and b[5] true makes result[1] false. Both inputs
	/// need at least eight elements.
	/// </summary>
	internal static bool[] MergeLeftFlags(bool[] a, bool[] b)
	{
		bool[] array = new bool[4];
		for (int i = 5; i < 9; i++)
		{
			if (a[i - 1])
			{
				array[i - 4 - 1] = true;
			}
			else if (b[i - 1])
			{
				array[i - 4 - 1] = false;
			}
			else
			{
				array[i - 4 - 1] = true;
			}
		}
		return array;
	}

	/// <summary>
	/// Same rule as MergeLeftFlags, applied to slots 1–4 into result indices 0–3.
	/// </summary>
	internal static bool[] MergeRightFlags(bool[] a, bool[] b)
	{
		bool[] array = new bool[4];
		for (int i = 1; i < 5; i++)
		{
			if (a[i - 1])
			{
				array[i - 1] = true;
			}
			else if (b[i - 1])
			{
				array[i - 1] = false;
			}
			else
			{
				array[i - 1] = true;
			}
		}
		return array;
	}

	/// <summary>
	/// Creates a session with priority 0, all four Details flags set and IsOpen false. BuildMoves
	/// then sets the priority, opens it and clears one slot.
	/// </summary>
	private static SessionOptions NewSession()
	{
		SessionOptions session = new SessionOptions();
		SessionOptions session2 = session;
		session2.Priority = 0;
		session2.IsLoaded = false;
		session2.Grade = ' ';
		session2.Details = new FlagSet(true, true, true, true);
		session2.Note = string.Empty;
		session2.IsDirty = false;
		session2.IsOpen = false;
		return session;
	}
}
