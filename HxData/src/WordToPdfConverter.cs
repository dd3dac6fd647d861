/*
 * Converts a Word document to PDF by handing its path to a utility converter and returning that
 * string.
 */
using System;

public static class WordToPdfConverter
{
    public static string ConvertFile(string documentPath, string newFilePath)
    {
        try
        {
            var converted= MiscUtility.ConvertWordToPdf.ConvertToPDF(documentPath);
            return converted;
        }
        catch(Exception x)
        {
            throw x;
        }
    }
}
