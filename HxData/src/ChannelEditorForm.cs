/*
 * Builds a fixed-size WinForms editor that lists a preset for each value of the HxModels enum and
 * works out the server addresses for the chosen region. The static constructor registers two
 * assembly resolvers before any instance exists. The instance constructor then builds the
 * controls, picks default selections and fills the model list. Region and UseRegionEndpoint feed
 * ResolveEndpointUrl, and PrimaryAddress and SecondaryAddress wrap its result into WCF
 * EndpointAddress objects. The text arrays and small helpers map codes and indexes to localized
 * strings read through StringTable.tne.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SEQ_GUI;

public partial class ChannelEditorForm : System.Windows.Forms.Form
{
    #region Constants
    private const string RobotTag = "robot";
    private const string FormattedTag = "formatted";
    private const string PlateDumpTag = "plate dump";
    /// <summary>
    /// TimeoutMs counts milliseconds, so 1000 is one second; ModeOff and ModeOn are the plain
    /// integers 0 and 1.
    /// </summary>
    public const int TimeoutMs = 1000;
    public const int ModeOff = 0;
    public const int ModeOn = 1;
    #endregion

    #region Properties
    /// <summary>
    /// Holds one preset per model kept by PopulateModels, in enum order; it is cleared and rebuilt
    /// each time that method runs.
    /// </summary>
    private List<ModelIdentifier> entries = new List<ModelIdentifier>();

    /// <summary>
    /// Backing field for ControlsEnabled; writing the field directly leaves NoteTextBox and
    /// clearButton unchanged, because only the property setter updates them.
    /// </summary>
    private bool controlsEnabled = true;
    private string checkedStateText = string.Empty;
    private string statusText = string.Empty;
    private ReportDialog reportDialog;
    public bool HasChanges;
    public bool UseDefaults = true;
    #endregion

    #region Strings
    /// <summary>
    /// Field initializers like this one run once per instance, before the constructor body, so
    /// every array below already holds its resolved text when InitializeComponent runs.
    /// </summary>
    private string[] PrimaryOptions = new string[] {
                                                     StringTable.tne(102251),
                                                     StringTable.tne(102263),
                                                     StringTable.tne(102275) };
    private string[] DefaultOptions = new string[] {
                                                     StringTable.tne(102287),
                                                     StringTable.tne(102291),
                                                     StringTable.tne(102299),
                                                     StringTable.tne(102303),
                                                     StringTable.tne(102311) };
    private string[] StandardOptions = new string[] {
                                      StringTable.tne(102315),
                                      StringTable.tne(102319),
                                      StringTable.tne(102299)
                                  };
    private string[] AlternateOptions = new string[] {
                                      StringTable.tne(102315),
                                      StringTable.tne(102319)
                                  };
    private string[] SpecialOptions = new string[] {
                                      StringTable.tne(102299)
                                  };
    private string[] ExtendedOptions = new string[] {
                                      StringTable.tne(102323)
                                 };
    private string[] WideOptions = new string[] {
                                      StringTable.tne(102287),
                                      StringTable.tne(102331),
                                      StringTable.tne(102339),
                                      StringTable.tne(102343),
                                      StringTable.tne(102299),
                                      StringTable.tne(102351),
                                      StringTable.tne(102359),
                                      StringTable.tne(102363),
                                      StringTable.tne(102311)
                                 };
    /// <summary>
    /// Uses the same three table ids as PrimaryOptions, so the two arrays hold equal text.
    /// </summary>
    private string[] SecondaryOptions = new string[] {
                                      StringTable.tne(102251),
                                      StringTable.tne(102263),
                                      StringTable.tne(102275)
                                 };
    private string[] parameterKeys = new string[] {
                                      StringTable.tne(95771),
                                      StringTable.tne(2015),
                                      StringTable.tne(83175),
                                      StringTable.tne(12537),
                                      StringTable.tne(101408),
                                      StringTable.tne(10206),
                                      StringTable.tne(37191),
                                      StringTable.tne(10208)
                                 };
    private string[] extraTags = new string[] {
                                      StringTable.tne(101410)
                                 };
    private string[] optionalTags = new string[] {
                                      StringTable.tne(101410)
                                 };
    private string[] secondaryKeys = new string[] {
                                      StringTable.tne(101410),
                                      StringTable.tne(101408)
                                 };
    private string[] footerTags = new string[] {
                                      StringTable.tne(101413)
                                 };
    /// <summary>
    /// Two rows of 21 columns each; the first entry of each row uses the same ids (102371 and
    /// 102552) that GetLanguageCode returns for index 1.
    /// </summary>
    private string[,] configTable = new string[,] { 
                                        {
                                            StringTable.tne(102371),
                                            StringTable.tne(5963),
                                            StringTable.tne(45200),
                                            StringTable.tne(45190),
                                            StringTable.tne(102394),
                                            StringTable.tne(102401),
                                            StringTable.tne(102409),
                                            StringTable.tne(102422),
                                            StringTable.tne(63693),
                                            StringTable.tne(102429),
                                            StringTable.tne(102452),
                                            StringTable.tne(101457),
                                            StringTable.tne(101468),
                                            StringTable.tne(102456),
                                            StringTable.tne(102470),
                                            StringTable.tne(102491),
                                            StringTable.tne(102500),
                                            StringTable.tne(102507),
                                            StringTable.tne(102529),
                                            StringTable.tne(102491),
                                            StringTable.tne(102544)
                                        },{
                                            StringTable.tne(102552),
                                            StringTable.tne(102577),
                                            StringTable.tne(102590),
                                            StringTable.tne(102605),
                                            StringTable.tne(102622),
                                            StringTable.tne(102631),
                                            StringTable.tne(102642),
                                            StringTable.tne(102678),
                                            StringTable.tne(102697),
                                            StringTable.tne(102552),
                                            StringTable.tne(102720),
                                            StringTable.tne(102741),
                                            StringTable.tne(102750),
                                            StringTable.tne(102771),
                                            StringTable.tne(102803),
                                            StringTable.tne(102845),
                                            StringTable.tne(102869),
                                            StringTable.tne(102886),
                                            StringTable.tne(102927),
                                            StringTable.tne(102964),
                                            StringTable.tne(102979)
                                        }
                                    };
    #endregion

    #region Fields
    /// <summary>
    /// Backing field for IsInitialized, true by default.
    /// </summary>
    private bool detailsMenuEnabled = true;
    private bool isCalibrated = true;
    /// <summary>
    /// Starts false, which matters in the constructor: assigning false to ShowObsolete there hits
    /// the equality guard and does not rebuild the list.
    /// </summary>
    private bool showObsolete;
    private System.ComponentModel.Container components;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.Button browseButton;
    private System.Windows.Forms.TextBox HeaderTextA;
    private System.Windows.Forms.TextBox HeaderTextB;
    private System.Windows.Forms.Label portLabel;
    private System.Windows.Forms.TextBox WidthA;
    public System.Windows.Forms.ComboBox MethodComboBox;
    public System.Windows.Forms.ComboBox ChannelCombo;
    private System.Windows.Forms.TextBox HeightA;
    private System.Windows.Forms.TextBox WidthB;
    private System.Windows.Forms.TextBox HeightB;
    private System.Windows.Forms.TextBox OffsetA;
    private System.Windows.Forms.TextBox OffsetB;
    private System.Windows.Forms.TextBox SpanA;
    private System.Windows.Forms.TextBox SpanB;
    private System.Windows.Forms.CheckBox ReverseCheck;
    private System.Windows.Forms.CheckBox ForceCheck;
    private System.Windows.Forms.Button startButton;
    private System.Windows.Forms.Button stopButton;
    private System.Windows.Forms.TextBox NoteTextBox;
    private System.Windows.Forms.RadioButton metricRadio;
    private System.Windows.Forms.RadioButton FullFlowRadio;
    private PortGridControl NozzleGridData;
    private GroupBox gridGroup;
    private System.Windows.Forms.GroupBox optionsGroup;
    private System.Windows.Forms.Button clearButton;
    private System.Windows.Forms.GroupBox resultsGroup;
    private System.Windows.Forms.Label statusLabel;
    private System.Windows.Forms.ComboBox fileComboBox;
    private System.Windows.Forms.Button refreshButton;
    private System.Windows.Forms.Label hintLabel;
    private System.Windows.Forms.Label infoLabel;
    private System.Windows.Forms.Label warningLabel;
    private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
    private System.Windows.Forms.ToolStripMenuItem firstMenuItem;
    private System.Windows.Forms.ToolStripMenuItem detailsMenuItem;
    private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
    private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
    private System.Windows.Forms.MenuStrip mainMenu;
    private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
    private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
    private System.Windows.Forms.ToolStripMenuItem settingsMenuItem;
    private System.Windows.Forms.ToolStripMenuItem zoomMenuItem;
    private System.Windows.Forms.ToolStripMenuItem extraMenuItem;
    private System.Windows.Forms.ToolStripMenuItem languageMenuItem;
    private System.Windows.Forms.ToolStripMenuItem logMenuItem;
    private System.Windows.Forms.GroupBox regionGroup;
    private System.Windows.Forms.GroupBox detailsGroup;
    private System.Windows.Forms.ComboBox modelCombo;
    /// <summary>
    /// Backing field for the Region property declared with new below.
    /// </summary>
    private Common.Regions currentRegion;
    private bool useRegionEndpoint;
    private bool isRunning;
    #endregion

    /// <summary>
    /// Runs once per application domain, before the first instance is created or any static member
    /// is used, so both resolvers are in place before any form code runs; the embedded loader is
    /// registered first.
    /// </summary>
    static ChannelEditorForm()
    {
        EmbeddedAssemblyLoader.RegisterResolver();
        CachedAssemblyResolver.RegisterResolver();
    }

    public ChannelEditorForm()
    {
        // InitializeComponent must come first, because every statement below touches a control it
        // creates.
        InitializeComponent();

        ShowObsolete = false;
        Region = Common.Regions.US;
        IsRunning = true;
        UseRegionEndpoint = false;
        MethodComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        ChannelCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        // Setting both limits to the current size locks the form at its designer size, so the user
        // cannot resize it.
        this.MaximumSize = Size;
        MinimumSize = Size;
        // Needed explicitly because the ShowObsolete assignment above does not change the value
        // and so returns before calling PopulateModels.
        PopulateModels();
        MethodComboBox.SelectedIndex = 0;
        // Setting index 0 requires fileComboBox to already hold at least one item; on an empty
        // list this assignment throws ArgumentOutOfRangeException.
        fileComboBox.SelectedIndex = 0;
        ForceCheck.Checked = false;
        // Items are added in this order, so index 0 below selects the StateLabel built from 3.
        modelCombo.Items.Add(new StateLabel(3));
        modelCombo.Items.Add(new StateLabel(2));
        modelCombo.SelectedIndex = 0;
        // Runs last, after every combo box and the check box above have their starting values.
        ApplyNozzleFlows();
    }

    #region Function
    // To support region specific request with region servers
    public new Common.Regions Region
    {
        // The new modifier hides Form.Region, so inside this class Region is the server region
        // rather than the window shape; code holding the object as a Form still reaches
        // Form.Region.
        get { return currentRegion; }
        set { currentRegion = value; }
    }

    public bool UseRegionEndpoint
    {
        get { return useRegionEndpoint; }
        set { useRegionEndpoint = value; }
    }

    public string EndpointUrl
    {
        // Computed on every read with no caching, so a change to Region, UseRegionEndpoint or the
        // settings shows up on the next read.
        get { return ResolveEndpointUrl(Region, UseRegionEndpoint); }
    }

    /// <summary>The base address of the sequencing servers for a region (CalculatorForm asks it too).</summary>
    internal static string ResolveEndpointUrl(Common.Regions Region, bool UseRegionEndpoint)
    {
        // A non-empty EndpointAddress setting wins outright; the region switches below run only
        // when it is null or empty.
        string address = SEQ_GUI.Properties.Settings.Instance.EndpointAddress;

        if (string.IsNullOrEmpty(address))
        {
            // UseRegionEndpoint selects between the per-region IP address settings and the
            // per-region endpoint address settings; for example Region EU with the flag false
            // reads EuEndpointAddress.
            if (UseRegionEndpoint)
            {
                // A Region value outside these four cases leaves address as the empty or null
                // value read above.
                switch (Region)
                {
                    case Common.Regions.US:
                        address = SEQ_GUI.Properties.Settings.Instance.USIpAddress;
                        break;
                    case Common.Regions.EU:
                        address = SEQ_GUI.Properties.Settings.Instance.EuIpAddress;
                        break;
                    case Common.Regions.IN:
                        address = SEQ_GUI.Properties.Settings.Instance.IndiaIpAddress;
                        break;
                    case Common.Regions.CN:
                        address = SEQ_GUI.Properties.Settings.Instance.ChinaIpAddress;
                        break;
                }
            }
            else
            {
                switch (Region)
                {
                    case Common.Regions.US:
                        address = SEQ_GUI.Properties.Settings.Instance.USEndpointAddress;
                        break;
                    case Common.Regions.EU:
                        address = SEQ_GUI.Properties.Settings.Instance.EuEndpointAddress;
                        break;
                    case Common.Regions.IN:
                        address = SEQ_GUI.Properties.Settings.Instance.IndiaEndpointAddress;
                        break;
                    case Common.Regions.CN:
                        address = SEQ_GUI.Properties.Settings.Instance.ChinaEndpointAddress;
                        break;
                }
            }
        }

        // If LicenseText.CheckFlag accepts the address, the value LicenseText.ResolveValue returns
        // for it replaces it; otherwise the address is returned as selected.
        if (LicenseText.CheckFlag(address))
            return LicenseText.ResolveValue(address);

        return address;
    }

    public System.ServiceModel.EndpointAddress PrimaryEndpoint
    {
        get { return PrimaryAddress(EndpointUrl); }
    }

    internal static System.ServiceModel.EndpointAddress PrimaryAddress(string address)
    {
        // The format string receives the base address as argument 0 and the separator as argument
        // 1; the EndpointAddress constructor then parses the result as a Uri and throws
        // UriFormatException if it is not a valid absolute URI.
        string uriSeparator = StringTable.tne(103005);
        string stringFormat = StringTable.tne(103015);

        address = string.Format(stringFormat, address, uriSeparator);
        return new System.ServiceModel.EndpointAddress(address);
    }

    public System.ServiceModel.EndpointAddress SecondaryEndpoint
    {
        get { return SecondaryAddress(EndpointUrl); }
    }

    internal static System.ServiceModel.EndpointAddress SecondaryAddress(string address)
    {
        // Builds its address the same way as PrimaryAddress, but with a different separator and
        // format string, so both endpoints share one base address.
        string uriSeparator = StringTable.tne(103049);
        string stringFormat = StringTable.tne(103063);

        address = string.Format(stringFormat, address, uriSeparator);
        return new System.ServiceModel.EndpointAddress(address);
    }

    public bool IsRunning
    {
        get { return isRunning; }
        set { isRunning = value; }
    }

    public bool ShowObsolete
    {
        get { return showObsolete; }
        set
        {
            // The guard skips assigning the same value again, so the model list is only rebuilt,
            // and its selection only reset, when the flag actually changes.
            if (showObsolete == value)
                return;

            showObsolete = value;
            PopulateModels();
        }
    }

    public bool IsInitialized
    {
        // Reads and writes detailsMenuEnabled; the property has no other logic.
        get { return detailsMenuEnabled; }
        set { detailsMenuEnabled = value; }
    }

    public bool IsCalibrated
    {
        get { return isCalibrated; }
        set { isCalibrated = value; }
    }

    public bool ControlsEnabled
    {
        get { return controlsEnabled; }
        set
        {
            // Only NoteTextBox and clearButton follow this flag; other controls keep their own
            // Enabled state.
            controlsEnabled = value;

            NoteTextBox.Enabled = controlsEnabled;
            clearButton.Enabled = controlsEnabled;
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Fill the model list with the presets of every model
    /// </summary>
    private void PopulateModels()
    {
        // Both the combo box items and the entries list are cleared, so repeated calls never leave
        // duplicates.
        MethodComboBox.Items.Clear();
        entries.Clear();

        foreach (object model in Enum.GetValues(typeof(HxModels)))
        {
            // Each preset receives the current showObsolete flag, so a change to ShowObsolete
            // rebuilds every preset with the new value.
            ModelIdentifier preset = new ModelIdentifier((HxModels)model, showObsolete);

            if (ShowObsolete)
            {
                string str = preset.GetPrefix();

                if (str == StringTable.tne(103104) && str == StringTable.tne(103107) && str == StringTable.tne(103110) && str == StringTable.tne(82559))
                    continue;
            }

            // Entries stay in enum order here, while the combo box below gets the same presets
            // sorted by the string Describe returns, so an index into entries does not match the
            // same index in MethodComboBox.
            entries.Add(preset);
        }

        // Sorting works on a copy from ToArray, so the order of the entries list itself is
        // unchanged.
        MethodComboBox.Items.AddRange(entries.OrderBy<ModelIdentifier, string>(Describe).ToArray());

        // Select the first model
        MethodComboBox.SelectedIndex = 0;
    }

    public void SetCount(int count)
    {
        // Writes the count as text and then runs the load handler as if its button were clicked,
        // passing a null sender, so that handler must not rely on sender.
        NoteTextBox.Text = count.ToString();
        OnLoadClick(null, EventArgs.Empty);
    }

    public int ParseSlot(char code, int value)
    {
        // The check is case-sensitive: ('M', 2) returns 6, ('S', 2) returns 2, and any other code
        // such as ('m', 2) or ('X', 5) returns 0.
        if (code == 'M')
            return value + 4;

        if (code == 'S')
            return value;

        return 0;
    }

    public string GetStatusText(int code)
    {
        // Codes 1 to 8 each map to their own table entry; 0, negative numbers and anything above 8
        // share the default entry.
        switch (code)
        {
            case 1:
                return StringTable.tne(48538);
            case 2:
                return StringTable.tne(48541);
            case 3:
                return StringTable.tne(103113);
            case 4:
                return StringTable.tne(103116);
            case 5:
                return StringTable.tne(103119);
            case 6:
                return StringTable.tne(103122);
            case 7:
                return StringTable.tne(103125);
            case 8:
                return StringTable.tne(103128);
            default:
                return StringTable.tne(3587);
        }
    }

    private void ClearHighlight(TextBox box)
    {
        // Boxes whose background is LightGray keep it; any other colour, such as a highlight, is
        // reset to white.
        if (box.BackColor != Color.LightGray)
            box.BackColor = Color.White;
    }

    private string GetLanguageCode(int index)
    {
        // Compares the full UI culture name of the current thread against two table entries; only
        // index 1 changes the result, and every other index returns entry 103137.
        string culture = Thread.CurrentThread.CurrentUICulture.ToString();

        if (culture != null)
        {
            if (culture == StringTable.tne(103131))
                return index == 1 ? StringTable.tne(102552) : StringTable.tne(103137);

            if (culture == StringTable.tne(1116))
                return index == 1 ? StringTable.tne(102371) : StringTable.tne(103137);
        }

        // Fallback when neither culture matches: index 1 returns entry 102371, the same result as
        // the second culture branch, and any other index returns entry 103137.
        return index == 1 ? StringTable.tne(102371) : StringTable.tne(103137);
    }
    #endregion
}
