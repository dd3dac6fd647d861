/*
 * Holds the heat exchanger form's state properties, its one-time population of controls, and
 * handlers that react to changes of the performance factor and engineering standard. PopulateForm
 * fills the binding lists from the data provider and settings and sets defaults. Handlers are
 * detached or not yet attached while it does so, and the isBusy and isExporting flags are held
 * during it. The performance factor handler decides whether coefficient inputs are shown and, at
 * one production location, switches between calculated mode and model selection. RefreshModelCombs
 * groups the available model combinations into top-level tree nodes whose order follows the order
 * of the calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using HxData.Model;
using Common;
using Measurements.UnitSystems;

public partial class HeatExchangerForm : CustomForms.PersistStateForm, IConversionView {
    public event EventHandler StateChanged;
    public bool IsReady { get { return this.isRefreshing; } }
    /// <summary>
    /// Leaving the loading state (true to false) triggers ValidateInputs, so inputs are checked
    /// once after a batch of programmatic changes instead of on every change.
    /// </summary>
    public bool IsLoading {
        get { return this.isBusy; }
        set {
            // The field is cleared before ValidateInputs runs so that validation sees the form as
            // no longer loading.
            if (this.isBusy && !value) {
                this.isBusy = value;
                this.ValidateInputs();
            }
            this.isBusy = value;
        }
    }
    public Int32 DisplayedNumber {
        get {
            // Returns 0 unless the current file name equals the credential store's user name. In
            // that case the stored run number is returned.
            return this.currentFileName.Equals(CredentialStore.SharedInstance.UserName) ? this.runNumber : 0;
        }
        set {
            // Assigning the same number does nothing, so the title is not rebuilt and no
            // input-changed notification is raised.
            if (this.runNumber != value) {
                this.runNumber = value;
                // An empty file name or one equal to the user name uses the single-argument title
                // format. Any other name is added to the title. The number is zero-padded to six
                // digits, so 42 becomes "000042".
                if (this.currentFileName.Equals(CredentialStore.SharedInstance.UserName) || this.currentFileName.Length == 0) {
                    this.Text = String.Format(StringTable.GetText2(69583), Labels.GetTypedValue(this.runNumber.ToString().PadLeft(6, '0')));
                } else {
                    this.Text = String.Format(StringTable.GetText2(69600), Labels.GetTypedValue(this.runNumber.ToString().PadLeft(6, '0')), this.currentFileName);
                }
                this.RaiseInputChanged();
            }
        }
    }
    public Int32 NumberValue {
        get {
            return this.runNumber;
        }
    }
    /// <summary>
    /// Synchronously retrieves the current specification
    /// </summary>
    private ExchangerSpecification ResolveCalculation() {
        // Calls from a non-UI thread are marshalled back to the UI thread with a blocking Invoke
        // of this same method, so the control access below always runs on the UI thread.
        if (this.InvokeRequired) {
            Func<ExchangerSpecification> function = ResolveCalculation;
            return (ExchangerSpecification) this.Invoke(function);
        }
        ExchangerSpecification ec = GetNormalRunCalc();
        // A null result is still returned after the message box, so callers must handle null.
        if (ec == null) {
            MessageBox.Show(Labels.ModelNoNodeSelected);
        }
        return ec;
    }
    public ExchangerSpecification CurrentCalculation {
        get {
            // Reading this property may show a modal message box when no specification is
            // available.
            return this.ResolveCalculation();
        }
    }
    public UnitSystem SelectedUnitSystem {
        get {
            return this.unitSystem;
        }
        set {
            if (this.unitSystem != value) {
                this.unitSystem = value;
            }
        }
    }
    public HeatExchangerPresenter Inputs {
        get {
            return this.ConversionState;
        }
    }
    ////////////////////////////////////////////////////////////////////////////////////////////////
    #region Form events
    private void PopulateForm(object sender, EventArgs e) {

        // Wraps the original sender and event data so the AutoSize check handler, attached near
        // the end, can refer back to this form.
        CheckChangedHandler checkChangedHandler = new CheckChangedHandler();
        checkChangedHandler.Sender = sender;
        checkChangedHandler.EventData = e;
        checkChangedHandler.Owner = this;

        try {
            // Both flags stay set for the whole population and are reset in the finally block even
            // if a step throws.
            this.isExporting = true;
            this.IsLoading = true;

            this.DefaultsLink.Location = this.ExportLink.Location;
            foreach (EngineeringStandard standard in this.dataProvider.EngineeringStandards.Where(IsShownOnGui)) {
                engineeringStandardsBindingList.Add(standard);
            }
            foreach (HxData.Model.ProductionLocation productionLocation in this.dataProvider.ProductionLocations) {
                productionLocationsBindingList.Add(productionLocation);
            }

            productionLocationBox.SelectedValue = AppSetting.ConfiguredIntValue;

            if (AppSetting.ConfiguredIntValue == 1) {
                this.PressureFilterCheck.Visible = true;
            }

            // Optimization is requested first. If the selector does not hold that value
            // afterwards, the first entry is used instead.
            this.ModeSelector.SelectedItemValue = Common.RunType.Optimization;
            if(!Common.RunType.Optimization.Equals(this.ModeSelector.SelectedItemValue)) {
                this.ModeSelector.SelectedItemIndex = 0;
            }
            // Called directly with a null sender so the mode-dependent layout is applied once for
            // the initial selection.
            this.WhenRunningModeChanged(null, EventArgs.Empty);
            ModelFlowType flowType = AppSettings2.DefaultFlowType;

            // Values other than the three listed leave every flow radio button as the designer set
            // it.
            switch (flowType) {
                case ModelFlowType.Optimum:
                    this.thirdModeRadio.Checked = true;
                    break;
                case ModelFlowType.Diagonal:
                    this.dualModeRadio.Checked = true;
                    break;
                case ModelFlowType.Parallel:
                    this.firstModeRadio.Checked = true;
                    break;
                default:
                    break;
            }
            // The flow mode options are shown only if at least one model has a family code below
            // 30.
            this.modeLayoutTable.Visible = this.dataProvider.Models.Any(m => m.FamilyCode.code < 30);

            this.InletFlowControl.Text = string.Empty;
            this.OutletFlowControl.Text = string.Empty;
            this.HeatUnitControl.Text = string.Empty;
            this.ApplyFormState(true);
            this.ApplyUnitSystem(this.unitSystem);
            this.ConversionState.side1Panel.SetMode(CalculationMode.Design);
            this.ConversionState.side2Panel.SetMode(CalculationMode.Design);
            this.ConversionState.ApplyUnitSystem(this.SelectedUnitSystem);

            this.ConversionState.side1Panel.StateChanged += new EventHandler(this.OnFilterChanged);
            this.ConversionState.side2Panel.StateChanged += new EventHandler(this.OnViewChanged);

            // The rounded factor is cached so OnEngineeringStandardChanged can tell whether a new
            // standard actually changes the test pressure multiplier.
            cachedTestPressureFactor = Math.Round((this.engineeringStandardInput.SelectedEntry as EngineeringStandard).testPressureFactor, 2);

            this.SyncPressureValueOne(null, EventArgs.Empty);
            this.SyncPressureValueThree(null, EventArgs.Empty);
            this.SyncPressureValueFour(null, EventArgs.Empty);
            this.printSettings.Remarks = new PlatecoilRemark();
            // With no performance factors the input is made read-only and the stored selection is
            // not restored.
            if (this.dataProvider.PerformanceFactors.Count() == 0) {
                ((ValidatedTextBox) this.performanceFactorInput).IsEditable = false;
            } else {
                // Factors are added in ascending bit order and only when their location mask
                // exactly equals the user's profile location. Those with a nonzero bit that are
                // not customizable also become application type entries.
                foreach (PerformanceFactor pf in this.dataProvider.PerformanceFactors.OrderBy(pf => pf.bit)) {
                    if (pf.productionLocationBitMask == (Int32) AppSetting.UserProfileLocation) {
                        performanceFactorsBindingList.Add(pf);
                        if (pf.bit != 0 && !pf.IsCustomizable) {
                            this.applicationTypesBindingList.Add(pf);
                        }
                    }
                }
                ((ValidatedTextBox) this.performanceFactorInput).IsEditable = true;

                Int32 performanceFactorId = AppSetting.Settings[StringTable.GetText2(69623)].AsInt();
                this.performanceFactorInput.SelectedItemValue = performanceFactorId;
                // A stored id that is absent from the list falls back to value 0.
                if (this.performanceFactorInput.SelectedItemIndex == NotFound) {
                    this.performanceFactorInput.SelectedItemValue = 0;
                }
            }

            // The handler is detached while the data source and members are replaced so that
            // binding does not raise OnUnitChanged, and it is reattached after the selection is
            // settled.
            this.compositionCombo.SelectedIndexChanged -= new EventHandler(this.OnUnitChanged);
            this.compositionCombo.DataSource = this.applicationTypesBindingList;
            this.compositionCombo.DisplayMember = StringTable.GetText2(33145);
            this.compositionCombo.ValueMember = StringTable.GetText2(62563);
            if(this.hasChanges) {
                try {
                    this.compositionCombo.SelectedValue = this.performanceFactorInput.SelectedItemValue;

                    //If we can't find the selected value, use the first entry
                    if(this.compositionCombo.SelectedValue == null && this.compositionCombo.Items.Count > 0) {
                        // Whether the selection fails by leaving SelectedValue null or by
                        // throwing, the first item is selected when the list is not empty.
                        this.compositionCombo.SelectedIndex = 0;
                    }
                } catch {
                    if (this.compositionCombo.Items.Count > 0) {
                        this.compositionCombo.SelectedIndex = 0;
                    }
                }
            }
            this.compositionCombo.SelectedIndexChanged += new EventHandler(this.OnUnitChanged);
            // Invoked once by hand so the coefficient controls reflect the initial factor before
            // later commits are handled through the subscription.
            this.OnPerformanceFactorChanged(this.performanceFactorInput, EventArgs.Empty);
            this.performanceFactorInput.SelectionCommitted += new EventHandler(this.OnPerformanceFactorChanged);

            this.AutoSizeCheck.CheckedChanged += new EventHandler(checkChangedHandler.HandleCheckChanged);
            this.ShowNotesCheck.CheckedChanged += new EventHandler(this.EnsureDefaultChecked);
            // The selection is cleared before the tree is rebuilt.
            this.modelTree.SelectedNode = null;
            this.RefreshModelCombs();
            // Mirrors the calculated-mode branch of OnPerformanceFactorChanged for the initial
            // factor: at that location, factor id 3 starts with no results and no model selection.
            if (((ValidatedTextBox) this.performanceFactorInput).IsEditable && this.performanceFactorInput.SelectedEntry is PerformanceFactor) {
                PerformanceFactor p = (this.performanceFactorInput.SelectedEntry as PerformanceFactor);
                if (ProductionLocation.Location == ProductionLocations.WichitaFalls && p.performanceFactorId == 3) {
                    this.calculationResults.Clear();
                    this.ClearModelSelection();
                }
            }

            this.ValidateChildren();

            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Start();

            // The field is written directly, so the IsLoading setter's ValidateInputs call does
            // not run at this point.
            this.isBusy = false;

            this.WireEvents();
            this.applicationTypeInput.BoundDataSource = this.frameTypeItems;
            this.PopulateGeometrySelection();

            this.calculationList.DataSource = SizeCatalog.BuildSizeList();
            // The first size in the freshly built list starts checked.
            this.calculationList.SetItemChecked(0, true);

            foreach (String g in SizeCatalog.MaterialNames) {
                this.shellMaterialNames.Add(g);
                this.flangeMaterialItems.Add(g);
            }

            this.pitchValues.Add(2);
            this.pitchValues.Add(4);

            this.codeCombo.DataSource = this.pitchValues;

            this.passCountItems.Add(250);
            this.passCountItems.Add(300);
            this.passCountItems.Add(400);
            this.passCountItems.Add(450);
            this.passCountItems.Add(500);
            this.passCountItems.Add(550);
            this.passCountItems.Add(600);

            this.factorInput.BoundDataSource = this.passCountItems;
            // Index 1 preselects 300 from the pass count list.
            this.factorInput.SelectedItemIndex = 1;

            if (AppSetting.Settings[StringTable.GetText2(69653)].MatchesValue(StringTable.GetText2(4018))) {
                this.autoCalcCheck.Visible = true;
            }
        } catch (Exception) {
            // Ignore this, we don't want any initialization issues preventing us from showing this
        } finally {
            // Runs on both success and exception, so the form never stays in the busy or exporting
            // state after population.
            this.isBusy = false;
            this.isExporting = false;
        }
    }

    private void OnPerformanceFactorChanged(object sender, EventArgs e) {
        PerformanceFactor pf = this.performanceFactorInput.SelectedEntry as PerformanceFactor;
        if (pf != null) {
            // A customizable factor makes the three coefficient inputs and their labels visible
            // and editable. For other factors they are hidden, but their values are still loaded
            // from the factor.
            Boolean isCustomizable = pf.IsCustomizable;
            this.ratioCombo.IsEditable = isCustomizable;
            this.angleCombo.IsEditable = isCustomizable;
            this.pitchCombo.IsEditable = isCustomizable;
            this.ratioCombo.Value = System.Convert.ToDecimal(pf.CoefficientA);
            this.angleCombo.Value = System.Convert.ToDecimal(pf.CoefficientB);
            this.pitchCombo.Value = System.Convert.ToDecimal(pf.CoefficientC);
            this.sortLabel.Visible = isCustomizable;
            this.angleLabel.Visible = isCustomizable;
            this.pitchLabel.Visible = isCustomizable;
            this.ratioCombo.Visible = isCustomizable;
            this.angleCombo.Visible = isCustomizable;
            this.pitchCombo.Visible = isCustomizable;
            // In metric mode only the calculated flag follows the factor (id 3). The
            // location-specific clearing and restoring below is skipped.
            if (IsMetricMode) {
                IsCalculated = pf.performanceFactorId == 3;
            } else if (ProductionLocation.Location == ProductionLocations.WichitaFalls) {
                if (pf.performanceFactorId == 3) {
                    IsCalculated = true;
                    this.PressureFilterCheck.Visible = false;
                    this.PressureFilterCheck.CheckState = CheckState.Unchecked;
                    this.calculationResults.Clear();
                    this.ClearModelSelection();
                } else if (IsCalculated) {
                    IsCalculated = false;
                    this.PressureFilterCheck.Visible = true;
                    IList<CalculationCase> models = CollectModels(this.modelTree.Nodes, ModelFlowType.Optimum);
                    this.modelTree.SelectedNode = null;
                    this.RefreshModelCombs();
                    this.ApplyControlValues(models.ToList());
                }
            }
            // Customizable factors take their threshold validation state from hasErrors and get
            // the taller group. Others force it to false and use height 75.
            if (isCustomizable) {
                this.ThresholdInput.ValidationState = this.hasErrors;
                this.ResistanceGroup.Height = 200;
            } else {
                this.ThresholdInput.ValidationState = false;
                this.ResistanceGroup.Height = 75;
            }
        }
    }

    private void OnEngineeringStandardChanged(object sender, EventArgs e) {
        EngineeringStandard currStandard = this.engineeringStandardInput.SelectedEntry as EngineeringStandard;
        // The shared standard is updated before the early return, so it stays current even during
        // loading or a mode change.
        GuiMetalMatlCode.EngineeringStandard = currStandard;
        if (this.ModeChanged || this.IsLoading) {
            return;
        }
        Double testPressureMultiplier = Math.Round((this.engineeringStandardInput.SelectedEntry as EngineeringStandard).testPressureFactor, 2);
        // Pressures are re-synced only when the factor rounded to two decimals changes. For
        // example, 1.30 against a cached 1.3 does nothing, while 1.5 against 1.3 re-syncs all
        // three.
        if (testPressureMultiplier != cachedTestPressureFactor) {
            cachedTestPressureFactor = testPressureMultiplier;
            this.SyncPressureValueOne(sender, EventArgs.Empty);
            this.SyncPressureValueThree(sender, EventArgs.Empty);
            this.SyncPressureValueFour(sender, EventArgs.Empty);
        }

        // The pressure filter option is visible only for the ASME and NonCode standards.
        if ((EngineeringStandards) this.engineeringStandardInput.SelectedItemValue == EngineeringStandards.ASME ||
            (EngineeringStandards) this.engineeringStandardInput.SelectedItemValue == EngineeringStandards.NonCode) {
            this.PressureFilterCheck.Visible = true;
        } else {
            this.PressureFilterCheck.Visible = false;
        }
        this.Enable_SolveButton();
        this.Update_engineeringstandard_combobox();
    }

    #endregion

    /// <summary>
    /// Rebuilds the model combination tree
    /// </summary>
    private void RefreshModelCombs() {
        // The tree is flagged as not populated until SetNodeFlags runs at the end.
        this.modelTree.IsPopulated = false;
        TreeNode node;
        Boolean spiralEnabled = AppSetting.Settings[StringTable.GetText2(69672)].MatchesValue(StringTable.GetText2(4018));

        // Only combinations whose model has a control entry for the current production location
        // take part. They are ordered by nominal model, and the LINQ queries are deferred, so each
        // is evaluated when GetNodes enumerates it.
        IEnumerable<ModelComb> available = this.dataProvider.ModelCombs.Where(m => m.Model.GetModelControl(ProductionLocation) != null);
        IOrderedEnumerable<ModelComb> ordered = available.OrderBy(GetNominalModel);
        IEnumerable<ModelComb> alphaCombs = ordered.Where(IsSelectableAlphaOnly);
        IEnumerable<ModelComb> standardCombs = ordered.Where(IsSelectableNonAlpha);

        // GetNodes reports through its return value whether a node was built. Only then is it
        // added, and the order of these calls is the order of the top-level groups.
        if (this.GetNodes(StringTable.GetText2(69684), alphaCombs, out node, ModelOptionType.Glued)) {
            this.modelTree.Nodes.Add(node);
        }
        if (this.GetNodes(StringTable.GetText2(69690), alphaCombs, out node, ModelOptionType.MechanicallyAffixed)) {
            this.modelTree.Nodes.Add(node);
        }
        if (this.GetNodes(StringTable.GetText2(69711), alphaCombs, out node, ModelOptionType.WeldedPHE)) {
            this.modelTree.Nodes.Add(node);
        }
        if (this.GetNodes(StringTable.GetText2(69722), standardCombs, out node, ModelOptionType.Glued)) {
            this.modelTree.Nodes.Add(node);
        }
        if (this.GetNodes(StringTable.GetText2(69733), standardCombs, out node, ModelOptionType.MechanicallyAffixed)) {
            this.modelTree.Nodes.Add(node);
        }
        // The obsolete, alpha-testing and beta-testing groups are mutually exclusive: each later
        // filter excludes the flags matched by the earlier ones.
        if (this.GetNodes(StringTable.GetText2(69759), ordered.Where(m => m.IsObsolete), out node, null)) {
            this.modelTree.Nodes.Add(node);
        }
        if (this.GetNodes(StringTable.GetText2(69768), ordered.Where(m => !m.IsObsolete && m.IsAlphaTesting), out node, null)) {
            this.modelTree.Nodes.Add(node);
        }
        if (this.GetNodes(StringTable.GetText2(69782), ordered.Where(m => !m.IsObsolete && !m.IsAlphaTesting && m.IsBetaTesting), out node, null)) {
            this.modelTree.Nodes.Add(node);
        }
        // The spiral group is built only when its setting matches. Because of the short-circuit,
        // GetNodes is not called at all when the setting does not match.
        if (spiralEnabled && this.GetNodes(StringTable.GetText2(69795), alphaCombs, out node, ModelOptionType.Spiral)) {
            this.modelTree.Nodes.Add(node);
        }
        if (this.GetNodes(StringTable.GetText2(69802), ordered.Where(m => m.IsDuplicate), out node, null)) {
            this.modelTree.Nodes.Add(node);
        }
        SetNodeFlags(this.modelTree.Nodes, true);
    }
}
