using iTextSharp.text;
using iTextSharp.text.rtf.text;
using System.Collections.Generic;

public static partial class RtfTextExtensions
{
    /// <summary>
    /// Returns a paragraph of the keyed values, cropped to the columns of tabGroup when one is given.
    /// </summary>
    public static Paragraph ToParagraph<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font parFont, RtfTabGroup tabGroup)
    {
        return ToParagraphWithLeading(sourceArray, key, delimiter, parFont, tabGroup, string.Empty);
    }

    /// <summary>
    /// Returns a chunk of preText and the keyed values, cropped to the columns of tabGroup when one
    /// is given; a missing key gives preText alone.
    /// </summary>
    public static Chunk ToFlaggedChunkWithText<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font font, bool acceptsClosingTab, string preText, RtfTabGroup tabGroup)
    {
        return CreateChunk(font, acceptsClosingTab, preText, sourceArray.WrapKeyedLines(key, delimiter, font, tabGroup, preText));
    }

    /// <summary>
    /// Returns a chunk of preText and the pair's values, cropped to the columns of tabGroup when one
    /// is given.
    /// </summary>
    public static Chunk PairToFlaggedChunkWithText<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font font, bool acceptsClosingTab, string preText, RtfTabGroup tabGroup)
    {
        return CreateChunk(font, acceptsClosingTab, preText, sourceKeyValue.WrapPair(delimiter, font, tabGroup, preText));
    }
}
