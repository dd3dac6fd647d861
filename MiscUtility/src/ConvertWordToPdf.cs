/*
 * Converts a Word file into a PDF in the same folder by driving Word through COM interop,
 * returning the PDF's path. ConvertToPDF opens the file in a new Word instance, exports it and, in
 * its finally block, closes the document without saving and quits Word. A .docx input is renamed
 * to .doc first and that renamed file is deleted afterwards, so the caller's file does not survive
 * the call; any other input is deleted only when conversion throws.
 */
using Microsoft.Office.Interop.Word;
using System;

namespace MiscUtility
{
    public class ConvertWordToPdf
    {
        public static string ConvertToPDF(string inputFile)
        {
            Application oWord = new Application();
            Document oDoc = new Document();
            // Stays empty unless a .docx was renamed, which tells the finally block whether a
            // renamed copy must be deleted.
            string toChangeBackToDoc = "";
            string strFileName = "";
            try
            {
                if (!System.IO.File.Exists(inputFile))
                {
                    throw new Exception("Either file does not exist or invalid output path");
                }


                string strLocation = System.IO.Directory.GetParent(inputFile).FullName;
                // The match is case-sensitive, so "X.DOCX" takes the else branch and is opened
                // unrenamed.
                if (inputFile.EndsWith(".docx"))
                {
                    // Keeps the full path minus the extension, e.g. "C:\in\report.docx" becomes
                    // "C:\in\report", so the PDF lands at "C:\in\report.PDF".
                    strFileName = inputFile.Substring(0, inputFile.Length - 5);
                    toChangeBackToDoc = strFileName + ".doc";
                    // When toChangeBackToDoc is already rooted, Path.Combine returns it unchanged,
                    // leaving "C:\in\report.doc".
                    toChangeBackToDoc = System.IO.Path.Combine(System.IO.Directory.GetParent(inputFile).FullName, toChangeBackToDoc);
                    if (System.IO.File.Exists(toChangeBackToDoc))
                    {
                        // File.Move throws if the destination exists, so a same-named .doc is
                        // removed first and lost.
                        System.IO.File.Delete(toChangeBackToDoc);
                    }
                    System.IO.File.Move(inputFile, toChangeBackToDoc);
                    inputFile = toChangeBackToDoc;
                }
                else
                {
                    strFileName = System.IO.Path.GetFileNameWithoutExtension(inputFile);
                }


                object strFileNameWithPathObj = inputFile;
                object oMissing = System.Reflection.Missing.Value;
                // The extension is appended in upper case, giving ".PDF".
                strFileName = strFileName + ".PDF";

                strLocation = System.IO.Path.Combine(strLocation, strFileName);
                oDoc = oWord.Documents.Open(ref strFileNameWithPathObj, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                                            ref oMissing, ref oMissing);

                if (oDoc != null)
                {
                    // Writes the whole document without opening the result, keeping document
                    // properties, Word bookmarks and structure tags.
                    oDoc.ExportAsFixedFormat(strLocation, WdExportFormat.wdExportFormatPDF, false,
                                             WdExportOptimizeFor.wdExportOptimizeForOnScreen, WdExportRange.wdExportAllDocument,
                                             0, 0, WdExportItem.wdExportDocumentContent, true,
                                             true, WdExportCreateBookmarks.wdExportCreateWordBookmarks, true, true, false,
                                             ref oMissing
                                            );
                }

                return strLocation;
            }
            catch (Exception ex)
            {
                // inputFile may already point at the renamed .doc here.
                System.IO.File.Delete(inputFile);
                throw ex;
            }
            finally
            {
                object oMissing1 = WdSaveOptions.wdDoNotSaveChanges;
                object oMissing2 = WdOriginalFormat.wdOriginalDocumentFormat;
                object oMissing3 = false;
                // Discards any changes so Word shows no save prompt.
                oDoc.Close(ref oMissing1, ref oMissing2, ref oMissing3);
                object oSaveChanges = System.Reflection.Missing.Value;
                object oOriginalFormat = System.Reflection.Missing.Value;
                object oRouteDocument = System.Reflection.Missing.Value;
                ((_Application)oWord).Quit(ref oSaveChanges, ref oOriginalFormat, ref oRouteDocument);
                // Removes the renamed .doc on success as well as on failure.
                if (!string.IsNullOrEmpty(toChangeBackToDoc))
                {
                    System.IO.File.Delete(toChangeBackToDoc);
                }
            }
        }
    }
}
