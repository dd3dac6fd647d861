using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The controls of the sequencing screen the main window opens (the other version of
/// ChannelEditorForm), as its InitializeComponent builds them, and its constructor.
/// </summary>
public partial class CalculatorForm
{
    private IContainer components;
    private TextBox nameTextBox;
    private Label headerLabel;
    private Button runButton;
    private TextBox ColdGasketText;
    private Label pathLabel;
    private TextBox HotInletOneBox;
    private ComboBox CandidateCombo;
    private ComboBox ChannelNameCombo;
    private TextBox ColdPass1Text;
    private TextBox HotPass2Text;
    private TextBox ColdPass2Text;
    private TextBox HotChannel1Text;
    private TextBox FourthBox;
    private TextBox ColdChannel1Text;
    private TextBox ColdChannel2Text;
    private Button clearButton;
    private Button browseButton;
    private CheckBox CheckB;
    private CheckBox CheckA;
    private PortGridControl NozzleFlowGrid;
    private GroupBox sourceGroup;
    private Label statusLabel;
    private Label countLabel;
    private Label hintLabel;
    private Button ActionButton;
    private GroupBox formatGroup;
    private RadioButton PrimaryRadioButton;
    private RadioButton DualModeRadio;
    private Label formatLabel;
    private ComboBox OutletComboBox;
    private Button applyButton;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem SummaryMenuItem;
    private ToolStripMenuItem DetailedMenuItem;
    private ToolStripMenuItem CompactMenuItem;
    private ToolStripMenuItem FullOutputMenu;
    private ToolStripMenuItem helpMenuItem;
    private MenuStrip mainMenu;
    private ToolStripMenuItem aboutMenuItem;
    private ToolStripMenuItem optionsMenuItem;
    private ToolStripMenuItem exportMenuItem;
    private ToolStripMenuItem importMenuItem;
    private ToolStripMenuItem ExportMenuItem;
    private ToolStripMenuItem viewMenuItem;
    private GroupBox optionsGroup;
    private ComboBox KindComboBox;
    private TextBox SequenceNumberText;
    private GroupBox outputGroup;

    public CalculatorForm()
    {
        InitializeComponent();
    }
}
