using System.Configuration;

namespace IxdeTec.Properties
{
    /// <summary>The user settings the report dialogs (ReportOptionsForm, OutputReportForm) keep.</summary>
    internal sealed partial class Settings
    {
        /// <summary>Sections of the platecoil report chosen last (ReportOptionsForm): page numbers 1, header 2, preview 4, dimensions 8.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ReportSections
        {
            get { return (int)this["ReportSections"]; }
            set { this["ReportSections"] = value; }
        }

        /// <summary>Currency of the platecoil report chosen last.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ReportCurrency
        {
            get { return (string)this["ReportCurrency"]; }
            set { this["ReportCurrency"] = value; }
        }

        /// <summary>Whether the platecoil report was last set to landscape.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ReportLandscape
        {
            get { return (bool)this["ReportLandscape"]; }
            set { this["ReportLandscape"] = value; }
        }

        /// <summary>Whether the extra section of the platecoil report was last chosen.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ReportExtra
        {
            get { return (bool)this["ReportExtra"]; }
            set { this["ReportExtra"] = value; }
        }

        /// <summary>Units of the platecoil report chosen last: 0 metric, 1 imperial, -1 never chosen.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public int ReportMeasurementSystem
        {
            get { return (int)this["ReportMeasurementSystem"]; }
            set { this["ReportMeasurementSystem"] = value; }
        }

        /// <summary>Page size of the platecoil report.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("Letter")]
        public IxdeTec.OutputReport.OutputReportPageSize ReportPageSize
        {
            get { return (IxdeTec.OutputReport.OutputReportPageSize)this["ReportPageSize"]; }
            set { this["ReportPageSize"] = value; }
        }

        /// <summary>Output of the platecoil report: PDF, text or both.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("Pdf")]
        public PageLayoutKind ReportPageLayout
        {
            get { return (PageLayoutKind)this["ReportPageLayout"]; }
            set { this["ReportPageLayout"] = value; }
        }

        /// <summary>Folder the platecoil report is saved to.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ReportOutputDirectory
        {
            get { return (string)this["ReportOutputDirectory"]; }
            set { this["ReportOutputDirectory"] = value; }
        }

        /// <summary>File name template of the platecoil report.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ReportOutputFileName
        {
            get { return (string)this["ReportOutputFileName"]; }
            set { this["ReportOutputFileName"] = value; }
        }

        /// <summary>Parts of the output report chosen last (OutputReportForm): details 1, summary 2, notes 4, alternative prices 8, comments 16.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int OutputSections
        {
            get { return (int)this["OutputSections"]; }
            set { this["OutputSections"] = value; }
        }

        /// <summary>Whether the output report shows the specifications.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowSpecs
        {
            get { return (bool)this["OutputShowSpecs"]; }
            set { this["OutputShowSpecs"] = value; }
        }

        /// <summary>Whether the output report shows the dimensions.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowDimensions
        {
            get { return (bool)this["OutputShowDimensions"]; }
            set { this["OutputShowDimensions"] = value; }
        }

        /// <summary>Whether the output report shows the logo.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowLogo
        {
            get { return (bool)this["OutputShowLogo"]; }
            set { this["OutputShowLogo"] = value; }
        }

        /// <summary>Whether the output report offers list prices.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputListPricesOffered
        {
            get { return (bool)this["OutputListPricesOffered"]; }
            set { this["OutputListPricesOffered"] = value; }
        }

        /// <summary>Whether the output report shows list prices.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowListPrices
        {
            get { return (bool)this["OutputShowListPrices"]; }
            set { this["OutputShowListPrices"] = value; }
        }

        /// <summary>Whether the output report uses the custom units.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputCustomUnits
        {
            get { return (bool)this["OutputCustomUnits"]; }
            set { this["OutputCustomUnits"] = value; }
        }

        /// <summary>Whether the output report shows taxes.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowTaxes
        {
            get { return (bool)this["OutputShowTaxes"]; }
            set { this["OutputShowTaxes"] = value; }
        }

        /// <summary>Whether the output report shows headers.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowHeaders
        {
            get { return (bool)this["OutputShowHeaders"]; }
            set { this["OutputShowHeaders"] = value; }
        }

        /// <summary>Whether the output report shows totals.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowTotals
        {
            get { return (bool)this["OutputShowTotals"]; }
            set { this["OutputShowTotals"] = value; }
        }

        /// <summary>Whether the output report shows weights.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowWeights
        {
            get { return (bool)this["OutputShowWeights"]; }
            set { this["OutputShowWeights"] = value; }
        }

        /// <summary>Whether the output report shows costs.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputShowCosts
        {
            get { return (bool)this["OutputShowCosts"]; }
            set { this["OutputShowCosts"] = value; }
        }

        /// <summary>Flow of the output report chosen last: 0 primary, 1 alternate, -1 never chosen.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public int OutputFlowBasis
        {
            get { return (int)this["OutputFlowBasis"]; }
            set { this["OutputFlowBasis"] = value; }
        }

        /// <summary>Currency of the output report chosen last.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OutputCurrency
        {
            get { return (string)this["OutputCurrency"]; }
            set { this["OutputCurrency"] = value; }
        }

        /// <summary>Page size of the output report.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("Letter")]
        public IxdeTec.OutputReport.OutputReportPageSize OutputPageSize
        {
            get { return (IxdeTec.OutputReport.OutputReportPageSize)this["OutputPageSize"]; }
            set { this["OutputPageSize"] = value; }
        }

        /// <summary>Layout of the output report.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("Text")]
        public PageLayoutKind OutputPageLayout
        {
            get { return (PageLayoutKind)this["OutputPageLayout"]; }
            set { this["OutputPageLayout"] = value; }
        }

        /// <summary>Folder the output report is saved to.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OutputDirectory
        {
            get { return (string)this["OutputDirectory"]; }
            set { this["OutputDirectory"] = value; }
        }

        /// <summary>File name template of the output report.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OutputFileName
        {
            get { return (string)this["OutputFileName"]; }
            set { this["OutputFileName"] = value; }
        }
    }
}
