using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.rtf.text;
using System;
using System.Collections.Generic;
using System.Linq;

public static partial class RtfTextExtensions
{
    /// <summary>
    /// Returns a string of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static string JoinLines<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter)
    {
        // A missing key yields an empty string rather than an exception; null items join as empty.
        return sourceArray.ContainsKey(key) ? string.Join(delimiter, sourceArray[key]) : string.Empty;
    }

    #region Multiple Release Protocol Methods

    /// <summary>
    /// Returns the items joined by the delimiter, each cropped to the width of its tab column.
    /// </summary>
    private static string FromArraySplitIntoCells(string[] sourceArray, string delimiter, Font paragraphFont, RtfTabGroup tabGroup, string existingArray)
    {
        // Cropping happens only with a tab group and an exact "," delimiter; anything else is
        // joined unchanged.
        if (tabGroup != null && delimiter == ",")
        {
            var resultCellArray = new List<string>(sourceArray.Length);
            RtfTab previousTab = null;

            for (var i = 0; i < sourceArray.Length; i++)
            {
                var tabCellValue = sourceArray[i];
                // Null becomes empty, so it measures zero width and is never cropped.
                tabCellValue = (string.IsNullOrEmpty(tabCellValue)) ? string.Empty : tabCellValue;
                var cellWidth = paragraphFont.BaseFont.GetWidthPoint(tabCellValue, paragraphFont.Size);
                RtfTab tab;
                int tabWidth;
                // A column's width needs the following tab, so only items before the last tab are
                // cropped. With 3 tabs, items 0 and 1 are cropped; item 2 and any later items pass
                // through whole.
                if (i < (tabGroup.Tabs.Count) - 1)
                {
                    //  The last tab defines the last column, we specify tabs that are used to align the (n-1) columns, that is the one start their
                    tab = tabGroup.Tabs[i];
                    var nextTab = tabGroup.Tabs[i + 1];
                    // A non-zero alignment measures the width back from the previous cropped
                    // column's tab, or from the line start for the first column.
                    if (tab.TabAlignment != 0)
                    {
                        if (previousTab != null)
                            tabWidth = Convert.ToInt32(tab.Position - previousTab.Position);
                        else tabWidth = Convert.ToInt32(tab.Position);
                    }
                    else if (i == 0 && string.IsNullOrEmpty(existingArray))
                    {
                        tabWidth = Convert.ToInt32(nextTab.Position);
                    }
                    else
                    {
                        // Otherwise a column spans from its own tab to the next one.
                        tabWidth = Convert.ToInt32(nextTab.Position - tab.Position);
                    }

                    // One space's width is kept free between columns. Convert.ToInt32 rounds to
                    // the nearest integer. With tabs at 100 and 160 and a 3-point space, the limit
                    // is 57.
                    tabWidth = tabWidth - Convert.ToInt32(paragraphFont.BaseFont.GetWidthPoint(" ", paragraphFont.Size));
                }
                else
                {
                    //  THIS COLUMN HAS NO WIDTH SPECIFIED
                    resultCellArray.Add(tabCellValue);
                    continue;
                }

                // A value exactly as wide as the limit enters this branch, but the loop below
                // removes nothing from it.
                if (cellWidth >= tabWidth)
                {
                    //  THIS COLUMN IS NOT BIG ENOUGH TO CONTAIN THE DATA
                    
                        if (tabCellValue.Length == 1)
                        {
                            resultCellArray.Add(tabCellValue);
                        }
                    else
                    {
                        var croppedValue = tabCellValue;
                        // Characters are removed one at a time from the end until the measured
                        // width fits or none is left.
                        while (croppedValue.Length > 0 && paragraphFont.BaseFont.GetWidthPoint(croppedValue, paragraphFont.Size) > tabWidth)
                            croppedValue = croppedValue.Substring(0, croppedValue.Length - 1);
                        resultCellArray.Add(croppedValue);
                    }
                   
                }
                else
                {
                    resultCellArray.Add(tabCellValue);
                }
                previousTab = tab;
            }
            
            // The commas that rejoin the cells are not counted in any column width.
            return string.Join(delimiter, resultCellArray.ToArray());
        }

        return string.Join(delimiter, sourceArray);
    }

    #endregion

    #region Text/Paragraph methods
    /// <summary>
    /// Creates a paragraph with the given font, leading, tab group and alignment.
    /// </summary>
    private static Paragraph CreateParagraph(Font parFont, RtfTabGroup tabGroup, float leading, int aligment)
    {
        Paragraph par = new Paragraph()
        {
            Font = parFont,
            Leading = leading,
        };

        // The tab group is added before any text, so its tab stops apply to the whole paragraph.
        if (!(tabGroup is null))
            par.Add(tabGroup);

        // -1 leaves the paragraph's default alignment unchanged.
        if (aligment != -1)
            par.Alignment = aligment;

        return par;
    }

    /// <summary>
    /// Returns a string of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static string WrapKeyedLines<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font paragraphFont, RtfTabGroup tabGroup, string existingArray)
    {
        return sourceArray.ContainsKey(key) ? FromArraySplitIntoCells(sourceArray[key], delimiter, paragraphFont, tabGroup, existingArray) : string.Empty;
    }

    public static Paragraph ToParagraph<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font parFont)
    {
        return ToParagraph<T0>(sourceArray, key, delimiter, parFont, null);
    }


    /// <summary>
    /// Returns a paragraph object of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static Paragraph ToParagraphWithLeading<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font parFont, RtfTabGroup tabGroup, string existingText)
    {
        // Uses a fixed leading of -10.5.
        return ToLeadingParagraph(sourceArray, key, delimiter, parFont, tabGroup, existingText, -10.5f);
    }

    /// <summary>
    /// Returns a paragraph object of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static Paragraph ToLeadingParagraph<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font parFont, RtfTabGroup tabGroup, string existingText, float leading)
    {
        // -1 keeps the default alignment.
        return BuildParagraph<T0>(sourceArray, key, delimiter, parFont, tabGroup, existingText, leading, -1);
    }
    /// <summary>
    /// Returns a paragraph object of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static Paragraph BuildParagraph<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font parFont, RtfTabGroup tabGroup, string existingText, float leading, int aligment)
    {
        Paragraph par = CreateParagraph(parFont, tabGroup, leading, aligment);

        // No closing tab is appended to the chunk.
        par.Add(sourceArray.ToFlaggedChunkWithText(key, delimiter, parFont, false, existingText, tabGroup));
        return par;
    }
    #endregion

    #region Chunks Methods
    /// <summary>
    /// Creates a chunk of the given text, followed by a tab when a closing tab is accepted.
    /// </summary>
    private static Chunk CreateChunk(Font font, bool acceptsClosingTab, string preText, string text)
    {
        // preText is placed directly before the text, with no separator.
        var listValues = preText + text;
        if (acceptsClosingTab)
            listValues += "\t";

        return new Chunk(listValues, font);
    }

    /// <summary>
    /// Returns a Chunk object of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static Chunk ToChunk<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font font)
    {
        // Defaults: no closing tab and no prefix text.
        return ToFlaggedChunk(sourceArray, key, delimiter, font, false);
    }

    /// <summary>
    /// Returns a Chunk object of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static Chunk ToFlaggedChunk<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font font, bool acceptsClosingTab)
    {
        return ToFlaggedChunkWithText(sourceArray, key, delimiter, font, acceptsClosingTab, string.Empty);
    }

    /// <summary>
    /// Returns a Chunk object of the array from a KeyValuePair, where the KeyValuePair key has an array as a value.
    /// </summary>
    public static Chunk ToFlaggedChunkWithText<T0>(this Dictionary<T0, string[]> sourceArray, T0 key, string delimiter, Font font, bool acceptsClosingTab, string preText)
    {
        // Passes no tab group, so values are joined without cropping.
        return ToFlaggedChunkWithText(sourceArray, key, delimiter, font, acceptsClosingTab, preText, null);
    }
    #endregion


    public static string JoinPair<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter)
    {
        // Joins the pair's values without cropping.
        return string.Join(delimiter, sourceKeyValue.Value);
    }

    public static string WrapPair<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font paragraphFont, RtfTabGroup tabGroup, string existingText)
    {
        // Applies the same column cropping as the keyed version to the pair's values.
        return FromArraySplitIntoCells(sourceKeyValue.Value, delimiter, paragraphFont, tabGroup, existingText);
    }

    public static Paragraph PairToParagraphWithLeading<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font parFont, RtfTabGroup tabGroup, string existingText)
    {
        // Same fixed -10.5 leading as the keyed overload.
        return PairToLeadingParagraph(sourceKeyValue, delimiter, parFont, tabGroup, existingText, -10.5f);
    }
    public static Paragraph PairToLeadingParagraph<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font parFont, RtfTabGroup tabGroup, string existingText, float leading)
    {
        return BuildPairParagraph(sourceKeyValue, delimiter, parFont, tabGroup, existingText, leading, -1);
    }

    public static Paragraph BuildPairParagraph<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font parFont, RtfTabGroup tabGroup, string existingText, float leading, int aligment)
    {
        Paragraph par = CreateParagraph(parFont, tabGroup, leading, aligment);
        
        par.Add(sourceKeyValue.PairToFlaggedChunkWithText(delimiter, parFont, false, existingText, tabGroup));
        return par;
    }


    public static Chunk PairToChunk<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font font)
    {
        // Defaults: no closing tab, no prefix text, and no tab group.
        return PairToFlaggedChunk(sourceKeyValue, delimiter, font, false);
    }
    public static Chunk PairToFlaggedChunk<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font font, bool acceptsClosingTab)
    {
        return PairToFlaggedChunkWithText(sourceKeyValue, delimiter, font, acceptsClosingTab, string.Empty);
    }

    public static Chunk PairToFlaggedChunkWithText<T0>(this KeyValuePair<T0, string[]> sourceKeyValue, string delimiter, Font font, bool acceptsClosingTab, string preText)
    {
        return PairToFlaggedChunkWithText(sourceKeyValue, delimiter, font, acceptsClosingTab, preText, null);
    }
}
