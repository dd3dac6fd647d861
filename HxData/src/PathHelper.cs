/*
 * Builds a full file path from a folder and a name template. First it substitutes a total
 * placeholder and a date tag in the name. Then it joins the name to the folder and sets the
 * extension last, so the extension logic sees the final name.
 */
#pragma warning disable 1591

using System;
using System.IO;

public static class PathHelper
{
    public static string BuildFilePath(string location, string text, int total, bool alternateFormat)
    {
        string result = text;
        // Each substitution runs only when its marker appears in the template. Otherwise the name
        // is left as written.
        if (text.Contains(StringTable.GetText2(35053)))
        {
            result = CharReplacerTotal(result, total);
        }
        if (text.Contains(StringTable.GetText2(35058)))
        {
            result = DateParser(result);
        }
        result = Path.Combine(location, result);
        result = NormalizeExtension(alternateFormat, result);
        return result;
    }

    /// <summary>
    /// Gives the path exactly one extension. Alternate format strips either of two other suffixes
    /// and ensures its own suffix. Otherwise it strips the alternate suffix and adds the policy's
    /// fallback extension or a default one.
    /// </summary>
    public static string NormalizeExtension(bool alternateFormat, string filePath)
    {
        if (alternateFormat)
        {
            if (filePath.EndsWith(StringTable.GetText2(14258), StringComparison.InvariantCultureIgnoreCase))
            {
                // This removes a fixed four characters when the matched suffix is found.
                filePath = filePath.Remove(filePath.Length - 4, 4);
            }
            else if (filePath.EndsWith(StringTable.GetText2(35063), StringComparison.InvariantCultureIgnoreCase))
            {
                filePath = filePath.Remove(filePath.Length - 5, 5);
            }

            if (!filePath.EndsWith(StringTable.GetText2(35069), StringComparison.InvariantCultureIgnoreCase))
            {
                filePath += StringTable.GetText2(35069);
            }
            return filePath;
        }

        if (filePath.EndsWith(StringTable.GetText2(35069), StringComparison.InvariantCultureIgnoreCase))
        {
            filePath = filePath.Remove(filePath.Length - 4, 4);
        }

        // An available assembly policy supplies the extension instead of the string table.
        if (AssemblyPolicy.AssemblyAvailable)
        {
            if (!filePath.EndsWith(AssemblyPolicy.FallbackExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                filePath += AssemblyPolicy.FallbackExtension;
            }
        }
        else if (!filePath.EndsWith(StringTable.GetText2(14258), StringComparison.InvariantCultureIgnoreCase))
        {
            filePath += StringTable.GetText2(14258);
        }
        return filePath;
    }

    private static string DateParser(string text)
    {
        int start = text.IndexOf(StringTable.GetText2(35058));
        // The tag runs from the opening marker to the first closing marker at or after it,
        // inclusive. With start 5 and end 12, the tag is 8 characters long.
        int end = text.IndexOf(StringTable.GetText2(35074), start);
        string tag = text.Substring(start, end + 1 - start);

        // An exact default tag is formatted with a fixed pattern from the string table.
        if (tag.Equals(StringTable.GetText2(35076)))
        {
            return text.Replace(tag, DateTime.Now.ToString(StringTable.GetText2(35082)));
        }

        // Any other tag has its markers removed and is split on a separator. The second non-empty
        // piece becomes the date format, so the tag must contain at least two pieces.
        string format = tag.Replace(StringTable.GetText2(35091), string.Empty)
            .Replace(StringTable.GetText2(35074), string.Empty)
            .Split(new string[] { StringTable.GetText2(35093) }, StringSplitOptions.RemoveEmptyEntries)[1]
            .Replace(StringTable.GetText2(35074), string.Empty);
        // Replace substitutes every occurrence of the tag with the same timestamp.
        return text.Replace(tag, DateTime.Now.ToString(format));
    }

    private static string CharReplacerTotal(string text, int total)
    {
        // Every occurrence of the placeholder becomes the total, formatted for the current
        // culture.
        return text.Replace(StringTable.GetText2(35053), total.ToString());
    }
}

#pragma warning restore 1591
