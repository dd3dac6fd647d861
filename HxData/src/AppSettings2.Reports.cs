using Settings = IxdeTec.Properties.Settings;

/// <summary>
/// The settings the report dialogs read and write: ReportOptionsForm (the platecoil report) under
/// the first names, OutputReportForm (the output report) under the Output names, its currency
/// under OutputCurrency. Each is the user setting of Settings.Reports.cs named beside it.
/// </summary>
internal static partial class AppSettings2
{
    /// <summary>
    /// Each property only passes through to the user setting on Settings.Instance. Nothing here
    /// saves, validates or defaults a value; OutputCurrency is the only one with a fallback.
    /// </summary>
    public static int ReportFlags
    {
        get { return Settings.Instance.ReportSections; }
        set { Settings.Instance.ReportSections = value; }
    }

    /// <summary>
    /// Stored in the ReportCurrency user setting. The property and the setting carry different
    /// names, so search by the setting when tracing where the value goes.
    /// </summary>
    public static string LastTitle
    {
        get { return Settings.Instance.ReportCurrency; }
        set { Settings.Instance.ReportCurrency = value; }
    }

    public static bool LandscapeEnabled
    {
        get { return Settings.Instance.ReportLandscape; }
        set { Settings.Instance.ReportLandscape = value; }
    }

    public static bool ExtraEnabled
    {
        get { return Settings.Instance.ReportExtra; }
        set { Settings.Instance.ReportExtra = value; }
    }

    public static int MeasurementSystem
    {
        get { return Settings.Instance.ReportMeasurementSystem; }
        set { Settings.Instance.ReportMeasurementSystem = value; }
    }

    public static IxdeTec.OutputReport.OutputReportPageSize ReportPageSize
    {
        get { return Settings.Instance.ReportPageSize; }
        set { Settings.Instance.ReportPageSize = value; }
    }

    public static PageLayoutKind PageLayout
    {
        get { return Settings.Instance.ReportPageLayout; }
        set { Settings.Instance.ReportPageLayout = value; }
    }

    /// <summary>
    /// OutputDirectory and OutputFileName are the platecoil report's, in the ReportOutput*
    /// settings. The output report's directory and file name are OutputReportDirectory and
    /// OutputReportFileName further down, in the Output* settings.
    /// </summary>
    public static string OutputDirectory
    {
        get { return Settings.Instance.ReportOutputDirectory; }
        set { Settings.Instance.ReportOutputDirectory = value; }
    }

    public static string OutputFileName
    {
        get { return Settings.Instance.ReportOutputFileName; }
        set { Settings.Instance.ReportOutputFileName = value; }
    }

    /// <summary>
    /// OutputSections and ReportFlags are plain ints with no range check. Whatever is stored
    /// reaches the dialogs unchanged.
    /// </summary>
    public static int OutputSections
    {
        get { return Settings.Instance.OutputSections; }
        set { Settings.Instance.OutputSections = value; }
    }

    public static bool OutputShowSpecs
    {
        get { return Settings.Instance.OutputShowSpecs; }
        set { Settings.Instance.OutputShowSpecs = value; }
    }

    public static bool OutputShowDimensions
    {
        get { return Settings.Instance.OutputShowDimensions; }
        set { Settings.Instance.OutputShowDimensions = value; }
    }

    public static bool OutputShowLogo
    {
        get { return Settings.Instance.OutputShowLogo; }
        set { Settings.Instance.OutputShowLogo = value; }
    }

    public static bool OutputListPricesOffered
    {
        get { return Settings.Instance.OutputListPricesOffered; }
        set { Settings.Instance.OutputListPricesOffered = value; }
    }

    public static bool OutputShowListPrices
    {
        get { return Settings.Instance.OutputShowListPrices; }
        set { Settings.Instance.OutputShowListPrices = value; }
    }

    public static bool OutputCustomUnits
    {
        get { return Settings.Instance.OutputCustomUnits; }
        set { Settings.Instance.OutputCustomUnits = value; }
    }

    public static bool OutputShowTaxes
    {
        get { return Settings.Instance.OutputShowTaxes; }
        set { Settings.Instance.OutputShowTaxes = value; }
    }

    public static bool OutputShowHeaders
    {
        get { return Settings.Instance.OutputShowHeaders; }
        set { Settings.Instance.OutputShowHeaders = value; }
    }

    public static bool OutputShowTotals
    {
        get { return Settings.Instance.OutputShowTotals; }
        set { Settings.Instance.OutputShowTotals = value; }
    }

    public static bool OutputShowWeights
    {
        get { return Settings.Instance.OutputShowWeights; }
        set { Settings.Instance.OutputShowWeights = value; }
    }

    public static bool OutputShowCosts
    {
        get { return Settings.Instance.OutputShowCosts; }
        set { Settings.Instance.OutputShowCosts = value; }
    }

    public static int OutputFlowBasis
    {
        get { return Settings.Instance.OutputFlowBasis; }
        set { Settings.Instance.OutputFlowBasis = value; }
    }

    /// <summary>
    /// The output currency: until the report dialog has saved one, the currency the program works
    /// in (Currency), which the currency lookups find.
    /// </summary>
    public static string OutputCurrency
    {
        // An empty stored value falls back to Currency, so setting an empty string brings the
        // fallback back. For example, with nothing saved and Currency holding "EUR", this returns
        // "EUR". The stored value must not be null, because Length is read without a check.
        get { return Settings.Instance.OutputCurrency.Length > 0 ? Settings.Instance.OutputCurrency : Currency; }
        set { Settings.Instance.OutputCurrency = value; }
    }

    public static IxdeTec.OutputReport.OutputReportPageSize OutputPageSize
    {
        get { return Settings.Instance.OutputPageSize; }
        set { Settings.Instance.OutputPageSize = value; }
    }

    public static PageLayoutKind OutputPageLayout
    {
        get { return Settings.Instance.OutputPageLayout; }
        set { Settings.Instance.OutputPageLayout = value; }
    }

    public static string OutputReportDirectory
    {
        get { return Settings.Instance.OutputDirectory; }
        set { Settings.Instance.OutputDirectory = value; }
    }

    public static string OutputReportFileName
    {
        get { return Settings.Instance.OutputFileName; }
        set { Settings.Instance.OutputFileName = value; }
    }
}
