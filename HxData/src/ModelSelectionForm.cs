/*
 * Declares the state of ModelSelectionForm, a PersistStateForm that also implements
 * IModelSelectionView. It holds named integer and string constants, and BindingList collections of
 * lookup items such as metal and gasket materials, plate thicknesses, connection codes, nominal
 * sizes, frame types, standards and performance factors. It also declares the Windows Forms
 * controls, arranged in panels, group boxes and tabs. Many inputs come in side one and side two
 * pairs, such as fluid pickers, temperature, pressure and flow controls, and lists, held in
 * separate fields so the two sides never share an instance. A group of static fields, including
 * the active file name, batch and calculated flags, the active fluid and the pending side index,
 * is shared by every instance of the form, and the public ones are reachable from any other class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomForms;
using CustomCommon.Conversion;
using Fluids;
using HxData.Model;
using IxdeTec;
using Measurements;
using MetalMaterial = GuiMetalMatlCode;

public partial class ModelSelectionForm: PersistStateForm, IModelSelectionView {
    #region Private constants
    private const string DuplicateKeyword = "Duplicate";

    /// <summary>
    /// DefaultIndex and SecondIndex name positions 0 and 1 of a zero-based list or combo box item
    /// collection.
    /// </summary>
    private const int DefaultIndex = 0;
    private const int SecondIndex = 1;
    private const int FrameTabId = 11;
    private const int ShellTabId = 12;
    /// <summary>
    /// NoneOption and OffState share the value 0 with DefaultIndex and BaseLayer, but they are
    /// separate constants, so changing one leaves the others at 0.
    /// </summary>
    private const int NoneOption = 0;
    private const int YesOption = 1;
    private const int OffState = 0;
    /// <summary>
    /// InvalidIndex is -2, kept apart from NoSelection (-1) and from every valid index 0 and up, so
    /// the three cases can be told apart in one int. NoSelection matches what
    /// ComboBox.SelectedIndex reports when nothing is selected.
    /// </summary>
    private const int InvalidIndex = -2;
    private const int NoSelection = -1;
    private const int BaseLayer = 0;
    #endregion

    #region Private fields
    /// <summary>
    /// Each BindingList raises ListChanged when items are added, removed or reset, so controls
    /// bound to it, directly or through a BindingSource, refresh without a manual reload. The
    /// MetalMaterial lists hold GuiMetalMatlCode items through the alias in the using directives.
    /// </summary>
    private BindingList<MetalMaterial> PrimaryItemsBindingList;
    private BindingList<PlateThickness> plateThicknessBindingList;
    private BindingList<MetalMaterial> SecondaryItemsBindingList;
    /// <summary>
    /// Side one and side two each get their own gasket material, connection code and nominal size
    /// list, so filling or clearing one side's list does not change the other's.
    /// </summary>
    private BindingList<GasketMatlCode> side1GasketMatlsBindingList;
    private BindingList<GasketMatlCode> side2GasketMatlsBindingList;
    private BindingList<MetalMaterial> GasketItemsBindingList;
    private BindingList<MetalMaterial> FlangeItemsBindingList;
    private BindingList<ConnectionCode> side1ConnectionCodeBindingList;
    private BindingList<ConnectionCode> side2ConnectionCodeBindingList;
    private BindingList<NominalSize> side1NominalSizeBindingList;
    private BindingList<NominalSize> side2NominalSizeBindingList;
    private BindingList<MetalMaterial> CoverItemsBindingList;
    private BindingList<FrameType> frameTypesBindingList;
    private BindingList<string> TextItemsOne;
    private BindingList<string> TextItemsTwo;
    private BindingList<string> TextItemsThree;
    private BindingList<int> NumberItemsOne;
    private BindingList<int> NumberItemsTwo;
    private BindingList<string> TextItemsFour;
    private BindingList<string> TextItemsFive;
    private BindingList<RunTypeGUI> RunTypes;
    private BindingList<EngineeringStandard> engineeringStandardsBindingList;
    private BindingList<ProductionLocation> productionLocationsBindingList;
    private BindingList<PerformanceFactor> performanceFactorsBindingList;
    /// <summary>
    /// Holds PerformanceFactor items, the same element type as performanceFactorsBindingList, but
    /// it is a separate list instance.
    /// </summary>
    private BindingList<PerformanceFactor> applicationTypesBindingList;
    /// <summary>
    /// static readonly gives one value for all instances, assignable only in a static initializer
    /// or static constructor; without either it stays 0.
    /// </summary>
    private static readonly int ButtonSpacing;
    /// <summary>
    /// These readonly instance fields can be assigned only in a field initializer or a constructor,
    /// so the font and color are fixed for the life of each form.
    /// </summary>
    private readonly Font ItalicFont;
    private readonly Color MutedColor;
    /// <summary>
    /// Static fields are shared by every ModelSelectionForm instance, so a value set while one form
    /// is open is seen by any other.
    /// </summary>
    private static double DefaultRatio;
    private static double MaxDoubleValue;
    private static Pressure InletPressure;
    private static Pressure OutletPressure;
    private static Temperature ProcessTemperature;
    /// <summary>
    /// Public static, so code outside this class can read and overwrite these values without
    /// holding an instance of the form.
    /// </summary>
    public static string ActiveFileName;
    public static bool IsBatchMode;
    public static bool IsCalculated;
    public static Fluids.Fluid ActiveFluid;
    public static int PendingSideIndex;

    /// <summary>
    /// These private static flags start false and, unlike the public ones above, are reachable only
    /// from inside this class. IsCalculated2 is a separate field from the public IsCalculated, so
    /// setting one does not update the other.
    /// </summary>
    private static bool IsLoading;
    private static bool IsDirty;
    private static bool IsValidated;
    private static bool IsCalculated2;
    private static bool IsExported;
    private object lastState;
    private List<DuplicateModelComb> duplicateModels;
    /// <summary>
    /// A list of pairs rather than a dictionary keeps insertion order and allows the same string
    /// key more than once. Finding a key means scanning the list.
    /// </summary>
    private List<KeyValuePair<string, RunInfo>> NamedControls;
    private static bool IsInitialized;

    /// <summary>
    /// Shared by all instances. It has to reference an object before any lock statement uses it,
    /// because locking on null throws ArgumentNullException.
    /// </summary>
    private static object SyncLock;
    private IList<InputModelMapper> DuplicateItems;
    private bool IsUnitSystemEnabled;
    private Measurements.UnitSystems.UnitSystem unitSystem;
    /// <summary>
    /// The int fields start at 0 and the string at null until assigned.
    /// </summary>
    private int SequenceNumber;
    private int lastInputId;
    private string SequenceSuffix;
    /// <summary>
    /// IsReadOnly here and isReadOnly further down differ only in case. Because C# names are
    /// case-sensitive, they are two independent fields.
    /// </summary>
    private bool IsReadOnly;
    private bool isResized;
    private ProfileForm ResultsProvider;
    private LengthInputPanel ValidationService;
    private PageEditor ChangeTracker;
    private bool isFormReady;
    /// <summary>
    /// Delegate fields are null until a handler is assigned, and invoking one while it is null
    /// throws NullReferenceException.
    /// </summary>
    private EventHandler ValueChangedHandler;
    private bool IsLocked;
    private bool IsReady;
    private bool isLoadingMode;
    private bool isSelectionLocked;
    /// <summary>
    /// Typed as FluidList, not ProductionLocation; the ProductionLocation items are held in
    /// productionLocationsBindingList.
    /// </summary>
    private FluidList CurrentProductionLocation;
    private bool hasAppliedDefaults;
    private HeatExchangerPanel PresenterInstance;
    private bool isOptimizable;
    private bool showWarnings;
    private bool isReadOnly;
    private List<string> ItemNames;
    private IHxModelSource ProcessStateInstance;
    private ToolStripItem newModelMenuItem;
    private ToolStripItem duplicateMenuItem;
    private EventHandler changedHandler;
    /// <summary>
    /// Disposing this container disposes every component that was added to it.
    /// </summary>
    private IContainer componentContainer;
    /// <summary>
    /// Internal members are visible to any type in the same assembly, so renaming or retyping them
    /// can affect code outside this class.
    /// </summary>
    internal ActionButton viewModel;
    /// <summary>
    /// A BindingSource sits between a data list and its bound controls and tracks a current item,
    /// so controls bound to the same source move together.
    /// </summary>
    private BindingSource modelBindingSource;
    private BindingSource plateBindingSource;
    private TabPage channelTabPage;
    private ThreeStateTreeControl modelTree;
    private Panel headerPanel;
    private Panel bodyPanel;
    private Panel footerPanel;
    private Panel leftPanel;
    private Panel rightPanel;
    private GroupBox ModelInfoGroup;
    private GroupBox DetailsGroup;
    private BindableComboBox ItemSelectorTwo;
    private BindableComboBox ItemSelectorThree;
    private BindableComboBox ItemSelectorFour;
    private BindableComboBox ItemSelectorFive;
    private BindableComboBox ItemSelectorSix;
    private BindableComboBox ItemSelectorSeven;
    private BindableComboBox ItemSelectorEight;
    private BindableComboBox ItemSelectorNine;
    private BindableComboBox ItemSelectorTen;
    private BindableComboBox ItemSelectorEleven;
    private BindableComboBox ItemSelectorTwelve;
    private NumericUpDownHost inletTemperatureBox;
    private NumericUpDownHost outletTemperatureBox;
    private NumericUpDownHost inletPressureBox;
    private NumericUpDownHost outletPressureBox;
    private NumericUpDownHost flowRateBox;
    private NumericUpDownHost senaryChoice;
    internal NumericUpDownHost heatPumpChoice;
    internal NumericUpDownHost furnaceChoice;
    private Label inletTemperatureLabel;
    private Label outletTemperatureLabel;
    private Label inletPressureLabel;
    private Label outletPressureLabel;
    private Label FirstLabel;
    private Label SecondLabel;
    private NumericUpDownHost MainGridSelector;
    private NumericUpDownHost MainGridSelectorTwo;
    private ContextMenuStrip gridContextMenu;
    private ToolStripMenuItem copyMenuItem;
    private BindingSource gridBindingSource;
    private ItemListBox connectionListSelector;
    private TabPage materialTabPage;
    private ItemListBox materialListSelector;
    internal GroupBox FirstGroup;
    private GroupBox SecondGroup;
    private GroupBox ThirdGroup;
    private GroupBox FourthGroup;
    private CustomTextBox flowRateTextBox;
    private CheckBox ToggleCheckBox;
    private GroupBox FifthGroup;
    private CustomTextBox shellFlowSelector;
    private CustomTextBox baffleFlowSelector;
    internal Label ThirdLabel;
    private Label FourthLabel;
    private Label FifthLabel;
    internal Label SixthLabel;
    private Label SeventhLabel;
    private Label EighthLabel;
    private BindingSource flangeBindingSource;
    private BindingSource gasketBindingSource;
    private BindingSource boltBindingSource;
    private GroupBox conversionGroup;
    private Label NinthLabel;
    private Label TenthLabel;
    private Label EleventhLabel;
    private Label TwelfthLabel;
    /// <summary>
    /// This is one of two ToolTip components, the other being toolTipHelper. A control shows the
    /// tip text set for it on whichever of the two was used.
    /// </summary>
    private ToolTip helpToolTip;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel statusLabel;
    /// <summary>
    /// BackgroundWorker runs DoWork on a thread-pool thread, so controls must not be touched there.
    /// ProgressChanged and RunWorkerCompleted are raised back on the starting thread when that
    /// thread has a Windows Forms synchronization context.
    /// </summary>
    private BackgroundWorker calculationWorker;
    /// <summary>
    /// The Windows Forms timer raises Tick on the UI thread, so its handler can use controls
    /// directly. The other .NET timer classes raise their events on other threads.
    /// </summary>
    private System.Windows.Forms.Timer autoSaveTimer;
    private BindableComboBox ItemSelectorOne;
    private BindingSource fluidBindingSource;
    internal CheckBox FirstCheckBox;
    internal CheckBox SecondCheckBox;
    internal CheckBox ThirdCheckBox;
    private FlowLayoutPanel topFlowPanel;
    private FlowLayoutPanel bottomFlowPanel;
    private LinkLabel helpLinkLabel;
    private GroupBox detailsGroup;
    private Label unitsLabel;
    private GroupBox conversionGroupBox;
    /// <summary>
    /// Radio buttons are mutually exclusive only with others in the same parent container. Checking
    /// one clears its siblings there, but not buttons elsewhere on the form.
    /// </summary>
    internal RadioButton siUnitsRadio;
    internal RadioButton SideOneRadioButton;
    private Label ThirteenthLabel;
    internal RadioButton FirstRadioButton;
    /// <summary>
    /// Side one has two pressure controls and one temperature control here, and side two mirrors
    /// them below with separate instances.
    /// </summary>
    private PressureUserControl SideOnePressureControl;
    private PressureUserControl SideOnePressureControlTwo;
    private TemperatureUserControl SideOneTemperatureControl;
    private Label FourteenthLabel;
    private Label FifteenthLabel;
    private Label SixteenthLabel;
    internal RadioButton SecondRadioButton;
    private PressureUserControl SideTwoPressureControl;
    private PressureUserControl SideTwoPressureControlTwo;
    private TemperatureUserControl SideTwoTemperatureControl;
    private PressureUserControl ProcessPressureControl;
    private TemperatureUserControl shellTempConverter;
    private PressureUserControl pressureInputSix;
    private PressureUserControl pressureInputSeven;
    private PressureUserControl pressureInputEight;
    private Label SeventeenthLabel;
    internal Panel pressurePanel;
    internal Panel alternatePanel;
    internal Panel flowPanel;
    internal Panel velocityPanel;
    internal Panel lengthPanel;
    private Label diameterLabel;
    private Label thicknessLabel;
    internal LinkLabel primaryLinkLabel;
    /// <summary>
    /// Side one's panel, radio button, fluid picker, inlet and outlet temperature controls, flows
    /// control and flow text box are declared here. The side two set that follows has the same
    /// shape.
    /// </summary>
    internal Panel sideOnePanel;
    internal RadioButton sideOneRadio;
    internal FluidPicker sideOneFluidSelector;
    internal TemperatureUserControl sideOneInletTemp;
    internal TemperatureUserControl sideOneOutletTemp;
    internal FlowsUserControl SideOneFlowsControl;
    internal CustomTextBox sideOneFlowSelector;
    internal Label EighteenthLabel;
    internal Label NineteenthLabel;
    internal Label TwentiethLabel;
    internal Panel sideTwoPanel;
    internal RadioButton sideTwoRadio;
    internal FluidPicker sideTwoFluidSelector;
    internal TemperatureUserControl sideTwoInletTemp;
    internal TemperatureUserControl sideTwoOutletTemp;
    internal FlowsUserControl SideTwoFlowsControl;
    internal CustomTextBox sideTwoFlowSelector;
    internal Label TwentyFirstLabel;
    internal Label TwentySecondLabel;
    internal HeatUnitUserControl heatDutyConverter;
    internal Label TwentyThirdLabel;
    internal LinkLabel fluidHelpLink;
    internal LinkLabel materialHelpLink;
    internal Panel resistancePanel;
    internal BindableComboBox SideOneSelector;
    internal Label TwentyFourthLabel;
    internal ItemListBox resistanceListSelector;
    internal HxResistanceUserControl hxResistanceControl;
    /// <summary>
    /// One declaration gives three internal Label fields.
    /// </summary>
    internal Label TwentyFifthLabel, TwentySixthLabel, TwentySeventhLabel;
    internal TabControl conversionTabs;
    internal TabPage resultsTabPage;
    internal BindableComboBox SideTwoSelector;
    private Label firstValueLabel;
    private Label resultsUnitLabel;
    private Label resultsValueLabel;
    private NumericUpDownHost coefficientCInput;
    private NumericUpDownHost coefficientBInput;
    private NumericUpDownHost coefficientAInput;
    internal GroupBox hxGroup;
    /// <summary>
    /// A Splitter resizes the control docked beside it when the user drags it.
    /// </summary>
    private Splitter mainSplitter;
    private TableLayoutPanel mainLayoutPanel;
    private Panel topPanel;
    private Panel middlePanel;
    private Panel bottomPanel;
    private Panel leftSidePanel;
    private Panel rightSidePanel;
    private Panel centerPanel;
    private Panel toolbarPanel;
    private Panel statusPanel;
    private Label statusTitleLabel;
    private Label statusValueLabel;
    private LinkLabel statusLinkLabel;
    private BindableComboBox PerformanceSelector;
    private CheckBox autoUpdateCheckBox;
    private ToolTip toolTipHelper;
    internal VelocityUserControl inletVelocityConverter;
    internal VelocityUserControl outletVelocityConverter;
    internal VelocityUserControl tubeVelocityConverter;
    internal VelocityUserControl shellVelocityConverter;
    internal VelocityUserControl baffleVelocityConverter;
    internal VelocityUserControl nozzleVelocityConverter;
    private GroupBox velocityGroupBox;
    private ComboBox performanceFactorCombo;
    private BindingSource velocityBindingSource;
    /// <summary>
    /// One declaration gives two internal PressureUserControl fields.
    /// </summary>
    internal PressureUserControl operatingPressureConverter, dischargePressure;
    private RadioButton fullRangeRadio;
    private RadioButton diagonalFlowRadio;
    private RadioButton noRangeRadio;
    private TableLayoutPanel flowTypePanel;
    private Panel rangePanel;
    private GroupBox flowDiverterGroup;
    private BindableComboBox UnitSelector;
    private GroupBox optionsGroupBox;
    private BindableComboBox ApplicationSelector;
    private GroupBox checksGroupBox;
    private CheckBox firstOptionCheck;
    private CheckBox includeGasketCheck;
    private CheckBox includeBoltCheck;
    private CheckBox includeFlangeCheck;
    private CheckBox celsiusOptionCheckBox;
    private CheckBox fahrenheitOptionCheckBox;
    private GroupBox modeGroupBox;
    internal RadioButton singleModeRadio;
    internal RadioButton multiModeRadio;
    private GroupBox profileGroupBox;
    private ComboBox ProductionLocationCombo;
    internal CheckBox AllFramesCheckBox;
    private GroupBox printGroupBox;
    private RadioButton modeRadioButton;
    private RadioButton landscapeRadio;
    private Label printLabel;
    private BackgroundWorker exportWorker;
    private GroupBox exportGroupBox;
    private RadioButton FirstOptionRadio;
    private RadioButton SecondOptionRadio;
    internal Label exportLabel;
    private NumericUpDownHost exportWidthBox;
    /// <summary>
    /// exportWidthBox is private, while the three boxes declared here are internal.
    /// </summary>
    internal NumericUpDownHost exportHeightBox, exportMarginBox, exportScaleBox;
    private GroupBox listGroupBox;
    /// <summary>
    /// A CheckedListBox keeps each item's checked state separately from which item is selected.
    /// </summary>
    private CheckedListBox frameTypeList;
    internal HxResistanceUserControl foulingResistanceConverter;
    internal NumericUpDownHost foulingBox;
    private GroupBox frameGroupBox;
    private ComboBox connectionSizeCombo;
    private GroupBox frameDetailGroupBox;
    internal Label frameDetailLabel;
    internal NumericUpDownHost frameWidthBox, frameHeightBox, frameDepthBox;
    internal BindableComboBox frameSelector;
    private GroupBox shellSettingsGroupBox;
    private GroupBox tubeSettingsGroupBox;
    private GroupBox passSettingsGroupBox;
    private GroupBox baffleSettingsGroupBox;
    private GroupBox nozzleSettingsGroupBox;
    private GroupBox flangeSettingsGroupBox;
    private BindableComboBox SideOneExtraSelector;
    private BindableComboBox SideTwoExtraSelector;
    private BindableComboBox SideOneNominalSelector;
    private BindableComboBox SideTwoNominalSelector;
    private CheckBox includeSealCheck;
    private CheckBox includeTieRodCheck;
    private CheckBox includeSupportCheck;
    private GroupBox supportGroupBox;
    private RadioButton supportNoneRadio;
    private RadioButton supportSaddleRadio;
    private RadioButton supportLegRadio;
    private CheckBox includeInsulationCheck;
    private CheckBox includeCoatingCheck;
    private BindableComboBox insulationSelector;
    private CheckBox filterByModelCheckBox;
    private LengthUserControl lengthConverter;
    private Label lengthLabel, areaLabel;
    private AreaUserControl areaConverter;
    internal Panel areaPanel;
    private PressureUserControl burstPressureConverter;
    private TemperatureUserControl burstTemperatureConverter;
    private PressureUserControl hydroPressureConverter;
    private LinkLabel helpLink;
    private CheckBox defaultOptionCheck;
    private CheckBox includeCorrosionCheck;
    /// <summary>
    /// Typed as Common.RunType, which differs from the RunTypeGUI items held in RunTypes.
    /// </summary>
    private Common.RunType runType;
    #endregion
}
