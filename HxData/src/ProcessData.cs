/*
 * Collects the process-side option tables of a platecoil report: eight dictionaries, each keyed by
 * a different type, plus free-text notes and a schematic flag. Each AddOption overload is picked
 * by the key's type and adds to the matching dictionary. Unlike TechnicalData and PricingTable,
 * none of these overloads normalizes decimal separators, so values are stored exactly as given.
 */
using System.Collections.Generic;

public class ProcessData
{
    private string _notes;
    private Dictionary<MaterialKey, string[]> _materialOptions;
    private Dictionary<ProcessKey, string[]> _processOptions;
    private Dictionary<ComponentKey, string[]> _componentOptions;
    private Dictionary<MeasureRowKind, string[]> _valveOptions;
    private Dictionary<DetailTable, string[]> _drawingOptions;
    private Dictionary<TextKey, string[]> _textOptions;
    private Dictionary<DimensionRowKind, string[]> _flowOptions;
    private Dictionary<ItemKey, string[]> _itemOptions;
    private bool _includeSchematic;

    public ProcessData()
    {
        // Notes starts as an empty string rather than null, and every dictionary is created here
        // so each AddOption call has a target. Their setters are private and only the constructor
        // assigns them, so each instance lasts for the object's life while its contents stay
        // mutable through the getters.
        Notes = string.Empty;
        MaterialOptions = new Dictionary<MaterialKey, string[]>();
        ProcessOptions = new Dictionary<ProcessKey, string[]>();
        ComponentOptions = new Dictionary<ComponentKey, string[]>();
        ValveOptions = new Dictionary<MeasureRowKind, string[]>();
        DrawingOptions = new Dictionary<DetailTable, string[]>();
        TextOptions = new Dictionary<TextKey, string[]>();
        FlowOptions = new Dictionary<DimensionRowKind, string[]>();
        ItemOptions = new Dictionary<ItemKey, string[]>();
        IncludeSchematic = false;
    }

    public string Notes
    {
        get { return _notes; }
        set { _notes = value; }
    }

    public Dictionary<MaterialKey, string[]> MaterialOptions
    {
        get { return _materialOptions; }
        private set { _materialOptions = value; }
    }

    public Dictionary<ProcessKey, string[]> ProcessOptions
    {
        get { return _processOptions; }
        private set { _processOptions = value; }
    }

    public Dictionary<ComponentKey, string[]> ComponentOptions
    {
        get { return _componentOptions; }
        private set { _componentOptions = value; }
    }

    /// <summary>
    /// This table is keyed by MeasureRowKind. ValveOptions, DrawingOptions and FlowOptions don't
    /// share their key types' names, so match an overload to its dictionary by key type, not by
    /// property name.
    /// </summary>
    public Dictionary<MeasureRowKind, string[]> ValveOptions
    {
        get { return _valveOptions; }
        private set { _valveOptions = value; }
    }

    public Dictionary<DetailTable, string[]> DrawingOptions
    {
        get { return _drawingOptions; }
        private set { _drawingOptions = value; }
    }

    public Dictionary<TextKey, string[]> TextOptions
    {
        get { return _textOptions; }
        private set { _textOptions = value; }
    }

    public Dictionary<DimensionRowKind, string[]> FlowOptions
    {
        get { return _flowOptions; }
        private set { _flowOptions = value; }
    }

    public Dictionary<ItemKey, string[]> ItemOptions
    {
        get { return _itemOptions; }
        private set { _itemOptions = value; }
    }

    public bool IncludeSchematic
    {
        get { return _includeSchematic; }
        set { _includeSchematic = value; }
    }

    /// <summary>
    /// Every overload calls Dictionary.Add, so adding a key already present throws
    /// ArgumentException instead of replacing its values.
    /// </summary>
    public void AddOption(DimensionRowKind key, params string[] values)
    {
        FlowOptions.Add(key, values);
    }

    public void AddOption(ItemKey key, params string[] values)
    {
        ItemOptions.Add(key, values);
    }

    public void AddOption(MaterialKey key, params string[] values)
    {
        MaterialOptions.Add(key, values);
    }

    public void AddOption(ProcessKey key, params string[] values)
    {
        ProcessOptions.Add(key, values);
    }

    public void AddOption(MeasureRowKind key, params string[] values)
    {
        ValveOptions.Add(key, values);
    }

    public void AddOption(DetailTable key, params string[] values)
    {
        DrawingOptions.Add(key, values);
    }

    public void AddOption(TextKey key, params string[] values)
    {
        TextOptions.Add(key, values);
    }

    public void AddOption(ComponentKey key, params string[] values)
    {
        ComponentOptions.Add(key, values);
    }
}
