public partial class ModelSelectionForm : CustomForms.PersistStateForm, IModelSelectionView {
    /// <summary>
    /// Applies limits only while IsCalculated2 is true: heat duty is converted to BTU and checked
    /// against 2.4e+08, and each side's flow is converted to gallons per minute and checked against
    /// 20000. Each check shows or hides its error on its own control, so one side can show an error
    /// while the other does not. The comparisons are strict, so a flow of exactly 20000 gpm hides
    /// the error and 20001 shows it.
    /// </summary>
    public void ValidateFlowLimits() {
        Measurements.HeatUnit heatDuty = heatDutyConverter.SelectedHeatUnit;
        Measurements.IFlow sideOneFlow = SideOneFlowsControl.SelectedFlow;
        Measurements.IFlow sideTwoFlow = SideTwoFlowsControl.SelectedFlow;
        if (IsCalculated2) {
            if (heatDuty.Convert(Measurements.HeatUnitType.BTU) > 2.4e+08) {
                heatDutyConverter.ShowError(StringTable.Get(66071));
            } else {
                heatDutyConverter.HideError(StringTable.Get(66071));
            }
            if (((Measurements.IMeasurement)sideOneFlow).Convert(Measurements.VolumeFlowType.GallonsPerMin) > 20000d) {
                SideOneFlowsControl.ShowError(StringTable.Get(66118));
            } else {
                SideOneFlowsControl.HideError(StringTable.Get(66118));
            }
            if (((Measurements.IMeasurement)sideTwoFlow).Convert(Measurements.VolumeFlowType.GallonsPerMin) > 20000d) {
                SideTwoFlowsControl.ShowError(StringTable.Get(66118));
            } else {
                SideTwoFlowsControl.HideError(StringTable.Get(66118));
            }
        } else {
            // When not calculated, all three messages are hidden so errors from an earlier
            // calculated state do not remain on screen.
            heatDutyConverter.HideError(StringTable.Get(66071));
            SideOneFlowsControl.HideError(StringTable.Get(66118));
            SideTwoFlowsControl.HideError(StringTable.Get(66118));
        }
    }
    /// <summary>
    /// Sets the first button to the inverse of the second, so the two stay mutually exclusive
    /// whatever state the second is given.
    /// </summary>
    private void MirrorCheckFirst(object sender, System.EventArgs e) {
        FirstRadioButton.Checked = !SecondRadioButton.Checked;
    }
    private void MirrorCheckSecond(object sender, System.EventArgs e) {
        SecondRadioButton.Checked = !FirstRadioButton.Checked;
    }
    /// <summary>
    /// Each panel's descendants are marked selected or unselected to match that panel's current
    /// visibility, so inputs on hidden panels end up unselected.
    /// </summary>
    public void ShowOptionalControls() {
        SetChildrenEditable(flowPanel, flowPanel.Visible);
        SetChildrenEditable(pressurePanel, pressurePanel.Visible);
        SetChildrenEditable(alternatePanel, alternatePanel.Visible);
    }
    /// <summary>
    /// Walks every descendant of parent depth-first, not just direct children. A child can be both
    /// ISelectable and ControlBase and then gets both treatments; any child with children of its
    /// own is then visited recursively with the same flag.
    /// </summary>
    public static void SetChildrenEditable(System.Windows.Forms.Control parent, bool selected) {
        for (int i = 0; i < parent.Controls.Count; i++) {
            System.Windows.Forms.Control child = parent.Controls[i];
            ISelectable selectable = child as ISelectable;
            if (selectable != null) {
                selectable.IsSelected = selected;
            }
            ControlBase controlBase = child as ControlBase;
            if (controlBase != null) {
                controlBase.ValidateChildren();
            }
            if (child.HasChildren) {
                SetChildrenEditable(child, selected);
            }
        }
    }
    /// <summary>
    /// isFormReady records whether the semi-welded layout is showing, so the swap runs only on a
    /// change of selection and repeated calls do not copy values again. Entering the layout moves
    /// the pressure and alternate panels to the flow panel's top, hides the flow panel, makes the
    /// per-side controls editable and the shared process controls read-only, and seeds both sides
    /// from the shared values.
    /// </summary>
    public void SyncFormFromState() {
        if (IsOneNodeSemiWeldedSelected()) {
            if (!isFormReady) {
                isFormReady = true;
                pressurePanel.Top = flowPanel.Top;
                pressurePanel.Left = velocityPanel.Left;
                pressurePanel.Visible = true;
                // isFormReady was set true just above, so these side controls become editable
                // while the shared ones below become read-only.
                SideOnePressureControl.IsEditable = isFormReady;
                SideOnePressureControlTwo.IsEditable = isFormReady;
                SideOneTemperatureControl.IsEditable = isFormReady;
                alternatePanel.Top = flowPanel.Top;
                alternatePanel.Left = lengthPanel.Left;
                alternatePanel.Visible = true;
                SideTwoPressureControl.IsEditable = isFormReady;
                SideTwoPressureControlTwo.IsEditable = isFormReady;
                SideTwoTemperatureControl.IsEditable = isFormReady;
                flowPanel.Visible = false;
                ProcessPressureControl.IsEditable = !isFormReady;
                pressureInputSix.IsEditable = !isFormReady;
                shellTempConverter.IsEditable = !isFormReady;
                // Both sides start from the same shared pressure, second pressure and temperature;
                // each pair copies the selected item and then the text.
                SideOnePressureControl.SelectedItem = ProcessPressureControl.SelectedItem;
                SideOnePressureControl.Text = ProcessPressureControl.Text;
                SideOnePressureControlTwo.SelectedItem = pressureInputSix.SelectedItem;
                SideOnePressureControlTwo.Text = pressureInputSix.Text;
                SideOneTemperatureControl.SelectedItem = shellTempConverter.SelectedItem;
                SideOneTemperatureControl.Text = shellTempConverter.Text;
                SideTwoPressureControl.SelectedItem = ProcessPressureControl.SelectedItem;
                SideTwoPressureControl.Text = ProcessPressureControl.Text;
                SideTwoPressureControlTwo.SelectedItem = pressureInputSix.SelectedItem;
                SideTwoPressureControlTwo.Text = pressureInputSix.Text;
                SideTwoTemperatureControl.SelectedItem = shellTempConverter.SelectedItem;
                SideTwoTemperatureControl.Text = shellTempConverter.Text;
            }
        } else if (isFormReady) {
            // Leaving the layout reverses the swap: the side panels are hidden and the flow panel
            // is shown again.
            isFormReady = false;
            pressurePanel.Visible = false;
            alternatePanel.Visible = false;
            flowPanel.Visible = true;
            // Only side one's values are copied back into the shared controls; anything entered on
            // side two is not carried over.
            ProcessPressureControl.SelectedItem = SideOnePressureControl.SelectedItem;
            ProcessPressureControl.Text = SideOnePressureControl.Text;
            pressureInputSix.SelectedItem = SideOnePressureControlTwo.SelectedItem;
            pressureInputSix.Text = SideOnePressureControlTwo.Text;
            shellTempConverter.SelectedItem = SideOneTemperatureControl.SelectedItem;
            shellTempConverter.Text = SideOneTemperatureControl.Text;
            // isFormReady is now false, so the side controls turn read-only and the shared
            // controls editable again.
            SideOnePressureControl.IsEditable = isFormReady;
            SideOnePressureControlTwo.IsEditable = isFormReady;
            SideOneTemperatureControl.IsEditable = isFormReady;
            SideTwoPressureControl.IsEditable = isFormReady;
            SideTwoPressureControlTwo.IsEditable = isFormReady;
            SideTwoTemperatureControl.IsEditable = isFormReady;
            ProcessPressureControl.IsEditable = !isFormReady;
            pressureInputSix.IsEditable = !isFormReady;
            shellTempConverter.IsEditable = !isFormReady;
        }
        // Application.DoEvents processes pending window messages, so the layout changes are
        // painted before returning; other queued handlers may also run here.
        System.Windows.Forms.Application.DoEvents();
    }
    /// <summary>
    /// Only CheckNode nodes affect the check state and ActiveFileName. The refresh and the dirty
    /// mark run for every selection, including nodes of other types.
    /// </summary>
    private void OnTreeNodeSelected(object sender, System.Windows.Forms.TreeViewEventArgs e) {
        CheckNode node = e.Node as CheckNode;
        if (node != null) {
            if (node.IsChecked) {
                this.RefreshNodeTree(node);
            }
            // ActiveFileName becomes that string-table entry only when the node text starts with
            // it; any other node clears it to an empty string.
            if (node.Text.StartsWith(StringTable.Get(63494))) {
                ActiveFileName = StringTable.Get(63494);
            } else {
                ActiveFileName = "";
            }
        }
        RefreshOnUiThread();
        this.UpdateDirtyTitle(true);
    }
    /// <summary>
    /// Recurses down to the leaves; only leaf nodes are passed to UncheckSiblingNodes, and inner
    /// nodes just forward to each of their children.
    /// </summary>
    private void RefreshNodeTree(CheckNode node) {
        if (node.Nodes.Count == 0) {
            this.UncheckSiblingNodes(node);
            return;
        }
        for (int i = 0; i < node.Nodes.Count; i++) {
            this.RefreshNodeTree(node.Nodes[i] as CheckNode);
        }
    }
    /// <summary>
    /// Looks up the leaf's model combination id under each root's children and unchecks every found
    /// node other than this one. For example, if the same combination appears under two roots,
    /// checking one leaves only that one checked. Matches are gathered first and unchecked in a
    /// second loop.
    /// </summary>
    private void UncheckSiblingNodes(CheckNode node) {
        InputModelMapper mapper = node.Data as InputModelMapper;
        System.Collections.Generic.List<CheckNode> matches = new System.Collections.Generic.List<CheckNode>();
        for (int i = 0; i < modelTree.RootNodes.Count; i++) {
            System.Windows.Forms.TreeNode root = modelTree.RootNodes[i];
            CheckNode found = (CheckNode)modelTree.FindNodeIn(mapper.ModelComb.modelCombId, root.Nodes);
            if (found != null && !found.Equals(node)) {
                matches.Add(found);
            }
        }
        for (int i = 0; i < matches.Count; i++) {
            CheckNode match = matches[i];
            match.CheckState = CustomCommon.CheckBoxState.Unchecked;
            match.RefreshCheckState();
        }
    }
    /// <summary>
    /// Batch visibility is on only when the selected tab is the page whose key is that string-table
    /// entry; any other tab turns it off.
    /// </summary>
    private void UpdateTabDependentState(object sender, System.EventArgs e) {
        PresenterInstance.SetBatchVisibility(conversionTabs.SelectedTab.Equals(conversionTabs.TabPages[StringTable.Get(26565)]));
    }
    /// <summary>
    /// The title is marked dirty only when the change comes from a user-defined value, or when the
    /// sender is not a MeasurementUserControl. The other three measurement handlers follow the same
    /// rule.
    /// </summary>
    private void OnFirstMeasurementChanged(object sender, System.EventArgs e) {
        CustomCommon.Conversion.MeasurementUserControl control = sender as CustomCommon.Conversion.MeasurementUserControl;
        if (control == null || control.IsUserDefined) {
            this.UpdateDirtyTitle(true);
        }
    }
    private void OnSecondMeasurementChanged(object sender, System.EventArgs e) {
        CustomCommon.Conversion.MeasurementUserControl control = sender as CustomCommon.Conversion.MeasurementUserControl;
        if (control == null || control.IsUserDefined) {
            this.UpdateDirtyTitle(true);
        }
    }
    private void OnThirdMeasurementChanged(object sender, System.EventArgs e) {
        CustomCommon.Conversion.MeasurementUserControl control = sender as CustomCommon.Conversion.MeasurementUserControl;
        if (control == null || control.IsUserDefined) {
            this.UpdateDirtyTitle(true);
        }
    }
    private void OnFourthMeasurementChanged(object sender, System.EventArgs e) {
        CustomCommon.Conversion.MeasurementUserControl control = sender as CustomCommon.Conversion.MeasurementUserControl;
        if (control == null || control.IsUserDefined) {
            this.UpdateDirtyTitle(true);
        }
    }
    /// <summary>
    /// Until the form is ready and defaults are applied, IsLocked simply follows the dirty flag;
    /// after that, passing true leaves it unchanged and only false clears it. While locked, the
    /// marker is appended to the title once, since the Contains check stops duplicates. When
    /// unlocked, the marker is removed, the results provider is marked clean and the side flag is
    /// reset.
    /// </summary>
    private void UpdateDirtyTitle(bool dirty) {
        if (!IsReady && !hasAppliedDefaults) {
            IsLocked = dirty;
        } else if (!dirty) {
            IsLocked = false;
        }
        if (IsLocked) {
            if (!this.Text.Contains(StringTable.Get(40728))) {
                this.Text += StringTable.Get(40728);
            }
            return;
        }
        this.Text = this.Text.Replace(StringTable.Get(40728), "");
        if (ResultsProvider != null) {
            ResultsProvider.IsDirty = false;
        }
        PresenterInstance.SetSideFlag(false);
    }
    /// <summary>
    /// Opens the change tracker's drop-down anchored on the status link label.
    /// </summary>
    private void OpenLinkTarget2(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
        ChangeTracker.ShowDropDown(statusLinkLabel);
    }
    /// <summary>
    /// A remark longer than 10 characters is cut to its first 10 and followed by a suffix string;
    /// for example, a 14-character remark shows 10 characters plus the suffix, while one of exactly
    /// 10 is shown whole.
    /// </summary>
    private void ShowTruncatedLabel(object sender, System.EventArgs e) {
        if (ChangeTracker.Remarks.Remark.Length > 10) {
            statusLinkLabel.Text = StringTable.Get(66165) + ChangeTracker.Remarks.Remark.Substring(0, 10) + StringTable.Get(46383);
            return;
        }
        statusLinkLabel.Text = StringTable.Get(66165) + ChangeTracker.Remarks.Remark;
    }
    /// <summary>
    /// Only checking the box hides the group; unchecking it does nothing here. The hidden state is
    /// saved to settings straight away.
    /// </summary>
    private void ApplyPanelVisibility(object sender, System.EventArgs e) {
        if (autoUpdateCheckBox.Checked) {
            hxGroup.Visible = false;
            AppSettings2.ResistanceGroupHidden = true;
            AppSettings.Save();
        }
    }
    /// <summary>
    /// Shows the error only when the value is zero or negative, side two has a selection, and the
    /// run type is Rating; otherwise the error is cleared. e.Cancel is never set, so focus is not
    /// held. A sender that is not a NumericUpDownHost leaves any error unchanged.
    /// </summary>
    private void ValidateBeforeClose(object sender, System.ComponentModel.CancelEventArgs e) {
        NumericUpDownHost host = sender as NumericUpDownHost;
        if (host == null) {
            return;
        }
        if (host.Value <= 0m && SideTwoSelector.SelectedValue != null && CurrentRunType == Common.RunType.Rating) {
            host.ShowError(StringTable.Get(63976));
            return;
        }
        host.ClearError();
    }
    /// <summary>
    /// Copies the combo value to PerformanceSelector only while isReadOnly is set and defaults have
    /// not been applied yet.
    /// </summary>
    private void SaveSelectedValue(object sender, System.EventArgs e) {
        if (isReadOnly && !hasAppliedDefaults) {
            PerformanceSelector.SelectedValue = performanceFactorCombo.SelectedValue;
            Placeholder();
        }
    }
    /// <summary>
    /// Reads side one's outlet and inlet temperatures, fluid and vapor fraction, and passes them as
    /// fluid, outlet, vapor fraction, inlet. Any exception while reading inputs or computing
    /// returns null, so callers must handle a null density.
    /// </summary>
    private Measurements.Density ComputeDensity(object sender, System.EventArgs e) {
        Measurements.Density density;
        try {
            Measurements.Temperature outlet = sideOneOutletTemp.SelectedTemperature;
            Fluids.Fluid fluid = sideOneFluidSelector.SelectedFluid;
            Measurements.Temperature inlet = sideOneInletTemp.SelectedTemperature;
            Measurements.VaporFraction vaporFraction = PresenterInstance.SideOnePanel.flashPanel.vaporFractionInput.SelectedVaporFraction;
            density = DensityCalculator.GetDensity(fluid, outlet, vaporFraction, inlet);
        } catch {
            density = null;
        }
        return density;
    }
    /// <summary>
    /// Same as ComputeDensity but uses side two's inputs and side two's flash panel.
    /// </summary>
    private Measurements.Density ComputeDensityAlternate(object sender, System.EventArgs e) {
        Measurements.Density density;
        try {
            Measurements.Temperature outlet = sideTwoOutletTemp.SelectedTemperature;
            Fluids.Fluid fluid = sideTwoFluidSelector.SelectedFluid;
            Measurements.VaporFraction vaporFraction = PresenterInstance.SideTwoPanel.flashPanel.vaporFractionInput.SelectedVaporFraction;
            Measurements.Temperature inlet = sideTwoInletTemp.SelectedTemperature;
            density = DensityCalculator.GetDensity(fluid, outlet, vaporFraction, inlet);
        } catch {
            density = null;
        }
        return density;
    }
    /// <summary>
    /// The checkbox shows only when the location index is 0, the item selector index is 0 or 1,
    /// batch mode is off and the result is not calculated. In batch mode, measurement defaults are
    /// also reapplied after the checkbox is hidden.
    /// </summary>
    private void UpdateCheckBoxVisibility(object sender, System.EventArgs e) {
        bool visible;
        if (ProductionLocationCombo.SelectedIndex == 0
            && (ItemSelectorOne.SelectedIndex == 0 || ItemSelectorOne.SelectedIndex == 1)
            && !IsBatchMode) {
            visible = !IsCalculated;
        } else {
            visible = false;
        }
        filterByModelCheckBox.Visible = visible;
        if (IsBatchMode) {
            ApplyMeasurementDefaults();
        }
    }
    /// <summary>
    /// Stacks the groups vertically with a 1-pixel gap. None hides the checks group, puts the
    /// options group right under DetailsGroup and clears both checks. Simple uses height 38 and
    /// forces the gasket check off; Detailed uses 61 and keeps its prior value. For example, with
    /// the checks group at Y=200, Detailed places the options group at Y=262. Modes with no case
    /// only re-run the chain below.
    /// </summary>
    private void SetChoiceLayout(ResultMode mode) {
        switch (mode) {
        case ResultMode.None:
            checksGroupBox.Visible = false;
            optionsGroupBox.Location = new System.Drawing.Point(DetailsGroup.Location.X, DetailsGroup.Location.Y + DetailsGroup.Height + 1);
            firstOptionCheck.Checked = false;
            firstOptionCheck.TabStop = false;
            includeGasketCheck.Checked = false;
            includeGasketCheck.TabStop = false;
            break;
        case ResultMode.Simple:
        case ResultMode.Detailed:
            firstOptionCheck.TabStop = true;
            checksGroupBox.Visible = true;
            checksGroupBox.Height = mode == ResultMode.Simple ? 38 : 61;
            includeGasketCheck.TabStop = mode == ResultMode.Detailed;
            includeGasketCheck.Checked = mode != ResultMode.Simple && includeGasketCheck.Checked;
            optionsGroupBox.Location = new System.Drawing.Point(DetailsGroup.Location.X, checksGroupBox.Location.Y + checksGroupBox.Height + 1);
            break;
        }
        // Each later element is placed from the new position of the one above it, so these three
        // assignments must run in this order.
        ModelInfoGroup.Location = new System.Drawing.Point(optionsGroupBox.Location.X, optionsGroupBox.Location.Y + optionsGroupBox.Height + 1);
        connectionListSelector.Location = new System.Drawing.Point(connectionListSelector.Location.X, ModelInfoGroup.Location.Y + ModelInfoGroup.Height + 1);
        flowDiverterGroup.Location = new System.Drawing.Point(ModelInfoGroup.Location.X, connectionListSelector.Location.Y + connectionListSelector.Height + 1);
    }
    /// <summary>
    /// Passes false to RefreshLayout each time the display toggle fires.
    /// </summary>
    private void HandleDisplayToggle(object sender, System.EventArgs e) {
        this.RefreshLayout(false);
    }
}
