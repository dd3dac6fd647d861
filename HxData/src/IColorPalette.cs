using System.Collections.Generic;
using System.Drawing;

/// <summary>A list of known colors that ColorComboBox shows.</summary>
public interface IColorPalette : IEnumerable<Color>
{
    int Count { get; }

    Color this[int index] { get; }

    /// <summary>The index of the named color in this palette, or -1.</summary>
    int FindIndex(string name);
}

/// <summary>Which known colors a palette holds.</summary>
public enum PaletteKind
{
    All,
    SystemColors,
    WebColors
}
