using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// The controls of the sequencing screen the main window opens (the other version of
/// ChannelEditorForm), as its InitializeComponent builds them, its constructor and the settings
/// the main window gives it; each as ChannelEditorForm holds it.
/// </summary>
public partial class CalculatorForm
{
    private IContainer components;
    private TextBox nameTextBox;
    private Label headerLabel;
    private Button runButton;
    private TextBox ColdGasketText;
    private Label pathLabel;
    internal TextBox HotInletOneBox;
    internal ComboBox CandidateCombo;
    private ComboBox ChannelNameCombo;
    internal TextBox ColdPass1Text;
    internal TextBox HotPass2Text;
    internal TextBox ColdPass2Text;
    private TextBox HotChannel1Text;
    private TextBox FourthBox;
    private TextBox ColdChannel1Text;
    private TextBox ColdChannel2Text;
    private Button clearButton;
    private Button browseButton;
    private CheckBox CheckB;
    private CheckBox CheckA;
    internal PortGridControl NozzleFlowGrid;
    private GroupBox sourceGroup;
    private Label statusLabel;
    private Label countLabel;
    private Label hintLabel;
    private Button ActionButton;
    private GroupBox formatGroup;
    internal RadioButton PrimaryRadioButton;
    private RadioButton DualModeRadio;
    private Label formatLabel;
    private ComboBox OutletComboBox;
    private Button applyButton;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem SummaryMenuItem;
    private ToolStripMenuItem DetailedMenuItem;
    internal ToolStripMenuItem CompactMenuItem;
    private ToolStripMenuItem FullOutputMenu;
    private ToolStripMenuItem helpMenuItem;
    private MenuStrip mainMenu;
    private ToolStripMenuItem aboutMenuItem;
    private ToolStripMenuItem optionsMenuItem;
    private ToolStripMenuItem exportMenuItem;
    private ToolStripMenuItem importMenuItem;
    internal ToolStripMenuItem ExportMenuItem;
    private ToolStripMenuItem viewMenuItem;
    private GroupBox optionsGroup;
    internal ComboBox KindComboBox;
    private TextBox SequenceNumberText;
    private GroupBox outputGroup;

    /// <summary>The candidates of the last PopulateCandidates, in enum order.</summary>
    private List<ModelIdentifier> CandidateList = new List<ModelIdentifier>();
    private string CheckedStateText = string.Empty;
    private ReportDialog ResultDialog;
    private bool GraphAvailable = true;
    private bool PdfAvailable = true;
    private bool includeAllModels;
    private bool controlsEnabled = true;
    public bool KeepOpen = true;

    // The channel names each model group offers (ProductChanged), the same lists as ChannelEditorForm's.
    private string[] GroupZeroItems = ChannelNames(102251, 102263, 102275);
    private string[] GroupOneItems = ChannelNames(102251, 102263, 102275);
    private string[] GroupSevenItems = ChannelNames(102315, 102319, 102299);
    private string[] GroupEightItems = ChannelNames(102315, 102319);
    private string[] GroupEightAltItems = ChannelNames(102299);
    private string[] GroupNineItems = ChannelNames(102323);
    private string[] GroupTenItems = ChannelNames(102287, 102331, 102339, 102343, 102299, 102351, 102359, 102363, 102311);
    private string[] CommonItems = ChannelNames(102287, 102291, 102299, 102303, 102311);

    /// <summary>
    /// A static constructor runs once, before the first instance is built. Whatever these calls
    /// register is therefore in place before InitializeComponent loads any control types.
    /// </summary>
    static CalculatorForm()
    {
        EmbeddedAssemblyLoader.RegisterResolver();
        CachedAssemblyResolver.RegisterResolver();
    }

    public CalculatorForm()
    {
        InitializeComponent();
        Region = Common.Regions.US;
        UseAltEndpoint = true;
        UseCustomAddress = false;
        CandidateCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        ChannelNameCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        // Must come after InitializeComponent so that Size is the designed size. Fixing both
        // limits to it stops the window from being resized.
        MaximumSize = Size;
        MinimumSize = Size;
        // Fills CandidateCombo and selects its first entry. This must run before anything reads
        // CandidateCombo.SelectedItem.
        PopulateCandidates();
        // OutletComboBox needs at least one designer item, or setting index 0 throws
        // ArgumentOutOfRangeException.
        OutletComboBox.SelectedIndex = 0;
        CheckB.Checked = false;
        // The items are added in the order 3 then 2, so index 0 selects StateLabel(3).
        KindComboBox.Items.Add(new StateLabel(3));
        KindComboBox.Items.Add(new StateLabel(2));
        KindComboBox.SelectedIndex = 0;
        ApplyNozzleFlows();
    }

    private static string[] ChannelNames(params int[] ids)
    {
        return Array.ConvertAll(ids, StringTable.GetText2);
    }

    /// <summary>
    /// new hides Form.Region, the window shape. Code holding this form as a Form or Control reaches
    /// that Region, not this one.
    /// </summary>
    public new Common.Regions Region { get; set; }

    /// <summary>The regional servers' addresses rather than the regional endpoints.</summary>
    public bool UseCustomAddress { get; set; }

    public bool UseAltEndpoint { get; set; }

    /// <summary>The data service (model defaults).</summary>
    public System.ServiceModel.EndpointAddress Endpoint
    {
        // Recomputed on every read from Region and UseCustomAddress, so a change to either takes
        // effect at the next read.
        get { return ChannelEditorForm.PrimaryAddress(ChannelEditorForm.ResolveEndpointUrl(Region, UseCustomAddress)); }
    }

    /// <summary>The sequencing service (the runs by number).</summary>
    public System.ServiceModel.EndpointAddress AlternateEndpoint
    {
        get { return ChannelEditorForm.SecondaryAddress(ChannelEditorForm.ResolveEndpointUrl(Region, UseCustomAddress)); }
    }

    /// <summary>The full-output (graph) choice of the output menu.</summary>
    public bool IsLocked
    {
        get { return GraphAvailable; }
        set { GraphAvailable = value; }
    }

    /// <summary>The detailed (PDF) choice of the output menu.</summary>
    public bool IsDirty
    {
        get { return PdfAvailable; }
        set { PdfAvailable = value; }
    }

    public bool IncludeAllModels
    {
        get { return includeAllModels; }
        set
        {
            // Rebuilds only on a real change. Each rebuild resets the selection to the first
            // candidate.
            if (includeAllModels == value)
                return;
            includeAllModels = value;
            PopulateCandidates();
        }
    }

    public bool ControlsEnabled
    {
        get { return controlsEnabled; }
        set
        {
            // Only SequenceNumberText and ActionButton follow this flag. Setting the same value
            // again still reapplies it.
            controlsEnabled = value;
            SequenceNumberText.Enabled = controlsEnabled;
            ActionButton.Enabled = controlsEnabled;
        }
    }

    /// <summary>Fills the model list with a candidate of every model, sorted by its text.</summary>
    private void PopulateCandidates()
    {
        CandidateCombo.Items.Clear();
        CandidateList.Clear();
        foreach (SEQ_GUI.HxModels model in Enum.GetValues(typeof(SEQ_GUI.HxModels)))
        {
            CandidateList.Add(new ModelIdentifier(model, includeAllModels));
        }
        // The combo gets a copy sorted by DescribeCandidate while CandidateList keeps enum order,
        // so a combo index does not index CandidateList. OrderBy is stable, so equal texts keep
        // enum order.
        CandidateCombo.Items.AddRange(CandidateList.OrderBy<ModelIdentifier, string>(DescribeCandidate).ToArray());
        // Throws ArgumentOutOfRangeException if HxModels has no values.
        CandidateCombo.SelectedIndex = 0;
    }
}
