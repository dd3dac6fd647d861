/*
 * Builds NodeList collections of ChannelDescriptor entries from four kinds of channel input, with
 * one entry per slot. The record-based builders choose a right/left code pair from StringTable by
 * mode or model, then hand off to BuildFromRecords, which maps each record's 'R' or 'L' marker to
 * that pair. The BuildBlockEntries overloads walk their own inputs instead. In every builder,
 * Tertiary is either a clone of the entry's source flag array or that array reordered by
 * PermuteFourBits, depending on the model's format or on the entry code. The static constructor
 * registers the resolver before any builder runs.
 */
using Sequencing;
using System;
using System.Collections.Generic;

public sealed class ChannelBuilder {
  public ChannelBuilder() {
  }
  /// <summary>
  /// A static constructor runs once, before the first static call or instance creation, so resolver
  /// registration always comes before any builder body.
  /// </summary>
  static ChannelBuilder() {
    CachedAssemblyResolver.RegisterResolver();
  }

  /// <summary>
  /// Both mode branches here produce the same code pair. With a null otherCode, any marker other
  /// than 'R' or 'L' keeps its own character as the code.
  /// </summary>
  public static NodeList BuildChannelEntries(Sequencing.Model model, ChannelMode mode, List<ChannelRecord> records) {
    string rightCode;
    string leftCode;
    if (mode == ChannelMode.Dual) {
      rightCode = StringTable.tne(101413);
      leftCode = StringTable.tne(109602);
    }
    else {
      rightCode = StringTable.tne(101413);
      leftCode = StringTable.tne(109602);
    }
    return BuildFromRecords(records, rightCode, leftCode, null, ModelExtensions.IsDeltaFormat(model));
  }

  public static NodeList BuildChannelEntriesAlt(Sequencing.Model model, ChannelMode mode, List<ChannelRecord> records) {
    string rightCode;
    string leftCode;
    if (mode == ChannelMode.Dual) {
      rightCode = StringTable.tne(101413);
      leftCode = StringTable.tne(109612);
    }
    else {
      rightCode = StringTable.tne(101413);
      leftCode = StringTable.tne(109612);
    }
    return BuildFromRecords(records, rightCode, leftCode, null, ModelExtensions.IsDeltaFormat(model));
  }

  /// <summary>
  /// Unlike the other two variants, the non-Dual branch swaps the pair, so an 'R' record gets the
  /// code that 'L' records get in Dual mode.
  /// </summary>
  public static NodeList BuildChannelEntriesAltTwo(Sequencing.Model model, ChannelMode mode, List<ChannelRecord> records) {
    string rightCode;
    string leftCode;
    if (mode == ChannelMode.Dual) {
      rightCode = StringTable.tne(101413);
      leftCode = StringTable.tne(109616);
    }
    else {
      rightCode = StringTable.tne(109616);
      leftCode = StringTable.tne(101413);
    }
    return BuildFromRecords(records, rightCode, leftCode, null, ModelExtensions.IsDeltaFormat(model));
  }

  /// <summary>
  /// Needs at least four configs, and count is the sum of their heights. Slot 1 draws from
  /// configs[0] and the last slot from configs[3]; between them, even slots use configs[1] and odd
  /// slots use configs[2]. For example, heights 1,2,2,1 give count 6 and sources 0,1,2,1,2,3. The
  /// do-while always emits slot 1, so a count of 1 yields a single entry from configs[0], and
  /// configs[3] goes unused.
  /// </summary>
  public static NodeList BuildBlockEntries(Sequencing.Model model, List<ChannelConfig> configs) {
    NodeList list = new NodeList();
    int count = configs[0].Height + configs[1].Height + configs[2].Height + configs[3].Height;
    bool pulse = ModelExtensions.IsPulseFormat(model);
    int slot = 1;
    do {
      ChannelDescriptor entry = new ChannelDescriptor();
      int source;
      if (slot == 1) {
        entry.Slot = 1;
        source = 0;
      }
      else if (slot == count) {
        entry.Slot = count;
        entry.Label = StringTable.tne(109620);
        source = 3;
      }
      else if (slot % 2 == 0) {
        entry.Slot = slot;
        source = 1;
      }
      else {
        entry.Slot = slot;
        source = 2;
      }
      ChannelConfig config = configs[source];
      entry.Code = config.Label;
      entry.Side = config.Separator;
      entry.Primary = config.Inner.Clone();
      entry.Channel = config.Channel;
      // For the last slot, this appends Description to the prefix set above; other slots start
      // from whatever Label the new descriptor holds.
      entry.Label = entry.Label + config.Description;
      entry.Alias = config.Caption;
      entry.Secondary = config.Fallback.Clone();
      // Pulse-format models get the reordered flags; all others get a plain clone.
      if (pulse) {
        entry.Tertiary = PermuteFourBits(config.Inner);
      }
      else {
        entry.Tertiary = config.Inner.Clone();
      }
      slot = slot + 1;
      list.Add(entry);
    } while (slot <= count);
    return list;
  }

  /// <summary>
  /// Iteration stops at the first channel whose siu is 0, and later channels are ignored. The swap
  /// depends on the third character of the model's enum name, so for example GLP gives 'P' and no
  /// swap.
  /// </summary>
  public static NodeList BuildBlockEntries(Sequencing.Model model, List<Channel2> channels) {
    NodeList list = new NodeList();
    bool swap;
    if (model.ToString()[2] == 'K') {
      swap = true;
    }
    else {
      swap = model.ToString()[2] == 'R';
    }
    for (int index = 0; index < channels.Count; index = index + 1) {
      Channel2 channel = channels[index];
      if (channel.siu == 0) {
        break;
      }
      ChannelDescriptor entry = new ChannelDescriptor();
      entry.Slot = channel.siu;
      // Only S, K, R and L are kept as their own character. Every other value, including 'P', gets
      // the shared table code.
      if (channel.six == 'S' || channel.six == 'K' || channel.six == 'R' || channel.six == 'L') {
        entry.Code = channel.six.ToString();
      }
      else {
        entry.Code = StringTable.tne(10202);
      }
      Array.Copy(channel.siy, entry.Primary, 4);
      entry.Primary = channel.siy.Clone();
      // A 'P' entry gets ChannelType.None, whatever sjc holds.
      if (channel.six == 'P') {
        entry.Channel = Sequencing.ChannelType.None;
      }
      else {
        entry.Channel = channel.sjc;
      }
      entry.Label = channel.sja;
      entry.Alias = channel.sjd;
      entry.Secondary = channel.sje.Clone();
      if (swap) {
        entry.Tertiary = PermuteFourBits(channel.siy);
      }
      else {
        entry.Tertiary = channel.siy.Clone();
      }
      list.Add(entry);
    }
    return list;
  }

  /// <summary>
  /// Stops at the first record whose sji is 0. Flags are reordered only when the model is
  /// delta-format and the code matches one of four table codes.
  /// </summary>
  public static NodeList BuildBlockEntries(Sequencing.Model model, List<ExtendedRecord> records) {
    NodeList list = new NodeList();
    bool delta = ModelExtensions.IsDeltaFormat(model);
    for (int index = 0; index < records.Count; index = index + 1) {
      ExtendedRecord record = records[index];
      if (record.sji == 0) {
        break;
      }
      ChannelDescriptor entry = new ChannelDescriptor();
      entry.Slot = record.sji;
      entry.Code = record.sjj.ToString();
      entry.Side = record.sjk;
      entry.Primary = record.sjm.Clone();
      if (record.sjj == 'P') {
        entry.Channel = Sequencing.ChannelType.None;
      }
      else {
        entry.Channel = record.sjo;
      }
      entry.Label = record.sjn;
      entry.Alias = record.sjp;
      entry.Secondary = record.sjq.Clone();
      if (delta && (entry.Code == StringTable.tne(95771) || entry.Code == StringTable.tne(2015) || entry.Code == StringTable.tne(101408) || entry.Code == StringTable.tne(10206))) {
        entry.Tertiary = PermuteFourBits(record.sjm);
      }
      else {
        entry.Tertiary = record.sjm.Clone();
      }
      list.Add(entry);
    }
    return list;
  }

  /// <summary>
  /// Each model group selects its own right/left pair, and unlisted models throw. A non-null
  /// otherCode gives every marker other than 'R' or 'L' one common code.
  /// </summary>
  public static NodeList BuildEntriesForModel(Sequencing.Model model, ChannelMode mode, List<ChannelRecord> records) {
    bool delta = ModelExtensions.IsDeltaFormat(model);
    string rightCode;
    string leftCode;
    switch (model) {
      case Sequencing.Model.GCD :
      case Sequencing.Model.GCP :
      case Sequencing.Model.GFD :
      case Sequencing.Model.GFP :
      case Sequencing.Model.SXD :
      case Sequencing.Model.SXP :
      case Sequencing.Model.UXD :
      case Sequencing.Model.UXP :
      case Sequencing.Model.UMD :
      case Sequencing.Model.UMP :
      case Sequencing.Model.GMD :
      case Sequencing.Model.GMP :
      case Sequencing.Model.GTP :
      if (mode == ChannelMode.Dual) {
        rightCode = StringTable.tne(109552);
        leftCode = StringTable.tne(109606);
      }
      else {
        rightCode = StringTable.tne(109609);
        leftCode = StringTable.tne(101410);
      }
      break;
      case Sequencing.Model.GLD :
      case Sequencing.Model.GLP :
      if (mode == ChannelMode.Dual) {
        rightCode = StringTable.tne(109602);
        leftCode = StringTable.tne(101413);
      }
      else {
        rightCode = StringTable.tne(109602);
        leftCode = StringTable.tne(101413);
      }
      break;
      case Sequencing.Model.YLD :
      case Sequencing.Model.YLP :
      if (mode == ChannelMode.Dual) {
        rightCode = StringTable.tne(101413);
        leftCode = StringTable.tne(109612);
      }
      else {
        rightCode = StringTable.tne(101413);
        leftCode = StringTable.tne(109612);
      }
      break;
      default :
      throw new Exception(StringTable.tne(109625));
    }
    return BuildFromRecords(records, rightCode, leftCode, StringTable.tne(10202), delta);
  }

  /// <summary>
  /// Reads records in order and stops at the first sjx of 0. The marker sjy picks rightCode,
  /// leftCode, otherCode, or the raw character, in that priority.
  /// </summary>
  private static NodeList BuildFromRecords(List<ChannelRecord> records, string rightCode, string leftCode, string otherCode, bool delta) {
    NodeList list = new NodeList();
    for (int index = 0; index < records.Count; index = index + 1) {
      ChannelRecord record = records[index];
      if (record.sjx == 0) {
        break;
      }
      ChannelDescriptor entry = new ChannelDescriptor();
      entry.Slot = record.sjx;
      if (record.sjy == 'R') {
        entry.Code = rightCode;
      }
      else if (record.sjy == 'L') {
        entry.Code = leftCode;
      }
      else if (otherCode != null) {
        entry.Code = otherCode;
      }
      else {
        entry.Code = record.sjy.ToString();
      }
      entry.Side = record.ska;
      entry.Primary = record.skb.Clone();
      // Only a record blank in both sjy and ska is treated as having no channel.
      if (record.sjy == ' ' && record.ska == ' ') {
        entry.Channel = Sequencing.ChannelType.None;
      }
      else {
        entry.Channel = record.skc;
      }
      entry.Label = record.skd;
      entry.Alias = record.ske;
      entry.Secondary = record.skf.Clone();
      entry.Tertiary = record.skb.Clone();
      // The swap test runs on the mapped code, not on the marker, so the code pair the caller
      // chose decides which side is reordered. The second code compared differs between delta and
      // non-delta formats.
      bool swap;
      if (delta) {
        swap = entry.Code == StringTable.tne(109606) || entry.Code == StringTable.tne(109602);
      }
      else {
        swap = entry.Code == StringTable.tne(109609) || entry.Code == StringTable.tne(109602);
      }
      if (swap) {
        entry.Tertiary = PermuteFourBits(record.skb);
      }
      list.Add(entry);
    }
    return list;
  }

  /// <summary>
  /// Swaps the two halves of the first four flags, so [a,b,c,d] becomes [c,d,a,b]. The input must
  /// hold at least four elements; extra elements are dropped, and the result is always a new
  /// four-element array.
  /// </summary>
  internal static bool[] PermuteFourBits(bool[] bits) {
    bool[] result = new bool[4];
    result[0] = bits[2];
    result[1] = bits[3];
    result[2] = bits[0];
    result[3] = bits[1];
    return result;
  }
}
