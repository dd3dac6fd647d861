/*
 * Runs a dialog that gathers report output choices for the item selected in an ExchangerDataForm
 * and hands them off through three events. OnLoad reads the selected ModelOutput and several
 * application settings to decide which boxes are shown, enabled and ticked, restoring earlier
 * choices from AppSettings2. The Show properties combine each box's Checked state with its Visible
 * or Enabled state, so callers see only choices the dialog actually offered. OK asks for a file
 * path, test-creates the file, stores settings and raises ApplyRequested. Apply and the alternate
 * button skip the file check and raise SaveRequested or CancelRequested instead, and SaveSettings
 * writes back only when the remember box is ticked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public partial class OutputReportForm : CustomForms.CustomInputForm
{
    /// <summary>
    /// Supplies the selected item, PrimaryLayout, Units and LayoutIndex that OnLoad and OnOkClick
    /// read. It is set only by the public constructor, which OnLoad needs because it dereferences
    /// this field without a check.
    /// </summary>
    private ExchangerDataForm exchangerDataForm;
    /// <summary>
    /// Set from the save dialog in OnOkClick, then rewritten by ValidateOutput with a normalized
    /// extension. It stays null until OK has produced a path.
    /// </summary>
    private string outputPath;
    /// <summary>
    /// Registered with okActiveButton in OnLoad. OnDocumentSelectionChanged sets its IsModified
    /// from the document boxes.
    /// </summary>
    private ObservableComponent reportSink;
    /// <summary>
    /// Set to true in OnLoad only when both the price setting and exchangerDataForm.ShowListPrice
    /// allow the alternate-prices box.
    /// </summary>
    private bool listPricesAvailable;
    /// <summary>
    /// Owns toolTip and is disposed in Dispose.
    /// </summary>
    private IContainer components;
    private GroupBox settingsGroupBox;
    private ComboBoxHost languageComboBox;
    private GroupBox documentsGroupBox;
    private CheckBox summaryCheckBox;
    private CheckBox detailsCheckBox;
    private CheckBox notesCheckBox;
    private CheckBox rememberSettingsCheckBox;
    private GroupBox optionsGroupBox;
    private CheckBox totalsCheckBox;
    private CheckBox taxesCheckBox;
    private RadioButton defaultUnitsRadioButton;
    private RadioButton customUnitsRadioButton;
    private RadioButton primaryFlowRadioButton;
    private RadioButton alternateFlowRadioButton;
    private Label languageLabel;
    private ActionButton applyButton;
    private ActionButton alternateActionButton;
    private Label currencyLabel;
    private ComboBoxHost currencyComboBox;
    private Panel flowUnitsPanel;
    private Panel unitsPanel;
    private CheckBox listPricesCheckBox;
    private FlowLayoutPanel documentsFlowPanel;
    private CheckBox altPricesCheckBox;
    private ComboBoxHost unitSystemComboBox;
    private Label unitSystemLabel;
    private GroupBox paperGroupBox;
    private Panel paperPanel;
    private RadioButton a4RadioButton;
    private RadioButton letterRadioButton;
    private CheckBox headersCheckBox;
    private CheckBox footerCheckBox;
    private GroupBox layoutGroupBox;
    private RadioButton defaultLayoutRadioButton;
    private RadioButton layoutKind1RadioButton;
    private CheckBox commentsCheckBox;
    private CheckBox costsCheckBox;
    private CheckBox weightsCheckBox;
    private Button editUnitSystemButton;
    private CheckBox specsCheckBox;
    private ToolTip toolTip;
    private CheckBox dimensionsCheckBox;
    private RadioButton layoutKind2RadioButton;
    private CheckBox logoCheckBox;
    private CheckBox decimalCommaCheckBox;

    /// <summary>
    /// Chains to the parameterless constructor before storing the form, so the controls exist
    /// before OnLoad reads exchangerDataForm.
    /// </summary>
    public OutputReportForm(ExchangerDataForm form)
        : this()
    {
        exchangerDataForm = form;
    }

    /// <summary>
    /// Raised by OnApplyClick after ValidateOutput(false) passes and settings are stored. No file
    /// path is chosen on this route.
    /// </summary>
    public event EventHandler SaveRequested;

    /// <summary>
    /// Raised by OnAlternateActionClick after the same validation and saving that the Apply route
    /// uses.
    /// </summary>
    public event EventHandler CancelRequested;

    /// <summary>
    /// Raised by OnOkClick only after a path was picked, the file was test-created and settings
    /// were stored. By then OutputPath is final.
    /// </summary>
    public event EventHandler ApplyRequested;

    /// <summary>
    /// Holds the normalized path from the last successful OK. It is null if OK has never reached
    /// the save dialog's OK result.
    /// </summary>
    public string OutputPath
    {
        get
        {
            return outputPath;
        }
    }

    public bool ShowListPrices
    {
        get
        {
            return listPricesCheckBox.Checked;
        }
    }

    /// <summary>
    /// OnLoad never adds AsIs to the combo, so AsIs here means no entry is selected, and
    /// SaveSettings then leaves ActiveUnitSystem unchanged.
    /// </summary>
    public IxdeTec.OutputReport.OutputUnitSystem SelectedUnitSystem
    {
        get
        {
            UnitSystemHolder holder = unitSystemComboBox.SelectedEntry as UnitSystemHolder;
            return holder != null ? holder.UnitSystem : IxdeTec.OutputReport.OutputUnitSystem.AsIs;
        }
    }

    public bool ShowDetails
    {
        get
        {
            return detailsCheckBox.Checked;
        }
    }

    /// <summary>
    /// OnLoad hides this box when prices are not enabled. The Visible test stops a leftover tick
    /// from being reported.
    /// </summary>
    public bool ShowAltPrices
    {
        get
        {
            return altPricesCheckBox.Checked && altPricesCheckBox.Visible;
        }
    }

    public bool ShowNotes
    {
        get
        {
            return notesCheckBox.Visible && notesCheckBox.Checked;
        }
    }

    public bool ShowSummary
    {
        get
        {
            // A restored bit-2 tick can remain on a box that OnLoad disabled, because
            // Formatter.HasComponent failed, or hid, because the summary setting is off. All three
            // tests are needed to exclude both cases.
            return summaryCheckBox.Checked && summaryCheckBox.Enabled && summaryCheckBox.Visible;
        }
    }

    public bool ShowComments
    {
        get
        {
            return commentsCheckBox.Checked && commentsCheckBox.Visible;
        }
    }

    /// <summary>
    /// OnFooterCheckedChanged disables taxes and totals while the footer is ticked, so these two
    /// report false then, even though their Checked values are still saved.
    /// </summary>
    public bool ShowTaxes
    {
        get
        {
            return taxesCheckBox.Enabled && taxesCheckBox.Checked;
        }
    }

    public bool ShowTotals
    {
        get
        {
            return totalsCheckBox.Enabled && totalsCheckBox.Checked;
        }
    }

    public bool ShowHeaders
    {
        get
        {
            return headersCheckBox.Checked;
        }
    }

    public bool ShowSpecs
    {
        get
        {
            return specsCheckBox.Checked && specsCheckBox.Visible && specsCheckBox.Enabled;
        }
    }

    public bool ShowWeights
    {
        get
        {
            return weightsCheckBox.Checked && weightsCheckBox.Enabled && weightsCheckBox.Visible;
        }
    }

    public bool ShowCosts
    {
        get
        {
            return costsCheckBox.Checked && costsCheckBox.Enabled && costsCheckBox.Visible;
        }
    }

    public bool ShowDimensions
    {
        get
        {
            return dimensionsCheckBox.Checked && dimensionsCheckBox.Enabled && dimensionsCheckBox.Visible;
        }
    }

    public bool ShowLogo
    {
        get
        {
            return logoCheckBox.Checked && logoCheckBox.Enabled && logoCheckBox.Visible;
        }
    }

    /// <summary>
    /// Reads primaryFlowRadioButton, which SaveSettings stores as OutputFlowBasis 0.
    /// </summary>
    public bool UseVolumeFlow
    {
        get
        {
            return primaryFlowRadioButton.Checked;
        }
    }

    public bool UseCustomUnits
    {
        get
        {
            return customUnitsRadioButton.Checked;
        }
    }

    /// <summary>
    /// Same trimmed currency text that SaveSettings stores as OutputCurrency.
    /// </summary>
    public string OutputPrefix
    {
        get
        {
            return currencyComboBox.Text.Trim();
        }
    }

    public bool ShowFooter
    {
        get
        {
            return footerCheckBox.Visible && footerCheckBox.Checked;
        }
    }

    /// <summary>
    /// The default button, and the case where no button is checked, both map to 3. Because OnLoad
    /// hides layoutKind1RadioButton and restores a stored 1 as the default button, a stored 1 comes
    /// back as 3.
    /// </summary>
    public PageLayoutKind SelectedLayout
    {
        get
        {
            if (layoutKind1RadioButton.Checked)
            {
                return (PageLayoutKind)1;
            }
            else if (layoutKind2RadioButton.Checked)
            {
                return (PageLayoutKind)2;
            }
            else
            {
                return (PageLayoutKind)3;
            }
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // For this profile location value the list-price box gets a different caption; nothing
        // else changes.
        if ((int)AppSetting.UserProfileLocation == 2)
        {
            listPricesCheckBox.Text = StringTable.GetText2(44590);
        }
        // The selected output must be non-null. Its family code, performance sides, details and
        // price are read below.
        ModelOutput output = exchangerDataForm.GetSelectedItem();
        // When this setting does not match, the summary and costs boxes are hidden, so their Show
        // properties report false whatever was restored.
        bool summaryEnabled = AppSetting.Settings[StringTable.GetText2(56707)].MatchesValue(StringTable.GetText2(4018));
        if (summaryEnabled)
        {
            // Formatter.HasComponent decides whether summary and costs can be used. For the
            // Maxchanger family, costs is then forced on and locked, which SaveSettings and the
            // later OutputShowCosts restore both skip.
            if (Formatter.HasComponent(exchangerDataForm))
            {
                costsCheckBox.Enabled = true;
                summaryCheckBox.Enabled = true;
                summaryCheckBox.Text = StringTable.GetText2(46792);
                if (output.Selection.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger)
                {
                    costsCheckBox.Checked = true;
                    costsCheckBox.Enabled = false;
                }
            }
            else
            {
                costsCheckBox.Enabled = false;
                summaryCheckBox.Enabled = false;
                summaryCheckBox.Text = StringTable.GetText2(60845);
            }
        }
        else
        {
            summaryCheckBox.Visible = false;
            costsCheckBox.Visible = false;
        }
        // Specs are offered only when PrimaryLayout.PlateExpansion is positive; dimensions only for family
        // codes below 30.
        specsCheckBox.Visible = exchangerDataForm.PrimaryLayout.PlateExpansion > 0d;
        specsCheckBox.Checked = AppSettings2.OutputShowSpecs;
        dimensionsCheckBox.Visible = output.Selection.ModelComb.Model.FamilyCode.code < 30;
        dimensionsCheckBox.Checked = AppSettings2.OutputShowDimensions;
        logoCheckBox.Visible = output.Selection.ModelComb.Model.IsPW;
        logoCheckBox.Checked = AppSettings2.OutputShowLogo;
        // For this production location the logo is ticked regardless of the stored OutputShowLogo.
        if (output.Selection.ModelComb.Model.IsPW && exchangerDataForm.PrimaryLayout.ProductionLocation.descr == StringTable.GetText2(60864))
        {
            logoCheckBox.Checked = true;
        }
        if (exchangerDataForm.PrimaryLayout.ProductionLocation.descr == StringTable.GetText2(60864))
        {
            decimalCommaCheckBox.Visible = true;
        }
        // Makes reportSink one of okActiveButton's validated controls, so its IsModified state
        // feeds the OK button.
        okActiveButton.AddValidatedControl((ApplyEventArgs)reportSink);
        listPricesCheckBox.Visible = AppSettings2.OutputListPricesOffered;
        listPricesCheckBox.Checked = AppSettings2.OutputShowListPrices;
        // The same flag controls whether notes are visible, whether comments can be visible, and
        // whether their stored bits are restored.
        bool notesEnabled = AppSetting.Settings[StringTable.GetText2(24243)].MatchesValue(StringTable.GetText2(4018));
        notesCheckBox.Visible = notesEnabled;
        bool singleCondition;
        // singleCondition is true when the first Sides entry has distinct inlet and outlet vapour qualities and
        // neither is open. Otherwise the second entry decides by the same test, so entries 0 and 1
        // must both exist.
        if (output.Performance.Sides[0].InletVaporQuality.Value == output.Performance.Sides[0].OutletVaporQuality.Value || output.Performance.Sides[0].InletVaporQuality.IsValueOpen || output.Performance.Sides[0].OutletVaporQuality.IsValueOpen)
        {
            singleCondition = !(output.Performance.Sides[1].InletVaporQuality.Value == output.Performance.Sides[1].OutletVaporQuality.Value)
                && !output.Performance.Sides[1].InletVaporQuality.IsValueOpen
                && !output.Performance.Sides[1].OutletVaporQuality.IsValueOpen;
        }
        else
        {
            singleCondition = true;
        }
        // Example: with notes enabled, single-condition false and Details of [a] where a.Children
        // is [b, c], HasNestedAnswers gives true, so comments is shown.
        commentsCheckBox.Visible = notesEnabled && (singleCondition || HasNestedAnswers((IList<AnswerHolder>)output.Performance.Details));
        // These are the OutputSections bits written by SaveSettings: 1 details, 2 summary, 4 notes, 8
        // alternate prices, 16 comments.
        detailsCheckBox.Checked = (AppSettings2.OutputSections & 1) == 1;
        summaryCheckBox.Checked = (AppSettings2.OutputSections & 2) == 2;
        if (notesEnabled)
        {
            commentsCheckBox.Checked = (AppSettings2.OutputSections & 16) == 16;
            notesCheckBox.Checked = (AppSettings2.OutputSections & 4) == 4;
        }
        else
        {
            notesCheckBox.Checked = false;
            commentsCheckBox.Checked = false;
        }
        bool pricesEnabled = AppSetting.Settings[StringTable.GetText2(60883)].MatchesValue(StringTable.GetText2(4018));
        // Both the setting and exchangerDataForm.ShowListPrice, given the family code and total
        // price amount, must agree before alternate prices are offered.
        pricesEnabled &= exchangerDataForm.ShowListPrice(output.Selection.ModelComb.Model.FamilyCode.Code, output.Design.TotalPrice.Amount);
        if (pricesEnabled)
        {
            listPricesAvailable = true;
            altPricesCheckBox.Visible = true;
            altPricesCheckBox.Checked = (AppSettings2.OutputSections & 8) == 8;
        }
        else
        {
            altPricesCheckBox.Visible = false;
        }
        // The sorted order sets which language is at index 0, the fallback used further down.
        List<LcdLoader> languages = LcdLoader.Load();
        languages.Sort();
        languageComboBox.ItemCollection.AddRange(languages.ToArray());
        // Exactly one of the two unit buttons is checked from the stored flag, so UseCustomUnits
        // mirrors OutputCustomUnits until the user changes it.
        if (AppSettings2.OutputCustomUnits)
        {
            customUnitsRadioButton.Checked = true;
        }
        else
        {
            defaultUnitsRadioButton.Checked = true;
        }
        taxesCheckBox.Checked = AppSettings2.OutputShowTaxes;
        headersCheckBox.Checked = AppSettings2.OutputShowHeaders;
        totalsCheckBox.Checked = AppSettings2.OutputShowTotals;
        weightsCheckBox.Checked = AppSettings2.OutputShowWeights;
        // Skipped for Maxchanger so the forced tick set above is not overwritten by the stored
        // value.
        if (output.Selection.ModelComb.Model.FamilyCode.Code != HxData.Model.FamilyCodes.Maxchanger)
        {
            costsCheckBox.Checked = AppSettings2.OutputShowCosts;
        }
        // An OutputFlowBasis of -1 means no stored flow choice, so the default flow of exchangerDataForm.Units
        // decides. SaveSettings writes only 0 or 1.
        if (AppSettings2.OutputFlowBasis == -1)
        {
            if (!exchangerDataForm.Units.IsMassFlowDefaultFlow)
            {
                alternateFlowRadioButton.Checked = true;
            }
            else
            {
                primaryFlowRadioButton.Checked = true;
            }
        }
        else
        {
            alternateFlowRadioButton.Checked = AppSettings2.OutputFlowBasis == 1;
            primaryFlowRadioButton.Checked = AppSettings2.OutputFlowBasis == 0;
        }
        // Falls back to the first language in sorted order when the stored language name matches none.
        languageComboBox.SelectedEntry = LcdLoader.Load(AppSettings2.LcdName);
        if (languageComboBox.SelectedEntry == null)
        {
            languageComboBox.SelectedItemIndex = 0;
        }
        // The stored currency text is looked up with FindItem in the bound currency list, and the
        // result is used as the selected index.
        currencyComboBox.BoundDataSource = CurrencyItem.AllCurrencies;
        currencyComboBox.SelectedItemIndex = currencyComboBox.FindItem(AppSettings2.OutputCurrency);
        OnDocumentSelectionChanged(null, EventArgs.Empty);
        // Every enum value except AsIs becomes an entry. The selected entry is the last one, in
        // enum order, whose name starts ActiveUnitSystem's name; for example, a Custom value would
        // match CustomOutput. With no match, nothing is selected.
        Array unitSystems = Enum.GetValues(typeof(IxdeTec.OutputReport.OutputUnitSystem));
        List<UnitSystemHolder> holders = new List<UnitSystemHolder>();
        UnitSystemHolder selectedHolder = null;
        foreach (IxdeTec.OutputReport.OutputUnitSystem unitSystem in unitSystems)
        {
            UnitSystemHolder holder = new UnitSystemHolder(unitSystem);
            if (unitSystem != IxdeTec.OutputReport.OutputUnitSystem.AsIs)
            {
                if (AppSettings2.ActiveUnitSystem.ToString().StartsWith(unitSystem.ToString()))
                {
                    selectedHolder = holder;
                }
                holders.Add(holder);
            }
        }
        unitSystemComboBox.ItemCollection.AddRange(holders.ToArray());
        unitSystemComboBox.SelectedEntry = selectedHolder;
        // letterRadioButton starts checked in InitializeComponent, so restoring Letter raises no
        // CheckedChanged. The direct PageSize assignment covers that case.
        letterRadioButton.Checked = AppSettings2.OutputPageSize == IxdeTec.OutputReport.OutputReportPageSize.Letter;
        a4RadioButton.Checked = AppSettings2.OutputPageSize == IxdeTec.OutputReport.OutputReportPageSize.A4;
        ReportWriter2.PageSize = AppSettings2.OutputPageSize;
        bool footerEnabled = AppSetting.Settings[StringTable.GetText2(60897)].MatchesValue(StringTable.GetText2(4018));
        footerCheckBox.Visible = footerEnabled;
        // The layout-1 button stays hidden, so restoring a stored 1 falls to the default button on
        // the next line.
        layoutKind1RadioButton.Visible = false;
        PageLayoutKind layout = AppSettings2.OutputPageLayout;
        defaultLayoutRadioButton.Checked = layout == (PageLayoutKind)3 || layout == (PageLayoutKind)1;
        layoutKind2RadioButton.Checked = layout == (PageLayoutKind)2;
        // Handlers are attached only after every box has its restored state, so loading fires none
        // of them. The explicit call above sets reportSink.IsModified once instead.
        detailsCheckBox.CheckedChanged += new EventHandler(OnDocumentSelectionChanged);
        summaryCheckBox.CheckedChanged += new EventHandler(OnDocumentSelectionChanged);
        notesCheckBox.CheckedChanged += new EventHandler(OnDocumentSelectionChanged);
        commentsCheckBox.CheckedChanged += new EventHandler(OnDocumentSelectionChanged);
        altPricesCheckBox.CheckedChanged += new EventHandler(OnDocumentSelectionChanged);
    }

    /// <summary>
    /// Returns true when this list or any nested Children list has more than one element. An empty list
    /// gives false; [a] where a.Children is [b, c] gives true.
    /// </summary>
    private static bool HasNestedAnswers(IList<AnswerHolder> answers)
    {
        if (answers.Count > 1)
        {
            return true;
        }
        foreach (AnswerHolder answer in answers)
        {
            if (HasNestedAnswers((IList<AnswerHolder>)answer.Children))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// reportSink.IsModified is true when any document box is ticked. It reads raw Checked, unlike
    /// ValidateOutput, which uses the Show properties and so ignores hidden or disabled boxes.
    /// </summary>
    private void OnDocumentSelectionChanged(object sender, EventArgs e)
    {
        reportSink.IsModified = detailsCheckBox.Checked
            || altPricesCheckBox.Checked
            || summaryCheckBox.Checked
            || notesCheckBox.Checked
            || commentsCheckBox.Checked;
    }

    /// <summary>
    /// The order is: choose a path, validate it and the documents, store settings, then raise
    /// ApplyRequested. Any failure returns early with nothing stored or raised.
    /// </summary>
    private void OnOkClick(object sender, EventArgs e)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            // Layout 1 gets its own extension and filter. The other layouts use
            // AssemblyPolicy.FallbackExtension, which is also formatted into the filter text.
            if (SelectedLayout == (PageLayoutKind)1)
            {
                dialog.DefaultExt = StringTable.GetText2(35069);
                dialog.Filter = StringTable.GetText2(56722);
            }
            else
            {
                dialog.DefaultExt = AssemblyPolicy.FallbackExtension;
                dialog.Filter = string.Format(StringTable.GetText2(56746), AssemblyPolicy.FallbackExtension);
            }
            dialog.InitialDirectory = AppSettings2.OutputReportDirectory;
            // The suggested name is built from the stored directory and file name, the form's
            // LayoutIndex and whether layout 1 is chosen.
            dialog.FileName = PathHelper.BuildFilePath(AppSettings2.OutputReportDirectory, AppSettings2.OutputReportFileName, exchangerDataForm.LayoutIndex, SelectedLayout == (PageLayoutKind)1);
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // Stored before validation because ValidateOutput reads this field and rewrites its
            // extension.
            outputPath = dialog.FileName;
            if (!ValidateOutput(true))
            {
                return;
            }
            SaveSettings();
            // The wait cursor covers the synchronous ApplyRequested handlers.
            this.Cursor = Cursors.WaitCursor;
            OnApplyRequested();
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Applies the chosen language, optionally checks the file, and then requires at least one
    /// offered document. The file check stops further checks when it fails.
    /// </summary>
    private bool ValidateOutput(bool checkFile)
    {
        bool valid = true;
        // The language goes to Labels.LcdName before any check, so it takes effect even when
        // validation fails afterwards.
        if (Labels.LcdName != (languageComboBox.SelectedEntry as LcdLoader).Name)
        {
            Labels.LcdName = (languageComboBox.SelectedEntry as LcdLoader).Name;
        }
        if (checkFile)
        {
            outputPath = PathHelper.NormalizeExtension(SelectedLayout == (PageLayoutKind)1, outputPath);
            try
            {
                // Creating the file with FileMode.Create is the write test. It leaves an empty
                // file and truncates any existing file at that path.
                using (new FileStream(outputPath, FileMode.Create))
                {
                }
            }
            catch (DirectoryNotFoundException)
            {
                // A missing directory is created, and the path then counts as valid without
                // creating the file again.
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(outputPath));
                }
                catch
                {
                    MessageBox.Show(StringTable.GetText2(56763));
                    valid = false;
                }
            }
            catch
            {
                MessageBox.Show(StringTable.GetText2(56788));
                valid = false;
            }
        }
        if (valid)
        {
            // Uses the Show properties, so a tick on a hidden or disabled document box does not
            // satisfy this check.
            valid = ShowDetails || ShowSummary || ShowNotes || ShowComments || ShowAltPrices;
            if (!valid)
            {
                MessageBox.Show(StringTable.GetText2(60927), StringTable.GetText2(60962), MessageBoxButtons.OK);
            }
        }
        return valid;
    }

    /// <summary>
    /// Stores settings before closing, so the remember box takes effect on cancel as well.
    /// </summary>
    private void OnCancelClick(object sender, EventArgs e)
    {
        SaveSettings();
        Close();
    }

    /// <summary>
    /// When the base class's OkClicked is set, settings are stored again while the dialog closes.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        if (OkClicked)
        {
            SaveSettings();
        }
    }

    /// <summary>
    /// Writes every choice to AppSettings2 and persists it with Save. It does nothing while the
    /// remember box is unticked.
    /// </summary>
    private void SaveSettings()
    {
        if (!rememberSettingsCheckBox.Checked)
        {
            return;
        }
        // Document choices are packed as bits: details 1, summary 2, notes 4, alternate prices 8,
        // comments 16. For example, details, notes and comments give 1 + 4 + 16 = 21. OnLoad reads
        // the same bits back from OutputSections.
        int flags = 0;
        if (detailsCheckBox.Checked)
        {
            flags++;
        }
        if (summaryCheckBox.Checked)
        {
            flags += 2;
        }
        if (notesCheckBox.Checked)
        {
            flags += 4;
        }
        if (altPricesCheckBox.Checked)
        {
            flags += 8;
        }
        if (commentsCheckBox.Checked)
        {
            flags += 16;
        }
        // With nothing ticked the sum is 0, so OutputSections keeps its previous value and the next load
        // restores the last non-empty choice.
        if (flags > 0)
        {
            AppSettings2.OutputSections = flags;
        }
        // Needs a selected language entry. OnLoad ensures one by falling back to index 0.
        AppSettings2.LcdName = (languageComboBox.SelectedEntry as LcdLoader).Name;
        AppSettings2.OutputCustomUnits = customUnitsRadioButton.Checked;
        AppSettings2.OutputShowTotals = totalsCheckBox.Checked;
        AppSettings2.OutputShowTaxes = taxesCheckBox.Checked;
        // Writes only 1 or 0, so the -1 "no choice" state that OnLoad tests for is never written
        // here.
        AppSettings2.OutputFlowBasis = alternateFlowRadioButton.Checked ? 1 : 0;
        AppSettings2.OutputCurrency = currencyComboBox.Text.Trim();
        AppSettings2.OutputShowListPrices = listPricesCheckBox.Checked;
        AppSettings2.OutputShowHeaders = headersCheckBox.Checked;
        AppSettings2.OutputPageLayout = SelectedLayout;
        AppSettings2.OutputShowWeights = weightsCheckBox.Checked;
        // While costs are forced on for Maxchanger the box is disabled, so that forced tick is not
        // stored. OnLoad likewise skips restoring OutputShowCosts for that family.
        if (costsCheckBox.Enabled)
        {
            AppSettings2.OutputShowCosts = costsCheckBox.Checked;
        }
        AppSettings2.OutputShowSpecs = specsCheckBox.Checked;
        AppSettings2.OutputShowDimensions = dimensionsCheckBox.Checked;
        AppSettings2.OutputShowLogo = logoCheckBox.Checked;
        // AsIs, which means no unit entry is selected, matches no case and keeps the previous
        // ActiveUnitSystem.
        switch (SelectedUnitSystem)
        {
            case IxdeTec.OutputReport.OutputUnitSystem.US:
                AppSettings2.ActiveUnitSystem = Measurements.UnitSystems.UnitSystems.US;
                break;
            case IxdeTec.OutputReport.OutputUnitSystem.SI:
                AppSettings2.ActiveUnitSystem = Measurements.UnitSystems.UnitSystems.SI;
                break;
            case IxdeTec.OutputReport.OutputUnitSystem.Custom:
                AppSettings2.ActiveUnitSystem = Measurements.UnitSystems.UnitSystems.CustomOutput;
                break;
        }
        AppSettings2.OutputPageSize = letterRadioButton.Checked ? IxdeTec.OutputReport.OutputReportPageSize.Letter : IxdeTec.OutputReport.OutputReportPageSize.A4;
        // The language is also passed to FluidNameHandler, so fluid names follow the report
        // language.
        FluidNameHandler.LcdName = AppSettings2.LcdName;
        AppSettings2.Save();
    }

    /// <summary>
    /// Uses the same validation as OK but without the file test, because this route chooses no
    /// path.
    /// </summary>
    private void OnApplyClick(object sender, EventArgs e)
    {
        if (!ValidateOutput(false))
        {
            return;
        }
        SaveSettings();
        this.Cursor = Cursors.WaitCursor;
        OnSaveRequested();
        this.Cursor = Cursors.Default;
    }

    private void OnSaveRequested()
    {
        EventHandler handler = SaveRequested;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private void OnCancelRequested()
    {
        EventHandler handler = CancelRequested;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private void OnApplyRequested()
    {
        EventHandler handler = ApplyRequested;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Copies okActiveButton's IsActive state onto the apply and alternate buttons, so all three
    /// are active or inactive together.
    /// </summary>
    private void OnOkEnabledChanged(object sender, EventArgs e)
    {
        applyButton.IsActive = okActiveButton.IsActive;
        alternateActionButton.IsActive = okActiveButton.IsActive;
    }

    private void OnAlternateActionClick(object sender, EventArgs e)
    {
        if (!ValidateOutput(false))
        {
            return;
        }
        SaveSettings();
        this.Cursor = Cursors.WaitCursor;
        OnCancelRequested();
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Both paper buttons use this handler. Reading letterRadioButton gives the same result
    /// whichever button raised the event.
    /// </summary>
    private void OnPaperSizeChanged(object sender, EventArgs e)
    {
        if (letterRadioButton.Checked)
        {
            ReportWriter2.PageSize = IxdeTec.OutputReport.OutputReportPageSize.Letter;
        }
        else
        {
            ReportWriter2.PageSize = IxdeTec.OutputReport.OutputReportPageSize.A4;
        }
    }

    /// <summary>
    /// Ticking the footer disables taxes and totals, so ShowTaxes and ShowTotals return false until
    /// it is unticked.
    /// </summary>
    private void OnFooterCheckedChanged(object sender, EventArgs e)
    {
        taxesCheckBox.Enabled = !footerCheckBox.Checked;
        totalsCheckBox.Enabled = !footerCheckBox.Checked;
    }

    private void OnLayoutCheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Opens the unit system editor as a modal dialog, then selects the third entry of the unit
    /// combo.
    /// </summary>
    private void OnEditUnitSystemClick(object sender, EventArgs e)
    {
        UnitSystemForm form = new UnitSystemForm();
        form.ShowInTaskbar = false;
        form.ShowDialog();
        unitSystemComboBox.SelectedItemIndex = 2;
    }

    /// <summary>
    /// Sets the static ReportFormatting flag at once, before OK or Apply. SaveSettings does not
    /// store it.
    /// </summary>
    private void OnDecimalCommaCheckedChanged(object sender, EventArgs e)
    {
        if (decimalCommaCheckBox.Checked)
        {
            ReportFormatting.DecimalCommaEnabled = true;
        }
        else
        {
            ReportFormatting.DecimalCommaEnabled = false;
        }
    }

    /// <summary>
    /// Disposes the components container, and with it toolTip, before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout and attaches the footer, paper, decimal comma, layout, edit, apply,
    /// alternate, OK and cancel handlers. The document box handlers are attached later in OnLoad.
    /// Letter and the default layout start checked, and AcceptButton is applyButton, so Enter takes
    /// the Apply route.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        costsCheckBox = new CheckBox();
        weightsCheckBox = new CheckBox();
        settingsGroupBox = new GroupBox();
        editUnitSystemButton = new Button();
        layoutGroupBox = new GroupBox();
        layoutKind2RadioButton = new RadioButton();
        defaultLayoutRadioButton = new RadioButton();
        layoutKind1RadioButton = new RadioButton();
        paperGroupBox = new GroupBox();
        paperPanel = new Panel();
        a4RadioButton = new RadioButton();
        letterRadioButton = new RadioButton();
        unitSystemComboBox = new ComboBoxHost();
        unitSystemLabel = new Label();
        currencyLabel = new Label();
        currencyComboBox = new ComboBoxHost();
        documentsGroupBox = new GroupBox();
        documentsFlowPanel = new FlowLayoutPanel();
        detailsCheckBox = new CheckBox();
        altPricesCheckBox = new CheckBox();
        summaryCheckBox = new CheckBox();
        commentsCheckBox = new CheckBox();
        notesCheckBox = new CheckBox();
        languageLabel = new Label();
        languageComboBox = new ComboBoxHost();
        rememberSettingsCheckBox = new CheckBox();
        optionsGroupBox = new GroupBox();
        decimalCommaCheckBox = new CheckBox();
        footerCheckBox = new CheckBox();
        headersCheckBox = new CheckBox();
        listPricesCheckBox = new CheckBox();
        logoCheckBox = new CheckBox();
        dimensionsCheckBox = new CheckBox();
        specsCheckBox = new CheckBox();
        totalsCheckBox = new CheckBox();
        taxesCheckBox = new CheckBox();
        unitsPanel = new Panel();
        customUnitsRadioButton = new RadioButton();
        defaultUnitsRadioButton = new RadioButton();
        flowUnitsPanel = new Panel();
        alternateFlowRadioButton = new RadioButton();
        primaryFlowRadioButton = new RadioButton();
        applyButton = new ActionButton();
        alternateActionButton = new ActionButton();
        toolTip = new ToolTip(components);
        GroupBox extrasGroupBox = new GroupBox();
        buttonPanel.SuspendLayout();
        extrasGroupBox.SuspendLayout();
        settingsGroupBox.SuspendLayout();
        layoutGroupBox.SuspendLayout();
        paperGroupBox.SuspendLayout();
        paperPanel.SuspendLayout();
        documentsGroupBox.SuspendLayout();
        documentsFlowPanel.SuspendLayout();
        optionsGroupBox.SuspendLayout();
        unitsPanel.SuspendLayout();
        flowUnitsPanel.SuspendLayout();
        SuspendLayout();
        cancelActiveButton.DialogResult = DialogResult.Cancel;
        cancelActiveButton.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        cancelActiveButton.Location = new Point(745, 3);
        cancelActiveButton.Text = StringTable.GetText2(37926);
        cancelActiveButton.Click += new EventHandler(OnCancelClick);
        okActiveButton.Highlighted = true;
        okActiveButton.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        okActiveButton.Location = new Point(667, 3);
        okActiveButton.Text = StringTable.GetText2(55796);
        okActiveButton.EnabledChanged += new EventHandler(OnOkEnabledChanged);
        okActiveButton.Click += new EventHandler(OnOkClick);
        applyActiveButton.Location = new Point(24833, 3);
        buttonPanel.Controls.Add(alternateActionButton);
        buttonPanel.Controls.Add(rememberSettingsCheckBox);
        buttonPanel.Controls.Add(applyButton);
        buttonPanel.Location = new Point(0, 245);
        buttonPanel.Size = new Size(823, 30);
        buttonPanel.Controls.SetChildIndex(applyButton, 0);
        buttonPanel.Controls.SetChildIndex(rememberSettingsCheckBox, 0);
        buttonPanel.Controls.SetChildIndex(cancelActiveButton, 0);
        buttonPanel.Controls.SetChildIndex(okActiveButton, 0);
        buttonPanel.Controls.SetChildIndex(applyActiveButton, 0);
        buttonPanel.Controls.SetChildIndex(alternateActionButton, 0);
        extrasGroupBox.Controls.Add(costsCheckBox);
        extrasGroupBox.Controls.Add(weightsCheckBox);
        extrasGroupBox.Location = new Point(321, 17);
        extrasGroupBox.Name = StringTable.GetText2(34117);
        extrasGroupBox.Size = new Size(147, 66);
        extrasGroupBox.TabIndex = 15;
        extrasGroupBox.TabStop = false;
        extrasGroupBox.Text = StringTable.GetText2(60971);
        costsCheckBox.AutoSize = true;
        costsCheckBox.Location = new Point(6, 46);
        costsCheckBox.Name = StringTable.GetText2(60988);
        costsCheckBox.Size = new Size(83, 17);
        costsCheckBox.TabIndex = 15;
        costsCheckBox.Text = StringTable.GetText2(61019);
        costsCheckBox.UseVisualStyleBackColor = true;
        weightsCheckBox.AutoSize = true;
        weightsCheckBox.Location = new Point(6, 23);
        weightsCheckBox.Name = StringTable.GetText2(61030);
        weightsCheckBox.Size = new Size(121, 17);
        weightsCheckBox.TabIndex = 14;
        weightsCheckBox.Text = StringTable.GetText2(61067);
        weightsCheckBox.UseVisualStyleBackColor = true;
        settingsGroupBox.Controls.Add(editUnitSystemButton);
        settingsGroupBox.Controls.Add(layoutGroupBox);
        settingsGroupBox.Controls.Add(paperGroupBox);
        settingsGroupBox.Controls.Add(unitSystemComboBox);
        settingsGroupBox.Controls.Add(unitSystemLabel);
        settingsGroupBox.Controls.Add(currencyLabel);
        settingsGroupBox.Controls.Add(currencyComboBox);
        settingsGroupBox.Controls.Add(documentsGroupBox);
        settingsGroupBox.Controls.Add(languageLabel);
        settingsGroupBox.Controls.Add(languageComboBox);
        settingsGroupBox.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        settingsGroupBox.Location = new Point(12, 3);
        settingsGroupBox.Name = StringTable.GetText2(55810);
        settingsGroupBox.Size = new Size(801, 122);
        settingsGroupBox.TabIndex = 2;
        settingsGroupBox.TabStop = false;
        editUnitSystemButton.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        editUnitSystemButton.Location = new Point(122, 87);
        editUnitSystemButton.Name = StringTable.GetText2(55826);
        editUnitSystemButton.Size = new Size(145, 23);
        editUnitSystemButton.TabIndex = 12;
        editUnitSystemButton.Text = StringTable.GetText2(5261);
        editUnitSystemButton.UseVisualStyleBackColor = true;
        editUnitSystemButton.Click += new EventHandler(OnEditUnitSystemClick);
        layoutGroupBox.Controls.Add(layoutKind2RadioButton);
        layoutGroupBox.Controls.Add(defaultLayoutRadioButton);
        layoutGroupBox.Controls.Add(layoutKind1RadioButton);
        layoutGroupBox.Location = new Point(640, 9);
        layoutGroupBox.Name = StringTable.GetText2(55853);
        layoutGroupBox.Size = new Size(153, 101);
        layoutGroupBox.TabIndex = 11;
        layoutGroupBox.TabStop = false;
        layoutGroupBox.Text = StringTable.GetText2(55870);
        layoutKind2RadioButton.AutoSize = true;
        layoutKind2RadioButton.Location = new Point(6, 52);
        layoutKind2RadioButton.Name = StringTable.GetText2(55882);
        layoutKind2RadioButton.Size = new Size(78, 17);
        layoutKind2RadioButton.TabIndex = 1;
        layoutKind2RadioButton.Text = StringTable.GetText2(55906);
        layoutKind2RadioButton.UseVisualStyleBackColor = true;
        layoutKind2RadioButton.CheckedChanged += new EventHandler(OnLayoutCheckedChanged);
        defaultLayoutRadioButton.AutoSize = true;
        defaultLayoutRadioButton.Checked = true;
        defaultLayoutRadioButton.Location = new Point(6, 25);
        defaultLayoutRadioButton.Name = StringTable.GetText2(55916);
        defaultLayoutRadioButton.Size = new Size(126, 17);
        defaultLayoutRadioButton.TabIndex = 1;
        defaultLayoutRadioButton.TabStop = true;
        defaultLayoutRadioButton.Text = StringTable.GetText2(55939);
        defaultLayoutRadioButton.UseVisualStyleBackColor = true;
        defaultLayoutRadioButton.CheckedChanged += new EventHandler(OnLayoutCheckedChanged);
        layoutKind1RadioButton.AutoSize = true;
        layoutKind1RadioButton.Location = new Point(6, 78);
        layoutKind1RadioButton.Name = StringTable.GetText2(55957);
        layoutKind1RadioButton.Size = new Size(46, 17);
        layoutKind1RadioButton.TabIndex = 0;
        layoutKind1RadioButton.Text = StringTable.GetText2(55980);
        layoutKind1RadioButton.UseVisualStyleBackColor = true;
        layoutKind1RadioButton.CheckedChanged += new EventHandler(OnLayoutCheckedChanged);
        paperGroupBox.Controls.Add(paperPanel);
        paperGroupBox.Location = new Point(545, 9);
        paperGroupBox.Name = StringTable.GetText2(55984);
        paperGroupBox.Size = new Size(90, 101);
        paperGroupBox.TabIndex = 8;
        paperGroupBox.TabStop = false;
        paperGroupBox.Text = StringTable.GetText2(56002);
        paperPanel.Controls.Add(a4RadioButton);
        paperPanel.Controls.Add(letterRadioButton);
        paperPanel.Dock = DockStyle.Fill;
        paperPanel.Location = new Point(3, 16);
        paperPanel.Name = StringTable.GetText2(20983);
        paperPanel.Size = new Size(84, 82);
        paperPanel.TabIndex = 11;
        a4RadioButton.AutoSize = true;
        a4RadioButton.Location = new Point(10, 36);
        a4RadioButton.Name = StringTable.GetText2(56013);
        a4RadioButton.Size = new Size(38, 17);
        a4RadioButton.TabIndex = 7;
        a4RadioButton.Text = StringTable.GetText2(56035);
        a4RadioButton.UseVisualStyleBackColor = true;
        a4RadioButton.CheckedChanged += new EventHandler(OnPaperSizeChanged);
        letterRadioButton.AutoSize = true;
        letterRadioButton.Checked = true;
        letterRadioButton.Location = new Point(10, 9);
        letterRadioButton.Name = StringTable.GetText2(56038);
        letterRadioButton.Size = new Size(52, 17);
        letterRadioButton.TabIndex = 6;
        letterRadioButton.TabStop = true;
        letterRadioButton.Text = StringTable.GetText2(56064);
        letterRadioButton.UseVisualStyleBackColor = true;
        letterRadioButton.CheckedChanged += new EventHandler(OnPaperSizeChanged);
        unitSystemComboBox.AutoCompleteBehavior = AutoCompleteMode.Suggest;
        unitSystemComboBox.AutoCompleteOrigin = AutoCompleteSource.ListItems;
        unitSystemComboBox.BackColor = Color.Transparent;
        unitSystemComboBox.BoundDataSource = null;
        unitSystemComboBox.DropDownMode = ComboBoxStyle.DropDownList;
        unitSystemComboBox.DropDownWidth = 217;
        unitSystemComboBox.AppearanceStyle = FlatStyle.Standard;
        unitSystemComboBox.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        unitSystemComboBox.FormatProvider = null;
        unitSystemComboBox.IsFormattingEnabled = true;
        unitSystemComboBox.ItemHeight = 13;
        unitSystemComboBox.Location = new Point(122, 59);
        unitSystemComboBox.Margin = new Padding(3, 0, 20, 0);
        unitSystemComboBox.Name = StringTable.GetText2(56071);
        unitSystemComboBox.Padding = new Padding(2);
        unitSystemComboBox.Size = new Size(145, 25);
        unitSystemComboBox.TabIndex = 10;
        unitSystemLabel.AutoSize = true;
        unitSystemLabel.Location = new Point(14, 65);
        unitSystemLabel.Name = StringTable.GetText2(4811);
        unitSystemLabel.Size = new Size(101, 13);
        unitSystemLabel.TabIndex = 9;
        unitSystemLabel.Text = StringTable.GetText2(56102);
        currencyLabel.AutoSize = true;
        currencyLabel.Location = new Point(64, 41);
        currencyLabel.Name = StringTable.GetText2(45038);
        currencyLabel.Size = new Size(52, 13);
        currencyLabel.TabIndex = 8;
        currencyLabel.Text = StringTable.GetText2(56122);
        currencyComboBox.AutoCompleteBehavior = AutoCompleteMode.Suggest;
        currencyComboBox.AutoCompleteOrigin = AutoCompleteSource.ListItems;
        currencyComboBox.BackColor = Color.Transparent;
        currencyComboBox.BoundDataSource = null;
        currencyComboBox.DropDownMode = ComboBoxStyle.DropDownList;
        currencyComboBox.DropDownWidth = 217;
        currencyComboBox.AppearanceStyle = FlatStyle.Standard;
        currencyComboBox.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        currencyComboBox.FormatProvider = null;
        currencyComboBox.IsFormattingEnabled = true;
        currencyComboBox.ItemHeight = 13;
        currencyComboBox.Location = new Point(122, 34);
        currencyComboBox.Margin = new Padding(3, 0, 20, 0);
        currencyComboBox.Name = StringTable.GetText2(45052);
        currencyComboBox.Padding = new Padding(2);
        currencyComboBox.Size = new Size(145, 25);
        currencyComboBox.TabIndex = 7;
        documentsGroupBox.Controls.Add(documentsFlowPanel);
        documentsGroupBox.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        documentsGroupBox.Location = new Point(289, 9);
        documentsGroupBox.Name = StringTable.GetText2(56132);
        documentsGroupBox.Size = new Size(251, 101);
        documentsGroupBox.TabIndex = 0;
        documentsGroupBox.TabStop = false;
        documentsGroupBox.Text = StringTable.GetText2(56153);
        documentsFlowPanel.Controls.Add(detailsCheckBox);
        documentsFlowPanel.Controls.Add(altPricesCheckBox);
        documentsFlowPanel.Controls.Add(summaryCheckBox);
        documentsFlowPanel.Controls.Add(commentsCheckBox);
        documentsFlowPanel.Controls.Add(notesCheckBox);
        documentsFlowPanel.Dock = DockStyle.Fill;
        documentsFlowPanel.FlowDirection = FlowDirection.TopDown;
        documentsFlowPanel.Location = new Point(3, 16);
        documentsFlowPanel.Name = StringTable.GetText2(56179);
        documentsFlowPanel.Size = new Size(245, 82);
        documentsFlowPanel.TabIndex = 6;
        detailsCheckBox.AutoSize = true;
        detailsCheckBox.Location = new Point(3, 3);
        detailsCheckBox.Name = StringTable.GetText2(56204);
        detailsCheckBox.Size = new Size(98, 17);
        detailsCheckBox.TabIndex = 3;
        detailsCheckBox.Text = StringTable.GetText2(56225);
        detailsCheckBox.UseVisualStyleBackColor = true;
        altPricesCheckBox.AutoSize = true;
        altPricesCheckBox.Location = new Point(3, 26);
        altPricesCheckBox.Name = StringTable.GetText2(56299);
        altPricesCheckBox.Size = new Size(83, 17);
        altPricesCheckBox.TabIndex = 6;
        altPricesCheckBox.Text = StringTable.GetText2(56317);
        altPricesCheckBox.UseVisualStyleBackColor = true;
        summaryCheckBox.AutoSize = true;
        summaryCheckBox.Location = new Point(3, 49);
        summaryCheckBox.Name = StringTable.GetText2(56239);
        summaryCheckBox.Size = new Size(63, 17);
        summaryCheckBox.TabIndex = 5;
        summaryCheckBox.Text = StringTable.GetText2(56254);
        summaryCheckBox.UseVisualStyleBackColor = true;
        commentsCheckBox.AutoSize = true;
        commentsCheckBox.Location = new Point(107, 3);
        commentsCheckBox.Name = StringTable.GetText2(61085);
        commentsCheckBox.Size = new Size(131, 17);
        commentsCheckBox.TabIndex = 7;
        commentsCheckBox.Text = StringTable.GetText2(61108);
        commentsCheckBox.UseVisualStyleBackColor = true;
        notesCheckBox.AutoSize = true;
        notesCheckBox.Location = new Point(107, 26);
        notesCheckBox.Name = StringTable.GetText2(56262);
        notesCheckBox.Size = new Size(101, 17);
        notesCheckBox.TabIndex = 4;
        notesCheckBox.Text = StringTable.GetText2(56284);
        notesCheckBox.UseVisualStyleBackColor = true;
        languageLabel.AutoSize = true;
        languageLabel.Location = new Point(59, 16);
        languageLabel.Name = StringTable.GetText2(4778);
        languageLabel.Size = new Size(58, 13);
        languageLabel.TabIndex = 3;
        languageLabel.Text = StringTable.GetText2(56328);
        languageComboBox.AutoCompleteBehavior = AutoCompleteMode.Suggest;
        languageComboBox.AutoCompleteOrigin = AutoCompleteSource.ListItems;
        languageComboBox.BackColor = Color.Transparent;
        languageComboBox.BoundDataSource = null;
        languageComboBox.DropDownMode = ComboBoxStyle.DropDownList;
        languageComboBox.DropDownWidth = 217;
        languageComboBox.AppearanceStyle = FlatStyle.Standard;
        languageComboBox.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        languageComboBox.FormatProvider = null;
        languageComboBox.IsFormattingEnabled = true;
        languageComboBox.ItemHeight = 13;
        languageComboBox.Location = new Point(122, 9);
        languageComboBox.Margin = new Padding(3, 0, 20, 0);
        languageComboBox.Name = StringTable.GetText2(56338);
        languageComboBox.Padding = new Padding(2);
        languageComboBox.Size = new Size(145, 25);
        languageComboBox.TabIndex = 1;
        rememberSettingsCheckBox.AutoSize = true;
        rememberSettingsCheckBox.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        rememberSettingsCheckBox.Location = new Point(12, 7);
        rememberSettingsCheckBox.Name = StringTable.GetText2(56361);
        rememberSettingsCheckBox.Size = new Size(143, 17);
        rememberSettingsCheckBox.TabIndex = 6;
        rememberSettingsCheckBox.Text = StringTable.GetText2(56390);
        rememberSettingsCheckBox.UseVisualStyleBackColor = true;
        optionsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        optionsGroupBox.Controls.Add(decimalCommaCheckBox);
        optionsGroupBox.Controls.Add(extrasGroupBox);
        optionsGroupBox.Controls.Add(footerCheckBox);
        optionsGroupBox.Controls.Add(headersCheckBox);
        optionsGroupBox.Controls.Add(listPricesCheckBox);
        optionsGroupBox.Controls.Add(logoCheckBox);
        optionsGroupBox.Controls.Add(dimensionsCheckBox);
        optionsGroupBox.Controls.Add(specsCheckBox);
        optionsGroupBox.Controls.Add(totalsCheckBox);
        optionsGroupBox.Controls.Add(taxesCheckBox);
        optionsGroupBox.Controls.Add(unitsPanel);
        optionsGroupBox.Controls.Add(flowUnitsPanel);
        optionsGroupBox.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        optionsGroupBox.Location = new Point(12, 131);
        optionsGroupBox.Name = StringTable.GetText2(56413);
        optionsGroupBox.Size = new Size(801, 108);
        optionsGroupBox.TabIndex = 5;
        optionsGroupBox.TabStop = false;
        optionsGroupBox.Text = StringTable.GetText2(7952);
        decimalCommaCheckBox.AutoSize = true;
        decimalCommaCheckBox.Location = new Point(327, 88);
        decimalCommaCheckBox.Name = StringTable.GetText2(61130);
        decimalCommaCheckBox.Size = new Size(120, 17);
        decimalCommaCheckBox.TabIndex = 16;
        decimalCommaCheckBox.Text = StringTable.GetText2(61146);
        decimalCommaCheckBox.UseVisualStyleBackColor = true;
        decimalCommaCheckBox.Visible = false;
        decimalCommaCheckBox.CheckedChanged += new EventHandler(OnDecimalCommaCheckedChanged);
        footerCheckBox.AutoSize = true;
        footerCheckBox.Location = new Point(630, 63);
        footerCheckBox.Name = StringTable.GetText2(61163);
        footerCheckBox.Size = new Size(122, 17);
        footerCheckBox.TabIndex = 13;
        footerCheckBox.Text = StringTable.GetText2(61188);
        footerCheckBox.UseVisualStyleBackColor = true;
        footerCheckBox.CheckedChanged += new EventHandler(OnFooterCheckedChanged);
        headersCheckBox.AutoSize = true;
        headersCheckBox.Location = new Point(482, 18);
        headersCheckBox.Name = StringTable.GetText2(61207);
        headersCheckBox.Size = new Size(140, 17);
        headersCheckBox.TabIndex = 4;
        headersCheckBox.Text = StringTable.GetText2(61229);
        headersCheckBox.UseVisualStyleBackColor = true;
        listPricesCheckBox.AutoSize = true;
        listPricesCheckBox.Location = new Point(630, 41);
        listPricesCheckBox.Name = StringTable.GetText2(44888);
        listPricesCheckBox.Size = new Size(91, 17);
        listPricesCheckBox.TabIndex = 12;
        listPricesCheckBox.Text = StringTable.GetText2(61251);
        listPricesCheckBox.UseVisualStyleBackColor = true;
        logoCheckBox.AutoSize = true;
        logoCheckBox.Location = new Point(630, 19);
        logoCheckBox.Name = StringTable.GetText2(56433);
        logoCheckBox.Size = new Size(134, 17);
        logoCheckBox.TabIndex = 1;
        logoCheckBox.Text = StringTable.GetText2(56448);
        logoCheckBox.UseMnemonic = false;
        logoCheckBox.UseVisualStyleBackColor = true;
        dimensionsCheckBox.AutoSize = true;
        dimensionsCheckBox.Location = new Point(482, 84);
        dimensionsCheckBox.Name = StringTable.GetText2(61262);
        dimensionsCheckBox.Size = new Size(140, 17);
        dimensionsCheckBox.TabIndex = 1;
        dimensionsCheckBox.Text = StringTable.GetText2(61287);
        dimensionsCheckBox.UseMnemonic = false;
        dimensionsCheckBox.UseVisualStyleBackColor = true;
        specsCheckBox.AutoSize = true;
        specsCheckBox.Location = new Point(630, 85);
        specsCheckBox.Name = StringTable.GetText2(61309);
        specsCheckBox.Size = new Size(138, 17);
        specsCheckBox.TabIndex = 1;
        specsCheckBox.Text = StringTable.GetText2(61336);
        specsCheckBox.UseVisualStyleBackColor = true;
        totalsCheckBox.AutoSize = true;
        totalsCheckBox.Location = new Point(482, 62);
        totalsCheckBox.Name = StringTable.GetText2(61358);
        totalsCheckBox.Size = new Size(133, 17);
        totalsCheckBox.TabIndex = 1;
        totalsCheckBox.Text = StringTable.GetText2(61380);
        totalsCheckBox.UseVisualStyleBackColor = true;
        taxesCheckBox.AutoSize = true;
        taxesCheckBox.Location = new Point(482, 40);
        taxesCheckBox.Name = StringTable.GetText2(61401);
        taxesCheckBox.Size = new Size(129, 17);
        taxesCheckBox.TabIndex = 0;
        taxesCheckBox.Text = StringTable.GetText2(61423);
        taxesCheckBox.UseVisualStyleBackColor = true;
        unitsPanel.Controls.Add(customUnitsRadioButton);
        unitsPanel.Controls.Add(defaultUnitsRadioButton);
        unitsPanel.Location = new Point(6, 62);
        unitsPanel.Name = StringTable.GetText2(20495);
        unitsPanel.Size = new Size(300, 34);
        unitsPanel.TabIndex = 11;
        customUnitsRadioButton.AutoSize = true;
        customUnitsRadioButton.Location = new Point(10, 8);
        customUnitsRadioButton.Name = StringTable.GetText2(56471);
        customUnitsRadioButton.Size = new Size(96, 17);
        customUnitsRadioButton.TabIndex = 3;
        customUnitsRadioButton.TabStop = true;
        customUnitsRadioButton.Text = StringTable.GetText2(56490);
        customUnitsRadioButton.UseVisualStyleBackColor = true;
        defaultUnitsRadioButton.AutoSize = true;
        defaultUnitsRadioButton.Location = new Point(142, 8);
        defaultUnitsRadioButton.Name = StringTable.GetText2(56504);
        defaultUnitsRadioButton.Size = new Size(135, 17);
        defaultUnitsRadioButton.TabIndex = 2;
        defaultUnitsRadioButton.TabStop = true;
        defaultUnitsRadioButton.Text = StringTable.GetText2(56531);
        defaultUnitsRadioButton.UseVisualStyleBackColor = true;
        flowUnitsPanel.Controls.Add(alternateFlowRadioButton);
        flowUnitsPanel.Controls.Add(primaryFlowRadioButton);
        flowUnitsPanel.Location = new Point(6, 18);
        flowUnitsPanel.Name = StringTable.GetText2(26646);
        flowUnitsPanel.Size = new Size(300, 34);
        flowUnitsPanel.TabIndex = 10;
        alternateFlowRadioButton.AutoSize = true;
        alternateFlowRadioButton.Location = new Point(142, 9);
        alternateFlowRadioButton.Name = StringTable.GetText2(56597);
        alternateFlowRadioButton.Size = new Size(121, 17);
        alternateFlowRadioButton.TabIndex = 7;
        alternateFlowRadioButton.TabStop = true;
        alternateFlowRadioButton.Text = StringTable.GetText2(56619);
        alternateFlowRadioButton.UseVisualStyleBackColor = true;
        primaryFlowRadioButton.AutoSize = true;
        primaryFlowRadioButton.Location = new Point(10, 9);
        primaryFlowRadioButton.Name = StringTable.GetText2(56637);
        primaryFlowRadioButton.Size = new Size(111, 17);
        primaryFlowRadioButton.TabIndex = 6;
        primaryFlowRadioButton.TabStop = true;
        primaryFlowRadioButton.Text = StringTable.GetText2(56657);
        primaryFlowRadioButton.UseVisualStyleBackColor = true;
        applyButton.Highlighted = true;
        applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        applyButton.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        applyButton.Location = new Point(501, 3);
        applyButton.Name = StringTable.GetText2(56554);
        applyButton.Size = new Size(75, 23);
        applyButton.TabIndex = 7;
        applyButton.Text = StringTable.GetText2(17333);
        applyButton.UseVisualStyleBackColor = true;
        applyButton.Click += new EventHandler(OnApplyClick);
        alternateActionButton.Highlighted = false;
        alternateActionButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        alternateActionButton.Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        alternateActionButton.Location = new Point(583, 3);
        alternateActionButton.Name = StringTable.GetText2(56572);
        alternateActionButton.Size = new Size(78, 23);
        alternateActionButton.TabIndex = 8;
        alternateActionButton.Text = StringTable.GetText2(16145);
        alternateActionButton.UseVisualStyleBackColor = true;
        alternateActionButton.Click += new EventHandler(OnAlternateActionClick);
        AcceptButton = applyButton;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelActiveButton;
        ClientSize = new Size(823, 275);
        Controls.Add(settingsGroupBox);
        Controls.Add(optionsGroupBox);
        Font = new Font(StringTable.GetText2(2913), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringTable.GetText2(56673);
        SaveSize = false;
        ShowApply = false;
        SizeGripStyle = SizeGripStyle.Hide;
        StartPosition = FormStartPosition.CenterScreen;
        Text = StringTable.GetText2(56690);
        Controls.SetChildIndex(optionsGroupBox, 0);
        Controls.SetChildIndex(settingsGroupBox, 0);
        Controls.SetChildIndex(buttonPanel, 0);
        buttonPanel.ResumeLayout(false);
        buttonPanel.PerformLayout();
        extrasGroupBox.ResumeLayout(false);
        extrasGroupBox.PerformLayout();
        settingsGroupBox.ResumeLayout(false);
        settingsGroupBox.PerformLayout();
        layoutGroupBox.ResumeLayout(false);
        layoutGroupBox.PerformLayout();
        paperGroupBox.ResumeLayout(false);
        paperPanel.ResumeLayout(false);
        paperPanel.PerformLayout();
        documentsGroupBox.ResumeLayout(false);
        documentsFlowPanel.ResumeLayout(false);
        documentsFlowPanel.PerformLayout();
        optionsGroupBox.ResumeLayout(false);
        optionsGroupBox.PerformLayout();
        unitsPanel.ResumeLayout(false);
        unitsPanel.PerformLayout();
        flowUnitsPanel.ResumeLayout(false);
        flowUnitsPanel.PerformLayout();
        ResumeLayout(false);
    }
}
