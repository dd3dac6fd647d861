/*
 * Collects report options in a dialog and hands the chosen action to subscribers of
 * ResultRequested. OnLoad fills the controls from AppSettings2 and app settings, then hooks the
 * checkbox handlers. View and Print run ValidateOutput(false), store the choices through
 * buttonOkClick, then raise the event. OK first asks for a file name, then runs
 * ValidateOutput(true), which creates the file, before the export event. The handlers share
 * _ExportPath, reportSink.IsModified and the static Labels.LcdName and ReportWriter2.PageSize, and
 * buttonOkClick writes to disk only when the remember box is checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CustomForms;
using IxdeTec.OutputReport;

public partial class ReportOptionsForm : CustomInputForm
{
    #region Fields

    /// <summary>
    /// Set only in okActiveButton_Click after the save dialog returns OK, then rewritten by
    /// ValidateOutput; stays null until then.
    /// </summary>
    private string _ExportPath;
    /// <summary>
    /// Its IsModified is true while any of the four option checkboxes is checked; OnLoad registers
    /// it with okActiveButton through AddSelectable.
    /// </summary>
    private ObservableComponent reportSink;

    #endregion

    #region Constructors

    /// <summary>
    /// Chains to the parameterless constructor first, then copies ItemNumber into ReportId. A null
    /// document throws here.
    /// </summary>
    public ReportOptionsForm(CalculationInput input, CalculationResult result, ConversionForm document)
        : this()
    {
        Context = input;
        Environment = result;
        ReportId = document.ItemNumber;
        Document = document;
    }

    /// <summary>
    /// Runs Bootstrapper.Initialize once per application domain, before the first instance or
    /// static member of the form is used.
    /// </summary>
    static ReportOptionsForm()
    {
        Bootstrapper.Initialize();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Raised with ActionKind.View, Print or Export; with no subscriber the button does nothing
    /// beyond saving settings.
    /// </summary>
    public event EventHandler<PageEventArgs> ResultRequested;

    /// <summary>
    /// Passed to PathHelper.BuildFilePath to build the suggested export file name.
    /// </summary>
    public int ReportId { get; private set; }

    public CalculationInput Context { get; private set; }

    public CalculationResult Environment { get; private set; }

    public ConversionForm Document { get; private set; }

    /// <summary>
    /// Gets the fully-qualified export path entered by user.
    /// </summary>
    /// <value>The export path.</value>
    public string OutputPath { get { return _ExportPath; } }

    /// <summary>
    /// Returns AsIs when nothing is selected, because OnLoad never adds an AsIs entry to the combo
    /// box.
    /// </summary>
    public OutputUnitSystem UnitSystem
    {
        get
        {
            UnitSystemHolder holder = comboBoxUnitSystem.SelectedEntry as UnitSystemHolder;
            return holder != null ? holder.UnitSystem : OutputUnitSystem.AsIs;
        }
    }

    public bool ShowPageNumbers
    {
        get { return checkBoxPageNumbers.Checked; }
    }

    public bool ShowDimensions
    {
        get { return checkBoxDimensions.Checked; }
    }

    /// <summary>
    /// Taken from the combo box bound in OnLoad to CurrencyItem.AllCurrencies, with surrounding
    /// whitespace removed.
    /// </summary>
    public string Title
    {
        get { return comboBoxTitle.Text.Trim(); }
    }

    /// <summary>
    /// False whenever the box is hidden, which OnLoad does when the preview app setting does not
    /// match.
    /// </summary>
    public bool ShowPreview
    {
        get { return checkBoxPreview.Visible && checkBoxPreview.Checked; }
    }

    public bool HeaderCheckAvailable
    {
        get
        {
            return
                checkBoxHeader.Checked &&
                checkBoxHeader.Enabled &&
                checkBoxHeader.Visible;
        }
    }

    public bool MetricSelected
    {
        get { return radioButtonMetric.Checked; }
    }

    /// <summary>
    /// Read only in OnLoad when no measurement system is stored, so it must be set before the form
    /// loads.
    /// </summary>
    public bool SkipApply { get; set; }

    public bool LandscapeSelected
    {
        get { return radioButtonLandscape.Checked; }
    }

    public bool ExtraAvailable
    {
        get
        {
            return
                checkBoxExtra.Checked &&
                checkBoxExtra.Enabled &&
                checkBoxExtra.Visible;
        }
    }

    /// <summary>
    /// Both wins over Text, and Pdf is the result when neither is checked.
    /// </summary>
    public PageLayoutKind PageLayout
    {
        get
        {
            if (radioButtonBothOutput.Checked)
            {
                return PageLayoutKind.Both;
            }
            if (radioButtonOtherOptionsTextOutput.Checked)
            {
                return PageLayoutKind.Text;
            }
            return PageLayoutKind.Pdf;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Raises the load event.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Registers reportSink with the OK button before EnableDisableExportFilename sets its
        // IsModified.
        okActiveButton.AddSelectable(reportSink);
        bool previewAvailable = AppSetting.Settings[StringTable.GetText2(24243)].MatchesValue(StringTable.GetText2(4018));
        checkBoxPreview.Visible = previewAvailable;
        bool headerAvailable = AppSetting.Settings[StringTable.GetText2(56707)].MatchesValue(StringTable.GetText2(4018));
        if (!headerAvailable)
        {
            checkBoxHeader.Visible = false;
        }

        // ReportFlags bits: 1 page numbers, 2 header, 4 preview, 8 dimensions, matching
        // buttonOkClick. For 13 = 1+4+8, page numbers, preview and dimensions are checked. A
        // hidden header box keeps its designer-set checked state.
        checkBoxPageNumbers.Checked = (AppSettings2.ReportFlags & 1) == 1;
        if (headerAvailable)
        {
            checkBoxHeader.Checked = (AppSettings2.ReportFlags & 2) == 2;
        }
        checkBoxDimensions.Checked = (AppSettings2.ReportFlags & 8) == 8;
        if (previewAvailable)
        {
            checkBoxPreview.Checked = (AppSettings2.ReportFlags & 4) == 4;
        }
        else
        {
            // Clears preview when it is unavailable, so buttonOkClick never stores bit 4 for a
            // hidden box.
            checkBoxPreview.Checked = false;
        }

        comboBoxTitle.BoundDataSource = CurrencyItem.AllCurrencies;
        comboBoxTitle.SelectedItemIndex = comboBoxTitle.FindItem(AppSettings2.LastTitle);

        // populate the label languages
        List<LcdLoader> labelPositions = LcdLoader.Load();
        // Sorts before adding so the drop-down lists the entries in LcdLoader's own order.
        labelPositions.Sort();
        comboBoxLabelVariable.ItemCollection.AddRange(labelPositions.ToArray());

        if (AppSettings2.LandscapeEnabled)
        {
            radioButtonLandscape.Checked = true;
        }
        else
        {
            radioButtonPortrait.Checked = true;
        }

        // Extra is shown only for one product key, but its stored checked state is restored either
        // way.
        checkBoxExtra.Visible = Context.ProductKey == StringTable.GetText2(56718);
        checkBoxExtra.Checked = AppSettings2.ExtraEnabled;
        // -1 means no stored choice; SkipApply then chooses metric and otherwise imperial.
        if (AppSettings2.MeasurementSystem == -1)
        {
            if (!SkipApply)
            {
                radioButtonImperial.Checked = true;
            }
            else
            {
                radioButtonMetric.Checked = true;
            }
        }
        else
        {
            radioButtonImperial.Checked = (AppSettings2.MeasurementSystem == 1);
            radioButtonMetric.Checked = (AppSettings2.MeasurementSystem == 0);
        }
        comboBoxLabelVariable.SelectedEntry = LcdLoader.Load(AppSettings2.LcdName);

        // This falls back to the first label language when the stored one is not found.
        // ValidateOutput and buttonOkClick read the selected entry as an LcdLoader.
        if (comboBoxLabelVariable.SelectedEntry == null)
        {
            comboBoxLabelVariable.SelectedItemIndex = 0;
        }
        // Sets the initial IsModified now, because the CheckedChanged hooks are only added at the
        // end of OnLoad.
        EnableDisableExportFilename(null, EventArgs.Empty);
        // Adds every OutputUnitSystem value except AsIs. The entry whose name starts the name of
        // the stored ActiveUnitSystem is preselected: UnitSystems.CustomOutput begins with
        // "Custom" and so selects the Custom entry. If several match, the last wins, and with no
        // match nothing is selected.
        Array outputUnitSystems = Enum.GetValues(typeof(OutputUnitSystem));
        List<UnitSystemHolder> unitSystemComboBoxEntries = new List<UnitSystemHolder>();
        UnitSystemHolder outputFormatMatch = null;
        foreach (OutputUnitSystem unitSystem in outputUnitSystems)
        {
            UnitSystemHolder unitSystemComboBoxEntry = new UnitSystemHolder(unitSystem);
            if (unitSystem != OutputUnitSystem.AsIs)
            {
                if (AppSettings2.ActiveUnitSystem.ToString().StartsWith(unitSystem.ToString()))
                {
                    outputFormatMatch = unitSystemComboBoxEntry;
                }
                unitSystemComboBoxEntries.Add(unitSystemComboBoxEntry);
            }
        }
        comboBoxUnitSystem.ItemCollection.AddRange(unitSystemComboBoxEntries.ToArray());
        comboBoxUnitSystem.SelectedEntry = outputFormatMatch;

        // ReportWriter2.PageSize is set directly as well, since the radio handler only reacts to
        // later changes.
        radioButtonLetterSize.Checked = AppSettings2.ReportPageSize == OutputReportPageSize.Letter;
        radioButtonA4Size.Checked = AppSettings2.ReportPageSize == OutputReportPageSize.A4;
        ReportWriter2.PageSize = AppSettings2.ReportPageSize;
        // Both is hidden, so a stored Both layout is shown as Pdf below.
        radioButtonBothOutput.Visible = false;

        PageLayoutKind pageLayout = AppSettings2.PageLayout;
        radioButtonOtherOptionsPdfOutput.Checked =
            (pageLayout == PageLayoutKind.Pdf) ||
            (pageLayout == PageLayoutKind.Both);
        radioButtonOtherOptionsTextOutput.Checked = (pageLayout == PageLayoutKind.Text);

        // Meshing overrides the stored flags: page numbers and preview are forced off and locked,
        // header and dimensions forced on.
        if (Context.MeshingEnabled)
        {
            checkBoxPreview.Checked = false;
            checkBoxPreview.Enabled = false;
            checkBoxHeader.Checked = true;
            checkBoxHeader.Enabled = true;
            checkBoxPageNumbers.Checked = false;
            checkBoxPageNumbers.Enabled = false;
            checkBoxDimensions.Checked = true;
        }
        // Hooked last so the programmatic changes above do not reach EnableDisableExportFilename.
        checkBoxPageNumbers.CheckedChanged += new EventHandler(EnableDisableExportFilename);
        checkBoxPreview.CheckedChanged += new EventHandler(EnableDisableExportFilename);
        checkBoxDimensions.CheckedChanged += new EventHandler(EnableDisableExportFilename);
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        // Stores the choices again when the base form reports that OK was clicked.
        if (OkClicked)
        {
            buttonOkClick();
        }
    }

    private void EnableDisableExportFilename(object sender, EventArgs e)
    {
        if (checkBoxPageNumbers.Checked ||
            checkBoxHeader.Checked ||
            checkBoxPreview.Checked ||
            checkBoxDimensions.Checked
            )
        {
            reportSink.IsModified = true;
        }
        else
        {
            reportSink.IsModified = false;
        }
    }

    /// <summary>
    /// Opens a dialog so the user can specify the name of the output report, then starts the export.
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="e">Event arguments</param>
    private void okActiveButton_Click(object sender, EventArgs e)
    {
        // If the user cancels, the method returns before _ExportPath or any setting is touched.
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.AddExtension = true;
        dialog.CheckPathExists = true;
        // Both uses its own extension and filter. Other layouts take the extension from
        // AssemblyPolicy.FallbackExtension.
        if (PageLayout == PageLayoutKind.Both)
        {
            dialog.DefaultExt = StringTable.GetText2(35069);
            dialog.Filter = StringTable.GetText2(56722);
        }
        else
        {
            dialog.DefaultExt = AssemblyPolicy.FallbackExtension;
            dialog.Filter = string.Format(StringTable.GetText2(56746), AssemblyPolicy.FallbackExtension);
        }
        dialog.InitialDirectory = AppSettings2.OutputDirectory;
        dialog.FileName = PathHelper.BuildFilePath(AppSettings2.OutputDirectory, AppSettings2.OutputFileName, ReportId,
                              PageLayout == PageLayoutKind.Both);
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }
        _ExportPath = dialog.FileName;
        // Also creates or truncates the target file; on failure the dialog stays open.
        if (!ValidateOutput(true))
        {
            return;
        }
        // Stores choices before exporting so subscribers reading AppSettings2 see the new values.
        buttonOkClick();
        this.Cursor = Cursors.WaitCursor;
        OnExportRequested();
        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Applies the selected label language and, if requested, makes sure the output file can be written.
    /// </summary>
    private bool ValidateOutput(bool createFile)
    {
        bool result = true;
        // The label language is written only when it differs from the current one.
        if (Labels.LcdName != (comboBoxLabelVariable.SelectedEntry as LcdLoader).Name)
        {
            Labels.LcdName = (comboBoxLabelVariable.SelectedEntry as LcdLoader).Name;
        }
        if (createFile)
        {
            // Adjusts the extension to the layout before the file is opened.
            _ExportPath = PathHelper.NormalizeExtension(PageLayout == PageLayoutKind.Both, _ExportPath);
            try
            {
                // FileMode.Create makes an empty file or truncates an existing one, and the stream
                // is closed at once; this only checks that the path can be written.
                using (FileStream stream = new FileStream(_ExportPath, FileMode.Create))
                {
                }
            }
            catch (DirectoryNotFoundException)
            {
                try
                {
                    // When creating the directory succeeds, result stays true, but the file itself
                    // is not created here.
                    Directory.CreateDirectory(Path.GetDirectoryName(_ExportPath));
                }
                catch
                {
                    MessageBox.Show(StringTable.GetText2(56763));
                    result = false;
                }
            }
            catch
            {
                // Any other failure, such as access denied, shows a message and returns false.
                MessageBox.Show(StringTable.GetText2(56788));
                result = false;
            }
        }
        return result;
    }

    private void cancelActiveButton_Click(object sender, EventArgs e)
    {
        // Stores the choices, when remembering is on, before closing.
        buttonOkClick();
        Close();
    }

    /// <summary>
    /// Stores the current choices when the user asked to remember them.
    /// </summary>
    private void buttonOkClick()
    {
        if (!checkBoxRememberSettings.Checked)
        {
            return;
        }
        // Sums the same bits OnLoad reads: page numbers plus dimensions give 1+8 = 9. A sum of 0
        // leaves the stored ReportFlags unchanged.
        int flags = 0;
        if (checkBoxPageNumbers.Checked)
        {
            flags++;
        }
        if (checkBoxPreview.Checked)
        {
            flags += 4;
        }
        if (checkBoxHeader.Checked)
        {
            flags += 2;
        }
        if (checkBoxDimensions.Checked)
        {
            flags += 8;
        }
        if (flags > 0)
        {
            AppSettings2.ReportFlags = flags;
        }
        AppSettings2.LcdName = (comboBoxLabelVariable.SelectedEntry as LcdLoader).Name;
        AppSettings2.LandscapeEnabled = radioButtonLandscape.Checked;
        AppSettings2.PageLayout = PageLayout;
        // Writes only 1 for imperial or 0 otherwise, so the -1 no-choice state is never stored
        // back.
        AppSettings2.MeasurementSystem = radioButtonImperial.Checked ? 1 : 0;

        OutputUnitSystem selectedUnit = UnitSystem;
        // AsIs matches no case, leaving ActiveUnitSystem as it was.
        switch (selectedUnit)
        {
            case OutputUnitSystem.US:
                AppSettings2.ActiveUnitSystem = Measurements.UnitSystems.UnitSystems.US;
                break;
            case OutputUnitSystem.SI:
                AppSettings2.ActiveUnitSystem = Measurements.UnitSystems.UnitSystems.SI;
                break;
            case OutputUnitSystem.Custom:
                AppSettings2.ActiveUnitSystem = Measurements.UnitSystems.UnitSystems.CustomOutput;
                break;
        }
        AppSettings2.ReportPageSize = radioButtonLetterSize.Checked ? OutputReportPageSize.Letter : OutputReportPageSize.A4;
        // Copies the language name to FluidNameHandler after it is stored in AppSettings2.
        FluidNameHandler.LcdName = AppSettings2.LcdName;

        // Persists only inside the remember branch, since the method returned earlier when the box
        // was clear.
        AppSettings2.Save();
    }

    private void buttonView_Click(object sender, EventArgs e)
    {
        // View and Print check the label language only, with no file created.
        if (ValidateOutput(false))
        {
            buttonOkClick();
            this.Cursor = Cursors.WaitCursor;
            OnViewRequested();
            this.Cursor = Cursors.Default;
        }
    }

    private void buttonPrint_Click(object sender, EventArgs e)
    {
        if (ValidateOutput(false))
        {
            buttonOkClick();
            this.Cursor = Cursors.WaitCursor;
            OnPrintRequested();
            this.Cursor = Cursors.Default;
        }
    }

    private void OnViewRequested()
    {
        // Copies the delegate to a local so an unsubscribe between the null check and the call
        // cannot cause a null call.
        EventHandler<PageEventArgs> handler = ResultRequested;
        if (handler != null)
        {
            handler(this, new PageEventArgs(ActionKind.View));
        }
    }

    private void OnPrintRequested()
    {
        EventHandler<PageEventArgs> handler = ResultRequested;
        if (handler != null)
        {
            handler(this, new PageEventArgs(ActionKind.Print));
        }
    }

    private void OnExportRequested()
    {
        EventHandler<PageEventArgs> handler = ResultRequested;
        if (handler != null)
        {
            handler(this, new PageEventArgs(ActionKind.Export));
        }
    }

    /// <summary>
    /// Keeps the view and print buttons in the same state as the ok button.
    /// </summary>
    private void okActiveButton_EnabledChanged(System.Object sender, System.EventArgs e)
    {
        // Copies IsActive rather than Enabled, though this runs on the OK button's EnabledChanged.
        buttonView.IsActive = okActiveButton.IsActive;
        buttonPrint.IsActive = okActiveButton.IsActive;
    }

    private void radioButtonPageSize_CheckedChanged(object sender, EventArgs e)
    {
        // Both radio buttons share this handler, so it also runs for the one being unchecked;
        // reading Letter's state gives the same result either way.
        if (radioButtonLetterSize.Checked)
        {
            ReportWriter2.PageSize = OutputReportPageSize.Letter;
        }
        else
        {
            ReportWriter2.PageSize = OutputReportPageSize.A4;
        }
    }

    private void buttonCustomUnits_Click(object sender, EventArgs e)
    {
        UnitSystemForm unitSystemForm = new UnitSystemForm();
        unitSystemForm.ShowInTaskbar = false;
        unitSystemForm.ShowDialog();
        // Selects the third entry added in OnLoad, whichever OutputUnitSystem value that is in
        // enum order with AsIs skipped, regardless of how the unit dialog was closed.
        comboBoxUnitSystem.SelectedItemIndex = 2;
    }

    #endregion
}
