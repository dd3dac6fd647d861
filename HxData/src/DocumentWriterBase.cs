/*
 * Declares an abstract content base that subclasses extend to write a report into an iTextSharp
 * document.
 */
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.rtf.text;
using File = System.IO.File;
using Font = iTextSharp.text.Font;

public abstract class DocumentWriterBase : ContentBase
{
    public abstract void WriteContent(ReportStyles options, Document document, PlatecoilReport sizing);
}
