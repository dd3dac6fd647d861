/*
 * Declares the fields of ExchangerDataForm, a form that derives from CustomForms.PersistStateForm.
 * Only fields are declared, so each one starts at its type's default value (null, false or 0)
 * until code of this class assigns it. The fields fall into three groups: working state such as
 * the specifications, the Pricing objects and the grid position; BindingList fields that hold
 * lists of choices; and the tabbed controls of the form. The class is partial, so every
 * declaration of ExchangerDataForm shares these fields, and none of them may be declared a second
 * time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

public partial class ExchangerDataForm
    : CustomForms.PersistStateForm
{
    #region Private Data Members
    
    /// <summary>
    /// A compile-time constant, so it cannot change with the unit system or at run time. Default
    /// string equality is ordinal and case-sensitive, so text compared with it must match exactly,
    /// spacing and punctuation included.
    /// </summary>
    private const String OxiraneEsterLabel = "S1 - 2 comp. Oxirane Ester";
    
    /// <summary>
    /// No initializer, so this keeps the default value of CalculationResult3 until code of the
    /// class assigns it.
    /// </summary>
    private CalculationResult3 editorState;

    /// <summary>
    /// designInput and rightSelection have the same type, ExchangerSpecification, but they are
    /// separate fields. Assigning a new value to one does not assign the other.
    /// </summary>
    private ExchangerSpecification designInput;

    private ExchangerSpecification rightSelection;

    /// <summary>
    /// Starts as false, the default for a Boolean field with no initializer. If code sets it to
    /// true around a batch of changes and an exception skips the reset, it stays true until
    /// something assigns it again.
    /// </summary>
    private Boolean isUpdating;

    /// <summary>
    ///     Current selected unit-of-measurements.
    /// </summary>
    private Measurements.UnitSystems.UnitSystem unitSystem;

    /// <summary>
    ///     All controls.
    /// </summary>
    private System.Collections.Generic.IList<Control> controlList;

    /// <summary>
    /// Typed as List&lt;Control&gt; rather than IList&lt;Control&gt;, so List-only members such as
    /// AddRange, Sort and FindAll are available on it.
    /// </summary>
    private List<Control> controlList2;

    /// <summary>
    /// Typed ModelOutput and left uninitialized, so it holds that type's default value until
    /// assigned.
    /// </summary>
    private ModelOutput changeTracker;

    /// <summary>
    /// When used as a row index into controlGrid, this must stay between 0 and
    /// controlGrid.GetLength(0) - 1. Outside that range, element access throws
    /// IndexOutOfRangeException.
    /// </summary>
    private Int32 gridRow;

    /// <summary>
    /// When used as a column index into controlGrid, this must stay between 0 and
    /// controlGrid.GetLength(1) - 1. Outside that range, element access throws
    /// IndexOutOfRangeException.
    /// </summary>
    private Int32 gridColumn;

    /// <summary>
    /// A rectangular array, so every row has the same number of columns. Slots with no control stay
    /// null and must be checked before use. For example, a 3 by 4 grid takes row indices 0 to 2 and
    /// column indices 0 to 3.
    /// </summary>
    private Control[,] controlGrid;

    /// <summary>
    /// Written in full because no using directive here imports HxData.Model, and the type shares
    /// the name Model with its namespace. The other HxData.Model types below are written in full
    /// for the same reason.
    /// </summary>
    private HxData.Model.Model selectedModel;
    
    /// <summary>
    /// baseUnits and displayUnits are both Pricing. They are independent fields, so setting one
    /// leaves the other at whatever value it already held.
    /// </summary>
    private Pricing baseUnits;
    
    private Pricing displayUnits;
    
    private HxData.Model.ProductionLocation productionLocation;
    
    /// <summary>
    /// lengthUnit, diameterRules, pressureRules, pressureUnit, flangeRules and flowUnit are all
    /// typed Pricing, whatever their names suggest. What each one can be used for is fixed by that
    /// type's members.
    /// </summary>
    private Pricing lengthUnit;
    
    private Pricing diameterRules;
    
    private Pricing pressureRules;
    
    private Pricing pressureUnit;
    
    private Pricing flangeRules;
    
    private Pricing flowUnit;

    /// <summary>
    /// Declared as the interface IAmountInput, so it can hold any type that implements it. Code
    /// that reads it can reach only the members the interface declares.
    /// </summary>
    private IAmountInput flowRates;
    
    // Binding Lists
    private BindingList<HxData.Model.MetalMatlCode> plateMatlBindingList;
    /// <summary>
    /// BindingList raises ListChanged when items are added, removed or reset. A control bound to
    /// the list follows those changes; replacing the field with a new list does not rebind that
    /// control.
    /// </summary>
    private BindingList<HxData.Model.PlateThickness> plateThicknessBindingList;
    /// <summary>
    /// Each field gets its own list even where the item type is the same. Two combo boxes bound to
    /// one list in the same BindingContext share a CurrencyManager, so picking a value in one would
    /// move the other.
    /// </summary>
    private BindingList<HxData.Model.MetalMatlCode> shellMatlBindingList;
    /// <summary>
    /// Fields of the same item type are still separate variables. They stay independent only if
    /// each is given its own BindingList instance; assigning one instance to two fields makes them
    /// share contents and any bound position.
    /// </summary>
    private BindingList<HxData.Model.MetalMatlCode> frameMatlBindingList;
    private BindingList<HxData.Model.MetalMatlCode> lowerGuideBarMatlBindingList;
    private BindingList<HxData.Model.MetalMatlCode> upperGuideBarMatlBindingList;
    private BindingList<HxData.Model.MetalMatlCode> frameSupportMatlBindingList;
    private BindingList<HxData.Model.MetalMatlCode> leftCoverPlateMatlBindingList;
    private BindingList<HxData.Model.MetalMatlCode> rightCoverPlateMatlBindingList;
    /// <summary>
    /// The two gasket sides use two GasketMatlCode lists, so a choice on side 1 and a choice on
    /// side 2 are held apart.
    /// </summary>
    private BindingList<HxData.Model.GasketMatlCode> side1GasketMatlBindingList;
    private BindingList<HxData.Model.GasketMatlCode> side2GasketMatlBindingList;
    /// <summary>
    /// Eight SurfaceTypeCode lists follow, running from surfaceTypeBindingList to
    /// paintSurfaceTypeBindingList. Each must be filled on its own, because items added to one do
    /// not appear in another.
    /// </summary>
    private BindingList<HxData.Model.SurfaceTypeCode> surfaceTypeBindingList;
    private BindingList<HxData.Model.SurfaceTypeCode> frameSurfaceTypeBindingList;
    private BindingList<HxData.Model.SurfaceTypeCode> frameSupportSurfaceTypeBindingList;
    private BindingList<HxData.Model.SurfaceTypeCode> footPadSurfaceTypeBindingList;
    private BindingList<HxData.Model.SurfaceTypeCode> lowerGuideBarSurfaceTypeBindingList;
    private BindingList<HxData.Model.SurfaceTypeCode> upperGuideBarSurfaceTypeBindingList;
    private BindingList<HxData.Model.SurfaceTypeCode> boltAssySurfaceTypeBindingList;
    private BindingList<HxData.Model.SurfaceTypeCode> paintSurfaceTypeBindingList;
    /// <summary>
    /// Seven SurfaceColorCode lists follow. The guide bar lists in this group have Assy in their
    /// names, while the guide bar surface type lists above do not, so a search must use each exact
    /// name.
    /// </summary>
    private BindingList<HxData.Model.SurfaceColorCode> surfaceColorCodeBindingList;
    private BindingList<HxData.Model.SurfaceColorCode> frameSurfaceColorCodeBindingList;
    private BindingList<HxData.Model.SurfaceColorCode> frameSupportSurfaceColorCodeBindingList;
    private BindingList<HxData.Model.SurfaceColorCode> footPadSurfaceColorCodeBindingList;
    private BindingList<HxData.Model.SurfaceColorCode> upperGuideBarAssySurfaceColorCodeBindingList;
    private BindingList<HxData.Model.SurfaceColorCode> lowerGuideBarAssySurfaceColorCodeBindingList;
    private BindingList<HxData.Model.SurfaceColorCode> paintSurfaceColorCodeBindingList;
    /// <summary>
    /// Three more MetalMatlCode lists, for bolt, roller and foot pad material. They are declared
    /// apart from the first metal group but follow the same one-list-per-field rule.
    /// </summary>
    private BindingList<HxData.Model.MetalMatlCode> boltAssyMatlBindingList;
    private BindingList<HxData.Model.MetalMatlCode> rollerAssyMatlBindingList;
    private BindingList<HxData.Model.MetalMatlCode> footPadMatlBindingList;
    /// <summary>
    /// boltDiameterBindingList, framePressureClassBindingList and frameSupportTypeCodeBindingList
    /// are the only lists of their item types in this class.
    /// </summary>
    private BindingList<HxData.Model.BoltDiameterCode> boltDiameterBindingList;
    private BindingList<HxData.Model.PressureClassCode> framePressureClassBindingList;
    private BindingList<HxData.Model.SupportTypeCode> frameSupportTypeCodeBindingList;
    /// <summary>
    /// Plate and shell reducers use separate lists for the same reason: a selection on one side
    /// must not move the other.
    /// </summary>
    private BindingList<HxData.Model.ModularFittings> PlateReducerBindingList;
    /// <summary>
    /// Both reducer list names begin with a capital letter, unlike the other binding-list fields.
    /// C# names are case-sensitive, so every reference must match that casing exactly.
    /// </summary>
    private BindingList<HxData.Model.ModularFittings> ShellReducerBindingList;

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    ///     Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    
    /// <summary>
    ///     Main Tab Control
    /// </summary>
    private TabControl mainTabs;

    /// <summary>
    /// The order of these TabPage fields does not set the order of the tabs. The order in which
    /// pages are added to a TabControl's TabPages collection decides that.
    /// </summary>
    private TabPage generalTab;

    private TabPage geometryTab;
    
    private TabPage materialTab;
    
    /// <summary>
    /// A second TabControl. A control belongs to one parent at a time, so adding a page to it takes
    /// that page out of any TabControl that held it before.
    /// </summary>
    private TabControl detailTabs;
    
    private TabPage detailTab;
    
    private GroupBox sizeGroup;

    /// <summary>
    /// The row panels act as containers. A child control's Location is measured from the top-left
    /// corner of its panel, not from the form, so moving a panel moves all of its children.
    /// </summary>
    private Panel row0LeftPanel;

    private Panel row0RightPanel;

    private GroupBox pressureGroup;

    private Panel pressurePanel;
    
    private Panel pressureDetailPanel;

    /// <summary>
    /// A ListView row's sub-items are matched to headers by position in the Columns collection.
    /// Reordering these headers when they are added shifts which value shows under which heading.
    /// </summary>
    private ColumnHeader headerCode;

    private ColumnHeader headerDescription;

    private ColumnHeader headerUnit;

    private ColumnHeader headerMin;

    private ColumnHeader headerMax;

    private ColumnHeader headerNominal;

    private ColumnHeader headerTolerance;

    private ColumnHeader headerStatus;

    private ColumnHeader headerNote;

    /// <summary>
    /// Named flowColumn rather than with the header prefix its neighbours use. Its position among
    /// the ListView columns still comes from the order in which it is added.
    /// </summary>
    private ColumnHeader flowColumn;

    private ColumnHeader headerRevision;

    private ColumnHeader headerDate;
    
    /// <summary>
    /// Internal, so this control can be read or set from elsewhere in the assembly, not only from
    /// this form.
    /// </summary>
    internal CustomCommon.Conversion.TemperatureUserControl inletTemperature;
    
    internal CustomCommon.Conversion.TemperatureUserControl outletTemperature;
    
    internal CustomCommon.Conversion.TemperatureUserControl designTemperature;

    internal CustomCommon.Conversion.TemperatureUserControl minimumTemperature;

    internal CustomCommon.Conversion.MassFlowUserControl inletMassFlow;

    internal CustomCommon.Conversion.MassFlowUserControl outletMassFlow;

    internal CustomCommon.Conversion.VolumeFlowUserControl inletVolumeFlow;

    internal CustomCommon.Conversion.VolumeFlowUserControl outletVolumeFlow;

    /// <summary>
    /// Internal rather than private, so other types in the same assembly can reach this list
    /// directly. Renaming it or narrowing its access breaks any such use.
    /// </summary>
    internal ListView ItemList;
    
    internal ComboBoxHost designPressureValue;

    /// <summary>
    /// Typed ComboBoxHost despite the Label in its name, so it offers that type's members and not
    /// those of a Label.
    /// </summary>
    internal ComboBoxHost TitleLabel;

    /// <summary>
    /// A third TabControl, separate from mainTabs and detailTabs. Each of the three keeps its own
    /// SelectedIndex, so changing the tab in one leaves the others as they are.
    /// </summary>
    private TabControl settingsTabs;

    private TabPage processTab;

    private Panel processPanel;

    private TabPage auxiliaryTab;

    private Panel auxiliaryPanel;

    private Label auxiliaryLabel;

    private Panel row4LeftPanel;

    private Label summaryLabel;

    private CaptionLabel flowInput;

    private CaptionLabel pressureInput;

    /// <summary>
    /// Private, unlike most of the unit controls here, so only code inside ExchangerDataForm can
    /// reach it. The same holds for shellLengthInput and the other private unit controls.
    /// </summary>
    private CustomCommon.Conversion.LengthUserControl tubeLengthInput;

    private CustomCommon.Conversion.LengthUserControl shellLengthInput;

    internal CustomCommon.Conversion.MassFlowUserControl feedMassFlow;

    internal CustomCommon.Conversion.MassFlowUserControl productMassFlow;

    internal CustomCommon.Conversion.VolumeFlowUserControl feedVolumeFlow;

    internal CustomCommon.Conversion.VolumeFlowUserControl productVolumeFlow;

    internal CustomCommon.Conversion.MassUserControl feedMass;

    internal CustomCommon.Conversion.MassUserControl productMass;

    internal CustomCommon.Conversion.PressureUserControl shellInletPressure;

    internal CustomCommon.Conversion.PressureUserControl shellOutletPressure;

    internal CustomCommon.Conversion.PressureUserControl tubeInletPressure;

    internal CustomCommon.Conversion.PressureUserControl tubeOutletPressure;

    /// <summary>
    /// Six LengthUserControl fields in three length and width pairs, for frame, gasket and cover.
    /// All of them are internal.
    /// </summary>
    internal CustomCommon.Conversion.LengthUserControl frameLength;

    internal CustomCommon.Conversion.LengthUserControl frameWidth;

    internal CustomCommon.Conversion.LengthUserControl gasketLength;

    internal CustomCommon.Conversion.LengthUserControl gasketWidth;

    internal CustomCommon.Conversion.LengthUserControl coverLength;

    internal CustomCommon.Conversion.LengthUserControl coverWidth;

    private Label designLabel;

    private Label materialLabel;

    private GroupBox nozzleGroup;

    internal ComboBoxHost nozzleDiameter;

    private Label nozzleNoteLabel;

    /// <summary>
    /// The only EnergyUserControl field in the class.
    /// </summary>
    internal CustomCommon.Conversion.EnergyUserControl duty;

    private Label dutyLabel;

    private Label areaLabel;

    private Label timeLabel;

    internal CustomCommon.Conversion.VolumeUserControl volume;
    
    internal CustomCommon.Conversion.TimeUserControl residenceTime;

    internal CustomCommon.Conversion.MassUserControl weight;

    private CustomCommon.Conversion.LengthUserControl nozzleLength;

    private CustomCommon.Conversion.LengthUserControl nozzleOffset;

    internal CustomCommon.Conversion.MassUserControl sideWeight;

    internal CustomCommon.Conversion.LengthUserControl headLength;

    internal CustomCommon.Conversion.LengthUserControl headOffset;

    private CustomCommon.Conversion.LengthUserControl flangeLength;

    internal CustomCommon.Conversion.LengthUserControl baffleSpacing;

    internal CustomCommon.Conversion.LengthUserControl baffleCut;

    internal CustomCommon.Conversion.LengthUserControl tubeSpacing;

    internal CustomCommon.Conversion.LengthUserControl tubePitch;
    
    /// <summary>
    /// A ComboBoxHost even though it holds a count. It is private, while most ComboBoxHost fields
    /// here are internal.
    /// </summary>
    private ComboBoxHost tubeCount;

    private CaptionLabel shellSideRate;

    private CaptionLabel tubeSideRate;

    private Panel ratingPanel;

    internal CustomCommon.Conversion.PressureUserControl ratingPressureInlet;

    internal CustomCommon.Conversion.PressureUserControl ratingPressureOutlet;

    internal CustomCommon.Conversion.PressureUserControl testPressure;

    internal CustomCommon.Conversion.PressureUserControl burstPressure;

    private Label pressureLabel;

    internal CustomCommon.Conversion.PressureUserControl vacuumPressure;

    internal CustomCommon.Conversion.TemperatureUserControl testTemperature;

    internal CustomCommon.Conversion.PressureUserControl ambientPressure;

    private Panel pressureRatingPanel;

    internal CustomCommon.Conversion.PressureUserControl maxPressure;

    internal CustomCommon.Conversion.PressureUserControl minPressure;

    internal CustomCommon.Conversion.PressureUserControl reliefPressure;

    internal CustomCommon.Conversion.PressureUserControl setPressure;

    private Label setLabel;

    internal CustomCommon.Conversion.PressureUserControl openPressure;

    internal CustomCommon.Conversion.TemperatureUserControl maxTemperature;

    internal CustomCommon.Conversion.PressureUserControl closePressure;
    
    private TabPage notesTab;

    private SplitContainer notesSplit;

    /// <summary>
    /// A TextBox limits typed input to MaxLength, 32767 characters by default. Text assigned from
    /// code is not cut to that limit.
    /// </summary>
    internal TextBox notesText;

    /// <summary>
    /// Eight NozzleLabel fields follow. Two of them are named boltGrid and coverGrid, but they have
    /// the same NozzleLabel type as the fitting pickers.
    /// </summary>
    private NozzleLabel fittingPickerOne;

    private NozzleLabel fittingPickerTwo;

    private NozzleLabel fittingPickerThree;

    private NozzleLabel fittingPickerFour;

    private NozzleLabel boltGrid;

    private NozzleLabel fittingPickerSix;

    private NozzleLabel coverGrid;

    private NozzleLabel fittingPickerEight;
    
    /// <summary>
    /// ImperialResistanceBox and MetricResistanceBox start with a capital letter, unlike the other
    /// NumericTextBox fields. References must match that casing.
    /// </summary>
    internal NumericTextBox ImperialResistanceBox;
     
    internal NumericTextBox areaResult;
     
    internal NumericTextBox tubeResult;
     
    internal NumericTextBox shellResult;
     
    internal NumericTextBox pressureResult;
     
    internal NumericTextBox temperatureResult;
     
    internal NumericTextBox velocityResult;
     
    internal NumericTextBox dropResult;
     
    internal NumericTextBox fouling1Result;
     
    internal NumericTextBox fouling2Result;
     
    internal NumericTextBox MetricResistanceBox;
    
    internal NumericTextBox lmtdResult;
     
    internal NumericTextBox correctionResult;
     
    internal NumericTextBox reynoldsResult;
     
    internal NumericTextBox prandtlResult;
    
    private Label resultLabel;

    /// <summary>
    /// resultStatus and messageStatus are the two ActionButton fields. They are independent
    /// controls.
    /// </summary>
    private ActionButton resultStatus;
    
    private GroupBox clearanceGroup;
    
    internal ComboBoxHost LabelOne;

    private CustomCommon.Conversion.LengthUserControl clearanceLength;

    private GroupBox flowGroup;

    internal ComboBoxHost LabelTwo;

    private CustomCommon.Conversion.LengthUserControl flowLength;

    private GroupBox cornerGroup;
    
    internal ComboBoxHost cornerRadius;

    internal ComboBoxHost LabelThree;

    private CustomCommon.Conversion.LengthUserControl cornerHeight;

    private CustomCommon.Conversion.LengthUserControl cornerWidth;
    
    private CustomCommon.Conversion.LengthUserControl edgeLength;

    private CustomCommon.Conversion.LengthUserControl edgeOffset;

    /// <summary>
    /// A ContextMenuStrip opens on right-click only over controls whose ContextMenuStrip property
    /// refers to it. Declaring the field alone attaches it to nothing.
    /// </summary>
    private ContextMenuStrip contextMenu;

    /// <summary>
    /// A ToolStripMenuItem does its work through its Click event. With no handler attached,
    /// choosing the item does nothing.
    /// </summary>
    private ToolStripMenuItem copyMenuItem;

    private ToolStripMenuItem pasteMenuItem;

    private ActionButton messageStatus;

    /// <summary>
    /// A RichTextBox keeps its formatting in the Rtf property, while Text returns plain text only.
    /// Copying Text from one box to another drops the formatting.
    /// </summary>
    private RichTextBox messageBox;

    /// <summary>
    /// Declared away from the other ColumnHeader fields. Its column position depends only on where
    /// it is added to the Columns collection.
    /// </summary>
    private ColumnHeader headerFlag;

    private Panel footerPanel;

    private Panel row5LeftPanel;

    /// <summary>
    /// The two gasket fields are internal ComboBoxHost controls. Each can be given its own gasket
    /// list so that the two selections stay independent.
    /// </summary>
    internal ComboBoxHost side1GasketField;

    private Label spacingLabel;

    private Panel row5RightPanel;

    private Label spacingUnitLabel;

    internal ComboBoxHost side2GasketField;
    
    private Label offsetLabel;
    
    private TabPage geometryDetailTab;

    private GroupBox baffleGroup;
    
    private Label baffleCountLabel;
    
    private Label baffleTypeLabel;
    
    private Label baffleSpacingLabel;

    private ComboBoxHost baffleCountInput;

    private ComboBoxHost baffleTypeInput;

    private ComboBoxHost baffleSpacingInput;
    
    private GroupBox tubeGroup;

    private Label tubeCountLabel;
    
    private Label tubeLayoutLabel;
    
    private Label tubeLengthLabel;

    private ComboBoxHost footPadSurfaceColorField;

    private ComboBoxHost footPadSurfaceTypeField;

    private ComboBoxHost footPadMaterialField;
    
    private GroupBox shellGroupBox;

    private CustomCommon.Conversion.VolumeUserControl volumeInput;

    private Label volumeLabel;

    private Label volumeUnitLabel;

    private Label volumeNoteLabel;

    private ComboBoxHost paintSurfaceColorField;

    private ComboBoxHost paintSurfaceTypeField;
    
    private GroupBox lengthGroup;

    /// <summary>
    /// A CheckBox starts unchecked. CheckedChanged is raised when Checked is set from code as well
    /// as by a click, so handlers run during loading too.
    /// </summary>
    private CheckBox lengthEnableCheck;

    private Label lengthLabel;

    private Label lengthLabel2;

    private ComboBoxHost labelFive;

    private CustomCommon.Conversion.LengthUserControl lengthInput;

    private GroupBox widthGroup;

    private CheckBox widthEnableCheck;

    internal CustomCommon.Conversion.LengthUserControl widthInput;

    internal ComboBoxHost lowerGuideBarSurfaceTypeField;

    internal ComboBoxHost LabelSix;

    internal ComboBoxHost lowerGuideBarAssyColorField;

    private GroupBox heightGroup;

    private CheckBox heightEnableCheck;

    internal CustomCommon.Conversion.LengthUserControl heightInput;

    /// <summary>
    /// heightMin is private and heightMax is internal, so only heightMax can be reached from other
    /// types in the assembly.
    /// </summary>
    private ComboBoxHost heightMin;
    
    internal ComboBoxHost heightMax;

    private GroupBox weightGroup;

    internal CustomCommon.Conversion.LengthUserControl weightMinLength;

    internal CustomCommon.Conversion.LengthUserControl weightMaxLength;
    
    private GroupBox thicknessGroup;

    internal ComboBoxHost frameSupportTypeField;

    private ComboBoxHost frameSupportSurfaceColorField;

    private ComboBoxHost frameSupportSurfaceTypeField;

    private CustomCommon.Conversion.LengthUserControl thicknessInput;
    
    private GroupBox materialGroup;

    internal ComboBoxHost frameSurfaceColorField;

    internal ComboBoxHost frameSurfaceTypeField;

    internal ComboBoxHost framePressureClassField;

    internal ComboBoxHost LabelSeven;

    internal ComboBoxHost LabelEight;

    internal ComboBoxHost LabelNine;

    internal ComboBoxHost LabelTen;

    internal ComboBoxHost boltDiameterField;

    internal ComboBoxHost boltAssySurfaceTypeField;
    
    private TabPage propertiesTab;

    private Label conductivityLabel;

    private Label densityLabel;

    private Label viscosityLabel;

    private Label specificHeatLabel;

    private Label emissivityLabel;

    internal CustomCommon.Conversion.HeatCoefficientUserControl heatCoefficientInput;

    internal CustomCommon.Conversion.AreaUserControl areaInput;
    
    internal CustomCommon.Conversion.HeatCoefficientUserControl heatCoefficientInput2;
    
    internal CustomCommon.Conversion.HeatUnitUserControl heatUnitInput;
    
    internal CustomCommon.Conversion.TemperatureIntervalUserControl temperatureIntervalInput;

    internal CaptionLabel foulingInput;

    internal CustomCommon.Conversion.HxResistanceUserControl foulingResistanceInput;

    internal CaptionLabel ResistanceTypeLabel;

    internal CustomCommon.Conversion.HxResistanceUserControl ResistanceSelector;

    private Label foulingLabel;

    private Label resistanceLabel;
    
    private CustomCommon.Conversion.TemperatureUserControl inletFoulingTemperature;
    
    private CustomCommon.Conversion.TemperatureUserControl outletFoulingTemperature;

    private Label heatLabel;

    private Label coefficientNoteLabel;

    private Label tempLabel;

    private Panel coefficientPanel;

    private Label coefficientTitleLabel;

    internal CaptionLabel coefficientValue;

    internal CustomCommon.Conversion.HeatCoefficientUserControl wallCoefficientInput;

    internal CustomCommon.Conversion.ViscosityUserControl viscosityInput;
    
    internal CaptionLabel viscosityValue;

    private Label viscosityNoteLabel;

    private Panel row2LeftPanel;

    private Label coverLabel;

    internal CaptionLabel wallViscosityValue;

    internal CustomCommon.Conversion.ViscosityUserControl wallViscosityInput;

    internal CaptionLabel densityValue;

    /// <summary>
    /// Typed HeatCoefficientUserControl despite its density name, the same type as the heat
    /// coefficient inputs. It offers only that type's members.
    /// </summary>
    private CustomCommon.Conversion.HeatCoefficientUserControl densityInput;
    
    private TabPage velocityTab;

    private Label velocityLabel;

    private Label velocityUnitLabel;
    
    private Label flowRateLabel;

    private Label diameterLabel;

    private Label pressureDropLabel;

    private Label speedLabel;

    private Label lengthNameLabel;

    private Label rateNameLabel;

    private Label capacityLabel;

    private Panel row3LeftPanel;

    internal CustomCommon.Conversion.VelocityUserControl inletVelocityInput;

    internal CustomCommon.Conversion.LengthUserControl portLengthInput;

    internal CustomCommon.Conversion.VelocityUserControl outletVelocityInput;
    
    internal CustomCommon.Conversion.PressureUserControl inletPressureDrop;

    internal CustomCommon.Conversion.PressureUserControl outletPressureDrop;

    internal CustomCommon.Conversion.VelocityUserControl nozzleVelocityInput;

    internal CustomCommon.Conversion.LengthUserControl nozzleDiameterInput;

    internal CustomCommon.Conversion.VelocityUserControl headVelocityInput;

    private Label headLabel;

    private Panel headPanel;

    internal CustomCommon.Conversion.VelocityUserControl headerVelocityInput;

    internal CustomCommon.Conversion.LengthUserControl headerLengthInput;

    internal CustomCommon.Conversion.VelocityUserControl bypassVelocityInput;
    
    internal CustomCommon.Conversion.PressureUserControl bypassPressureInput;

    internal CustomCommon.Conversion.VelocityUserControl maxVelocityInput;

    internal CustomCommon.Conversion.PressureUserControl maxPressureDrop;

    internal CustomCommon.Conversion.VelocityUserControl minVelocityInput;

    internal CustomCommon.Conversion.LengthUserControl minLengthInput;

    internal CustomCommon.Conversion.VelocityUserControl meanVelocityInput;

    private Label avgLabel;
    
    /// <summary>
    /// Private, unlike the other VelocityUserControl fields, which are internal.
    /// </summary>
    private CustomCommon.Conversion.VelocityUserControl peakVelocityInput;
    
    private GroupBox areaGroup;

    internal CustomCommon.Conversion.AreaUserControl crossAreaInput;

    internal CustomCommon.Conversion.HeatUnitUserControl heatFluxInput;

    private Label crossAreaLabel;
    
    private Label heatFluxLabel;

    private Label foulingFactorLabel;

    private Label resistanceNoteLabel;

    private Label ratioLabel;

    private Label powerLabel;

    private Label efficiencyLabel;

    internal CaptionLabel efficiencyValue;

    internal CustomCommon.Conversion.HxResistanceUserControl efficiencyResistanceInput;

    internal CustomCommon.Conversion.TemperatureIntervalUserControl logMeanInput;

    internal CustomCommon.Conversion.HeatCoefficientUserControl filmCoefficientInput;

    internal CustomCommon.Conversion.HeatCoefficientUserControl cleanCoefficientInput;

    private Label filmLabel;

    private Label cleanLabel;

    private Label ratioNoteLabel;

    private Label powerNoteLabel;

    private Label efficiencyNoteLabel;
    
    private ColumnHeader headerLimit;
    
    private ColumnHeader headerCheck;
    
    private TabPage detailsTab;

    private TextBox limitNameBox;

    /// <summary>
    /// A ComboBox reports SelectedIndex as -1 and SelectedItem as null when nothing is chosen, so
    /// code that reads them must handle that case before using the result.
    /// </summary>
    private ComboBox limitTypeCombo;

    private CheckBox limitEnableCheck;
    
    private CheckBox limitRequiredCheck;

    private CheckBox limitAlarmCheck;

    private CheckBox limitLockCheck;

    private CheckBox limitVisibleCheck;

    private Label limitLabel;

    /// <summary>
    /// A NumericUpDown's Value must lie between Minimum and Maximum. Assigning a value outside that
    /// range throws ArgumentOutOfRangeException, so set the range before the value when loading
    /// saved data.
    /// </summary>
    private NumericUpDown limitValueUpDown;

    /// <summary>
    /// limitMinBox and limitMaxBox hold Text as a string. Parsing empty or non-numeric text with
    /// Double.Parse throws FormatException, while Double.TryParse returns false instead.
    /// </summary>
    private TextBox limitMinBox;

    private TextBox limitMaxBox;

    private TextBox limitNoteBox;
    
    private ComboBox limitUnitCombo;

    private TextBox limitDescriptionBox;

    private ComboBox limitScopeCombo;
    
    /// <summary>
    /// pressureLimitResult, temperatureLimitResult and flowLimitResult are internal NumericTextBox
    /// fields, separate from the result boxes declared earlier.
    /// </summary>
    internal NumericTextBox pressureLimitResult;
    
    internal NumericTextBox temperatureLimitResult;
    
    internal NumericTextBox flowLimitResult;
    
    private ColumnHeader areaColumn;
    
    private ColumnHeader headerLimitType;
    
    private ColumnHeader headerLimitMin;
    
    private ColumnHeader headerLimitMax;
    
    /// <summary>
    /// Named flowColumnB, apart from the headerLimit prefix of the columns around it. Like every
    /// header, its place is set when it is added.
    /// </summary>
    private ColumnHeader flowColumnB;
    
    private ColumnHeader headerLimitStatus;
    
    private ColumnHeader headerLimitNote;
    
    private TabPage pricingTab;
    
    /// <summary>
    /// A TextBox separate from notesText, so text written to one does not appear in the other.
    /// </summary>
    private TextBox notesBox;
    
    private Label optionalLabel;
    
    private Label summaryNoteLabel;
    
    private CheckBox gasketCheck;
     
    private Label resultLabel2;

    private TextBox pressureBox;

    private TextBox summaryCodeBox;

    private TextBox flowBox;

    private TextBox densityBox;
    
    private Label pressureLabel2;
    
    private Label summaryStatusLabel;
    
    private CheckBox summaryPrintCheck;
    
    private CheckBox bypassCheck;
    
    private CheckBox drainCheck;
    
    private CheckBox summaryApproveCheck;
    
    /// <summary>
    /// The same Minimum/Maximum rule applies to this and the following up-down counts. A count
    /// loaded from saved data has to fit the range or be clamped first.
    /// </summary>
    private NumericUpDown plateCountUpDown;
    
    private NumericUpDown shellCountUpDown;
    
    /// <summary>
    /// With the NumericUpDown defaults of Minimum 0 and Maximum 100, assigning a saved value of 150
    /// throws unless Maximum is raised first. Value is a decimal, so an Int32 count converts to it
    /// implicitly.
    /// </summary>
    private NumericUpDown summaryScaleUpDown;
    
    private NumericUpDown passCountUpDown;
    
    private TextBox summaryCommentBox;
    
    private CheckBox asmeCheck;
    
    /// <summary>
    /// FirstFilterCombo and SecondFilterCombo start with a capital letter, unlike the other
    /// ComboBox fields. Their SelectedIndex values are independent of each other.
    /// </summary>
    private ComboBox FirstFilterCombo;
    
    private ComboBox SecondFilterCombo;

    /// <summary>
    /// Typed DataContext and left uninitialized, so it holds that type's default value until code
    /// of the class assigns it.
    /// </summary>
    private DataContext calculationEngine;

    /// <summary>
    /// A ReadOnlyCollection blocks Add and Remove through this field only. It wraps the list it was
    /// built from, so later changes to that list still show through it.
    /// </summary>
    private ReadOnlyCollection<EditableControl> editableControls;
    #endregion
}
