// Stand-in for the Word automation interop (Microsoft.Office.Interop.Word) that
// MiscUtility/src/ConvertWordToPdf.cs calls. Word is a host program that can't be had here:
// this holds only the members that file calls, and hands the PDF export on to LibreOffice
// (`libreoffice --headless --convert-to pdf`, Debian package libreoffice-writer-nogui).
using System;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdExportFormat { wdExportFormatPDF = 17, wdExportFormatXPS = 18 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0, wdExportOptimizeForOnScreen = 1 }
    public enum WdExportRange { wdExportAllDocument = 0 }
    public enum WdExportItem { wdExportDocumentContent = 0 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0, wdExportCreateWordBookmarks = 2 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
    public enum WdOriginalFormat { wdOriginalDocumentFormat = 1 }

    public interface _Application
    {
        void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument);
    }

    public class Application : _Application
    {
        public Application()
        {
            Documents = new Documents();
        }

        public Documents Documents { get; private set; }

        /// <summary>
        /// Does nothing in this stub; Word's Quit ends the Word application.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }

    public class Documents
    {
        public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly, ref object addToRecentFiles,
            ref object passwordDocument, ref object passwordTemplate, ref object revert, ref object writePasswordDocument,
            ref object writePasswordTemplate, ref object format, ref object encoding, ref object visible,
            ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog, ref object xmlTransform)
        {
            var path = (string)fileName;
            if (!File.Exists(path))
                throw new FileNotFoundException(path);
            return new Document { FullName = path };
        }
    }

    public class Document
    {
        public string FullName { get; internal set; }

        /// <summary>Writes the opened document as PDF to outputFileName through LibreOffice.</summary>
        public void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat, bool openAfterExport,
            WdExportOptimizeFor optimizeFor, WdExportRange range, int from, int to, WdExportItem item,
            bool includeDocProps, bool keepIRM, WdExportCreateBookmarks createBookmarks, bool docStructureTags,
            bool bitmapMissingFonts, bool useISO19005_1, ref object fixedFormatExtClassPtr)
        {
            // The export format and the other options are ignored: this always writes PDF. Word
            // writes XPS for wdExportFormatXPS and honours the range and bookmark options.
            string work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(work);
            try
            {
                var start = new ProcessStartInfo("libreoffice",
                    "-env:UserInstallation=file://" + Path.Combine(work, "profile") + " --headless --convert-to pdf --outdir \""
                    + work + "\" \"" + FullName + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                using (var process = Process.Start(start))
                {
                    string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    string pdf = Path.Combine(work, Path.GetFileNameWithoutExtension(FullName) + ".pdf");
                    if (!File.Exists(pdf))
                        throw new InvalidOperationException(output);
                    if (File.Exists(outputFileName))
                        File.Delete(outputFileName);
                    File.Move(pdf, outputFileName);
                }
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        /// <summary>
        /// Does nothing in this stub; Word's Close closes the document.
        /// </summary>
        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }
}
