using System;
using Fluids;
using IxdeTec.OutputReport;
using Measurements;

/// <summary>The static state the ReportWriter2 pieces share.</summary>
public static partial class ReportWriter2
{
    private static OutputUnitSystem outputUnitSystem;

    private static OutputReportPageSize outputPageSize;

    private static HeaderFooterStyle headerFooterStyle;

    /// <summary>The formatters BuildReportRows and BuildExchangerReport make on first use and keep.</summary>
    private static Func<double, double, string> formatPairDelegate;

    private static Func<Temperature, VaporFraction, Fluid, double> temperatureCalculator;

    private static Func<double, string> valueFormatter;

    /// <summary>
    /// The document the table writers (BuildPropertiesTable, BuildSpecificationTable and the
    /// others) add to; the report that opens it sets it.
    /// </summary>
    private static iTextSharp.text.Document Document;

    /// <summary>Point sizes of the table text and of the table headings, as the other report writers use.</summary>
    private const float BodyFontSize = 9f;

    private const float TitleFontSize = 10f;

    /// <summary>The report font: Helvetica, or the CJK font for Simplified Chinese.</summary>
    private static iTextSharp.text.pdf.BaseFont ReportBaseFont
    {
        get { return global::ReportContext.BaseFont; }
    }

    /// <summary>Set by the main window when the report's header and footer style is left unset.</summary>
    public static bool HideBrand { get; set; }

    /// <summary>
    /// The Dorrevia style names its models in the long form of that catalogue, and the results
    /// window sets one shared surface colour for it.
    /// </summary>
    public static bool OverrideSurfaceColor
    {
        get { return HeaderFooter == HeaderFooterStyle.Dorrevia; }
    }

    /// <summary>
    /// The Cybera style writes fixed frame texts, names its models in its own form and never
    /// shows list prices.
    /// </summary>
    public static bool ShowDetails
    {
        get { return HeaderFooter == HeaderFooterStyle.Cybera; }
    }
}
