/*
 * Turns lists of route, endpoint or configuration records into a NodeList of ChannelDescriptor
 * objects, one descriptor per record. Each descriptor gets a slot number, a code string, flag sets
 * and labels. Most builders stop at the first record whose ordinal, rank or retry count is zero.
 * The ChannelConfig overload instead derives the slot count from the first four heights. Whether
 * the Tertiary flags are cloned as-is or passed through ReorderFlags depends on the model's format
 * and the code chosen. Text for the names and for the codes that trigger reordering comes from
 * StringTable.GetText2.
 */
using System;
using System.Collections.Generic;

public sealed class SequenceChannelBuilder
{
	/// <summary>
	/// Runs Bootstrapper.Initialize once, before any static builder below is first used.
	/// </summary>
	static SequenceChannelBuilder()
	{
		Bootstrapper.Initialize();
	}

	/// <summary>
	/// Builds one descriptor per Route, stopping at the first Ordinal of 0. Records after that
	/// terminator are ignored, even when non-zero ones follow.
	/// </summary>
	public static NodeList BuildChannelRecords(global::Sequencing.Model model, CalcMode address, List<Route> data)
	{
		NodeList result = new NodeList();
		// 'R' and 'L' spacers become these texts; any other spacer becomes its own character as a
		// one-character string.
		string rightName = StringTable.GetText2(99956);
		string leftName = StringTable.GetText2(108145);
		for (int num = 0; num < data.Count; num++)
		{
			Route current = data[num];
			if (current.Ordinal == 0)
			{
				break;
			}
			ChannelDescriptor spec = new ChannelDescriptor();
			spec.Slot = current.Ordinal;
			if (current.Spacer == 'R')
			{
				spec.Code = rightName;
			}
			else if (current.Spacer == 'L')
			{
				spec.Code = leftName;
			}
			else
			{
				spec.Code = current.Spacer.ToString();
			}
			spec.Side = current.Pad;
			spec.Primary = current.Detail.Clone();
			// A record whose spacer and pad are both blank is treated as carrying no channel.
			if (current.Spacer == ' ' && current.Pad == ' ')
			{
				spec.Channel = global::Sequencing.ChannelType.None;
			}
			else
			{
				spec.Channel = current.Channel;
			}
			spec.Label = current.Hint;
			spec.Alias = current.Summary;
			spec.Secondary = current.Reserve.Clone();
			// Tertiary defaults to a clone of Detail and is replaced below only when the code
			// matches. Pulse-format models test one pair of keys and other models another, with
			// key 108145 shared by both. That shared key is the left name here, so every 'L'
			// record is reordered whatever the format.
			spec.Tertiary = current.Detail.Clone();
			if (ModelExtensions.IsPulseFormat(model))
			{
				if (spec.Code == StringTable.GetText2(108149) || spec.Code == StringTable.GetText2(108145))
				{
					// The cast requires Detail to hold a bool array of at least four elements.
					spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])current.Detail);
				}
			}
			else if (spec.Code == StringTable.GetText2(108152) || spec.Code == StringTable.GetText2(108145))
			{
				spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])current.Detail);
			}
			result.Add(spec);
		}
		return result;
	}

	/// <summary>
	/// Same steps as BuildChannelRecords, except that 'L' maps to text key 108155 instead of
	/// 108145. That key is not among the reorder keys, so 'L' records reorder only if its text
	/// equals one of theirs.
	/// </summary>
	public static NodeList BuildChannelRecordsVariant(global::Sequencing.Model model, CalcMode address, List<Route> data)
	{
		NodeList result = new NodeList();
		string rightName = StringTable.GetText2(99956);
		string leftName = StringTable.GetText2(108155);
		for (int num = 0; num < data.Count; num++)
		{
			Route current = data[num];
			if (current.Ordinal == 0)
			{
				break;
			}
			ChannelDescriptor spec = new ChannelDescriptor();
			spec.Slot = current.Ordinal;
			if (current.Spacer == 'R')
			{
				spec.Code = rightName;
			}
			else if (current.Spacer == 'L')
			{
				spec.Code = leftName;
			}
			else
			{
				spec.Code = current.Spacer.ToString();
			}
			spec.Side = current.Pad;
			spec.Primary = current.Detail.Clone();
			if (current.Spacer == ' ' && current.Pad == ' ')
			{
				spec.Channel = global::Sequencing.ChannelType.None;
			}
			else
			{
				spec.Channel = current.Channel;
			}
			spec.Label = current.Hint;
			spec.Alias = current.Summary;
			spec.Secondary = current.Reserve.Clone();
			spec.Tertiary = current.Detail.Clone();
			if (ModelExtensions.IsPulseFormat(model))
			{
				if (spec.Code == StringTable.GetText2(108149) || spec.Code == StringTable.GetText2(108145))
				{
					spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])current.Detail);
				}
			}
			else if (spec.Code == StringTable.GetText2(108152) || spec.Code == StringTable.GetText2(108145))
			{
				spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])current.Detail);
			}
			result.Add(spec);
		}
		return result;
	}

	public static NodeList BuildChannelRecordsAlternate(global::Sequencing.Model model, CalcMode address, List<Route> data)
	{
		NodeList result = new NodeList();
		string rightName;
		string leftName;
		// Standard mode maps 'R' to key 99956 and 'L' to key 108159; any other mode swaps the two.
		if (address == CalcMode.Standard)
		{
			rightName = StringTable.GetText2(99956);
			leftName = StringTable.GetText2(108159);
		}
		else
		{
			rightName = StringTable.GetText2(108159);
			leftName = StringTable.GetText2(99956);
		}
		for (int num = 0; num < data.Count; num++)
		{
			Route current = data[num];
			if (current.Ordinal == 0)
			{
				break;
			}
			ChannelDescriptor spec = new ChannelDescriptor();
			spec.Slot = current.Ordinal;
			if (current.Spacer == 'R')
			{
				spec.Code = rightName;
			}
			else if (current.Spacer == 'L')
			{
				spec.Code = leftName;
			}
			else
			{
				spec.Code = current.Spacer.ToString();
			}
			spec.Side = current.Pad;
			spec.Primary = current.Detail.Clone();
			if (current.Spacer == ' ' && current.Pad == ' ')
			{
				spec.Channel = global::Sequencing.ChannelType.None;
			}
			else
			{
				spec.Channel = current.Channel;
			}
			spec.Label = current.Hint;
			spec.Alias = current.Summary;
			spec.Secondary = current.Reserve.Clone();
			spec.Tertiary = current.Detail.Clone();
			if (ModelExtensions.IsPulseFormat(model))
			{
				if (spec.Code == StringTable.GetText2(108149) || spec.Code == StringTable.GetText2(108145))
				{
					spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])current.Detail);
				}
			}
			else if (spec.Code == StringTable.GetText2(108152) || spec.Code == StringTable.GetText2(108145))
			{
				spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])current.Detail);
			}
			result.Add(spec);
		}
		return result;
	}

	/// <summary>
	/// Requires at least four entries in data, because their Heights are summed to give the slot
	/// count. For heights 1, 2, 2, 1 the total is 6, and slots 1 to 6 use entries 0, 1, 2, 1, 2, 3.
	/// The first slot takes entry 0, the last takes entry 3, and the slots between alternate: even
	/// slots take entry 1 and odd slots take entry 2.
	/// </summary>
	public static NodeList BuildPackedChannels(global::Sequencing.Model model, List<ChannelConfig> data)
	{
		NodeList result = new NodeList();
		int num = data[0].Height + data[1].Height + data[2].Height + data[3].Height;
		bool flag = ModelExtensions.IsPulseFormat(model);
		int num2 = 1;
		// A do-while always yields at least one descriptor, slot 1 from entry 0, even when the
		// heights sum to 1 or less. Because slot 1 is tested first, a total of 1 never reaches
		// entry 3.
		do
		{
			ChannelDescriptor spec = new ChannelDescriptor();
			int num4;
			if (num2 == 1)
			{
				spec.Slot = 1;
				num4 = 0;
			}
			else if (num2 == num)
			{
				spec.Slot = num;
				// Only the last slot gets this prefix. The += below appends the entry's
				// description to it, while other slots start with a null label, so they end up
				// with the description alone.
				spec.Label = StringTable.GetText2(108163);
				num4 = 3;
			}
			else if (num2 % 2 == 0)
			{
				spec.Slot = num2;
				num4 = 1;
			}
			else
			{
				spec.Slot = num2;
				num4 = 2;
			}
			spec.Code = data[num4].Label;
			spec.Primary = data[num4].Inner.Clone();
			spec.Channel = data[num4].Channel;
			spec.Label += data[num4].Description;
			spec.Side = data[num4].Separator;
			spec.Alias = data[num4].Caption;
			spec.Secondary = data[num4].Fallback.Clone();
			// On pulse-format models every slot's Tertiary is reordered, with no code check.
			if (flag)
			{
				spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])data[num4].Inner);
			}
			else
			{
				spec.Tertiary = data[num4].Inner.Clone();
			}
			num2++;
			result.Add(spec);
		}
		while (num2 <= num);
		return result;
	}

	public static NodeList BuildPackedChannels(global::Sequencing.Model model, List<RouteSettings> data)
	{
		NodeList result = new NodeList();
		// Reordering here is decided by the third character of the model's enum name being 'K' or
		// 'R', not by IsPulseFormat. The name must therefore have at least three characters.
		bool flag = model.ToString()[2] == 'K' || model.ToString()[2] == 'R';
		int num = 0;
		while (num < data.Count)
		{
			if (data[num].Rank == 0)
			{
				break;
			}
			ChannelDescriptor spec = new ChannelDescriptor();
			spec.Slot = data[num].Rank;
			// The symbols K, S, R and L keep their own letter as the code; every other symbol, 'P'
			// included, gets the text for key 10196.
			if (data[num].Symbol == 'K')
			{
				spec.Code = data[num].Symbol.ToString();
			}
			else if (data[num].Symbol == 'S')
			{
				spec.Code = data[num].Symbol.ToString();
			}
			else if (data[num].Symbol == 'R')
			{
				spec.Code = data[num].Symbol.ToString();
			}
			else if (data[num].Symbol == 'L')
			{
				spec.Code = data[num].Symbol.ToString();
			}
			else
			{
				spec.Code = StringTable.GetText2(10196);
			}
			Array.Copy((bool[])data[num].Extras, (bool[])spec.Primary, 4);
			spec.Primary = data[num].Extras.Clone();
			// A 'P' symbol means no channel; every other symbol keeps its Mode. Side is not set in
			// this overload.
			if (data[num].Symbol == 'P')
			{
				spec.Channel = global::Sequencing.ChannelType.None;
			}
			else
			{
				spec.Channel = data[num].Mode;
			}
			spec.Label = data[num].Key;
			spec.Alias = data[num].Alias;
			spec.Secondary = data[num].Backup.Clone();
			if (flag)
			{
				spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])data[num].Extras);
			}
			else
			{
				spec.Tertiary = data[num].Extras.Clone();
			}
			result.Add(spec);
			num++;
		}
		return result;
	}

	/// <summary>
	/// Stops at the first endpoint whose Retries is 0, and uses Retries as the slot number. The
	/// code is always the Prefix character, so the four-way text comparison below can only match
	/// one-character texts.
	/// </summary>
	public static NodeList BuildPackedChannels(global::Sequencing.Model model, List<Endpoint> data)
	{
		NodeList result = new NodeList();
		bool flag = ModelExtensions.IsPulseFormat(model);
		int num = 0;
		while (num < data.Count)
		{
			if (data[num].Retries == 0)
			{
				break;
			}
			ChannelDescriptor spec = new ChannelDescriptor();
			spec.Slot = data[num].Retries;
			spec.Code = data[num].Prefix.ToString();
			spec.Side = data[num].Suffix;
			spec.Primary = data[num].Options.Clone();
			// Unlike the Route builders, only the prefix decides the empty channel here, and the
			// suffix plays no part.
			if (data[num].Prefix == 'P')
			{
				spec.Channel = global::Sequencing.ChannelType.None;
			}
			else
			{
				spec.Channel = data[num].Kind;
			}
			spec.Label = data[num].Path;
			spec.Alias = data[num].Token;
			spec.Secondary = data[num].Meta.Clone();
			// Reordering needs both a pulse-format model and a code equal to one of four table
			// texts; otherwise Options is cloned unchanged.
			if (flag && (spec.Code == StringTable.GetText2(94314) || spec.Code == StringTable.GetText2(2015) || spec.Code == StringTable.GetText2(99951) || spec.Code == StringTable.GetText2(10200)))
			{
				spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])data[num].Options);
			}
			else
			{
				spec.Tertiary = data[num].Options.Clone();
			}
			result.Add(spec);
			num++;
		}
		return result;
	}

	/// <summary>
	/// Picks the 'R' and 'L' names from the model family first; any model not listed throws before
	/// a single record is read.
	/// </summary>
	public static NodeList BuildChannelRecordsByModel(global::Sequencing.Model model, CalcMode address, List<Route> data)
	{
		NodeList result = new NodeList();
		bool flag = ModelExtensions.IsPulseFormat(model);
		string rightName;
		string leftName;
		switch (model)
		{
		case global::Sequencing.Model.GCD:
		case global::Sequencing.Model.GCP:
		case global::Sequencing.Model.GFD:
		case global::Sequencing.Model.GFP:
		case global::Sequencing.Model.SXD:
		case global::Sequencing.Model.SXP:
		case global::Sequencing.Model.UXD:
		case global::Sequencing.Model.UXP:
		case global::Sequencing.Model.UMD:
		case global::Sequencing.Model.UMP:
		case global::Sequencing.Model.GMD:
		case global::Sequencing.Model.GMP:
			// For this family, Standard mode makes 'L' key 108149, which pulse models reorder.
			// Other modes make 'R' key 108152, which non-pulse models reorder.
			if (address == CalcMode.Standard)
			{
				rightName = StringTable.GetText2(108095);
				leftName = StringTable.GetText2(108149);
			}
			else
			{
				rightName = StringTable.GetText2(108152);
				leftName = StringTable.GetText2(99953);
			}
			break;
		case global::Sequencing.Model.GLD:
		case global::Sequencing.Model.GLP:
			// Here the 'R' name is key 108145, which matches the reorder test in both branches, so
			// every 'R' record is reordered.
			rightName = StringTable.GetText2(108145);
			leftName = StringTable.GetText2(99956);
			break;
		case global::Sequencing.Model.YLD:
		case global::Sequencing.Model.YLP:
			rightName = StringTable.GetText2(99956);
			leftName = StringTable.GetText2(108155);
			break;
		default:
			throw new Exception(StringTable.GetText2(108168));
		}
		for (int num3 = 0; num3 < data.Count; num3++)
		{
			if (data[num3].Ordinal == 0)
			{
				break;
			}
			ChannelDescriptor spec = new ChannelDescriptor();
			spec.Slot = data[num3].Ordinal;
			if (data[num3].Spacer == 'R')
			{
				spec.Code = rightName;
			}
			else if (data[num3].Spacer == 'L')
			{
				spec.Code = leftName;
			}
			else
			{
				// Spacers other than 'R' and 'L' get the text for key 10196, rather than their own
				// character as in the other Route builders.
				spec.Code = StringTable.GetText2(10196);
			}
			spec.Side = data[num3].Pad;
			spec.Primary = data[num3].Detail.Clone();
			if (data[num3].Spacer == ' ' && data[num3].Pad == ' ')
			{
				spec.Channel = global::Sequencing.ChannelType.None;
			}
			else
			{
				spec.Channel = data[num3].Channel;
			}
			spec.Label = data[num3].Hint;
			spec.Alias = data[num3].Summary;
			spec.Secondary = data[num3].Reserve.Clone();
			spec.Tertiary = data[num3].Detail.Clone();
			if (flag)
			{
				if (spec.Code == StringTable.GetText2(108149) || spec.Code == StringTable.GetText2(108145))
				{
					spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])data[num3].Detail);
				}
			}
			else if (spec.Code == StringTable.GetText2(108152) || spec.Code == StringTable.GetText2(108145))
			{
				spec.Tertiary = (FlagSet)SequenceChannelBuilder.ReorderFlags((bool[])data[num3].Detail);
			}
			result.Add(spec);
		}
		return result;
	}

	/// <summary>
	/// Returns a new four-element array with the two halves swapped, so [a, b, c, d] becomes [c, d,
	/// a, b]. The input array is left unchanged. Any elements past index 3 are dropped, and an
	/// input shorter than four throws IndexOutOfRangeException.
	/// </summary>
	internal static bool[] ReorderFlags(bool[] data)
	{
		bool[] array = new bool[4];
		array[0] = data[2];
		array[1] = data[3];
		array[2] = data[0];
		array[3] = data[1];
		return array;
	}
}
