/*
 * Builds a full file path from a folder and a name template. A revision token in the name is
 * replaced with the revision number, and a save-date token is replaced with the current time. The
 * name is then joined to the folder, and its extension is set by NormalizeExtension. That choice
 * depends on useAlternate and, when that is false, on AssemblyPolicy.AssemblyAvailable.
 */
using System;
using System.IO;

public static class FileNames
{
    #region Static Methods

    #region Public
    public static string ResolveFilePath(string folder, string fileName, int revision, bool useAlternate)
    {
        var result = fileName;
        // Look for any existing REVision number.
        if(fileName.Contains(StringTable.tne(35426)))
        {
            // Build new file name containing the REVision number.
            result = ApplyRevision(result, revision);
        }
        // Build updated Save date and time.
        if(fileName.Contains(StringTable.tne(35431)))
        {
            result = UpdateSaveDate(result);
        }

        // Tokens are replaced before the folder is joined, so text in the folder path is never
        // altered by the replacements.
        result = Path.Combine(folder, result);
        return NormalizeExtension(useAlternate, result);
    }

    public static string NormalizeExtension(bool useAlternate, string fileName)
    {
        if(useAlternate)
        {
            if(fileName.EndsWith(StringTable.tne(14237), StringComparison.InvariantCultureIgnoreCase))
            {
                // Drops a fixed four characters, or five in the next branch, so that the alternate
                // extension is not appended after another known one.
                fileName = fileName.Remove(fileName.Length - 4, 4);
            }
            else if(fileName.EndsWith(StringTable.tne(35436), StringComparison.InvariantCultureIgnoreCase))
            {
                fileName = fileName.Remove(fileName.Length - 5, 5);
            }

            if(!fileName.EndsWith(StringTable.tne(14380), StringComparison.InvariantCultureIgnoreCase))
            {
                fileName += StringTable.tne(14380);
            }
            return fileName;
        }

        // Both non-alternate outcomes first strip the alternate extension, so switching modes
        // never leaves a doubled extension.
        if(fileName.EndsWith(StringTable.tne(14380), StringComparison.InvariantCultureIgnoreCase))
        {
            fileName = fileName.Remove(fileName.Length - 4, 4);
        }

        // When AssemblyAvailable is true, FallbackExtension wins over the default extension
        // appended at the end.
        if(AssemblyPolicy.AssemblyAvailable)
        {
            if(!fileName.EndsWith(AssemblyPolicy.FallbackExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                fileName += AssemblyPolicy.FallbackExtension;
            }
            return fileName;
        }

        if(!fileName.EndsWith(StringTable.tne(14237), StringComparison.InvariantCultureIgnoreCase))
        {
            fileName += StringTable.tne(14237);
        }
        return fileName;
    }
    #endregion Public

    #region Private
    private static string UpdateSaveDate(string fileName)
    {
        // The token runs from the opening text to the first closing marker at or after it, and
        // Substring keeps one character of that marker.
        var start = fileName.IndexOf(StringTable.tne(35431));
        var end = fileName.IndexOf(StringTable.tne(35442), start);
        var token = fileName.Substring(start, (end + 1) - start);
        // An exact match with the plain token uses a fixed format; any other token carries its own
        // format.
        if(token.Equals(StringTable.tne(35444)))
        {
            return fileName.Replace(token, DateTime.Now.ToString(StringTable.tne(35450)));
        }
        // The markers are stripped and the rest is split on the separator. The second non-empty
        // piece is the format, so at least two pieces are required.
        var format = token.Replace(StringTable.tne(35459), string.Empty).Replace(StringTable.tne(35442), string.Empty).Split(new[] {StringTable.tne(35461)}, StringSplitOptions.RemoveEmptyEntries)[1].Replace(StringTable.tne(35442), string.Empty);
        // Replace swaps every copy of the token, and all copies get the same timestamp.
        return fileName.Replace(token, DateTime.Now.ToString(format));
    }

    private static string ApplyRevision(string fileName, int revision)
    {
        // revision.ToString() uses the current culture, so a negative revision keeps its minus
        // sign in the name.
        return fileName.Replace(StringTable.tne(35426), revision.ToString());
    }
    #endregion Private
    #endregion Static Methods
}
