/*
 * A Windows Forms window that collects platecoil heat exchanger inputs. The constructor records
 * the unit system in a static property before building the controls. It then loads two fluid
 * pickers from one sorted single-phase list, giving the primary picker the list minus a steam
 * entry. It also binds the location combo and wires validation handlers on the dimension and
 * volume inputs. Subscribers attach to UnitChanged through lock-free accessors over
 * changedHandler. DisplayCode rebuilds the window title from a zero-padded code and reports that
 * code only when unitCode matches the signed-in user name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

using CustomCommon.Conversion;

using CustomForms;

using Fluids;

using HxData.Model;

using Measurements;
using Measurements.UnitSystems;

public partial class PlatecoilForm : PersistStateForm, IModelSelectionView {
  #region Constants, Variables, and Name

  private const float tenthRatio = 0.1f;
  private const float quarterRatio = 0.25f;
  private const float twentiethRatio = 0.05f;
  private const int stateUnset = -2;
  private const int stateMissing = -1;
  private const int stateIdle = 0;
  /// <summary>
  /// Model source; the constructor sets it to a new CurrencyCatalog.
  /// </summary>
  private IHxModelSource database;
  /// <summary>
  /// Static, so it is shared by every form and assigned once in the static constructor.
  /// </summary>
  private static readonly Font italicFont;
  private static readonly Color HighlightColor;

  /// <summary>
  /// Data source for locationCombo; because it is a BindingList, items added to it later show up in
  /// the combo.
  /// </summary>
  private BindingList<ProductionLocation> productionLocationsBindingList = new BindingList<ProductionLocation>();
  private bool isInitializing;
  /// <summary>
  /// With DashStyle.Custom, GDI+ scales the pattern by the pen width, so this one-pixel pen draws 2
  /// units on and leaves 5 units off.
  /// </summary>
  private Pen outlinePen = new Pen(Color.Black) {
    DashPattern = new float[ ] {
      2f,
      5f
    },
    DashStyle = DashStyle.Custom
  };
  private bool isSuspended;
  private bool isRefreshing;
  private bool showHints;
  private bool isEditable;
  private bool isFirstLoad = true;
  private ExchangerInputs pendingInput;
  private ProfileForm customerInfoEditor;
  private int inputId;
  /// <summary>
  /// Backing delegate for UnitChanged; it is replaced only through Interlocked.CompareExchange in
  /// the event accessors, and it is null while nobody is subscribed.
  /// </summary>
  private EventHandler<PairEventArgs<ExchangerInputs, PlatecoilCosting>> changedHandler;
  /// <summary>
  /// Backing value for DisplayCode; the setter compares against this field, not against the
  /// getter's result, which can be 0.
  /// </summary>
  private int selectionMode;
  private int pendingCount;
  private int lastIndex;
  /// <summary>
  /// Compared with the current user name by DisplayCode; it starts empty, which the setter treats
  /// like a match.
  /// </summary>
  private string unitCode = string.Empty;
  private IContainer components;
  private TabControl mainTabs;
  private TabPage summaryTab;
  private TabPage detailsTab;
  private LinkLabel helpLink;
  private Label labelSlot1;
  private Label labelSlot2;
  private Label labelSlot3;
  private Label labelAnchor;
  private BindableComboBox conversionHolder;
  private TabPage lengthTab;
  private LengthUserControl dimension1Input;
  private LengthUserControl dimension3Input;
  private LengthUserControl diameterControl;
  private Label lengthLabel;
  private VolumeUserControl volumeInput;
  private Label volumeLabel;
  private TemperatureUserControl temperatureInput;
  private VelocityUserControl velocityInput;
  private Label velocityLabel;
  private CheckBox heatEnabledCheck;
  private GroupBox heatGroup;
  private CheckBox defaultCheckBox;
  private HeatUnitUserControl additionalLoadInput;
  private HeatUnitUserControl heatInputSecond;
  private TimeUserControl timeInput;
  private Label timeLabel;
  private CheckBox dualFlowCheck;
  private GroupBox timeGroup;
  private GroupBox temperatureGroup;
  private TemperatureUserControl ambientTemperatureInput;
  private Label temperatureLabel;
  private CustomTextBox ambientTypeSelector;
  private TemperatureUserControl midTemp;
  private TemperatureUserControl bulkTemperatureInput;
  private Label maxTemperatureLabel;
  private CustomTextBox bulkSelector;
  private TemperatureUserControl ambientTemperatureInput2;
  private GroupBox ambientGroup;
  private GroupBox pressureGroup;
  private TemperatureUserControl finalTemp;
  private Label flowLabel;
  private Label densityLabel;
  private Label viscosityLabel;
  private Label conductivityLabel;
  private Label heatCapacityLabel;
  private Label emissivityLabel;
  private Label thicknessLabel;
  private Label diameterLabel;
  private Label roughnessLabel;
  private Label areaLabel;
  private PressureUserControl pressureInput;
  private BindableComboBox platecoilHolder;
  private GroupBox materialGroup;
  private ComboBox materialCombo;
  private GroupBox fluidGroup;
  private BindableComboBox plateThicknessSelector;
  private GroupBox corrosionGroup;
  private GroupBox insulationGroup;
  private GroupBox pipeGroup;
  private TemperatureUserControl designTemperatureInput;
  private Panel contentPanel;
  private GroupBox optionsGroup;
  private CheckBox optionsCheck;
  private Label optionsLabel;
  private LengthUserControl impellerDiameterInput;
  private CustomTextBox impellerSpeedBox;
  private Label pipeLabel;
  private RadioButton indirectRadio;
  private RadioButton immersionRadio;
  private ActionButton formController;
  private RichTextBox notesBox;
  private GroupBox notesGroup;
  private BindableComboBox flowSelector;
  private DataGridView resultsGrid;
  private DataGridViewTextBoxColumn resultsIndexColumn;
  private FlowsUserControl flowInput;
  private CheckBox flowEnabledCheck;
  private GroupBox flowGroup;
  private LengthUserControl flangeLengthInput;
  private Label flowLengthLabel;
  private Label flowNoteLabel;
  private Button exportButton;
  private PictureBox infoIcon;
  private ToolTip hintTooltip;
  private GroupBox standardsGroup;
  private CheckedListBox heightList;
  private GroupBox metalsGroup;
  private CheckedListBox widthList;
  private HxResistanceUserControl foulingResistanceInput;
  private Label resistanceLabel;
  private DataGridViewTextBoxColumn nameColumn;
  private DataGridViewTextBoxColumn sizeColumn;
  private DataGridViewTextBoxColumn gradeColumn;
  private DataGridViewTextBoxColumn ratingColumn;
  private DataGridViewTextBoxColumn pressureColumn;
  private DataGridViewTextBoxColumn temperatureColumn;
  private DataGridViewTextBoxColumn thicknessColumn;
  private DataGridViewTextBoxColumn diameterColumn;
  private DataGridViewTextBoxColumn lengthColumn;
  private DataGridViewTextBoxColumn areaColumn;
  private DataGridViewTextBoxColumn costColumn;
  private DataGridViewTextBoxColumn notesColumn;
  private ColumnHeader headerName;
  private ColumnHeader headerUnit;
  private ColumnHeader headerValue;
  private ColumnHeader areaHeader;
  private ColumnHeader headerMax;
  private ColumnHeader headerNote;
  private ColumnHeader headerSource;
  private FluidPicker fluidPrimary;
  private FluidPicker fluidSecondary;
  private CheckBox showAllCheck;
  private GroupBox sortGroup;
  private Button resetButton;
  private CheckBox autoUpdateCheck;
  private RadioButton ascendingRadio;
  private RadioButton descendingRadio;
  private GroupBox viewGroup;
  private ListView itemsList;
  private Label searchLabel;
  private TextBox quantityBox;
  private ColumnHeader headerTotal;
  private GroupBox rangeGroup;
  private GroupBox filterGroup;
  private ComboBox locationCombo;
  private RadioButton heatingRadio;
  private RadioButton coolingRadio;
  /// <summary>
  /// Static, so all PlatecoilForm instances share one unit system, and each new form overwrites it.
  /// </summary>
  private static UnitSystem unitSystem;
  private bool isLoading;

  public static UnitSystem CurrentUnitSystem {
    get {
      return unitSystem;
    }

    private set {
      unitSystem = value;
    }
  }

  #endregion Constants, Variables, and Name

  #region Initialization
  public PlatecoilForm(UnitSystem value) {
    var state = new ConversionState();
    // Assigned before InitializeComponent, so code reached during control creation sees this
    // form's unit system rather than one left by an earlier form.
    CurrentUnitSystem = value;
    InitializeComponent();
    database = new CurrencyCatalog();
    volumeInput.AllowStateToChange = false;
    flangeLengthInput.AllowStateToChange = false;
    formController.AddSelectable(this);
    formController.Highlighted = true;
    ambientGroup.Visible = false;
    heatGroup.Visible = false;
    resultsGrid.Visible = false;
    LinkCheckBoxes(defaultCheckBox , dualFlowCheck);
    fluidSecondary.CanEditMultiComponent = true;
    fluidSecondary.CanEditProperties = false;
    fluidPrimary.CanEditMultiComponent = true;
    fluidPrimary.CanEditProperties = false;
    FluidList fluids = FluidRepository.FetchSinglePhaseFluids(true);
    fluids.Sort(FluidRepository.CompareByDisplay);
    // Pre-sized to the fluid count; the next line passes every sorted fluid to AddClone while the
    // steam entry is still in the list, so the secondary picker keeps that entry.
    state.Target = new FluidList(fluids.Count);
    fluids.ForEach(state.AddClone);
    // Only the first fluid matching IsHackSteamFluid is removed; if none matches, the primary list
    // is the full sorted list.
    var steam = fluids.Find(IsHackSteamFluid);
    if (steam != null) {
      fluids.Remove(steam);
    }
    fluidPrimary.LoadFluids(fluids);
    fluidSecondary.LoadFluids(state.Target);
    fluidPrimary.MultiComponent = true;
    fluidPrimary.SpecificProperties = true;
    fluidSecondary.MultiComponent = true;
    fluidSecondary.SpecificProperties = true;
    conversionHolder.DataSource = ElementOption.GetElementOptions();
    // The DataSource has to be set before an index can be selected; index 0 picks the first
    // element option.
    conversionHolder.SelectedIndex = 0;
    // Default value of 60 °F.
    temperatureInput.SelectedItem = new Temperature(TemperatureType.Fahrenheit , 60.0);
    // Each of these is a CancelEventHandler, so the attached handler can cancel the event it is
    // raised for.
    dimension3Input.ulf += new CancelEventHandler(OnPrimaryFormClosing);
    diameterControl.ulf += new CancelEventHandler(OnSecondaryFormClosing);
    dimension1Input.ulf += new CancelEventHandler(OnTertiaryFormClosing);
    volumeInput.ulf += new CancelEventHandler(OnVolumeValidating);
    heatInputSecond.TextChanged += new EventHandler(OnHeatInputChanged);
    flangeLengthInput.Enter += new EventHandler(OnLengthValidated);
    this.HighlightInput(volumeInput);
    this.HighlightInput(flangeLengthInput);
    customerInfoEditor = new ProfileForm();
    customerInfoEditor.IsReady = AppSetting.Settings[StringTable.tne(49385)].MatchesValue(StringTable.tne(4018));
    // The source is bound before the handler is attached, so the index change caused by binding
    // does not call RefreshPlateListsAll.
    locationCombo.DataSource = productionLocationsBindingList;
    locationCombo.SelectedIndexChanged += new EventHandler(RefreshPlateListsAll);
    coolingRadio.Checked = true;
  }
  /// <summary>
  /// Runs once, before the first instance is created or any static member is used; it registers the
  /// resolver before creating the shared font and colour.
  /// </summary>
  static PlatecoilForm() {
    CachedAssemblyResolver.RegisterResolver();
    italicFont = new Font(Control.DefaultFont , FontStyle.Italic);
    HighlightColor = Color.DimGray;
  }
  #endregion Initialization

  #region Event Triggers
  /// <summary>
  /// Lock-free add: it combines the new handler with a snapshot of changedHandler and swaps the
  /// result in only if the field still holds that snapshot. Otherwise CompareExchange returns the
  /// newer value and the loop retries from it, so concurrent subscriptions are not lost. Combining
  /// with a null field simply yields the new handler.
  /// </summary>
  public event EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>> UnitChanged {
    add {
      EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>> expected;
      EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>> current = changedHandler;
      do {
        expected = current;
        EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>> combined = (EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>>)Delegate.Combine(expected , value);
        current = Interlocked.CompareExchange(ref changedHandler , combined , expected);
      } while(current != expected);
    }

    // Same retry loop as add. Delegate.Remove drops the last matching occurrence of the handler,
    // leaves the list as it was if the handler is absent, and yields null once the last subscriber
    // is gone.
    remove {
      EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>> expected;
      EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>> current = changedHandler;
      do {
        expected = current;
        EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>> reduced = (EventHandler<PairEventArgs<ExchangerInputs , PlatecoilCosting>>)Delegate.Remove(expected , value);
        current = Interlocked.CompareExchange(ref changedHandler , reduced , expected);
      } while(current != expected);
    }
  }
  #endregion

  #region Properties

  /// <summary>
  /// The getter returns the stored code only when unitCode equals the signed-in user name and 0
  /// otherwise. Because unitCode starts empty, a form whose user name is not empty reports 0 even
  /// after the code has been set.
  /// </summary>
  public int DisplayCode {
    get {
      if(unitCode.Equals(CredentialStore.SharedInstance.UserName)) {
        return selectionMode;
      } else {
        return 0;
      }
    }
    set {
      // Assigning the current value returns early, so the title is not rebuilt.
      if(selectionMode == value) {
        return;
      }
      selectionMode = value;

      // The code is padded with leading zeros to six characters, so 42 becomes "000042". A value
      // that already has six or more digits stays as it is, and -5 becomes "0000-5". The padded
      // text is then passed through Localizer.FormatMessage.
      var paddedCode = Localizer.FormatMessage(selectionMode.ToString().PadLeft(6 , '0'));
      // With an empty unitCode, or one that matches the current user, the title uses the
      // one-argument format. Any other unitCode selects the two-argument format, which also shows
      // unitCode.
      if(unitCode.Equals(CredentialStore.SharedInstance.UserName) || unitCode.Length == 0) {
        this.Text = string.Format(StringTable.tne(49411) , paddedCode);
      } else {
        this.Text = string.Format(StringTable.tne(49440) , paddedCode , unitCode);
      }
    }
  }

  public bool IsEditable {
    get {
      return isEditable;
    }
  }

  #endregion Properties

}
