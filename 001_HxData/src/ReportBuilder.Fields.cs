using System;
using Fluids;
using IxdeTec.OutputReport;
using Measurements;

/// <summary>The static state the ReportBuilder pieces share.</summary>
public static partial class ReportBuilder
{
    private static HeaderFooterStyle currentStyle;

    private static OutputUnitSystem outputUnitSystem;

    private static OutputReportPageSize outputPageSize;

    /// <summary>The report fonts, built for the language they were last read in (-1: not yet built).</summary>
    private static iTextSharp.text.pdf.BaseFont primaryBaseFont;

    private static iTextSharp.text.pdf.BaseFont secondaryBaseFont;

    private static int cachedPrimaryFontId = -1;

    private static int cachedSecondaryFontId = -1;

    /// <summary>The formatters BuildReportRows makes on first use and keeps.</summary>
    private static Func<double, double, string> pairFormatter;

    private static Func<Temperature, VaporFraction, Fluid, double> fluidTemperatureSolver;

    /// <summary>
    /// The document the table writers (AddSpecificationTable, BuildSummaryTable and the others) add
    /// to; the report that opens it sets it.
    /// </summary>
    private static iTextSharp.text.Document Document;

    /// <summary>Point sizes of the table text and of the table headings, as ReportWriter2's tables use.</summary>
    private const float FontSize = 9f;

    private const float HeaderFontSize = 10f;
}
