/*
 * Splits a seat total into two groups and spreads each group over its rows, as a pair of row
 * widths plus how many rows take each width. ComputeGrid does the split. DispatchLayout runs it
 * and, for certain FamilyKind values, hands the result to Rebalance, which may recompute it with
 * the groups' row counts swapped, with one seat added, or with all rows set to one width. In the
 * grid arrays, index 0 is the base width and index 1 is that width plus one, or 0 when no row
 * needs it. SplitByPercent and SplitByRatio are separate percentage splitters that do not use the
 * grid.
 */
using System;
using System.Linq;

internal static class LayoutSplitter
{
	/// <summary>
	/// Rebalance runs for the kinds listed here, and for 表方6 or 表方13 only when firstRows is 1,
	/// because counts[0] from ComputeGrid always sums to firstRows. names needs at least two
	/// entries, since Rebalance indexes both.
	/// </summary>
	internal static void DispatchLayout(FamilyKind kind, bool joined, string[] names, int total, int firstRows, int secondRows, int limit, out int[][] sizes, out int[][] counts)
	{
		ComputeGrid(total, joined, kind, firstRows, secondRows, out sizes, out counts);
		if (kind == FamilyKind.表圆10 || kind == FamilyKind.表方7 || kind == FamilyKind.表圆14 || kind == FamilyKind.表方8 || kind == FamilyKind.表方12 || kind == FamilyKind.表圆16 || ((kind == FamilyKind.表方6 || kind == FamilyKind.表方13) && firstRows == 1))
		{
			Rebalance(total, joined, kind, limit, names, ref sizes, ref counts);
		}
	}

	/// <summary>
	/// sizes[0] holds the percentage share, rounded half up by adding 0.5 before truncating, and
	/// the remainder; groups only echoes mode and group. For example, total 10 at 35 percent gives
	/// 3.5+0.5, truncated to 4, so {4,6}.
	/// </summary>
	internal static void SplitByPercent(int total, int mode, int group, double percent, int adjust, out int[][] sizes, out int[][] groups)
	{
		sizes = new int[2][] { new int[2], new int[2] };
		groups = new[] { new[] { mode, 0 }, new[] { group, 0 } };
		sizes[0][0] = (int)Math.Truncate(total * percent / 100.0 + 0.5);
		sizes[0][1] = total - sizes[0][0];
		// Only mode 1 applies adjust. It is added to the remainder, clamped at 0, or to the share
		// when the share takes the whole total. Total 10, percent 35, adjust -2 gives sizes[1]
		// {4,4}. Any other mode leaves sizes[1] equal to sizes[0].
		if (mode == 1)
		{
			if (total == sizes[0][0])
			{
				sizes[1][0] = (int)(Math.Truncate(total * percent / 100.0 + 0.5) + adjust);
				sizes[1][1] = 0;
			}
			else
			{
				sizes[1][0] = (int)Math.Truncate(total * percent / 100.0 + 0.5);
				sizes[1][1] = Math.Max(total - sizes[1][0] + adjust, 0);
			}
		}
		else if (total == sizes[0][0])
		{
			sizes[1][0] = (int)Math.Truncate(total * percent / 100.0 + 0.5);
			sizes[1][1] = 0;
		}
		else
		{
			sizes[1][0] = (int)Math.Truncate(total * percent / 100.0 + 0.5);
			sizes[1][1] = total - sizes[1][0];
		}
	}

	/// <summary>
	/// Makes two independent rounded splits of the same total, one per percentage. Total 9 with 50
	/// and 30 gives {5,4} and {3,6}.
	/// </summary>
	internal static void SplitByRatio(int total, int mode, int group, double firstPercent, double secondPercent, out int[][] sizes, out int[][] groups)
	{
		sizes = new int[2][] { new int[2], new int[2] };
		groups = new[] { new[] { mode, 0 }, new[] { group, 0 } };
		sizes[0][0] = (int)Math.Truncate((double)total * firstPercent / 100.0 + 0.5);
		sizes[0][1] = total - sizes[0][0];
		sizes[1][0] = (int)Math.Truncate((double)total * secondPercent / 100.0 + 0.5);
		sizes[1][1] = total - sizes[1][0];
	}

	/// <summary>
	/// Equal counts give first-1, counts where one divides the other give larger-1, and other pairs
	/// give the sum minus 2, so (2,4) gives 3 and (3,4) gives 5. The result ignores argument order,
	/// so Rebalance's swapped calls subtract the same amount. A zero smaller count with unequal
	/// values throws DivideByZeroException.
	/// </summary>
	internal static int CountSeamEdges(int first, int second)
	{
		int larger = Math.Max(first, second);
		if (first == second)
		{
			return first - 1;
		}
		int smaller = Math.Min(first, second);
		if (larger % smaller == 0)
		{
			return larger - 1;
		}
		return first - 1 + (second - 1);
	}

	/// <summary>
	/// Unpacks the grid into separate out targets, so Rebalance can route each group's result into
	/// either slot.
	/// </summary>
	private static void ComputeRows(int total, bool joined, FamilyKind kind, int firstRows, int secondRows, out int[] firstSizes, out int[] secondSizes, out int[] firstCounts, out int[] secondCounts)
	{
		ComputeGrid(total, joined, kind, firstRows, secondRows, out var sizes, out var counts);
		firstSizes = sizes[0];
		secondSizes = sizes[1];
		firstCounts = counts[0];
		secondCounts = counts[1];
	}

	private static void ComputeGrid(int total, bool joined, FamilyKind kind, int firstRows, int secondRows, out int[][] sizes, out int[][] counts)
	{
		int seats = total;
		int firstSeats;
		int secondSeats;
		sizes = new int[2][]
		{
			new int[2],
			new int[2]
		};
		counts = new[] { new int[2], new int[2] };
		// 表圆8 splits all seats and gives an odd seat to the second group, so 9 gives 4 and 5.
		if (kind == FamilyKind.表圆8)
		{
			firstSeats = seats / 2;
			if (seats % 2 == 0)
			{
				secondSeats = seats / 2;
			}
			else
			{
				secondSeats = seats / 2 + 1;
			}
		}
		else
		{
			// Other kinds subtract CountSeamEdges when joined, then hold one seat out of both
			// groups. Total 20, joined, with 2 and 4 rows leaves 17, so 8 and 8.
			if (joined)
			{
				seats = total - CountSeamEdges(firstRows, secondRows);
			}
			firstSeats = (seats - 1) / 2;
			if ((seats - 1) % 2 == 0)
			{
				secondSeats = (seats - 1) / 2;
			}
			else
			{
				secondSeats = (seats - 1) / 2 + 1;
			}
		}
		// 5 seats on 2 rows gives sizes {2,3} and counts {1,1}. An even spread leaves index 1 of
		// both at 0. Zero rows throw DivideByZeroException.
		sizes[0][0] = firstSeats / firstRows;
		if (firstSeats % firstRows != 0)
		{
			sizes[0][1] = sizes[0][0] + 1;
			counts[0][1] = firstSeats % firstRows;
		}
		else
		{
			sizes[0][1] = 0;
			counts[0][1] = 0;
		}
		counts[0][0] = firstRows - counts[0][1];
		sizes[1][0] = secondSeats / secondRows;
		if (secondSeats % secondRows != 0)
		{
			sizes[1][1] = sizes[1][0] + 1;
			counts[1][1] = secondSeats % secondRows;
		}
		else
		{
			sizes[1][1] = 0;
			counts[1][1] = 0;
		}
		counts[1][0] = secondRows - counts[1][1];
	}

	/// <summary>
	/// Works on copies and writes them back element by element at the end, so the caller's inner
	/// arrays stay the same objects and receive the new values.
	/// </summary>
	private static void Rebalance(int total, bool joined, FamilyKind kind, int limit, string[] names, ref int[][] sizes, ref int[][] counts)
	{
		PartitionKind partition = PartitionKind.黑木栓;
		int[] rowTotals = new int[2]
		{
			Enumerable.Sum(counts[0]),
			Enumerable.Sum(counts[1])
		};
		int[][] newCounts = new[]
		{
			new[]
			{
				counts[0][0],
				counts[0][1]
			},
			new[]
			{
				counts[1][0],
				counts[1][1]
			}
		};
		int[][] newSizes = new[]
		{
			new[]
			{
				sizes[0][0],
				sizes[0][1]
			},
			new[]
			{
				sizes[1][0],
				sizes[1][1]
			}
		};
		int firstSeats = sizes[0][0] * counts[0][0] + sizes[0][1] * counts[0][1];
		int secondSeats = sizes[1][0] * counts[1][0] + sizes[1][1] * counts[1][1];
		// For unjoined kinds other than 表圆8, required equals total.
		int required = firstSeats + secondSeats + 1;
		string name = names[0];
		_ = names[1];
		if (kind == FamilyKind.表圆10 || kind == FamilyKind.表方7 || kind == FamilyKind.表圆14 || kind == FamilyKind.表方8 || kind == FamilyKind.表方12 || (kind == FamilyKind.表方6 && rowTotals[0] == 1) || (kind == FamilyKind.表方13 && rowTotals[0] == 1))
		{
			// The compared strings come from StringTable. A match on the name's ending or its
			// exact value, or kind 表方8, selects 红木栓; anything else selects 蓝木栓.
			if (name.EndsWith(StringTable.GetText2(12506)) || name.EndsWith(StringTable.GetText2(10202)) || (name == StringTable.GetText2(10225) && kind == FamilyKind.表方6) || (name == StringTable.GetText2(54945) && kind == FamilyKind.表方13) || kind == FamilyKind.表方8)
			{
				partition = PartitionKind.红木栓;
			}
			else
			{
				partition = PartitionKind.蓝木栓;
			}
		}
		else if (kind == FamilyKind.表圆16)
		{
			partition = PartitionKind.蓝木栓;
		}
		else if ((kind == FamilyKind.表方6 || kind == FamilyKind.表方13 || kind == FamilyKind.表方8 || kind == FamilyKind.表方12) && (rowTotals[0] > 1 || rowTotals[1] > 1) && (newSizes[0][0] != newSizes[1][0] || newSizes[0][1] != newSizes[1][1]))
		{
			partition = PartitionKind.黄木栓;
		}
		else
		{
			partition = PartitionKind.黑木栓;
		}
		if (partition == PartitionKind.红木栓 || partition == PartitionKind.蓝木栓)
		{
			// ComputeGrid gives any extra seat to the second group, so this difference is 0 or -1.
			// A swapped call spreads the first half over the second group's rows and stores it in
			// slot 1, which moves the larger half to slot 0.
			switch (firstSeats - secondSeats)
			{
				case -1:
					if (partition == PartitionKind.红木栓)
					{
						if (required <= limit)
						{
							ComputeRows(total, joined, kind, rowTotals[1], rowTotals[0], out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
						}
					}
					else
					{
						// Same order and same total, so the grid comes out unchanged.
						ComputeRows(total, joined, kind, rowTotals[0], rowTotals[1], out newSizes[0], out newSizes[1], out newCounts[0], out newCounts[1]);
					}
					break;
				case 0:
					// One seat is added so the halves differ by one: unjoined total 9 gives 4 and
					// 4, and 10 gives 4 and 5.
					total++;
					if (partition == PartitionKind.红木栓 && required <= limit)
					{
						ComputeRows(total, joined, kind, rowTotals[1], rowTotals[0], out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
					}
					else
					{
						ComputeRows(total, joined, kind, rowTotals[0], rowTotals[1], out newSizes[0], out newSizes[1], out newCounts[0], out newCounts[1]);
					}
					break;
				case 1:
					if (partition == PartitionKind.红木栓)
					{
						ComputeRows(total, joined, kind, rowTotals[1], rowTotals[0], out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
					}
					else if (required <= limit)
					{
						ComputeRows(total, joined, kind, rowTotals[0], rowTotals[1], out newSizes[0], out newSizes[1], out newCounts[0], out newCounts[1]);
					}
					break;
				default:
					ComputeRows(total, joined, kind, rowTotals[1], rowTotals[0], out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
					break;
			}
		}
		else if (partition == PartitionKind.黄木栓)
		{
			// Keeps each group's row count but gives every row the widest width found in either
			// group, as a single tier.
			int firstWidest = Math.Max(sizes[0][0], sizes[0][1]);
			int secondWidest = Math.Max(sizes[1][0], sizes[1][1]);
			newSizes[0][0] = Math.Max(firstWidest, secondWidest);
			newSizes[0][1] = 0;
			newSizes[1][0] = newSizes[0][0];
			newSizes[1][1] = 0;
			newCounts[0][0] = counts[0][0] + counts[0][1];
			newCounts[0][1] = 0;
			newCounts[1][0] = counts[1][0] + counts[1][1];
			newCounts[1][1] = 0;
		}
		else
		{
			// Any other partition swaps the groups' row counts.
			ComputeRows(total, joined, kind, rowTotals[1], rowTotals[0], out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
		}
		counts[0][0] = newCounts[0][0];
		counts[0][1] = newCounts[0][1];
		counts[1][0] = newCounts[1][0];
		counts[1][1] = newCounts[1][1];
		sizes[0][0] = newSizes[0][0];
		sizes[0][1] = newSizes[0][1];
		sizes[1][0] = newSizes[1][0];
		sizes[1][1] = newSizes[1][1];
	}
}
