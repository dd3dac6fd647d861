using System.Collections.Generic;
using iTextSharp.text;

/// <summary>
/// Reads a keyed row of a report model as text for the section writers: the row's lines joined
/// by line breaks, or the given default when the model has no such row.
/// </summary>
public static class ChunkFactory
{
    public static string GetValue<T>(Dictionary<T, string[]> options, T key, string defaultValue)
    {
        string[] lines;
        if (options == null || !options.TryGetValue(key, out lines) || lines == null)
            return defaultValue;
        return string.Join("\n", lines);
    }

    public static string rbx<T>(Dictionary<T, string[]> options, T key, string defaultValue)
    {
        return GetValue(options, key, defaultValue);
    }

    /// <summary>The row as one chunk after prefix, ending in a line break when newLine is set.</summary>
    public static Chunk CreateChunk<T>(Dictionary<T, string[]> options, T key, string prefix, Font font, bool newLine, string defaultValue)
    {
        string text = prefix + GetValue(options, key, defaultValue);
        if (newLine)
            text += "\n";
        return new Chunk(text, font);
    }
}
