/*
 * Holds the state of a Windows Forms dialog derived from PersistStateForm, declared as fields with
 * no methods. It keeps references to exchanger models, a unit system, a ModelOutput and a selected
 * Model. It also has eight Pricing2 sources and many BindingList collections of material,
 * thickness, surface, color, bolt, pressure-class, support-type and fitting codes, plus
 * designer-created controls spread across nested TabControls. The declarations fix only types and
 * starting values: the row and update counters start at zero, the control grid starts as an empty
 * two-dimensional array, and the other reference fields start as null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

using HxData.Model;
using Measurements.UnitSystems;

using CustomCommon.Conversion;
using CustomForms;


public partial class FittingFilterForm : PersistStateForm
{
    #region Constants

    /// <summary>
    /// Because this is a const, its text is embedded at each place that reads it. Code in another
    /// assembly that uses it keeps the old text until it is rebuilt.
    /// </summary>
    private const string SampleSpecName = "S1 - 2 comp. Oxirane Ester";

    #endregion

    #region Member Variables

    // Private Members          
    private MessageCollection sessionState;
    /// <summary>
    /// This and the next field are independent ExchangerModel references. Assigning one never
    /// changes what the other refers to, so any code that needs them to agree must set both.
    /// </summary>
    private ExchangerModel document;
    private ExchangerModel imperialUnits;
    /// <summary>
    /// Starts false, the default for a bool field, until code in the class sets it.
    /// </summary>
    private bool isLoaded;
    private UnitSystem unitSystem;                             // user's current unit system
    /// <summary>
    /// Typed as the IList&lt;Control&gt; interface, while controlBuffer on the next line is the
    /// concrete List&lt;Control&gt;. Neither has an initializer, so both are null until assigned.
    /// </summary>
    private IList<Control> controlList;
    private List<Control> controlBuffer;
    /// <summary>
    /// No initializer, so it is null until assigned. Reading its members before then throws
    /// NullReferenceException.
    /// </summary>
    private ModelOutput ratingContext;
    /// <summary>
    /// Set to zero explicitly, which is also the default for an int field.
    /// </summary>
    private int currentRow = 0;
    private int updateCount = 0;
    /// <summary>
    /// Starts as a 0-by-0 array rather than null. GetLength(0), GetLength(1) and Length all return
    /// 0, so loops bounded by them run no iterations before the array is replaced. Reading any
    /// element, even controlGrid[0, 0], throws IndexOutOfRangeException.
    /// </summary>
    private Control[,] controlGrid = new Control[0, 0];
    /// <summary>
    /// Null until assigned, like the other reference fields without initializers.
    /// </summary>
    private Model selectedModel;
    /// <summary>
    /// This field and the other Pricing2 fields below are separate references of one type. Nothing
    /// in the declarations links one source to another or to any control.
    /// </summary>
    private Pricing2 ModelSource;

    private Pricing2 LocationSource;
    /// <summary>
    /// Held apart from LocationSource: one is a ProductionLocation value, the other a Pricing2
    /// source. Changing one does not update the other.
    /// </summary>
    private ProductionLocation productionLocation;
    private Pricing2 MaterialSource;

    private Pricing2 ThicknessSource;

    private Pricing2 SurfaceSource;

    private Pricing2 ColorSource;

    private Pricing2 GasketSource;

    private Pricing2 FittingSource;
    /// <summary>
    /// Declared as the IAmountInput interface, so any implementing type can be assigned. It is null
    /// until then.
    /// </summary>
    private IAmountInput sizeRules;
    /// <summary>
    /// Has no initializer and so starts null, the same as the BindingList fields below that assign
    /// null explicitly. BindingList&lt;T&gt; raises ListChanged when items are added, removed or
    /// reset, which bound controls use to refresh.
    /// </summary>
    private BindingList<MetalMatlCode> plateMatlBindingList;
    private BindingList<PlateThickness> plateThicknessBindingList;
    private BindingList<MetalMatlCode> shellMatlBindingList;


    /// <summary>
    /// Six separate metal-material lists, one for each frame part. If two combo boxes were bound to
    /// one list in the same BindingContext, WinForms would give them a shared current position.
    /// Distinct lists keep each selection independent.
    /// </summary>
    private BindingList<MetalMatlCode> frameMatlBindingList = null;
    private BindingList<MetalMatlCode> lowerGuideBarMatlBindingList = null;
    private BindingList<MetalMatlCode> upperGuideBarMatlBindingList = null;
    private BindingList<MetalMatlCode> frameSupportMatlBindingList = null;
    private BindingList<MetalMatlCode> leftCoverPlateMatlBindingList = null;
    private BindingList<MetalMatlCode> rightCoverPlateMatlBindingList = null;

    /// <summary>
    /// Side 1 and side 2 gasket materials use two lists of the same element type, so each side can
    /// hold its own set of entries.
    /// </summary>
    private BindingList<GasketMatlCode> side1GasketMatlBindingList = null;
    private BindingList<GasketMatlCode> side2GasketMatlBindingList = null;
    /// <summary>
    /// Surface-type lists start here, one for each part that follows: frame, frame support, foot
    /// pad, lower and upper guide bar, bolt assembly and paint. They all share the element type
    /// SurfaceTypeCode.
    /// </summary>
    private BindingList<SurfaceTypeCode> surfaceTypeBindingList = null;

    private BindingList<SurfaceTypeCode> frameSurfaceTypeBindingList = null;
    private BindingList<SurfaceTypeCode> frameSupportSurfaceTypeBindingList = null;
    private BindingList<SurfaceTypeCode> footPadSurfaceTypeBindingList = null;

    private BindingList<SurfaceTypeCode> lowerGuideBarSurfaceTypeBindingList = null;

    private BindingList<SurfaceTypeCode> upperGuideBarSurfaceTypeBindingList = null;

    private BindingList<SurfaceTypeCode> boltAssySurfaceTypeBindingList = null;

    private BindingList<SurfaceTypeCode> paintSurfaceTypeBindingList = null;

    /// <summary>
    /// Surface-color lists for the general surface, frame, frame support, foot pad, guide bars and
    /// paint, all of element type SurfaceColorCode.
    /// </summary>
    private BindingList<SurfaceColorCode> surfaceColorCodeBindingList = null;


    private BindingList<SurfaceColorCode> frameSurfaceColorCodeBindingList = null;

    private BindingList<SurfaceColorCode> frameSupportSurfaceColorCodeBindingList = null;

    private BindingList<SurfaceColorCode> footPadSurfaceColorCodeBindingList = null;

    private BindingList<SurfaceColorCode> upperGuideBarAssySurfaceColorCodeBindingList = null;

    private BindingList<SurfaceColorCode> lowerGuideBarAssySurfaceColorCodeBindingList = null;

    private BindingList<SurfaceColorCode> paintSurfaceColorCodeBindingList = null;


    /// <summary>
    /// Bolt, roller and foot pad materials reuse MetalMatlCode, the same element type as the plate,
    /// shell and frame material lists.
    /// </summary>
    private BindingList<MetalMatlCode> boltAssyMatlBindingList = null;

    private BindingList<MetalMatlCode> rollerAssyMatlBindingList = null;

    private BindingList<MetalMatlCode> footPadMatlBindingList = null;  

    /// <summary>
    /// Bolt diameters, frame pressure classes and frame support types each have their own code type
    /// and list.
    /// </summary>
    private BindingList<BoltDiameterCode> boltDiameterBindingList = null;

    private BindingList<PressureClassCode> framePressureClassBindingList = null;

    private BindingList<SupportTypeCode> frameSupportTypeCodeBindingList = null;

    /// <summary>
    /// Plate and shell reducers share the ModularFittings element type but keep separate lists.
    /// </summary>
    private BindingList<ModularFittings> PlateReducerBindingList = null;

    private BindingList<ModularFittings> ShellReducerBindingList = null;

    #endregion

    #region Designer Controls

    /// <summary>
    /// An IContainer from System.ComponentModel. Disposing a container disposes each component
    /// added to it.
    /// </summary>
    private IContainer componentContainer;
    /// <summary>
    /// The dialog has three TabControls: mainTabs, detailTabs and unitTabs. Each TabPage field
    /// below belongs to one of them.
    /// </summary>
    private TabControl mainTabs;
    private TabPage generalTab;
    private TabPage materialTab;
    private TabPage surfaceTab;
    private TabControl detailTabs;
    private TabPage detailPageTab;
    private GroupBox shellGroup;
    private Panel shellPanel;
    private Panel shellSidePanel;
    private GroupBox frameGroup;
    private Panel framePanel;
    private Panel frameSidePanel;
    /// <summary>
    /// ColumnHeader objects define ListView columns, and this class has two ListView-related groups
    /// of them. Column order in a ListView follows the order in which the headers are added, not
    /// the order of these fields.
    /// </summary>
    private ColumnHeader listColumn1;
    private ColumnHeader listColumn2;
    private ColumnHeader listColumn3;
    private ColumnHeader listColumn4;
    private ColumnHeader listColumn5;
    private ColumnHeader listColumn6;
    private ColumnHeader listColumn7;
    private ColumnHeader lengthColumn;
    private ColumnHeader heightColumn;
    private ColumnHeader depthColumn;
    private ColumnHeader listColumn11;
    private ColumnHeader listColumn12;
    /// <summary>
    /// Controls declared internal, like this one, can be reached by any code in the same assembly.
    /// Renaming or retyping them can break callers outside this class. Private controls can be used
    /// only inside the class.
    /// </summary>
    internal TemperatureUserControl inletTempControl;
    internal TemperatureUserControl outletTempControl;
    internal TemperatureUserControl tubeTempControl;
    internal TemperatureUserControl shellTempControl;
    internal MassFlowUserControl tubeMassFlowControl;
    internal MassFlowUserControl shellMassFlowControl;
    internal VolumeFlowUserControl tubeVolumeFlowControl;
    internal VolumeFlowUserControl shellVolumeFlowControl;
    /// <summary>
    /// A ListView whose rows are made of items and subitems. Subitems are matched to ColumnHeader
    /// objects by position.
    /// </summary>
    internal ListView modelList;
    /// <summary>
    /// These combo boxes have names that match plateThicknessBindingList and plateMatlBindingList,
    /// but the declarations alone do not bind them to those lists.
    /// </summary>
    internal BindableComboBox plateThicknessGroup;
    internal BindableComboBox plateMatlGroup;
    private TabControl unitTabs;
    private TabPage tabFlow;
    private Panel unitPanel;
    private TabPage secondaryUnitTab;
    private Panel fifthRowRightPanel;
    private Label fifthRowRightLabel;
    private Panel fifthRowLeftPanel;
    private Label fifthRowLeftLabel;
    /// <summary>
    /// A CustomTextBox pair for a primary and a secondary value. The field types say nothing about
    /// how the two values relate.
    /// </summary>
    private CustomTextBox primaryValueEditor;
    private CustomTextBox secondaryValueEditor;
    private LengthUserControl pipeLengthControl;
    private LengthUserControl pipeDiameterControl;
    internal MassFlowUserControl feedMassFlowControl;
    internal MassFlowUserControl productMassFlowControl;
    internal VolumeFlowUserControl feedVolumeFlowControl;
    internal VolumeFlowUserControl productVolumeFlowControl;
    internal MassUserControl tubeMassControl;
    internal MassUserControl shellMassControl;
    internal PressureUserControl tubePressureControl;
    internal PressureUserControl shellPressureControl;
    internal PressureUserControl inletPressureControl;
    internal PressureUserControl outletPressureControl;
    internal LengthUserControl tubeLengthControl;
    internal LengthUserControl shellLengthControl;
    internal LengthUserControl baffleLengthControl;
    internal LengthUserControl nozzleLengthControl;
    internal LengthUserControl flangeLengthControl;
    internal LengthUserControl gasketLengthControl;
    private Label titleLabel;
    private Label shellLengthLabel;
    private GroupBox energyGroup;
    internal BindableComboBox energyUnitGroup;
    private Label energyLabel;
    internal EnergyUserControl energyControl;
    private Label volumeLabel;
    private Label timeLabel;
    private Label massLabel;
    internal VolumeUserControl volumeControl;
    internal TimeUserControl timeControl;
    internal MassUserControl massControl;
    private LengthUserControl inletLengthControl;
    private LengthUserControl outletLengthControl;
    internal MassUserControl weightControl;
    internal LengthUserControl coverLengthControl;
    internal LengthUserControl coverWidthControl;
    private LengthUserControl coverHeightControl;
    internal LengthUserControl frameLengthControl;
    internal LengthUserControl frameWidthControl;
    internal LengthUserControl supportLengthControl;
    internal LengthUserControl supportWidthControl;
    private BindableComboBox frameUnitGroup;
    private CustomTextBox frameValueEditor;
    private CustomTextBox supportValueEditor;
    private Panel pressurePanel;
    /// <summary>
    /// Eight PressureUserControl fields in a row for design, operating, test, vacuum, max, min,
    /// surge and relief pressures. They differ only in name here.
    /// </summary>
    internal PressureUserControl designPressureControl;
    internal PressureUserControl operatingPressureControl;
    internal PressureUserControl testPressureControl;
    internal PressureUserControl vacuumPressureControl;
    private Label pressureLabel;
    internal PressureUserControl maxPressureControl;
    internal TemperatureUserControl maxTemperatureControl;
    internal PressureUserControl minPressureControl;
    private Panel temperaturePanel;
    internal PressureUserControl surgePressureControl;
    internal PressureUserControl relievePressureControl;
    internal PressureUserControl hydroPressureControl;
    internal PressureUserControl leakPressureControl;
    private Label leakLabel;
    internal PressureUserControl leakTestPressureControl;
    internal TemperatureUserControl designTemperatureControl;
    internal PressureUserControl startPressureControl;
    private TabPage dimensionsTab;
    private SplitContainer dimensionsSplit;
    /// <summary>
    /// Plain TextBox text is a string, so any numbers shown in it must be formatted and parsed by
    /// the code that uses it.
    /// </summary>
    internal TextBox dimensionsTextBox;
    /// <summary>
    /// Eight FieldControl fields. Seven match the names of the Pricing2 sources: Model, Location,
    /// Thickness, Surface, Color, Gasket and Fitting. DiameterField has no Pricing2 field with a
    /// matching name, and MaterialSource has no matching FieldControl.
    /// </summary>
    private FieldControl ModelField;
    private FieldControl LocationField;
    private FieldControl ThicknessField;
    private FieldControl SurfaceField;
    private FieldControl ColorField;
    private FieldControl GasketField;
    private FieldControl FittingField;
    private FieldControl DiameterField;
    /// <summary>
    /// Fifteen NumericTextBox fields numbered 1 to 15, from dimensionValue1 through
    /// dimensionValue15. They are separate fields, not an array, so code that handles all of them
    /// must name each one.
    /// </summary>
    internal NumericTextBox dimensionValue1;
    internal NumericTextBox dimensionValue2;
    internal NumericTextBox dimensionValue3;
    internal NumericTextBox dimensionValue4;
    internal NumericTextBox dimensionValue5;
    internal NumericTextBox dimensionValue6;
    internal NumericTextBox dimensionValue7;
    internal NumericTextBox dimensionValue8;
    internal NumericTextBox dimensionValue9;
    internal NumericTextBox dimensionValue10;
    internal NumericTextBox dimensionValue11;
    internal NumericTextBox dimensionValue12;
    internal NumericTextBox dimensionValue13;
    internal NumericTextBox dimensionValue14;
    internal NumericTextBox dimensionValue15;
    private Label dimensionLabel;
    private ActionButton dimensionGrid;
    private GroupBox weldGroup;
    internal BindableComboBox alphaBox;
    private LengthUserControl weldLengthControl;
    private GroupBox gasketGroup;
    internal BindableComboBox betaBox;
    private LengthUserControl gasketWidthControl;
    private GroupBox bellGroup;
    internal BindableComboBox bellUnitGroupA;
    internal BindableComboBox bellUnitGroupB;
    private LengthUserControl bellLengthControl;
    private LengthUserControl bellWidthControl;
    private LengthUserControl bellHeightControl;
    private LengthUserControl bellDepthControl;
    /// <summary>
    /// A ContextMenuStrip holding copy and paste items. It appears only for controls whose
    /// ContextMenuStrip property is set to it.
    /// </summary>
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem copyMenuItem;
    private ToolStripMenuItem pasteMenuItem;
    private ActionButton notesGrid;
    /// <summary>
    /// A RichTextBox keeps both plain Text and formatted Rtf. Reading Text drops the formatting.
    /// </summary>
    private RichTextBox notesTextBox;
    private ColumnHeader notesColumn;
    private Panel notesPanel;
    private Panel notesSidePanel;
    internal BindableComboBox notesUnitGroup;
    private Label notesLabel;
    private Panel noteDetailPanel;
    private Label noteDetailLabel;
    internal BindableComboBox noteDetailUnitGroup;
    private Label noteTitleLabel;
    private TabPage modelTab;
    private GroupBox boltAssyGroupBox;
    private Label modelLabelA;
    private Label modelLabelB;
    private Label modelLabelC;
    private BindableComboBox modelUnitGroupA;
    private BindableComboBox modelUnitGroupB;
    private BindableComboBox modelUnitGroupC;
    private GroupBox modelSubGroup;
    private Label modelSubLabelA;
    private Label modelSubLabelB;
    private Label modelSubLabelC;
    private BindableComboBox footPadSurfaceColorGroup;
    private BindableComboBox footPadSurfaceTypeGroup;
    private BindableComboBox deltaBox;
    private GroupBox rollerAssyGroupBox;
    private VolumeUserControl volumeInputControl;
    private Label volumeLabelA;
    private Label volumeLabelB;
    private Label volumeLabelC;
    private BindableComboBox paintSurfaceColorGroup;
    private BindableComboBox paintSurfaceTypeGroup;
    private GroupBox heatGroup;
    /// <summary>
    /// Checkboxes here and in the flow groups below hold a bool Checked value, or a three-way
    /// CheckState when ThreeState is enabled.
    /// </summary>
    private CheckBox heatCheckBox;
    private Label heatLabelA;
    private Label heatLabelB;
    private BindableComboBox epsilonBox;
    private LengthUserControl heatLengthControl;
    private GroupBox flowGroup;
    private CheckBox flowCheckBox;
    internal LengthUserControl flowLengthControl;
    internal BindableComboBox flowUnitGroupA;
    internal BindableComboBox flowUnitGroupB;
    internal BindableComboBox flowUnitGroupC;
    private GroupBox flowSubGroup;
    private CheckBox flowSubCheckBox;
    internal LengthUserControl flowSubLengthControl;
    private BindableComboBox flowSubUnitGroupA;
    internal BindableComboBox flowSubUnitGroupB;
    private GroupBox pressureGroup;
    internal LengthUserControl pressureLengthControlA;
    internal LengthUserControl pressureLengthControlB;
    private GroupBox pressureSubGroup;
    internal BindableComboBox frameSupportTypeGroup;
    private BindableComboBox frameSupportSurfaceColorGroup;
    private BindableComboBox frameSupportSurfaceTypeGroup;
    private LengthUserControl pressureLengthControlC;
    private GroupBox heatTransferGroup;
    internal BindableComboBox frameSurfaceColorGroup;
    internal BindableComboBox frameSurfaceTypeGroup;
    internal BindableComboBox framePressureClassGroup;
    internal BindableComboBox etaBox;
    internal BindableComboBox frameSupportMatlGroup;
    internal BindableComboBox boltAssyMatlGroup;
    internal BindableComboBox heatTransferUnitGroup7;
    internal BindableComboBox boltDiameterGroup;
    internal BindableComboBox boltAssySurfaceTypeGroup;
    private TabPage heatTransferTab;
    private Label heatTransferLabel1;
    private Label heatTransferLabel2;
    private Label heatTransferLabel3;
    private Label heatTransferLabel4;
    private Label heatTransferLabel5;
    /// <summary>
    /// The heat-transfer tab mixes unit-aware user controls for heat coefficient, area, heat unit,
    /// temperature interval and resistance with plain CustomTextBox editors.
    /// </summary>
    internal HeatCoefficientUserControl heatCoefficientControlA;
    internal AreaUserControl areaControl;
    internal HeatCoefficientUserControl heatCoefficientControlB;
    internal HeatUnitUserControl heatUnitControl;
    internal TemperatureIntervalUserControl temperatureIntervalControl;
    internal CustomTextBox foulingValueEditor;
    internal HxResistanceUserControl foulingResistanceControl;
    internal CustomTextBox descriptionLabel;
    internal HxResistanceUserControl resistanceControl;
    private Label resistanceLabelA;
    private Label resistanceLabelB;
    private TemperatureUserControl approachTemperatureControl;
    private TemperatureUserControl pinchTemperatureControl;
    private Label approachLabelA;
    private Label approachLabelB;
    private Label approachLabelC;
    private Panel thirdRowRightPanel;
    private Label thirdRowRightLabel;
    internal CustomTextBox viscosityValueEditor;
    internal HeatCoefficientUserControl viscosityHeatControl;
    internal ViscosityUserControl viscosityControl;
    internal CustomTextBox viscosityValueEditorB;
    private Label viscosityNoteLabel;
    private Panel thirdRowLeftPanel;
    private Label thirdRowLeftLabel;
    internal CustomTextBox velocityValueEditor;
    internal ViscosityUserControl velocityViscosityControl;
    internal CustomTextBox velocityValueEditorB;
    private HeatCoefficientUserControl velocityHeatControl;
    private TabPage tabNozzles;
    private Label velocityFieldLabel1;
    private Label velocityFieldLabel2;
    private Label velocityFieldLabel3;
    private Label velocityFieldLabel4;
    private Label velocityFieldLabel5;
    private Label velocityFieldLabel6;
    private Label velocityFieldLabel7;
    private Label velocityFieldLabel8;
    private Label velocityFieldLabel9;
    private Panel flowVelocityPanel;
    /// <summary>
    /// Nine VelocityUserControl fields, lettered A to I, are interleaved with distance and pressure
    /// controls in the flow velocity panel.
    /// </summary>
    internal VelocityUserControl flowVelocityControlA;
    internal LengthUserControl flowDistanceControl;
    internal VelocityUserControl flowVelocityControlB;
    internal PressureUserControl flowPressureControlA;
    internal PressureUserControl flowPressureControlB;
    internal VelocityUserControl flowVelocityControlC;
    internal LengthUserControl flowDistanceControlB;
    internal VelocityUserControl flowVelocityControlD;
    private Label flowVelocityLabel;
    private Panel flowVelocitySidePanel;
    internal VelocityUserControl flowVelocityControlE;
    internal LengthUserControl flowDistanceControlC;
    internal VelocityUserControl flowVelocityControlF;
    internal PressureUserControl flowPressureControlC;
    internal VelocityUserControl flowVelocityControlG;
    internal PressureUserControl flowPressureControlD;
    internal VelocityUserControl flowVelocityControlH;
    internal LengthUserControl flowDistanceControlD;
    internal VelocityUserControl flowVelocityControlI;
    private Label flowNoteLabel;
    private VelocityUserControl nozzleVelocityControl;
    private GroupBox nozzleGroup;
    /// <summary>
    /// Nozzle controls repeat the area, heat-unit, resistance, temperature-interval and
    /// heat-coefficient types used on the heat-transfer tab, as separate instances.
    /// </summary>
    internal AreaUserControl nozzleAreaControl;
    internal HeatUnitUserControl nozzleHeatUnitControl;
    private Label nozzleLabel1;
    private Label nozzleLabel2;
    private Label nozzleLabel3;
    private Label nozzleLabel4;
    private Label nozzleLabel5;
    private Label nozzleLabel6;
    private Label nozzleLabel7;
    internal CustomTextBox nozzleValueEditor;
    internal HxResistanceUserControl nozzleResistanceControl;
    internal TemperatureIntervalUserControl nozzleTemperatureIntervalControl;
    internal HeatCoefficientUserControl nozzleHeatControlA;
    internal HeatCoefficientUserControl nozzleHeatControlB;
    private Label nozzleFieldLabel1;
    private Label nozzleFieldLabel2;
    private Label nozzleFieldLabel3;
    private Label nozzleFieldLabel4;
    private Label nozzleFieldLabel5;
    private ColumnHeader flowColumn;
    private ColumnHeader nozzleColumn2;
    private TabPage summaryTab;
    private TextBox summaryTextBox;
    private ComboBox plateComboBox;
    private CheckBox optionCheckD;
    private CheckBox optionCheckE;
    private CheckBox optionCheckF;
    private CheckBox optionCheckG;
    private CheckBox optionCheckH;
    private Label priceLabel;
    /// <summary>
    /// A NumericUpDown holds a decimal Value that is kept within Minimum and Maximum, which default
    /// to 0 and 100. Setting Value to 150 with those defaults throws ArgumentOutOfRangeException.
    /// </summary>
    private NumericUpDown summaryNumericInput;
    private TextBox summaryTextBoxB;
    private TextBox summaryTextBoxC;
    private TextBox summaryTextBoxD;
    private ComboBox shellComboBox;
    private TextBox summaryTextBoxE;
    private ComboBox frameComboBox;
    /// <summary>
    /// Three NumericTextBox fields for summary values, separate from the fifteen dimension fields.
    /// </summary>
    internal NumericTextBox summaryValue1;
    internal NumericTextBox summaryValue2;
    internal NumericTextBox summaryValue3;
    private ColumnHeader summaryColumn1;
    private ColumnHeader pressureColumn;
    private ColumnHeader humidityColumn;
    private ColumnHeader capacityColumn;
    private ColumnHeader outletColumn;
    private ColumnHeader inletColumn;
    private ColumnHeader notesColumn2;
    private TabPage optionsTab;
    private TextBox noteTextBox;
    private Label noteLabel;
    private Label optionsLabel2;
    private CheckBox optionCheckI;
    private Label optionsLabel3;
    private TextBox fieldTextBoxG;
    private TextBox fieldTextBoxH;
    private TextBox fieldTextBoxI;
    private TextBox fieldTextBoxJ;
    private Label fieldLabelK;
    private Label fieldLabelL;
    private CheckBox optionCheckM;
    private CheckBox optionCheckN;
    private CheckBox optionCheckO;
    private CheckBox optionCheckP;
    /// <summary>
    /// Four NumericUpDown inputs on the options tab, each with its own Minimum, Maximum and
    /// Increment.
    /// </summary>
    private NumericUpDown optionsNumericInput1;
    private NumericUpDown optionsNumericInput2;
    private NumericUpDown optionsNumericInput3;
    private NumericUpDown optionsNumericInput4;
    private TextBox optionsTextBox6;
    private CheckBox asmeOptionCheck;
    /// <summary>
    /// Plain ComboBox fields, unlike the BindableComboBox fields above. Their items come from Items
    /// or DataSource on each box itself.
    /// </summary>
    private ComboBox choiceComboW;
    private ComboBox choiceComboX;
    /// <summary>
    /// Declared as the IHxModelSource interface, so any implementation can be assigned. It is null
    /// until then.
    /// </summary>
    private IHxModelSource optionsSelection;
    /// <summary>
    /// A ReadOnlyCollection blocks changes made through it but wraps the list it was built from.
    /// Changes made to that list directly still show through this field.
    /// </summary>
    private ReadOnlyCollection<EditableField> fieldList;

    #endregion
}
