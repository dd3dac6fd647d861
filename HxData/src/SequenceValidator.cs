/*
 * Checks a pair of left/right cell layouts against a model and a numeric code, and for layouts
 * that pass it builds node lists from model-specific records. ResolveLayout is the entry point. It
 * derives a CodeSpan with BuildCellPair and marks primary and secondary cells with
 * CollectCheckedCells, which applies the StartRules and CrossRules tables through MarkLinkedCells.
 * It then normalizes the model and code with ApplyModelRules and GetModelForCode and runs
 * ValidateSequence, adding ComputeCellCode for linked code 13. A nonzero result is returned
 * unchanged as an error code; zero leads to an aml.scg overload whose records ChannelBuilder turns
 * into nodes. LookupCellPosition applies the same ApplyModelRules normalization, then maps the
 * code through small switch tables to an index, layer, group and slot.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds only static members and read-only tables, and every call allocates its own working arrays.
/// </summary>
public sealed class SequenceValidator
{
	#region Constants
	private const int Index01 = 1;
	private const int Index02 = 2;
	private const int Index03 = 3;
	private const int Index04 = 4;
	private const int Index05 = 5;
	private const int Index06 = 6;
	private const int Index07 = 7;
	private const int Index08 = 8;
	private const int Index09 = 9;
	private const int Index10 = 10;
	private const int Index11 = 11;
	private const int Index12 = 12;
	private const int Index13 = 13;
	private const int Index14 = 14;
	private const int Index15 = 15;
	private const int Index16 = 16;
	private const int Index17 = 17;
	private const int Index18 = 18;
	private const int Index19 = 19;
	private const int Index20 = 20;
	private const int Index21 = 21;
	private const int Index22 = 22;
	private const int Index23 = 23;
	private const int Index24 = 24;
	private const int Index25 = 25;
	private const int Index26 = 26;
	private const int Index27 = 27;
	private const int Index28 = 28;
	private const int Index29 = 29;
	private const int Index30 = 30;
	private const int IndexAlt08 = 8;
	private const int IndexAlt16 = 16;
	private const int Index33 = 33;
	private const int Index34 = 34;
	private const int Index35 = 35;
	private const int IndexAlt13 = 13;
	private const int IndexAlt14 = 14;
	private const int IndexAlt15 = 15;
	private const int Index39 = 39;
	private const int Index40 = 40;
	private const int Index41 = 41;
	private const int Index42 = 42;
	private const int Index43 = 43;

	/// <summary>
	/// Public numeric limits exposed to callers; no method here reads them.
	/// </summary>
	public const int Limit1 = 10;
	public const int Limit2 = 1500;
	public const int Limit3 = 80;
	public const int Limit4 = 6;
	public const int Limit5 = 20;
	public const int Limit6 = 2;
	public const int Limit7 = 8;

	/// <summary>
	/// Two-letter codes compared as plain strings. CodeLSAlt has the same text as CodeLS, and
	/// CodeLLAlt the same as CodeLL, so an equality check matches either constant of each pair.
	/// </summary>
	public const string CodeRC = "RC";
	public const string CodeLG = "LG";
	public const string CodeRL = "RL";
	public const string CodeLS = "LS";
	public const string CodeLC = "LC";
	public const string CodeLB = "LB";
	public const string CodeRG = "RG";
	public const string CodeRE = "RE";
	public const string CodeLL = "LL";
	public const string CodeLK = "LK";
	public const string CodeRS = "RS";
	public const string CodeRR = "RR";
	public const string CodeLSAlt = "LS";
	public const string CodeLLAlt = "LL";
	public const string CodeLU = "LU";
	public const string CodeRU = "RU";

	/// <summary>
	/// Several layout constants share the same text, for example LayoutLolu1 through LayoutLolu4,
	/// so comparing a string against them cannot tell which constant was meant.
	/// </summary>
	public const string LayoutLolu1 = "LOLU";
	public const string LayoutLoru1 = "LORU";
	public const string LayoutRolu1 = "ROLU";
	public const string LayoutLoru2 = "LORU";
	public const string LayoutRoru1 = "RORU";
	public const string LayoutRolu2 = "ROLU";
	public const string LayoutRoru2 = "RORU";
	public const string LayoutLolu2 = "LOLU";
	public const string LayoutRoru3 = "RORU";
	public const string LayoutLolu3 = "LOLU";
	public const string LayoutRoru4 = "RORU";
	public const string LayoutLolu4 = "LOLU";
	public const string LayoutRoru5 = "RORU";
	public const string LayoutLoru3 = "LORU";
	public const string LayoutLoru4 = "LORU";
	public const string LayoutLoru5 = "LORU";
	public const string LayoutLu = "LU";

	/// <summary>
	/// Public kind numbers, in three blocks: 1 to 4, 5 to 10, and 20 to 39.
	/// </summary>
	public const int Kind1 = 1;
	public const int Kind2 = 2;
	public const int Kind3 = 3;
	public const int Kind4 = 4;

	public const int Kind5 = 5;
	public const int Kind6 = 6;
	public const int Kind7 = 7;
	public const int Kind8 = 8;
	public const int Kind9 = 9;
	public const int Kind10 = 10;

	public const int Kind20 = 20;
	public const int Kind21 = 21;
	public const int Kind22 = 22;
	public const int Kind23 = 23;
	public const int Kind24 = 24;
	public const int Kind25 = 25;
	public const int Kind26 = 26;
	public const int Kind27 = 27;
	public const int Kind28 = 28;
	public const int Kind29 = 29;
	public const int Kind30 = 30;
	public const int Kind31 = 31;
	public const int Kind32 = 32;
	public const int Kind33 = 33;
	public const int Kind34 = 34;
	public const int Kind35 = 35;
	public const int Kind36 = 36;
	public const int Kind37 = 37;
	public const int Kind38 = 38;
	public const int Kind39 = 39;
	#endregion

	/// <summary>
	/// Each row is passed to MarkLinkedCells as triggerA, triggerB, targetA, targetB, targetC,
	/// targetD. Because triggerB is also compared with the side's sum, row {2,1,1,5,6,8} works like
	/// this: when the first cell is 2 and the sum is 1, a third or fourth cell of 1, 5, 6 or 8 is
	/// marked.
	/// </summary>
	private static readonly int[][] StartRules =
	{
		new[] { 1, 1, 2, 5, 6, 7 },
		new[] { 2, 1, 1, 5, 6, 8 },
		new[] { 3, 1, 4, 5, 7, 8 },
		new[] { 4, 1, 3, 6, 7, 8 }
	};

	/// <summary>
	/// Same row layout as StartRules, pairing cell groups. For row {1,4,5,8,5,8}, a first cell of 1
	/// or 4 with an even sum marks a third or fourth cell that is 5 or 8. The sum test against
	/// triggerB fires when the first cell is 1 and the sum is 4.
	/// </summary>
	private static readonly int[][] CrossRules =
	{
		new[] { 1, 4, 5, 8, 5, 8 },
		new[] { 1, 4, 6, 7, 6, 7 },
		new[] { 2, 3, 6, 7, 6, 7 },
		new[] { 2, 3, 5, 8, 5, 8 },
		new[] { 5, 8, 1, 4, 1, 4 },
		new[] { 5, 8, 2, 3, 2, 3 },
		new[] { 6, 7, 2, 3, 2, 3 },
		new[] { 6, 7, 1, 4, 1, 4 }
	};

	/// <summary>
	/// A static constructor runs once, before the first access to any static member, so the
	/// resolver is registered before any validation code in this class executes.
	/// </summary>
	static SequenceValidator()
	{
		CachedAssemblyResolver.RegisterResolver();
	}

	#region Validation
	/// <summary>
	/// Returns 0 on success or the error code from validation. It returns 1 for a model with no
	/// branch in the switch. Both out values start as fresh empty objects, so an error return still
	/// gives the caller non-null counters and nodes.
	/// </summary>
	public static int ResolveLayout(Sequencing.Model model, int code, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount, int leftSize, int leftExtraSize, int rightSize, int rightExtraSize, string leftType, string leftExtraType, string rightType, string rightExtraType, int leftCell1, int leftCell2, int leftCell3, int leftCell4, int rightCell1, int rightCell2, int rightCell3, int rightCell4, bool primaryOption, bool secondaryOption, PairList pairs, ChannelMode mode, bool linkedMode,
		out CounterSet counters, out NodeList nodes)
	{
		CodeSpan span;
		// One flag per cell 1 to 8, with cell n stored at index n-1.
		bool[] primaryCells = new bool[8];
		bool[] secondaryCells = new bool[8];
		// Base and extra counts are added per side. The parity of these sums, and whether a sum
		// equals 1, selects the rules in BuildCellPair, MarkLinkedCells and ValidateSequence.
		int leftSum = leftCount + leftExtraCount;
		int rightSum = rightCount + rightExtraCount;
		counters = new CounterSet();
		nodes = new NodeList();
		// The span is built from the caller's model-independent mode and first cells, before the
		// model is normalized.
		BuildCellPair(leftCell1, rightCell1, leftSum, rightSum, mode, out span);
		CollectCheckedCells(leftCell1, leftCell2, leftCell3, leftCell4, rightCell1, rightCell2, rightCell3, rightCell4, leftSum, rightSum, ref primaryCells, ref secondaryCells);
		// ApplyModelRules may rewrite both model and code, for example UNP with code 4 becomes UXP
		// with code 5. GetModelForCode must come second because it chooses from the rewritten
		// code.
		ApplyModelRules(ref model, ref code);
		model = GetModelForCode(model, code);
		int result = ValidateSequence(model, code, leftType, leftExtraType, rightType, rightExtraType, leftCell1, leftCell2, leftCell3, leftCell4, rightCell1, rightCell2, rightCell3, rightCell4, leftCount, leftExtraCount, rightCount, rightExtraCount, leftSize, leftExtraSize, rightSize, rightExtraSize);
		// This check runs only when ordinary validation passed, linked mode is on, the model is
		// one of the four listed and the code is 13. Its result then replaces the zero.
		if (result == 0 && linkedMode
			&& (model == Sequencing.Model.GLD || model == Sequencing.Model.GLP || model == Sequencing.Model.GMD || model == Sequencing.Model.GMP)
			&& code == 13)
		{
			result = ComputeCellCode(model, leftType, leftExtraType, rightType, rightExtraType, leftCell1, leftCell2, leftCell3, leftCell4, rightCell1, rightCell2, rightCell3, rightCell4, leftCount, leftExtraCount, rightCount, rightExtraCount, leftSize, leftExtraSize, rightSize, rightExtraSize);
		}
		// Any nonzero code stops here, before aml.scg is called, and nodes stay empty.
		if (result != 0)
		{
			return result;
		}
		switch (model)
		{
			case Sequencing.Model.GXD:
			case Sequencing.Model.GXP:
				bool extended = false;
				// Extended-block models use the aml.scg overload that also fills counters. The
				// local extended flag is passed by reference but not read afterwards.
				List<ExtendedRecord> records = aml.scg(model, mode, pairs, leftCell1, rightCell1, primaryCells, secondaryCells, span, leftType, leftExtraType, rightType, rightExtraType, leftSize, leftExtraSize, rightSize, rightExtraSize, leftCount, ref primaryOption, secondaryOption, out counters, ref extended);
				nodes = ChannelBuilder.BuildBlockEntries(model, records);
				return result;
			case Sequencing.Model.GCD:
			case Sequencing.Model.GCP:
			case Sequencing.Model.GLD:
			case Sequencing.Model.GLP:
			case Sequencing.Model.YLD:
			case Sequencing.Model.YLP:
			case Sequencing.Model.SXP:
			case Sequencing.Model.UXP:
			case Sequencing.Model.UMP:
			case Sequencing.Model.GMD:
			case Sequencing.Model.GMP:
			case Sequencing.Model.GTP:
				// The four size arguments are passed twice in a row to this overload.
				List<ChannelRecord> channels = aml.scg(model, code, mode, pairs, leftCell1, rightCell1, primaryCells, secondaryCells, span, leftType, leftExtraType, rightType, rightExtraType, leftSize, leftExtraSize, rightSize, rightExtraSize, leftSize, leftExtraSize, rightSize, rightExtraSize, leftCount, leftExtraCount, rightCount, rightExtraCount, ref primaryOption, secondaryOption, linkedMode);
				// The builder is chosen as follows. Linked code 13 uses BuildChannelEntries. Codes
				// 230, 330 and 430 use the Alt builder. GLP or GLD with codes 8, 9, 152, 218 or
				// 284 use AltTwo. Anything else uses the model's default builder.
				if (code != 13 || !linkedMode)
				{
					if (code == 230 || code == 330 || code == 430)
					{
						nodes = ChannelBuilder.BuildChannelEntriesAlt(model, mode, channels);
					}
					else if ((model == Sequencing.Model.GLP || model == Sequencing.Model.GLD)
						&& (code == 8 || code == 9 || code == 152 || code == 218 || code == 284))
					{
						nodes = ChannelBuilder.BuildChannelEntriesAltTwo(model, mode, channels);
					}
					else
					{
						nodes = ChannelBuilder.BuildEntriesForModel(model, mode, channels);
					}
				}
				else
				{
					nodes = ChannelBuilder.BuildChannelEntries(model, mode, channels);
				}
				return result;
			case Sequencing.Model.GFD:
			case Sequencing.Model.GFP:
				// When the left type equals one of three table strings, the single-type overload
				// handles the layout. Otherwise the general overload is called with all four type
				// arguments replaced by one table string.
				if (leftType == StringTable.tne(10231) || leftType == StringTable.tne(52579) || leftType == StringTable.tne(9854))
				{
					List<Channel2> singleChannels = aml.scg(model, mode, pairs, leftCell1, rightCell1, primaryCells, secondaryCells, span, leftType, rightType, leftSize, leftExtraSize, rightSize, rightExtraSize, leftCount, leftExtraCount, rightCount, rightExtraCount, ref primaryOption, secondaryOption);
					nodes = ChannelBuilder.BuildBlockEntries(model, singleChannels);
					return result;
				}
				List<ChannelRecord> fallbackChannels = aml.scg(model, code, mode, pairs, leftCell1, rightCell1, primaryCells, secondaryCells, span, StringTable.tne(109756), StringTable.tne(109756), StringTable.tne(109756), StringTable.tne(109756), leftSize, leftExtraSize, rightSize, rightExtraSize, leftSize, leftExtraSize, rightSize, rightExtraSize, leftCount, leftExtraCount, rightCount, rightExtraCount, ref primaryOption, secondaryOption, linkedMode);
				nodes = ChannelBuilder.BuildEntriesForModel(model, mode, fallbackChannels);
				return result;
			case Sequencing.Model.GWD:
			case Sequencing.Model.GWP:
				// GWD and GWP use an overload that takes no extra counts or extra sizes.
				List<ChannelConfig> configs = aml.scg(model, mode, pairs, leftCell1, rightCell1, primaryCells, secondaryCells, span, leftType, rightType, leftSize, rightSize, leftCount, rightCount);
				nodes = ChannelBuilder.BuildBlockEntries(model, configs);
				return result;
			// Any model not listed, after normalization, returns 1 and leaves the empty node list
			// created at the start.
			default:
				return 1;
		}
	}

	/// <summary>
	/// Puts the left first cell in CodeCount and the right first cell in CodeIndex. Cells 1 to 4
	/// are used as they are. Higher cells go through MapChannelIndex, with an extra MapPairIndex
	/// step first when that side's sum is odd. Returns 1 if the most recent SegmentCodec call
	/// reported a mapping; when both cells are 4 or less no call is made and it returns 0.
	/// </summary>
	public static int BuildCellPair(int leftCell, int rightCell, int leftSum, int rightSum, ChannelMode mode, out CodeSpan span)
	{
		// Each SegmentCodec call overwrites this flag, so only the last call decides the return
		// value.
		bool mapped = false;
		span = default(CodeSpan);
		if (leftCell <= 4)
		{
			span.CodeCount = leftCell;
		}
		else if (leftSum % 2 == 0)
		{
			span.CodeCount = SegmentCodec.MapChannelIndex(mode, leftCell, out mapped);
		}
		else
		{
			span.CodeCount = SegmentCodec.MapChannelIndex(mode, SegmentCodec.MapPairIndex(mode, leftCell, out mapped), out mapped);
		}
		if (rightCell <= 4)
		{
			span.CodeIndex = rightCell;
		}
		else if (rightSum % 2 == 0)
		{
			span.CodeIndex = SegmentCodec.MapChannelIndex(mode, rightCell, out mapped);
		}
		else
		{
			span.CodeIndex = SegmentCodec.MapChannelIndex(mode, SegmentCodec.MapPairIndex(mode, rightCell, out mapped), out mapped);
		}
		// The pair is ordered so that CodeCount holds 1 or 2 in Standard mode, or 2 or 4 in other
		// modes. For example, in Standard mode left 3 and right 1 give CodeCount 3, which triggers
		// the swap and yields CodeCount 1 and CodeIndex 3.
		bool swap;
		if (mode == ChannelMode.Standard)
		{
			swap = !(span.CodeCount == 1 || span.CodeCount == 2);
		}
		else
		{
			swap = !(span.CodeCount == 2 || span.CodeCount == 4);
		}
		if (swap)
		{
			int first = span.CodeCount;
			span.CodeCount = span.CodeIndex;
			span.CodeIndex = first;
		}
		return mapped ? 1 : 0;
	}

	/// <summary>
	/// Precondition: both first cells must be 1 to 8, since they index the arrays directly. Later
	/// cells may be 0, meaning the slot is empty. Always returns 0; the result is carried in the
	/// two arrays.
	/// </summary>
	public static int CollectCheckedCells(int leftCell1, int leftCell2, int leftCell3, int leftCell4, int rightCell1, int rightCell2, int rightCell3, int rightCell4, int leftSum, int rightSum, ref bool[] primaryCells, ref bool[] secondaryCells)
	{
		// Both arrays are cleared first, because the caller's arrays are reused and the marking
		// below only ever sets flags to true.
		for (int cell = 1; cell <= 8; cell++)
		{
			primaryCells[cell - 1] = false;
			secondaryCells[cell - 1] = false;
		}
		// The left first cell is marked before the first StartRules pass, so the left half of
		// MarkLinkedCells can fire. The right half fires in that pass only if the right first cell
		// was already marked through propagation.
		primaryCells[leftCell1 - 1] = true;
		foreach (int[] rule in StartRules)
		{
			MarkLinkedCells(leftCell1, leftCell2, leftCell3, leftCell4, rightCell1, rightCell2, rightCell3, rightCell4, rule[0], rule[1], rule[2], rule[3], rule[4], rule[5], leftSum, rightSum, ref primaryCells);
		}
		// Marking the right first cell before the second StartRules pass lets the right-side rules
		// apply.
		primaryCells[rightCell1 - 1] = true;
		foreach (int[] rule in StartRules)
		{
			MarkLinkedCells(leftCell1, leftCell2, leftCell3, leftCell4, rightCell1, rightCell2, rightCell3, rightCell4, rule[0], rule[1], rule[2], rule[3], rule[4], rule[5], leftSum, rightSum, ref primaryCells);
		}
		// The CrossRules table is applied twice over the same primary array.
		for (int pass = 0; pass < 2; pass++)
		{
			foreach (int[] rule in CrossRules)
			{
				MarkLinkedCells(leftCell1, leftCell2, leftCell3, leftCell4, rightCell1, rightCell2, rightCell3, rightCell4, rule[0], rule[1], rule[2], rule[3], rule[4], rule[5], leftSum, rightSum, ref primaryCells);
			}
		}
		// Second cells always become secondary. Third and fourth cells become secondary only when
		// they are not already primary, so a cell can be flagged in both arrays only through a
		// second cell.
		if (leftCell2 > 0)
		{
			secondaryCells[leftCell2 - 1] = true;
		}
		if (rightCell2 > 0)
		{
			secondaryCells[rightCell2 - 1] = true;
		}
		if (leftCell3 > 0 && !primaryCells[leftCell3 - 1])
		{
			secondaryCells[leftCell3 - 1] = true;
		}
		if (leftCell4 > 0 && !primaryCells[leftCell4 - 1])
		{
			secondaryCells[leftCell4 - 1] = true;
		}
		if (rightCell3 > 0 && !primaryCells[rightCell3 - 1])
		{
			secondaryCells[rightCell3 - 1] = true;
		}
		if (rightCell4 > 0 && !primaryCells[rightCell4 - 1])
		{
			secondaryCells[rightCell4 - 1] = true;
		}
		return 0;
	}

	/// <summary>
	/// Each side is processed only when its first cell is already set in cells. Rule one: with an
	/// even sum, a first cell matching either trigger marks the third cell if it equals targetA or
	/// targetB, and the fourth if it equals targetC or targetD. Rule two: when the first cell
	/// equals triggerA and the sum equals triggerB, a third or fourth cell matching any of the four
	/// targets is marked. Rule three: an odd sum other than 1 repeats rule one, so a sum of 1 is
	/// handled only by rule two.
	/// </summary>
	public static void MarkLinkedCells(int leftCell1, int leftCell2, int leftCell3, int leftCell4, int rightCell1, int rightCell2, int rightCell3, int rightCell4, int triggerA, int triggerB, int targetA, int targetB, int targetC, int targetD, int leftSum, int rightSum, ref bool[] cells)
	{
		if (cells[leftCell1 - 1])
		{
			if (leftCell1 == triggerA || leftCell1 == triggerB)
			{
				if (leftSum % 2 == 0)
				{
					// A zero cell is an empty slot and must not be written, because index -1 would
					// throw.
					if ((leftCell3 == targetA || leftCell3 == targetB) && leftCell3 != 0)
					{
						cells[leftCell3 - 1] = true;
					}
					if ((leftCell4 == targetC || leftCell4 == targetD) && leftCell4 != 0)
					{
						cells[leftCell4 - 1] = true;
					}
				}
			}
			if (leftCell1 == triggerA && leftSum == triggerB)
			{
				if ((leftCell3 == targetA || leftCell3 == targetB || leftCell3 == targetC || leftCell3 == targetD) && leftCell3 != 0)
				{
					cells[leftCell3 - 1] = true;
				}
				if ((leftCell4 == targetA || leftCell4 == targetB || leftCell4 == targetC || leftCell4 == targetD) && leftCell4 != 0)
				{
					cells[leftCell4 - 1] = true;
				}
			}
			if ((leftCell1 == triggerA || leftCell1 == triggerB) && leftSum % 2 != 0 && leftSum != 1)
			{
				if ((leftCell3 == targetA || leftCell3 == targetB) && leftCell3 != 0)
				{
					cells[leftCell3 - 1] = true;
				}
				if ((leftCell4 == targetC || leftCell4 == targetD) && leftCell4 != 0)
				{
					cells[leftCell4 - 1] = true;
				}
			}
		}
		// The right side is last, so returning early here skips only the right-side rules.
		if (!cells[rightCell1 - 1])
		{
			return;
		}
		if (rightCell1 == triggerA || rightCell1 == triggerB)
		{
			if (rightSum % 2 == 0)
			{
				if ((rightCell3 == targetA || rightCell3 == targetB) && rightCell3 != 0)
				{
					cells[rightCell3 - 1] = true;
				}
				if ((rightCell4 == targetC || rightCell4 == targetD) && rightCell4 != 0)
				{
					cells[rightCell4 - 1] = true;
				}
			}
		}
		if (rightCell1 == triggerA && rightSum == triggerB)
		{
			if ((rightCell3 == targetA || rightCell3 == targetB || rightCell3 == targetC || rightCell3 == targetD) && rightCell3 != 0)
			{
				cells[rightCell3 - 1] = true;
			}
			if ((rightCell4 == targetA || rightCell4 == targetB || rightCell4 == targetC || rightCell4 == targetD) && rightCell4 != 0)
			{
				cells[rightCell4 - 1] = true;
			}
		}
		if ((rightCell1 == triggerA || rightCell1 == triggerB) && rightSum % 2 != 0 && rightSum != 1)
		{
			if ((rightCell3 == targetA || rightCell3 == targetB) && rightCell3 != 0)
			{
				cells[rightCell3 - 1] = true;
			}
			if ((rightCell4 == targetC || rightCell4 == targetD) && rightCell4 != 0)
			{
				cells[rightCell4 - 1] = true;
			}
		}
	}

	/// <summary>
	/// Maps EXP and EXD onto a base model family while leaving the code unchanged. Codes 4, 12 and
	/// 18 go to the GX pair, 13 to the GL pair and 16 to the GC pair; P maps to P and D maps to D.
	/// Any other combination is left as it is.
	/// </summary>
	private static void MapExtendedModel(ref Sequencing.Model model, int code)
	{
		if (model == Sequencing.Model.EXP && code == 4)
		{
			model = Sequencing.Model.GXP;
			return;
		}
		if (model == Sequencing.Model.EXD && code == 4)
		{
			model = Sequencing.Model.GXD;
			return;
		}
		if (model == Sequencing.Model.EXP && code == 12)
		{
			model = Sequencing.Model.GXP;
			return;
		}
		if (model == Sequencing.Model.EXD && code == 12)
		{
			model = Sequencing.Model.GXD;
			return;
		}
		if (model == Sequencing.Model.EXP && code == 18)
		{
			model = Sequencing.Model.GXP;
			return;
		}
		if (model == Sequencing.Model.EXD && code == 18)
		{
			model = Sequencing.Model.GXD;
			return;
		}
		if (model == Sequencing.Model.EXP && code == 13)
		{
			model = Sequencing.Model.GLP;
			return;
		}
		if (model == Sequencing.Model.EXD && code == 13)
		{
			model = Sequencing.Model.GLD;
			return;
		}
		if (model == Sequencing.Model.EXP && code == 16)
		{
			model = Sequencing.Model.GCP;
			return;
		}
		if (model == Sequencing.Model.EXD && code == 16)
		{
			model = Sequencing.Model.GCD;
		}
	}

	/// <summary>
	/// Affects only UNP. Code 4 becomes UXP with code 5. Every other code becomes GCP, with 14
	/// renumbered to 16 and 21 to 26, and the rest kept.
	/// </summary>
	private static void MapAlternateModel(ref Sequencing.Model model, ref int code)
	{
		if (model != Sequencing.Model.UNP)
		{
			return;
		}
		if (code == 4)
		{
			model = Sequencing.Model.UXP;
			code = 5;
			return;
		}
		model = Sequencing.Model.GCP;
		if (code == 14)
		{
			code = 16;
		}
		else if (code == 21)
		{
			code = 26;
		}
	}

	/// <summary>
	/// Moves GLD or GLP to the matching GC model when the code is one of 152, 218 or 284.
	/// </summary>
	private static void MapSharedCodes(ref Sequencing.Model model, int code)
	{
		bool sharedCode = code == 152 || code == 218 || code == 284;
		if (model == Sequencing.Model.GLD)
		{
			if (sharedCode)
			{
				model = Sequencing.Model.GCD;
			}
		}
		else if (model == Sequencing.Model.GLP && sharedCode)
		{
			model = Sequencing.Model.GCP;
		}
	}

	/// <summary>
	/// The three steps run in this fixed order, each seeing the previous step's output. For
	/// example, UNP with 14 becomes GCP with 16, and EXD with 13 becomes GLD while its code stays
	/// 13.
	/// </summary>
	public static void ApplyModelRules(ref Sequencing.Model model, ref int code)
	{
		MapExtendedModel(ref model, code);
		MapAlternateModel(ref model, ref code);
		MapSharedCodes(ref model, code);
	}

	/// <summary>
	/// Only models for which IsDeltaAtSecond holds are replaced. The code picks a family, and
	/// IsDeltaFormat picks the D or P member; for example, code 9 with a delta model yields GCD.
	/// Unlisted codes keep the model.
	/// </summary>
	public static Sequencing.Model GetModelForCode(Sequencing.Model model, int code)
	{
		if (!ModelExtensions.IsDeltaAtSecond(model))
		{
			return model;
		}
		bool delta = ModelExtensions.IsDeltaFormat(model);
		switch (code)
		{
			case 7:
			case 26:
			case 42:
				return delta ? Sequencing.Model.GXD : Sequencing.Model.GXP;
			case 9:
			case 12:
			case 16:
			case 30:
				return delta ? Sequencing.Model.GCD : Sequencing.Model.GCP;
			case 13:
				return delta ? Sequencing.Model.GLD : Sequencing.Model.GLP;
			case 200:
				return delta ? Sequencing.Model.UXD : Sequencing.Model.UXP;
			default:
				return model;
		}
	}

	/// <summary>
	/// Runs every check without stopping, and each failure overwrites result, so the last failing
	/// check in this order decides the returned code. Returns 0 only if all checks pass. Both first
	/// cells must be 1 to 8, because they index the opposite array even after result 2 has been
	/// set.
	/// </summary>
	public static int ValidateSequence(Sequencing.Model model, int code, string leftType, string leftExtraType, string rightType, string rightExtraType, int leftCell1, int leftCell2, int leftCell3, int leftCell4, int rightCell1, int rightCell2, int rightCell3, int rightCell4, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount, int leftSize, int leftExtraSize, int rightSize, int rightExtraSize)
	{
		string[] cellTables = new string[2];
		// Maps cell n to n+4 for 1 to 4 and to n-4 for 5 to 8, for example 2 to 6 and 7 to 3.
		int[] opposite = { 5, 6, 7, 8, 1, 2, 3, 4 };
		FlagList flags;
		char pattern;
		int upperCell;
		int lowerCell;
		int extra;
		bool patternFlag;
		bool mapped;
		int expected;
		bool cellsInTable = false;
		int result = 0;
		string validCells = StringTable.tne(109760);
		bool useDeltaPattern = ModelExtensions.IsDeltaFormat(model);
		// The SegmentCodec mode follows the model's delta format and is used for every
		// MapPairIndex call below.
		ChannelMode mode = useDeltaPattern ? ChannelMode.Delta : ChannelMode.Standard;
		int leftSum = leftCount + leftExtraCount;
		int rightSum = rightCount + rightExtraCount;

		// Result 2 when any of the eight cells, written as decimal text, is not found inside the
		// valid-cells table string.
		if (!validCells.Contains(leftCell1.ToString()) || !validCells.Contains(leftCell2.ToString()) || !validCells.Contains(leftCell3.ToString()) || !validCells.Contains(leftCell4.ToString())
			|| !validCells.Contains(rightCell1.ToString()) || !validCells.Contains(rightCell2.ToString()) || !validCells.Contains(rightCell3.ToString()) || !validCells.Contains(rightCell4.ToString()))
		{
			result = 2;
		}
		// Delta rules for the third cell. With an even sum it must be the opposite cell. With an
		// odd sum above 1, an even first cell must add with it to 10 and an odd one to 8, so 2
		// pairs with 8 and 3 pairs with 5.
		if (ModelExtensions.IsDeltaFormat(model))
		{
			if (rightSum % 2 == 0)
			{
				expected = opposite[rightCell1 - 1];
				if (rightCell3 != expected)
				{
					result = 39;
				}
			}
			if (rightSum % 2 != 0 && rightSum != 1)
			{
				if (rightCell1 % 2 == 0 && rightCell1 + rightCell3 != 10)
				{
					result = 39;
				}
				if (rightCell1 % 2 != 0 && rightCell1 + rightCell3 != 8)
				{
					result = 39;
				}
			}
			if (leftSum % 2 == 0)
			{
				expected = opposite[leftCell1 - 1];
				if (leftCell3 != expected)
				{
					result = 39;
				}
			}
			if (leftSum % 2 != 0 && leftSum != 1)
			{
				if (leftCell1 % 2 == 0 && leftCell1 + leftCell3 != 10)
				{
					result = 39;
				}
				if (leftCell1 % 2 != 0 && leftCell1 + leftCell3 != 8)
				{
					result = 39;
				}
			}
			// With a sum of 1, only even first cells are checked. For a first cell of 2, the third
			// cell must be 4 or differ from 4 by 4, so 4 or 8 passes. For 4, the overlapping
			// checks together accept only 2 or 6.
			if (leftSum == 1)
			{
				if (leftCell1 % 2 == 0 && leftCell1 <= 4 && leftCell3 != leftCell1 + 2 && Math.Abs(leftCell3 - (leftCell1 + 2)) != 4)
				{
					result = 39;
				}
				if (leftCell1 % 2 == 0 && leftCell1 > 4 && leftCell3 != leftCell1 - 2 && Math.Abs(leftCell3 - (leftCell1 - 2)) != 4)
				{
					result = 39;
				}
				if (leftCell1 % 2 == 0 && leftCell1 <= 3 && leftCell3 != leftCell1 + 2 && Math.Abs(leftCell3 - (leftCell1 + 2)) != 4)
				{
					result = 39;
				}
				if (leftCell1 % 2 == 0 && leftCell1 > 3 && leftCell3 != leftCell1 - 2 && Math.Abs(leftCell3 - (leftCell1 - 2)) != 4)
				{
					result = 39;
				}
			}
			if (rightSum == 1)
			{
				if (rightCell1 % 2 == 0 && rightCell1 <= 4 && rightCell3 != rightCell1 + 2 && Math.Abs(rightCell3 - (rightCell1 + 2)) != 4)
				{
					result = 39;
				}
				if (rightCell1 % 2 == 0 && rightCell1 > 4 && rightCell3 != rightCell1 - 2 && Math.Abs(rightCell3 - (rightCell1 - 2)) != 4)
				{
					result = 39;
				}
				if (rightCell1 % 2 == 0 && rightCell1 <= 3 && rightCell3 != rightCell1 + 2 && Math.Abs(rightCell3 - (rightCell1 + 2)) != 4)
				{
					result = 39;
				}
				if (rightCell1 % 2 == 0 && rightCell1 > 3 && rightCell3 != rightCell1 - 2 && Math.Abs(rightCell3 - (rightCell1 - 2)) != 4)
				{
					result = 39;
				}
			}
		}
		else
		{
			// Standard rules. With an even sum the third cell must be the opposite cell. With an
			// odd sum above 1 it must be next to the opposite cell, so a first cell of 1 accepts 4
			// or 6.
			if (leftSum % 2 == 0)
			{
				expected = opposite[leftCell1 - 1];
				if (leftCell3 != expected)
				{
					result = 39;
				}
			}
			if (leftSum % 2 != 0 && leftSum != 1)
			{
				expected = opposite[leftCell1 - 1];
				if (leftCell3 != expected + 1 && leftCell3 != expected - 1)
				{
					result = 39;
				}
			}
			if (rightSum % 2 == 0)
			{
				expected = opposite[rightCell1 - 1];
				if (rightCell3 != expected)
				{
					result = 39;
				}
			}
			if (rightSum % 2 != 0 && rightSum != 1)
			{
				expected = opposite[rightCell1 - 1];
				if (rightCell3 != expected + 1 && rightCell3 != expected - 1)
				{
					result = 39;
				}
			}
			// With a sum of 1, an even first cell expects the cell below it and an odd one the
			// cell above, or a value 4 away from that. A first cell of 3 therefore accepts 4, 8 or
			// 0.
			if (leftSum == 1)
			{
				if (leftCell1 % 2 == 0 && leftCell3 != leftCell1 - 1 && Math.Abs(leftCell3 - (leftCell1 - 1)) != 4)
				{
					result = 39;
				}
				if (leftCell1 % 2 != 0 && leftCell3 != leftCell1 + 1 && Math.Abs(leftCell3 - (leftCell1 + 1)) != 4)
				{
					result = 39;
				}
			}
			if (rightSum == 1)
			{
				if (rightCell1 % 2 == 0 && rightCell3 != rightCell1 - 1 && Math.Abs(rightCell3 - (rightCell1 - 1)) != 4)
				{
					result = 39;
				}
				if (rightCell1 % 2 != 0 && rightCell3 != rightCell1 + 1 && Math.Abs(rightCell3 - (rightCell1 + 1)) != 4)
				{
					result = 39;
				}
			}
		}
		// Pulse models use one pair of cell tables and delta models another. A model in neither
		// format sets result 1, which a later failure can still overwrite.
		if (ModelExtensions.IsPulseFormat(model))
		{
			useDeltaPattern = false;
			cellTables[0] = StringTable.tne(109770);
			cellTables[1] = StringTable.tne(109776);
			if (cellTables[0].IndexOf(leftCell1.ToString()) >= 0)
			{
				cellsInTable = true;
			}
		}
		else if (ModelExtensions.IsDeltaFormat(model))
		{
			useDeltaPattern = true;
			cellTables[0] = StringTable.tne(109782);
			cellTables[1] = StringTable.tne(109788);
			if (cellTables[0].IndexOf(leftCell1.ToString()) >= 0)
			{
				cellsInTable = true;
			}
		}
		else
		{
			result = 1;
		}
		// The table checks run only when the left first cell is in the first table. The remaining
		// left cells are then checked against that table and the right cells against the second,
		// giving result 3. The right first cell is not checked against either table.
		if (cellsInTable)
		{
			if (cellTables[0].IndexOf(leftCell2.ToString()) < 0 || cellTables[0].IndexOf(leftCell3.ToString()) < 0 || cellTables[0].IndexOf(leftCell4.ToString()) < 0
				|| cellTables[1].IndexOf(rightCell2.ToString()) < 0 || cellTables[1].IndexOf(rightCell3.ToString()) < 0 || cellTables[1].IndexOf(rightCell4.ToString()) < 0)
			{
				result = 3;
			}
		}
		// Result 4 when either first cell is missing from the valid-cells table or both sides
		// start on the same cell.
		if (validCells.IndexOf(leftCell1.ToString()) < 0 || validCells.IndexOf(rightCell1.ToString()) < 0 || leftCell1 == rightCell1)
		{
			result = 4;
		}
		// PatternBuilder supplies upper and lower candidate cells for the left side, and a zero
		// candidate falls back to the pair index of the left first cell. The third and fourth
		// cells must match a candidate (6, 7). The second cell must be the pair index of the upper
		// candidate when the first cell is above 4, and of the lower candidate otherwise (5).
		PatternBuilder.BuildPattern(useDeltaPattern, leftCell1, leftSum, rightCell1, out pattern, out upperCell, out lowerCell, out flags, out patternFlag, out extra);
		if (lowerCell == 0)
		{
			lowerCell = SegmentCodec.MapPairIndex(mode, leftCell1, out mapped);
		}
		if (upperCell == 0)
		{
			upperCell = SegmentCodec.MapPairIndex(mode, leftCell1, out mapped);
		}
		if (leftCell3 != 0 && leftCell3 != lowerCell && leftCell3 != upperCell)
		{
			result = 6;
		}
		if (leftCell4 != 0 && leftCell4 != lowerCell && leftCell4 != upperCell)
		{
			result = 7;
		}
		if (leftCell1 > 4)
		{
			if (leftCell2 != 0 && leftCell2 != SegmentCodec.MapPairIndex(mode, upperCell, out mapped))
			{
				result = 5;
			}
		}
		else if (leftCell2 != 0 && leftCell2 != SegmentCodec.MapPairIndex(mode, lowerCell, out mapped))
		{
			result = 5;
		}
		// The same checks are made for the right side, with the left first cell passed as the
		// opposite cell; they give codes 9, 10 and 8.
		PatternBuilder.BuildPattern(useDeltaPattern, rightCell1, rightSum, leftCell1, out pattern, out upperCell, out lowerCell, out flags, out patternFlag, out extra);
		if (lowerCell == 0)
		{
			lowerCell = SegmentCodec.MapPairIndex(mode, rightCell1, out mapped);
		}
		if (upperCell == 0)
		{
			upperCell = SegmentCodec.MapPairIndex(mode, rightCell1, out mapped);
		}
		if (rightCell3 != 0 && rightCell3 != lowerCell && rightCell3 != upperCell)
		{
			result = 9;
		}
		if (rightCell4 != 0 && rightCell4 != lowerCell && rightCell4 != upperCell)
		{
			result = 10;
		}
		if (rightCell1 > 4)
		{
			if (rightCell2 != 0 && rightCell2 != SegmentCodec.MapPairIndex(mode, upperCell, out mapped))
			{
				result = 8;
			}
		}
		else if (rightCell2 != 0 && rightCell2 != SegmentCodec.MapPairIndex(mode, lowerCell, out mapped))
		{
			result = 8;
		}
		// Count and size checks depend on the model. A model without a case, GFD among them,
		// passes this stage unchanged.
		switch (model)
		{
			case Sequencing.Model.GXD:
			case Sequencing.Model.GXP:
				// GX models allow no extra parts, and need at least one part per side, equal
				// counts, positive totals and equal total sizes (20 to 24). Code 29 flags an extra
				// count without a base count.
				if (leftExtraCount > 0 || rightExtraCount > 0)
				{
					result = 20;
				}
				if (leftCount < 1 || rightCount < 1)
				{
					result = 21;
				}
				if (leftCount != rightCount)
				{
					result = 22;
				}
				if (leftSize + leftExtraSize < 1 || rightSize + rightExtraSize < 1)
				{
					result = 23;
				}
				if (leftSize + leftExtraSize != rightSize + rightExtraSize)
				{
					result = 24;
				}
				if ((leftCount == 0 && leftExtraCount != 0) || (rightCount == 0 && rightExtraCount != 0))
				{
					result = 29;
				}
				break;
			case Sequencing.Model.GCD:
			case Sequencing.Model.GCP:
			case Sequencing.Model.GLD:
			case Sequencing.Model.GLP:
			case Sequencing.Model.YLD:
			case Sequencing.Model.YLP:
			case Sequencing.Model.SXD:
			case Sequencing.Model.SXP:
			case Sequencing.Model.UXP:
			case Sequencing.Model.UMP:
			case Sequencing.Model.GMD:
			case Sequencing.Model.GMP:
				// When both sides' types differ from their extra types, the rules follow the GX
				// pattern. With more than one part per side the base and extra sizes must match
				// (25); otherwise count times combined size may differ by at most 1 (28). For
				// example, 1 x 3 against 1 x 5 differs by 2 and gives 28. Matching types go to
				// CheckSplitShape instead.
				if (leftType != leftExtraType && rightType != rightExtraType)
				{
					if (leftExtraCount > 0 || rightExtraCount > 0)
					{
						result = 20;
					}
					if (leftCount < 1 || rightCount < 1)
					{
						result = 21;
					}
					if (leftCount != rightCount)
					{
						result = 22;
					}
					if (leftSize + leftExtraSize < 1 || rightSize + rightExtraSize < 1)
					{
						result = 23;
					}
					if (leftCount > 1 && rightCount > 1)
					{
						if (leftSize != rightSize || leftExtraSize != rightExtraSize)
						{
							result = 25;
						}
					}
					else if (Math.Abs((leftSize + leftExtraSize) * leftCount - (rightSize + rightExtraSize) * rightCount) > 1)
					{
						result = 28;
					}
					if ((leftCount == 0 && leftExtraCount != 0) || (rightCount == 0 && rightExtraCount != 0))
					{
						result = 29;
					}
					break;
				}
				result = CheckSplitShape(result, leftCount, leftExtraCount, rightCount, rightExtraCount, leftSize, leftExtraSize, rightSize, rightExtraSize);
				break;
			case Sequencing.Model.GFP:
				result = CheckSplitShape(result, leftCount, leftExtraCount, rightCount, rightExtraCount, leftSize, leftExtraSize, rightSize, rightExtraSize);
				break;
			// GWP needs exactly one part per side (30) and no extras. For the three listed left
			// types, the sizes must differ by exactly 1, in a direction fixed by the type and by
			// whether the code is 81. For example, with the first type and a code other than 81, a
			// left size of 4 requires a right size of 5; with code 81 it requires 3.
			case Sequencing.Model.GWP:
				if (leftExtraCount > 0 || rightExtraCount > 0)
				{
					result = 20;
				}
				if (leftCount != 1 || rightCount != 1)
				{
					result = 30;
				}
				if (leftSize + leftExtraSize < 1 || rightSize + rightExtraSize < 1)
				{
					result = 23;
				}
				if (leftType == StringTable.tne(10231) || leftType == StringTable.tne(52579) || leftType == StringTable.tne(9854))
				{
					if (code == 81)
					{
						if (leftType == StringTable.tne(10231) && leftSize - 1 != rightSize)
						{
							result = 31;
						}
						else if (leftType == StringTable.tne(52579) && leftSize != rightSize - 1)
						{
							result = 31;
						}
						else if (Math.Abs(rightSize - leftSize) != 1)
						{
							result = 31;
						}
					}
					else
					{
						if (leftType == StringTable.tne(10231) && leftSize + 1 != rightSize)
						{
							result = 31;
						}
						else if (leftType == StringTable.tne(52579) && leftSize != rightSize + 1)
						{
							result = 31;
						}
						else if (Math.Abs(rightSize - leftSize) != 1)
						{
							result = 31;
						}
					}
				}
				break;
		}
		return result;
	}

	/// <summary>
	/// Takes the result so far and overwrites it on any failure. Each side needs at least one part
	/// (21). A part with a count needs a size (26), and a size needs a count (27). Totals of size
	/// times count may differ by at most 1 (28). An extra count or size needs a base one (29). An
	/// extra size must not be below the base size (32), and base and extra sizes may differ by at
	/// most 1 (33). Example: left 2 x 4 + 1 x 5 = 13 and right 3 x 4 = 12 pass every check.
	/// </summary>
	private static int CheckSplitShape(int result, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount, int leftSize, int leftExtraSize, int rightSize, int rightExtraSize)
	{
		if (leftCount + leftExtraCount < 1 || rightCount + rightExtraCount < 1)
		{
			result = 21;
		}
		if ((leftCount > 0 && leftSize == 0) || (leftExtraCount > 0 && leftExtraSize == 0) || (rightCount > 0 && rightSize == 0) || (rightExtraCount > 0 && rightExtraSize == 0))
		{
			result = 26;
		}
		if ((leftSize > 0 && leftCount == 0) || (leftExtraSize > 0 && leftExtraCount == 0) || (rightSize > 0 && rightCount == 0) || (rightExtraSize > 0 && rightExtraCount == 0))
		{
			result = 27;
		}
		if (Math.Abs(leftSize * leftCount + leftExtraSize * leftExtraCount - (rightSize * rightCount + rightExtraSize * rightExtraCount)) > 1)
		{
			result = 28;
		}
		if ((leftCount == 0 && leftExtraCount != 0) || (leftSize == 0 && leftExtraSize != 0) || (rightCount == 0 && rightExtraCount != 0) || (rightSize == 0 && rightExtraSize != 0))
		{
			result = 29;
		}
		if ((leftExtraSize > 0 && leftExtraSize < leftSize) || (rightExtraSize > 0 && rightExtraSize < rightSize))
		{
			result = 32;
		}
		if (leftCount > 0 && leftExtraCount > 0 && Math.Abs(leftSize - leftExtraSize) > 1)
		{
			result = 33;
		}
		if (rightCount > 0 && rightExtraCount > 0 && Math.Abs(rightSize - rightExtraSize) > 1)
		{
			result = 33;
		}
		return result;
	}

	/// <summary>
	/// Computes each side's total as count times combined size when the types differ, or as base
	/// plus extra products when they match. The totals must differ by exactly 1, otherwise result
	/// 34. Example: left 1 x 3 = 3 and right 1 x 4 = 4 give +1 and select the first table pair.
	/// </summary>
	public static int ComputeCellCode(Sequencing.Model model, string leftType, string leftExtraType, string rightType, string rightExtraType, int leftCell1, int leftCell2, int leftCell3, int leftCell4, int rightCell1, int rightCell2, int rightCell3, int rightCell4, int leftCount, int leftExtraCount, int rightCount, int rightExtraCount, int leftSize, int leftExtraSize, int rightSize, int rightExtraSize)
	{
		int result = 0;
		int leftTotal;
		int rightTotal;
		if (leftType != leftExtraType && rightType != rightExtraType)
		{
			leftTotal = leftCount * (leftSize + leftExtraSize);
			rightTotal = rightCount * (rightSize + rightExtraSize);
		}
		else
		{
			leftTotal = leftCount * leftSize + leftExtraCount * leftExtraSize;
			rightTotal = rightCount * rightSize + rightExtraCount * rightExtraSize;
		}
		if (Math.Abs(rightTotal - leftTotal) != 1)
		{
			result = 34;
		}
		string rightCells;
		string leftCells;
		int errorCode;
		// The direction of the difference decides which table each side must avoid; the tables
		// swap when the left side is larger. A cell found in its side's table gives 35 for delta
		// models or 36 otherwise, overwriting 34.
		if (ModelExtensions.IsDeltaFormat(model))
		{
			if (rightTotal - leftTotal == 1)
			{
				rightCells = StringTable.tne(109794);
				leftCells = StringTable.tne(109799);
			}
			else
			{
				rightCells = StringTable.tne(109799);
				leftCells = StringTable.tne(109794);
			}
			errorCode = 35;
		}
		else
		{
			if (rightTotal - leftTotal == 1)
			{
				rightCells = StringTable.tne(109804);
				leftCells = StringTable.tne(109809);
			}
			else
			{
				rightCells = StringTable.tne(109809);
				leftCells = StringTable.tne(109804);
			}
			errorCode = 36;
		}
		if (leftCells.Contains(leftCell1.ToString()) || leftCells.Contains(leftCell2.ToString()) || leftCells.Contains(leftCell3.ToString()) || leftCells.Contains(leftCell4.ToString()))
		{
			result = errorCode;
		}
		if (rightCells.Contains(rightCell1.ToString()) || rightCells.Contains(rightCell2.ToString()) || rightCells.Contains(rightCell3.ToString()) || rightCells.Contains(rightCell4.ToString()))
		{
			result = errorCode;
		}
		return result;
	}

	/// <summary>
	/// Normalizes with ApplyModelRules only, not GetModelForCode, then maps the code to an index
	/// for the GX, GL, GFP, GCP and UXP models. If no index is found, or the model has no map,
	/// every out value stays 0 and 0 is returned. The only nonzero result is 38, for an unknown GX
	/// position letter.
	/// </summary>
	public static int LookupCellPosition(Sequencing.Model model, int code, string position, string level, out int mappedIndex, out int layer, out int group, out int slot)
	{
		int result = 0;
		// The default of true is kept for codes that MapBlockCode does not list, but those also
		// leave the index at 0 and return early.
		bool reversed = true;
		ApplyModelRules(ref model, ref code);
		mappedIndex = 0;
		layer = 0;
		group = 0;
		slot = 0;
		if (model == Sequencing.Model.GXD || model == Sequencing.Model.GXP)
		{
			MapBlockCode(code, ref mappedIndex, ref reversed);
		}
		else if (model == Sequencing.Model.GLD || model == Sequencing.Model.GLP)
		{
			mappedIndex = MapLensCode(model, code);
		}
		else if (model == Sequencing.Model.GFP)
		{
			mappedIndex = MapFocusCode(code);
		}
		else if (model == Sequencing.Model.GCP)
		{
			mappedIndex = MapCombinedCode(code);
		}
		else if (model == Sequencing.Model.UXP)
		{
			mappedIndex = MapUniversalCode(code);
		}
		// Only a one-character position or level is read as a letter. Anything else becomes Z,
		// which no branch handles, or X, which yields layer 1.
		char positionCode = !string.IsNullOrEmpty(position) && position.Length == 1 ? position[0] : 'Z';
		char levelCode = !string.IsNullOrEmpty(level) && level.Length == 1 ? level[0] : 'X';
		if (mappedIndex <= 0)
		{
			return result;
		}
		if (model == Sequencing.Model.GXD || model == Sequencing.Model.GXP)
		{
			// Level H selects layer 2. Delta models use groups 1 and 2 and pulse models groups 3
			// and 4. Reversed codes flip the slot order; for example, GXD with code 26 (not
			// reversed) and position L gives group 2, slot 1.
			layer = levelCode == 'H' ? 2 : 1;
			bool delta = ModelExtensions.IsDeltaFormat(model);
			int nearGroup = delta ? 1 : 3;
			int farGroup = delta ? 2 : 4;
			switch (positionCode)
			{
				case 'S':
				case 'G':
					group = nearGroup;
					slot = reversed ? 1 : 3;
					break;
				case 'R':
				case 'E':
					group = nearGroup;
					slot = reversed ? 2 : 4;
					break;
				case 'L':
				case 'C':
					group = farGroup;
					slot = reversed ? 3 : 1;
					break;
				case 'K':
				case 'B':
					group = farGroup;
					slot = reversed ? 4 : 2;
					break;
				default:
					result = 38;
					break;
			}
			return result;
		}
		if (model == Sequencing.Model.GLD || model == Sequencing.Model.GLP)
		{
			layer = levelCode == 'H' ? 2 : 1;
			// Indexes 26 to 28 come from codes 230 and 430, and from 330 for pulse models. Pulse
			// models use groups 3 and 4, the others groups 1 and 2. The position is compared as a
			// whole string with a table entry.
			bool inRange = mappedIndex >= 26 && mappedIndex <= 28;
			if (ModelExtensions.IsPulseFormat(model))
			{
				if (position == StringTable.tne(101413))
				{
					group = inRange ? 4 : 3;
					slot = 1;
				}
				else if (inRange)
				{
					group = 3;
					slot = 3;
				}
				else
				{
					group = 4;
					slot = 4;
				}
				return result;
			}
			if (position == StringTable.tne(101413))
			{
				group = inRange ? 2 : 1;
				slot = 1;
			}
			else if (inRange)
			{
				group = 1;
				slot = 3;
			}
			else
			{
				group = 2;
				slot = 4;
			}
			return result;
		}
		if (model == Sequencing.Model.GFP)
		{
			layer = levelCode == 'H' ? 2 : 1;
			// Indexes 21 and 22 come from codes 30 and 80 and first try two table strings. The
			// single-letter tests that follow run for every index and take precedence when they
			// match.
			if (mappedIndex == 21 || mappedIndex == 22)
			{
				if (position == StringTable.tne(101410))
				{
					group = 3;
					slot = 1;
				}
				else if (position == StringTable.tne(109609))
				{
					group = 4;
					slot = 3;
				}
			}
			if (positionCode == 'K')
			{
				group = 4;
				slot = 1;
			}
			else if (positionCode == 'L')
			{
				group = 3;
				slot = 2;
			}
			else if (positionCode == 'R')
			{
				group = 4;
				slot = 3;
			}
			else if (positionCode == 'S')
			{
				group = 3;
				slot = 4;
			}
			return result;
		}
		// Positions other than the two table strings leave group and slot at 0 while still setting
		// the layer.
		if (model == Sequencing.Model.GCP || model == Sequencing.Model.UXP)
		{
			layer = levelCode == 'H' ? 2 : 1;
			if (position == StringTable.tne(101410))
			{
				group = 3;
				slot = 1;
			}
			else if (position == StringTable.tne(109609))
			{
				group = 4;
				slot = 2;
			}
		}
		return result;
	}

	/// <summary>
	/// Codes not listed map to -1, which LookupCellPosition treats as unmapped.
	/// </summary>
	private static int MapUniversalCode(int code)
	{
		switch (code)
		{
			case 200:
				return 17;
			case 60:
				return 18;
			case 400:
				return 19;
			case 801:
				return 20;
			default:
				return -1;
		}
	}

	/// <summary>
	/// Only 26, 51 and 60 have combined indexes; anything else gives -1.
	/// </summary>
	private static int MapCombinedCode(int code)
	{
		switch (code)
		{
			case 26:
				return 2;
			case 51:
				return 5;
			case 60:
				return 7;
			default:
				return -1;
		}
	}

	/// <summary>
	/// Maps focus codes to indexes 21 to 25, 29 and 30; other codes give -1.
	/// </summary>
	private static int MapFocusCode(int code)
	{
		switch (code)
		{
			case 57:
				return 23;
			case 97:
				return 24;
			case 187:
				return 25;
			case 145:
				return 29;
			case 205:
				return 30;
			case 30:
				return 21;
			case 80:
				return 22;
			default:
				return -1;
		}
	}

	/// <summary>
	/// Code 330 depends on the format: 27 for pulse models, otherwise 40. Unlisted codes give -1.
	/// </summary>
	private static int MapLensCode(Sequencing.Model model, int code)
	{
		switch (code)
		{
			case 85:
				return 8;
			case 145:
				return 13;
			case 205:
				return 14;
			case 265:
				return 15;
			case 325:
				return 16;
			case 13:
				return 39;
			case 230:
				return 26;
			case 240:
				return 41;
			case 330:
				return ModelExtensions.IsPulseFormat(model) ? 27 : 40;
			case 340:
				return 42;
			case 430:
				return 28;
			case 440:
				return 43;
			default:
				return -1;
		}
	}

	/// <summary>
	/// Sets both the index and the reversed flag for the listed codes. Any other code leaves both
	/// as the caller set them.
	/// </summary>
	private static void MapBlockCode(int code, ref int index, ref bool reversed)
	{
		switch (code)
		{
			case 26:
				index = 1;
				reversed = false;
				break;
			case 42:
				index = 3;
				reversed = false;
				break;
			case 51:
				index = 4;
				reversed = false;
				break;
			case 37:
				index = 33;
				reversed = true;
				break;
			case 64:
				index = 34;
				reversed = true;
				break;
			case 91:
				index = 9;
				reversed = true;
				break;
			case 118:
				index = 11;
				reversed = true;
				break;
			case 60:
				index = 6;
				reversed = false;
				break;
			case 100:
				index = 10;
				reversed = false;
				break;
			case 140:
				index = 12;
				reversed = false;
				break;
			case 180:
				index = 35;
				reversed = false;
				break;
			case 85:
				index = 8;
				reversed = true;
				break;
			case 145:
				index = 13;
				reversed = true;
				break;
			case 205:
				index = 14;
				reversed = true;
				break;
		}
	}
	#endregion
}
