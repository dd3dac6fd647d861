/*
 * Holds one set of measurement inputs as settable properties: two areas, ten lengths, an entry
 * kind, ordinal and slot numbers, a resistance and three flags. The constructor assigns a newly
 * constructed value to most unit-typed properties, and CreateEntries supplies labelled choices for
 * the EntryKind values.
 */
using System.Collections.Generic;
using Measurements;

public partial class MeasurementSettings
{
    public MeasurementSettings()
    {
        // OutletArea is not assigned in this constructor, unlike InletArea, so it keeps its type's
        // default.
        InletArea = new Area();
        Width = new Length();
        Height = new Length();
        Depth = new Length();
        Offset = new Length();
        Spacing = new Length();
        Clearance = new Length();
        Radius = new Length();
        Thickness = new Length();
        Pitch = new Length();
        Resistance = new HxResistance();
        IsDisabled = false;
        Reach = new Length();
    }

    public Area InletArea { get; set; }

    public Area OutletArea { get; set; }

    public Length Width { get; set; }

    public Length Height { get; set; }

    public Length Depth { get; set; }

    public EntryKind Kind { get; set; }

    public int Ordinal { get; set; }

    public int Slot { get; set; }

    public Length Offset { get; set; }

    public Length Spacing { get; set; }

    public Length Clearance { get; set; }

    public Length Radius { get; set; }

    public Length Pitch { get; set; }

    public Length Thickness { get; set; }

    public HxResistance Resistance { get; set; }

    public bool IsEnabled { get; set; }

    public bool IsLocked { get; set; }

    public bool IsDisabled { get; set; }

    public Length Reach { get; set; }

    /// <summary>
    /// Builds a new list on every call with five entries, one per EntryKind from First to Fifth in
    /// that order, each labelled with text looked up by numeric id in StringTable.
    /// </summary>
    public static List<LabelledItem> CreateEntries()
    {
        List<LabelledItem> entries = new List<LabelledItem>();
        entries.Add(new LabelledItem(EntryKind.First, StringTable.GetText2(92017)));
        entries.Add(new LabelledItem(EntryKind.Second, StringTable.GetText2(92031)));
        entries.Add(new LabelledItem(EntryKind.Third, StringTable.GetText2(92045)));
        entries.Add(new LabelledItem(EntryKind.Fourth, StringTable.GetText2(92059)));
        entries.Add(new LabelledItem(EntryKind.Fifth, StringTable.GetText2(92073)));
        return entries;
    }
}
