/*
 * Builds a data-entry form that starts with empty pricing objects and binding lists, hands those
 * lists to its lookup fields, and gives each editable fitting control its own FlangeSpec and a
 * slot number. Later code fills the same list instances the fields were given. Properties hold the
 * unit system, data context, editor result and two ExchangerSpecification layouts. Setting either
 * layout refreshes the run-type controls, and while the form is visible, a non-null PrimaryLayout
 * or Editor reloads the form. ShowLayoutNames puts each side's fluid name into the section labels,
 * and ApplyCellColors colors the panel grid's columns by side index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.IO;

using HxData.Model;

public partial class ExchangerDataForm : CustomForms.PersistStateForm
{
    public ExchangerDataForm()
    {
        // The form starts in US units; the Units setter can replace this system later.
        unitSystem = Measurements.UnitSystems.UnitSystem.CreateInstance(Measurements.UnitSystems.UnitSystems.US);

        // controlList2 is the list that can change; controlList, set further down, is a read-only
        // wrapper over this same list, so items added here later also show through it.
        controlList2 = new List<Control>();

        // Create a database Model object that will be populated with the input information.
        selectedModel = new Model();

        // Each Pricing field gets its own empty instance even though they share a type, so
        // changing one never changes another.
        baseUnits = new Pricing();
        displayUnits = new Pricing();
        productionLocation = new ProductionLocation();
        lengthUnit = new Pricing();
        diameterRules = new Pricing();
        pressureRules = new Pricing();
        pressureUnit = new Pricing();
        flangeRules = new Pricing();
        flowUnit = new Pricing();

        // These lists are created before InitializeComponent and passed to the fields below by
        // reference. Later code must fill these same instances; assigning a new list to a field
        // here would leave the bound control on the old, empty one.
        plateMatlBindingList = new BindingList<MetalMatlCode>();
        plateThicknessBindingList = new BindingList<PlateThickness>();
        shellMatlBindingList = new BindingList<MetalMatlCode>();
        frameMatlBindingList = new BindingList<MetalMatlCode>();
        lowerGuideBarMatlBindingList = new BindingList<MetalMatlCode>();
        upperGuideBarMatlBindingList = new BindingList<MetalMatlCode>();
        frameSupportMatlBindingList = new BindingList<MetalMatlCode>();
        leftCoverPlateMatlBindingList = new BindingList<MetalMatlCode>();
        rightCoverPlateMatlBindingList = new BindingList<MetalMatlCode>();

        side1GasketMatlBindingList = new BindingList<GasketMatlCode>();
        side2GasketMatlBindingList = new BindingList<GasketMatlCode>();

        surfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
        frameSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
        frameSupportSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
        footPadSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
        lowerGuideBarSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
        upperGuideBarSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
        boltAssySurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();
        paintSurfaceTypeBindingList = new BindingList<SurfaceTypeCode>();

        surfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
        frameSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
        frameSupportSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
        footPadSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
        upperGuideBarAssySurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
        lowerGuideBarAssySurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();
        paintSurfaceColorCodeBindingList = new BindingList<SurfaceColorCode>();

        boltAssyMatlBindingList = new BindingList<MetalMatlCode>();
        rollerAssyMatlBindingList = new BindingList<MetalMatlCode>();
        footPadMatlBindingList = new BindingList<MetalMatlCode>();
        boltDiameterBindingList = new BindingList<BoltDiameterCode>();

        framePressureClassBindingList = new BindingList<PressureClassCode>();
        frameSupportTypeCodeBindingList = new BindingList<SupportTypeCode>();

        PlateReducerBindingList = new BindingList<ModularFittings>();
        ShellReducerBindingList = new BindingList<ModularFittings>();

        // Everything after this line uses designer-created controls, which are null until
        // InitializeComponent has run.
        InitializeComponent();

        UseEnterKeyAsTab = AppSettings2.UseEnterKeyAsTab;

        // A 6 by 2 grid with the left panels in column 0 and the right panels in column 1.
        // ApplyCellColors indexes columns by side index, so those indices must be 0 or 1.
        controlGrid = new Control[,]
        {
            { row0LeftPanel, row0RightPanel },
            { pressurePanel, pressureDetailPanel },
            { row2LeftPanel, coefficientPanel },
            { row3LeftPanel, headPanel },
            { row4LeftPanel, auxiliaryPanel },
            { row5LeftPanel, row5RightPanel }
        };

        List<EditableControl> inputControls = new List<EditableControl>();
        inputControls.AddRange(new EditableControl[] {
            fittingPickerEight,
            coverGrid,
            fittingPickerSix,
            boltGrid,
            fittingPickerFour,
            fittingPickerThree,
            fittingPickerTwo,
            fittingPickerOne
        });

        foreach (EditableControl control in inputControls)
        {
            // Each editable control gets its own FlangeSpec, so edits in one never show in
            // another. Its position is the fitting location that lands in it (Location - 1 indexes
            // this list), the one the sketch draws it at.
            control.Nozzle = new FlangeSpec();
            // IndexOf returns the first match, so each control gets its list position plus one:
            // fittingPickerEight gets 1 and fittingPickerOne gets 8. This holds only while no
            // control appears twice in the array.
            control.Selection = inputControls.IndexOf(control) + 1;
        }

        // Exposed read-only so callers cannot reorder the list, which would break the match
        // between Selection and list position.
        EditableControls = inputControls.AsReadOnly();
        controlList = controlList2.AsReadOnly();

        // These groups and the length inputs start hidden; nothing in this constructor shows them
        // again.
        baffleGroup.Visible = false;
        shellGroupBox.Visible = false;
        lengthInput.Visible = false;
        lengthLabel2.Visible = false;
        lengthEnableCheck.Visible = false;

        TitleLabel.ValueMemberName = StringTable.GetText2(24048);

        {
            TitleLabel.BoundDataSource = plateMatlBindingList;
            designPressureValue.BoundDataSource = plateThicknessBindingList;

            LabelThree.BoundDataSource = shellMatlBindingList;

            LabelTwo.BoundDataSource = leftCoverPlateMatlBindingList;
            LabelOne.BoundDataSource = rightCoverPlateMatlBindingList;
            cornerRadius.BoundDataSource = surfaceTypeBindingList;
            LabelSeven.BoundDataSource = frameMatlBindingList;
            LabelSix.BoundDataSource = lowerGuideBarMatlBindingList;
            LabelTen.BoundDataSource = upperGuideBarMatlBindingList;
            LabelEight.BoundDataSource = frameSupportMatlBindingList;
            LabelNine.BoundDataSource = boltAssyMatlBindingList;
            labelFive.BoundDataSource = rollerAssyMatlBindingList;
            footPadMaterialField.BoundDataSource = footPadMatlBindingList;
            frameSupportTypeField.BoundDataSource = frameSupportTypeCodeBindingList;

            frameSurfaceTypeField.BoundDataSource = frameSurfaceTypeBindingList;
            frameSupportSurfaceTypeField.BoundDataSource = frameSupportSurfaceTypeBindingList;
            footPadSurfaceTypeField.BoundDataSource = footPadSurfaceTypeBindingList;
            lowerGuideBarSurfaceTypeField.BoundDataSource = lowerGuideBarSurfaceTypeBindingList;
            heightMax.BoundDataSource = upperGuideBarSurfaceTypeBindingList;
            boltAssySurfaceTypeField.BoundDataSource = boltAssySurfaceTypeBindingList;
            paintSurfaceTypeField.BoundDataSource = paintSurfaceTypeBindingList;

            frameSurfaceColorField.BoundDataSource = frameSurfaceColorCodeBindingList;
            frameSupportSurfaceColorField.BoundDataSource = frameSupportSurfaceColorCodeBindingList;
            footPadSurfaceColorField.BoundDataSource = footPadSurfaceColorCodeBindingList;
            lowerGuideBarAssyColorField.BoundDataSource = lowerGuideBarAssySurfaceColorCodeBindingList;
            heightMin.BoundDataSource = upperGuideBarAssySurfaceColorCodeBindingList;
            paintSurfaceColorField.BoundDataSource = paintSurfaceColorCodeBindingList;

            boltDiameterField.BoundDataSource = boltDiameterBindingList;

            framePressureClassField.BoundDataSource = framePressureClassBindingList;
            side1GasketField.BoundDataSource = side1GasketMatlBindingList;
            side2GasketField.BoundDataSource = side2GasketMatlBindingList;
        }

        // The label fonts are replaced only when a file exists at the environment variable's value
        // plus a suffix. If the variable is unset, GetEnvironmentVariable returns null and the
        // check looks only at the suffix as a relative path.
        if (System.IO.File.Exists(Environment.GetEnvironmentVariable(StringTable.GetText2(24053)) + StringTable.GetText2(24064)))
        {
            designLabel.Font = new Font(StringTable.GetText2(22222), 8.25f);
            materialLabel.Font = new Font(StringTable.GetText2(22222), 8.25f); // font size 8.25
            summaryLabel.Font = new Font(StringTable.GetText2(22222), 8.25f); // font size 8.25
            auxiliaryLabel.Font = new Font(StringTable.GetText2(22222), 8.25f);
            coverLabel.Font = new Font(StringTable.GetText2(22222), 8.25f);
            coefficientTitleLabel.Font = new Font(StringTable.GetText2(22222), 8.25f);
            headLabel.Font = new Font(StringTable.GetText2(22222), 8.25f);
            avgLabel.Font = new Font(StringTable.GetText2(22222), 8.25f);
        }

        // Setting SelectedIndex to 0 needs each combo to already hold at least one item; on an
        // empty combo it throws ArgumentOutOfRangeException.
        limitTypeCombo.SelectedIndex = 0;
        limitScopeCombo.SelectedIndex = 0;
        limitUnitCombo.SelectedIndex = 0;

        //==============
        // Reducers Code
        //==============

        FirstFilterCombo.DataSource = PlateReducerBindingList;
        // Both reducer combos are bound straight to their lists through DataSource, not through
        // BoundDataSource like the other fields.
        SecondFilterCombo.DataSource = ShellReducerBindingList;
    }

    //===========================
    //      Form Methods
    //===========================

    private void ShowLayoutNames(ExchangerSpecification specification)
    {
        // Both texts start from fixed string-table prefixes; side 0's fluid name goes into the
        // first text and side 1's into the second.
        string firstText = StringTable.GetText2(24084);
        string secondText = StringTable.GetText2(24091);

        // Sides needs at least two entries with non-null Fluid, or this throws before any label
        // changes.
        firstText = firstText + StringTable.GetText2(24098) + specification.Sides[0].Fluid.Name + StringTable.GetText2(24101);
        secondText = secondText + StringTable.GetText2(24098) + specification.Sides[1].Fluid.Name + StringTable.GetText2(24101);

        // The eight section labels take the two texts in turn, first then second, down the list.
        designLabel.Text = firstText;
        materialLabel.Text = secondText;
        summaryLabel.Text = firstText;
        auxiliaryLabel.Text = secondText;
        coverLabel.Text = firstText;
        coefficientTitleLabel.Text = secondText;
        headLabel.Text = firstText;
        avgLabel.Text = secondText;
    }

    private void ApplyCellColors(Control[,] cells)
    {
        // GetUpperBound(0) is 5 for the six-row grid, so rows 0 through 5 are colored.
        for (int row = 0; row <= cells.GetUpperBound(0); row++)
        {
            // The complement side is colored first and the hot side second. If both indices were
            // equal, that one column would end up AccentColor. designInput must be set before this
            // runs.
            cells[row, designInput.ComplementSideIndex].BackColor = AppSettings2.HighlightColor;
            cells[row, designInput.HotSideIndex].BackColor = AppSettings2.AccentColor;
        }
    }

    internal LayoutConfig LayoutConfig
    {
        // Casts the primary layout's ApplicationTypeBit to LayoutConfig; reading this while no
        // primary layout is set throws.
        get { return (LayoutConfig)designInput.ApplicationTypeBit; }
    }

    public Measurements.UnitSystems.UnitSystem Units
    {
        get { return unitSystem; }
        set { unitSystem = value; }
    }

    public DataContext ModelSelector
    {
        get { return calculationEngine; }
        set { calculationEngine = value; }
    }

    public CalculationResult3 Editor
    {
        get { return editorState; }
        set
        {
            editorState = value;
            // The new value is always stored, but items are rebuilt only while the form is
            // visible. Setting null just clears the field.
            if (Visible && editorState != null)
            {
                RebuildItems();
            }
        }
    }

    internal ReadOnlyCollection<EditableControl> EditableControls
    {
        get { return editableControls; }
        // Only the constructor assigns this, from the list that sets each control's Selection.
        private set { editableControls = value; }
    }

    public int LayoutIndex
    {
        get { return gridRow; }
        set
        {
            // The value is always kept here but passed to SequenceNumber only when a primary
            // layout exists. Assigning PrimaryLayout later does not copy the stored value into it.
            gridRow = value;
            if (designInput != null)
            {
                designInput.SequenceNumber = value;
            }
        }
    }

    public ExchangerSpecification SecondaryLayout
    {
        get { return rightSelection; }
        set
        {
            rightSelection = value;
            // The run-type controls are refreshed even when null is assigned.
            UpdateRunTypeControls();
        }
    }

    public ExchangerSpecification PrimaryLayout
    {
        get { return designInput; }
        set
        {
            // The layout is stored before UpdateRunTypeControls so that refresh sees the new
            // value. Loading the form comes before RebuildItems, and both are skipped while hidden
            // or when the layout is null.
            designInput = value;
            UpdateRunTypeControls();
            if (Visible && designInput != null)
            {
                LoadFormFromData(designInput);
                RebuildItems();
            }
        }
    }
}
