using System;
using System.Windows.Forms;
using IxdeTec.OutputReport;

/// <summary>The page layout CalculationOptions offers the platecoil report.</summary>
public enum ReportLayoutMode
{
    Standard,
    Compact,
}

/// <summary>
/// The MainWindow version's report dialogs lay their choices out the same way: one check box per
/// choice, top to bottom, then the unit system, then a row of buttons.
/// </summary>
public abstract class ReportChoicesForm : Form
{
    private readonly FlowLayoutPanel panel = new FlowLayoutPanel();
    private readonly FlowLayoutPanel buttons = new FlowLayoutPanel();
    private readonly ComboBox units = new ComboBox();

    protected ReportChoicesForm(string title)
    {
        Text = title;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        panel.FlowDirection = FlowDirection.TopDown;
        panel.WrapContents = false;
        panel.AutoSize = true;
        panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        panel.Padding = new Padding(6);
        buttons.WrapContents = false;
        buttons.AutoSize = true;
        buttons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        units.DropDownStyle = ComboBoxStyle.DropDownList;
        foreach (OutputUnitSystem system in Enum.GetValues(typeof(OutputUnitSystem)))
            units.Items.Add(system);
        units.SelectedItem = OutputUnitSystem.AsIs;
        Controls.Add(panel);
    }

    /// <summary>The unit system the report converts its values to.</summary>
    public OutputUnitSystem Units
    {
        get { return (OutputUnitSystem)units.SelectedItem; }
    }

    protected void AddControl(Control control)
    {
        panel.Controls.Add(control);
    }

    protected CheckBox AddChoice(string text, bool isChecked)
    {
        CheckBox box = new CheckBox();
        box.Text = text;
        box.AutoSize = true;
        box.Checked = isChecked;
        AddControl(box);
        return box;
    }

    /// <summary>Adds the unit list and the buttons below the choices; call once, after them.</summary>
    protected void AddButtons(params Button[] actions)
    {
        panel.Controls.Add(units);
        foreach (Button button in actions)
        {
            button.AutoSize = true;
            buttons.Controls.Add(button);
        }
        Button close = new Button();
        close.Text = "Close";
        close.DialogResult = DialogResult.Cancel;
        buttons.Controls.Add(close);
        CancelButton = close;
        panel.Controls.Add(buttons);
    }

    protected static Button CreateButton(string text, EventHandler click)
    {
        Button button = new Button();
        button.Text = text;
        button.Click += click;
        return button;
    }

    /// <summary>Asks where a report goes; null when the user cancels.</summary>
    protected string AskFileName(string filter, string fileName)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.Filter = filter;
            dialog.FileName = fileName;
            return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
        }
    }
}

/// <summary>
/// The platecoil report dialog of the MainWindow version (ReportOptionsForm is the MainForm2
/// version): the sections of the quotation, its layout and currency, and view, print and save,
/// each raised as DocumentRequested with its ActionKind. CreateReport reads the choices.
/// </summary>
public class CalculationOptions : ReportChoicesForm
{
    private readonly CheckBox measurements;
    private readonly CheckBox technicalInfo;
    private readonly CheckBox pricing;
    private readonly CheckBox drawings;
    private readonly CheckBox compact;
    private readonly CheckBox massFlow;
    private readonly CheckBox density;
    private readonly CheckBox ceCategory;
    private readonly TextBox currency = new TextBox();

    public CalculationOptions(ExchangerInputs inputs, PlatecoilCosting costing, PlatecoilForm form)
        : base("Platecoil report")
    {
        Inputs = inputs;
        Costing = costing;
        ReportName = "Platecoil quotation.rtf";
        measurements = AddChoice("Measurements", true);
        technicalInfo = AddChoice("Technical information", true);
        pricing = AddChoice("Pricing", true);
        drawings = AddChoice("Drawings", true);
        compact = AddChoice("Compact layout", false);
        massFlow = AddChoice("Show mass flow", true);
        density = AddChoice("Show density", false);
        ceCategory = AddChoice("CE category and module", false);
        currency.Text = "USD";
        AddControl(currency);
        AddButtons(
            CreateButton("View", delegate { Request(ActionKind.View); }),
            CreateButton("Print", delegate { Request(ActionKind.Print); }),
            CreateButton("Save...", delegate { Save(); }));
    }

    /// <summary>Raised for each button; the sender is this dialog.</summary>
    public event EventHandler<ItemEventArgs> DocumentRequested;

    public ExchangerInputs Inputs { get; private set; }

    public PlatecoilCosting Costing { get; private set; }

    /// <summary>The file the report is written to: the name chosen on Save, else a default name.</summary>
    public string ReportName { get; private set; }

    public ReportLayoutMode LayoutMode
    {
        get { return compact.Checked ? ReportLayoutMode.Compact : ReportLayoutMode.Standard; }
    }

    public bool IncludeMeasurements { get { return measurements.Checked; } }

    public bool IncludeTechnicalInfo { get { return technicalInfo.Checked; } }

    public bool IncludePricing { get { return pricing.Checked; } }

    public bool IncludeDrawings { get { return drawings.Checked; } }

    public bool UseMassFlow { get { return massFlow.Checked; } }

    public bool ShowDensity { get { return density.Checked; } }

    /// <summary>Adds the CE category and module row to the measurements.</summary>
    public bool vai { get { return ceCategory.Checked; } }

    public string Currency { get { return currency.Text.Trim(); } }

    private void Save()
    {
        string fileName = AskFileName("Rich text (*.rtf)|*.rtf", ReportName);
        if (fileName == null)
            return;
        ReportName = fileName;
        Request(ActionKind.Save);
    }

    private void Request(ActionKind action)
    {
        EventHandler<ItemEventArgs> handler = DocumentRequested;
        if (handler != null)
            handler(this, new ItemEventArgs(action));
    }
}

/// <summary>
/// The plate-exchanger report dialog of the sizing results window in the MainWindow version
/// (OutputReportForm is the MainForm2 version): the parts and details of the report, whether it
/// is converted to PDF or sent to the automation server, and save, view and submit, each raised
/// as its own event. The sizing results it reports on stay with the caller.
/// </summary>
public class ReportOptions : ReportChoicesForm
{
    private readonly CheckBox datasheet;
    private readonly CheckBox materials;
    private readonly CheckBox curves;
    private readonly CheckBox notes;
    private readonly CheckBox drawing;
    private readonly CheckBox compact;
    private readonly CheckBox brief;
    private readonly CheckBox omitHeaders;
    private readonly CheckBox massFlow;
    private readonly CheckBox density;
    private readonly CheckBox volumes;
    private readonly CheckBox dimensions;
    private readonly CheckBox tightening;
    private readonly CheckBox ceCategory;
    private readonly CheckBox convertToPdf;
    private readonly CheckBox submitToServer;
    private readonly ProgressBar progress = new ProgressBar();

    public ReportOptions(FittingFilterForm results)
        : base("Report")
    {
        Results = results;
        FileName = "Quotation.rtf";
        datasheet = AddChoice("Datasheet", true);
        materials = AddChoice("Materials", true);
        curves = AddChoice("Curves", false);
        notes = AddChoice("Notes", true);
        drawing = AddChoice("Drawing", true);
        compact = AddChoice("Compact layout", false);
        brief = AddChoice("Brief", false);
        omitHeaders = AddChoice("Leave out headers", false);
        massFlow = AddChoice("Mass flows", false);
        density = AddChoice("Show density", false);
        volumes = AddChoice("Show volumes", false);
        dimensions = AddChoice("Show dimensions", true);
        tightening = AddChoice("Check tightening dimensions", false);
        ceCategory = AddChoice("CE category and module", false);
        convertToPdf = AddChoice("Convert to PDF", true);
        submitToServer = AddChoice("Submit to the automation server", false);
        // The progress runs from 0 to 7: OnSubmitToAutomation sets 1, 5 and 7 as it goes.
        progress.Maximum = 7;
        AddControl(progress);
        AddButtons(
            CreateButton("Save...", delegate { Save(); }),
            CreateButton("View", delegate { Raise(ViewRequested); }),
            CreateButton("Submit", delegate { Raise(SubmitRequested); }));
    }

    public event EventHandler SubmitRequested;

    public event EventHandler ViewRequested;

    public event EventHandler SaveRequested;

    public FittingFilterForm Results { get; private set; }

    /// <summary>The file chosen on Save.</summary>
    public string FileName { get; private set; }

    public bool IncludeDatasheet { get { return datasheet.Checked; } }

    public bool IncludeMaterials { get { return materials.Checked; } }

    public bool IncludeCurves { get { return curves.Checked; } }

    public bool IncludeNotes { get { return notes.Checked; } }

    public bool IncludeDrawing { get { return drawing.Checked; } }

    public bool IsCompact { get { return compact.Checked; } }

    public bool IsBrief { get { return brief.Checked; } }

    public bool OmitHeaders { get { return omitHeaders.Checked; } }

    /// <summary>The flows are reported as mass flows, whatever the fluid.</summary>
    public bool UseMassFlow { get { return massFlow.Checked; } }

    public bool ShowDensity { get { return density.Checked; } }

    public bool ShowVolumes { get { return volumes.Checked; } }

    public bool ShowDimensions { get { return dimensions.Checked; } }

    public bool CheckTighteningDimensions { get { return tightening.Checked; } }

    public bool ShowCeCategory { get { return ceCategory.Checked; } }

    public bool ConvertToPdf { get { return convertToPdf.Checked; } }

    public bool SubmitToServer { get { return submitToServer.Checked; } }

    public void ResetProgress()
    {
        progress.Value = 0;
    }

    public void SetProgress(int step)
    {
        progress.Value = Math.Min(step, progress.Maximum);
    }

    private void Save()
    {
        string fileName = AskFileName("Rich text (*.rtf)|*.rtf", FileName);
        if (fileName == null)
            return;
        FileName = fileName;
        Raise(SaveRequested);
    }

    private void Raise(EventHandler handler)
    {
        if (handler != null)
            handler(this, EventArgs.Empty);
    }
}
