/*
 * Declares the stored state of a heat exchanger form that extends CustomForms.PersistStateForm and
 * implements IConversionView: named index and mode constants, the controls and binding sources
 * laid out on the window, the typed binding lists that feed its selectors, and its working flags
 * and caches. No methods are declared here, so this part sets no order of calls. Instance fields
 * belong to one open form. The static fields are shared by every instance of the class for as long
 * as the program runs, so a value written by one form is what the next form reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HxData.Model;
using IxdeTec;
using Measurements.UnitSystems;

public partial class HeatExchangerForm: CustomForms.PersistStateForm, IConversionView {
//=====================================================================================
#region "----- Constants -----"
private const string DuplicateText = "Duplicate";
/// <summary>
/// Several constants share a value: ModeNone, TabFirst, ColumnFirst and ZeroIndex are all 0, and
/// ModeSingle and TabSecond are both 1. Only the name, not the value, shows which meaning a
/// comparison intends.
/// </summary>
private const int ModeNone = 0;
private const int ModeSingle = 1;
/// <summary>
/// The front and back page indexes are adjacent, 11 and 12, so the back index equals the front
/// index plus one.
/// </summary>
private const int PageFrontIndex = 11;
private const int PageBackIndex = 12;
private const int TabFirst = 0;
private const int TabSecond = 1;
private const int ColumnFirst = 0;
/// <summary>
/// NoSelection (-2) and NotFound (-1) both fail a test of index &gt;= 0, yet their values differ,
/// so code can still tell the two cases apart. Any real position starts at ZeroIndex.
/// </summary>
private const int NoSelection = -2;
private const int NotFound = -1;
private const int ZeroIndex = 0;
#endregion
//--------------------------------------------------------------------
#region "----- Controls -----"
private IContainer components;
/// <summary>
/// Fields marked internal, such as this button, can be read or replaced by any type in the same
/// assembly, not only by the form itself.
/// </summary>
internal ActionButton flowDirectionButton;
/// <summary>
/// A BindingSource sits between a data list and its controls. Controls bound through it follow its
/// Current item and refresh when the underlying list raises change notifications.
/// </summary>
private BindingSource modelBindingSource;
private BindingSource shellBindingSource;
private TabPage generalTab;
private ThreeStateTreeControl modelTree;
private Panel panelPlateTop;
private Panel panelPlateBottom;
private Panel panelNozzleLeft;
private Panel panelNozzleRight;
private Panel panelFlangeHost;
private GroupBox GroupBoxDetails;
private GroupBox GroupBoxSummary;
private ComboBoxHost ShellDiameterBox;
private ComboBoxHost ShellLengthBox;
private ComboBoxHost ShellThicknessBox;
private ComboBoxHost HeadDiameterBox;
private ComboBoxHost HeadThicknessBox;
private ComboBoxHost TubeCountBox;
private ComboBoxHost TubeLengthBox;
private ComboBoxHost TubeDiameterBox;
private ComboBoxHost BaffleSpacingBox;
private ComboBoxHost BaffleCutBox;
private ComboBoxHost PassCountBox;
private ConcentrationControl ShellUnitCombo;
private ConcentrationControl HeadUnitCombo;
private ConcentrationControl TubeUnitCombo;
private ConcentrationControl NozzleUnitCombo;
private ConcentrationControl FlangeUnitCombo;
private ConcentrationControl PlateUnitCombo;
internal ConcentrationControl BaseValue;
internal ConcentrationControl PlateAreaInput;
private Label LabelG;
private Label LabelF;
private Label LabelE;
private Label LabelD;
private Label LabelTitle;
private Label LabelCaption;
private ConcentrationControl HeadMaterialCombo;
private ConcentrationControl MinimumValueInput;
private ContextMenuStrip InputContextMenu;
private ToolStripMenuItem deleteRowMenuItem;
private BindingSource ResultBindingSource;
private ItemListBox ValidationHost;
private TabPage duplicatesTab;
private ItemListBox flowListBox;
internal GroupBox AdvancedGroup;
private GroupBox GroupBoxOptions;
private GroupBox GroupBoxAdvanced;
private GroupBox GroupBoxNotes;
private CaptionLabel ThresholdInput;
private CheckBox ReadyCheckBox;
private GroupBox GroupBoxFooter;
private CaptionLabel sideTwoDropdown;
private CaptionLabel StatusTextBox;
internal Label LabelStatus;
private Label LabelHint;
private Label LabelNote;
internal Label LabelWarning;
private Label LabelPrompt;
private Label LabelError;
private BindingSource pressureBindingSource;
private BindingSource temperatureBindingSource;
private BindingSource fluidBindingSource;
private GroupBox ZoneGroup;
private Label LabelInfo;
private Label LabelDescription;
private Label LabelDetail;
private Label LabelSubtitle;
private ToolTip hintTooltip;
private StatusStrip statusStrip;
private ToolStripStatusLabel ProgressStatusLabel;
/// <summary>
/// BackgroundWorker runs its DoWork handler on a thread-pool thread, so that handler must not touch
/// controls. ProgressChanged and RunWorkerCompleted are raised back on the thread that started the
/// worker, which is the UI thread when the form starts it.
/// </summary>
private BackgroundWorker ConversionWorker;
/// <summary>
/// A Windows Forms timer raises Tick on the UI thread through the message loop, so its handler can
/// update controls directly. It also never fires while that thread is busy.
/// </summary>
private System.Windows.Forms.Timer refreshTimer;
private ComboBoxHost engineeringStandardInput;
private BindingSource unitBindingSource;
internal CheckBox CheckBoxEnabled;
internal CheckBox CheckBoxVisible;
internal CheckBox CheckBoxLogging;
private FlowLayoutPanel resultFlowPanel;
private FlowLayoutPanel summaryFlowPanel;
private LinkLabel helpLink;
private GroupBox LeftGroup;
private Label resultLabel;
private GroupBox ExtraGroup;
internal RadioButton CalculationRadioButton;
internal RadioButton ImperialRadio;
private Label LabelSection;
internal RadioButton RadioOptionFirst;
private CustomCommon.Conversion.PressureUserControl inletPressure;
private CustomCommon.Conversion.PressureUserControl outletPressure;
private CustomCommon.Conversion.TemperatureUserControl inletTemperature;
private Label LabelCounter;
private Label LabelRange;
private Label LabelLimit;
internal RadioButton BottomRadio;
private CustomCommon.Conversion.PressureUserControl designPressure;
private CustomCommon.Conversion.PressureUserControl designPressure2;
private CustomCommon.Conversion.TemperatureUserControl designTemperature;
private CustomCommon.Conversion.PressureUserControl maxPressure;
private CustomCommon.Conversion.TemperatureUserControl maxTemperature;
private CustomCommon.Conversion.PressureUserControl minPressureControl;
private CustomCommon.Conversion.PressureUserControl burstPressure;
private CustomCommon.Conversion.PressureUserControl minPressure;
private Label LabelUnit;
internal Panel PanelTop;
internal Panel PanelMiddle;
internal Panel HeadPanel;
internal Panel NozzlePanel;
internal Panel FlangePanel;
private Label nozzleLabel;
private Label flangeLabel;
internal LinkLabel ExportLink;
internal Panel ExportPanel;
internal RadioButton ExportRadio;
internal FluidSelector PrimaryResultView;
internal CustomCommon.Conversion.TemperatureUserControl InletTempControl;
internal CustomCommon.Conversion.TemperatureUserControl OutletTempControl;
internal CustomCommon.Conversion.FlowsUserControl InletFlowControl;
internal CaptionLabel InletDropdown;
internal Label InletLabel;
internal Label LabelPath;
internal Label FlowLabel;
internal Panel InletPanel;
internal RadioButton InletRadio;
internal FluidSelector OutletResultView;
internal CustomCommon.Conversion.TemperatureUserControl WallTempControl;
internal CustomCommon.Conversion.TemperatureUserControl FoulingTempControl;
internal CustomCommon.Conversion.FlowsUserControl OutletFlowControl;
internal CaptionLabel OutletDropdown;
internal Label LabelPort;
internal Label LabelUser;
internal CustomCommon.Conversion.HeatUnitUserControl HeatUnitControl;
internal Label LabelToken;
internal LinkLabel ResetLink;
internal LinkLabel DefaultsLink;
internal Panel HeatPanel;
internal ComboBoxHost ChnlPanel;
internal Label HeatCaptionLabel;
internal ItemListBox HeatListBox;
internal CustomCommon.Conversion.HxResistanceUserControl HxResistanceControl;
internal Label LabelMode;
internal Label LabelSchedule;
internal Label HxLabel;
internal TabControl mainTabs;
internal TabPage resistanceTab;
internal ComboBoxHost ModeSelector;
private Label pitchLabel;
private Label angleLabel;
private Label ratioLabel;
private ConcentrationControl pitchCombo;
private ConcentrationControl angleCombo;
private ConcentrationControl ratioCombo;
internal GroupBox ResistanceGroup;
private Splitter mainSplitter;
private TableLayoutPanel layoutTable;
private Panel topLeftPanel;
private Panel topRightPanel;
private Panel midLeftPanel;
private Panel midRightPanel;
private Panel bottomLeftPanel;
private Panel bottomRightPanel;
private Panel footerLeftPanel;
private Panel footerRightPanel;
private Label velocityTitleLabel;
private Label velocityUnitLabel;
private LinkLabel reportLink;
private ComboBoxHost performanceFactorInput;
private CheckBox autoCheck;
private ToolTip velocityTooltip;
internal CustomCommon.Conversion.VelocityUserControl InletVelocityControl;
internal CustomCommon.Conversion.VelocityUserControl OutletVelocityControl;
internal CustomCommon.Conversion.VelocityUserControl NozzleVelocityControl;
internal CustomCommon.Conversion.VelocityUserControl TubeVelocityControl;
internal CustomCommon.Conversion.VelocityUserControl ShellVelocityControl;
internal CustomCommon.Conversion.VelocityUserControl BaffleVelocityControl;
private GroupBox FlowGroup;
private ComboBox compositionCombo;
private BindingSource compositionBindingSource;
internal CustomCommon.Conversion.PressureUserControl PrimaryPressure;
internal CustomCommon.Conversion.PressureUserControl DischargePressureControl;
private RadioButton firstModeRadio;
private RadioButton dualModeRadio;
private RadioButton thirdModeRadio;
private TableLayoutPanel modeLayoutTable;
private Panel modePanel;
private GroupBox flowDiverterGroup;
private ComboBoxHost flowDiverterPanel;
private GroupBox optionGroup;
private ComboBoxHost applicationTypeInput;
private GroupBox checkGroup;
private CheckBox AutoSizeCheck;
private CheckBox ShowNotesCheck;
private CheckBox LockRatioCheck;
private CheckBox UseDefaultsCheck;
private CheckBox ExportHeaderCheck;
private CheckBox PrintCheck;
private GroupBox PressureGroup;
internal RadioButton BatchRadioButton;
internal RadioButton XmlRadio;
private GroupBox formatGroup;
private ComboBox productionLocationBox;
internal CheckBox IncludeHeaderCheck;
private GroupBox sortGroup;
private RadioButton ascendingRadio;
private RadioButton descendingRadio;
private Label sortLabel;
private BackgroundWorker exportWorker;
private GroupBox filterGroup;
private RadioButton allFilterRadio;
private RadioButton activeFilterRadio;
internal Label FilterLabel;
private ConcentrationControl filterCombo;
internal ConcentrationControl FilterComboTwo;
internal ConcentrationControl FilterComboThree;
internal ConcentrationControl FilterComboFour;
private GroupBox listGroup;
private CheckedListBox calculationList;
internal CustomCommon.Conversion.HxResistanceUserControl ResistanceControlTwo;
internal ConcentrationControl pressureLimitDecimal;
private GroupBox codeGroup;
private ComboBox codeCombo;
private GroupBox noteGroup;
internal Label NoteLabel;
internal ConcentrationControl NoteComboOne;
internal ConcentrationControl NoteComboTwo;
internal ConcentrationControl NoteComboThree;
internal ComboBoxHost NoteValueBox;
private GroupBox shellGroup;
private GroupBox tubeGroup;
private GroupBox firstGroupBox;
private GroupBox nozzleGroup;
private GroupBox flangeGroup;
private GroupBox plateGroup;
private ComboBoxHost ShellRatingBox;
private ComboBoxHost TubeRatingBox;
private ComboBoxHost HeadRatingBox;
private ComboBoxHost NozzleRatingBox;
private CheckBox ShellEnabledCheck;
private CheckBox TubeEnabledCheck;
private CheckBox HeadEnabledCheck;
private GroupBox supportGroup;
private RadioButton saddleRadio;
private RadioButton ringRadio;
private RadioButton legRadio;
private CheckBox areaCheckBox;
private CheckBox anchorCheck;
private ComboBoxHost factorInput;
private CheckBox PressureFilterCheck;
private CustomCommon.Conversion.LengthUserControl lengthControl;
private Label lengthLabel;
private Label areaLabel;
private CustomCommon.Conversion.AreaUserControl areaControl;
internal Panel ProjectPanel;
private CustomCommon.Conversion.PressureUserControl designPressureInput;
private CustomCommon.Conversion.TemperatureUserControl designTempInput;
private CustomCommon.Conversion.PressureUserControl testPressureInput;
private LinkLabel clearLink;
private CheckBox autoCalcCheck;
#endregion
//--------------------------------------------------------------------
#region "----- Binding Lists -----"
private BindingList<GuiMetalMatlCode> modelItems;
/// <summary>
/// Each BindingList raises ListChanged when items are added, removed or replaced. This lets a
/// BindingSource or control bound to it update without being reassigned.
/// </summary>
private BindingList<PlateThickness> plateThicknessBindingList;
private BindingList<GuiMetalMatlCode> flangeItems;
/// <summary>
/// Side 1 and side 2 each get their own list instance, so the two sides can hold different
/// contents, and changing one list leaves the other's bound control untouched.
/// </summary>
private BindingList<GasketMatlCode> side1GasketMatlsBindingList;
private BindingList<GasketMatlCode> side2GasketMatlsBindingList;
private BindingList<GuiMetalMatlCode> designItems;
private BindingList<GuiMetalMatlCode> connectionItems;
private BindingList<ConnectionCode> side1ConnectionCodeBindingList;
private BindingList<ConnectionCode> side2ConnectionCodeBindingList;
private BindingList<NominalSize> side1NominalSizeBindingList;
private BindingList<NominalSize> side2NominalSizeBindingList;
private BindingList<GuiMetalMatlCode> metalMatlList;
private BindingList<FrameType> frameTypeItems;
/// <summary>
/// A BindingList of strings or ints signals only list-level changes such as add, remove or replace.
/// Its items are immutable and raise no property notifications.
/// </summary>
private BindingList<string> StandardItems;
private BindingList<string> shellMaterialNames;
private BindingList<string> flangeMaterialItems;
private BindingList<int> pitchValues;
private BindingList<int> passCountItems;
private BindingList<string> BatchItems;
private BindingList<string> flowDiverterList;
private BindingList<RunTypeGUI> runTypeItems;
private BindingList<EngineeringStandard> engineeringStandardsBindingList;
private BindingList<ProductionLocation> productionLocationsBindingList;
private BindingList<PerformanceFactor> performanceFactorsBindingList;
private BindingList<PerformanceFactor> applicationTypesBindingList;
#endregion
//--------------------------------------------------------------------
#region "----- Member Variables -----"
private static readonly int DefaultGridSize;
/// <summary>
/// Readonly instance fields can be assigned only in a constructor. Until then a Font field is null
/// and a Color field is Color.Empty.
/// </summary>
private readonly Font headerFont;
private readonly Color highlightColor;
/// <summary>
/// These cached values are static, so they carry over from one form instance to the next. The
/// double fields start at 0.0 and the pressure and temperature fields start at their type's
/// default.
/// </summary>
private static double cachedTestPressureFactor;
private static double maxPressurePsig;
private static Measurements.Pressure cachedDesignPressure;
private static Measurements.Pressure absolutePressure;
private static Measurements.Temperature cachedDesignTemp;
/// <summary>
/// A public static string that any code can overwrite. It is null until assigned.
/// </summary>
public static string CurrentProjectName;
/// <summary>
/// The explicit false matches the default a bool field would get anyway. It is not linked to the
/// instance unitSystem field below.
/// </summary>
public static bool IsMetricMode = false;
public static bool IsCalculated;
/// <summary>
/// Nothing in these declarations links ActiveFluid to ActiveFluidIndex. Each is public, static and
/// assigned on its own, starting at null and 0.
/// </summary>
public static Fluids.Fluid ActiveFluid;
public static int ActiveFluidIndex;
/// <summary>
/// Typed as object, so whatever is stored here must be cast back before its members can be used.
/// </summary>
private object lastSelectedItem;
/// <summary>
/// This list and the other collection fields declared without an initializer start as null, unlike
/// changedFieldNames, which is created with the form.
/// </summary>
private List<DuplicateModelComb> duplicateModels;
/// <summary>
/// A list of key/value pairs, unlike a Dictionary, keeps insertion order and allows the same key
/// more than once. Finding an entry by key means scanning the list from the start.
/// </summary>
private List<KeyValuePair<string, RunRequest>> ValueCache;
private bool PendingRefresh;
private IList<CalculationCase> calculationResults;
private bool isInitialized;
/// <summary>
/// Every new form starts with the US unit system until another unit system is assigned. The static
/// IsMetricMode flag is declared separately and is not set from this field here.
/// </summary>
private UnitSystem unitSystem = UnitSystem.CreateInstance(UnitSystems.US);
/// <summary>
/// Integer counters and ids start at 0 for each new form.
/// </summary>
private int runNumber;
private int inputId;
private string currentFileName;
private bool isBusy;
private bool ValidateOnExit;
private RecordEditForm formState;
private LengthInputPanel formController;
private PageEditor printSettings;
/// <summary>
/// All bool flags in this region start false for a new form, since none has an initializer.
/// </summary>
private bool suppressEvents;
/// <summary>
/// Delegate fields hold a handler reference and are null until a handler is assigned.
/// </summary>
private EventHandler pendingHandler;
private bool isRefreshing;
private bool isExporting;
private bool isLoaded;
private bool ModeChanged;
private HeatExchangerPresenter ConversionState;
private bool hasErrors;
private bool RefreshOnChange;
private bool hasChanges;
/// <summary>
/// Created together with the form, so it is empty but never null when the form's code first runs.
/// </summary>
private List<string> changedFieldNames = new List<string>();
private DataContext dataProvider;
/// <summary>
/// A ToolStripItem can belong to only one ToolStrip at a time. Adding it to another strip's Items
/// collection removes it from the first.
/// </summary>
private ToolStripItem addDuplicateItem;
private ToolStripItem removeDuplicateItem;
private EventHandler changedHandler;
private Common.RunType currentRunType;
#endregion
//=====================================================================================
}
