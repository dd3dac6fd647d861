/*
 * Sets up, loads and checks the measurement inputs of a heat-exchanger form. ApplyUnitSystem (for
 * a new case) and LoadConvertionToIP (for a loaded input) switch the boxes to a unit system's
 * units through the shared SelectUnitTypes. ApplyUnitSystem also writes default values, and both
 * end by passing the system to ConversionState. ApplyControlValues writes named request payloads
 * into matching combo boxes, with a fallback selection when no value matches. RefreshOutputs
 * clears and rebuilds the errors on the eight pass and group count controls, depending on run
 * type, metric mode and flow arrangement, and shows or hides the length and area inputs.
 * ComputeArea and ComputeLength derive either of those two inputs from the other, using the first
 * checked size and the count in codeCombo.
 */
using CustomCommon.Conversion;
using Measurements.UnitSystems;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public partial class HeatExchangerForm : CustomForms.PersistStateForm, IConversionView
{
    /// <summary>
    /// Resets the form for a new case in unit system a: it sets each box's unit, then writes a
    /// default value converted into that unit, and passes the system to ConversionState last.
    /// </summary>
    private void ApplyUnitSystem(UnitSystem a)
    {
        this.SelectUnitTypes(a);

        // The default fouling resistance is created in H_FTF_BTU units and converted into the
        // system's fouling unit for the control.
        var resistance = new Measurements.HxResistance(Measurements.HxResistanceType.H_FTF_BTU);
        this.HxResistanceControl.Value = resistance.Convert(a.DefaultFoulingResistance, 0d);

        this.ThresholdInput.Text = StringTable.GetText2(3587);
        this.sideTwoDropdown.Text = StringTable.GetText2(3587);

        // The default of 328 ft/s is converted into the system's velocity unit. In metres per
        // second, 328 × 0.3048 gives about 99.97, which goes into the baffle, shell and tube
        // boxes.
        var highVelocity = new Measurements.Velocity(Measurements.VelocityType.FeetPerSec, 328d);
        this.BaffleVelocityControl.Value = highVelocity.Convert(a.DefaultVelocity);
        this.ShellVelocityControl.Value = highVelocity.Convert(a.DefaultVelocity);
        this.TubeVelocityControl.Value = highVelocity.Convert(a.DefaultVelocity);

        // The clone keeps the feet-per-second unit, so only the number changes to 28. 28 ft/s is
        // about 8.53 m/s for the nozzle, outlet and inlet boxes. Writing 28 into highVelocity
        // itself would instead change the source of the three values above if this code were
        // reordered.
        var lowVelocity = highVelocity.Clone();
        lowVelocity.Value = 28d;
        this.NozzleVelocityControl.Value = lowVelocity.Convert(a.DefaultVelocity);
        this.OutletVelocityControl.Value = lowVelocity.Convert(a.DefaultVelocity);
        this.InletVelocityControl.Value = lowVelocity.Convert(a.DefaultVelocity);

        // The cached pressure-drop, design-pressure and design-temperature values are converted
        // into the system's units. Pressures are rounded to 2 decimals and the temperature to 4
        // before they become the selected items below.
        var pressureDrop = new Measurements.Pressure(a.DefaultPressureDrops, Math.Round(absolutePressure.Convert(a.DefaultPressureDrops), 2));
        var pressure = new Measurements.Pressure(a.DefaultPressuresGauge, Math.Round(cachedDesignPressure.Convert(a.DefaultPressuresGauge), 2));
        var temperature = new Measurements.Temperature(a.DefaultTemperature, Math.Round(cachedDesignTemp.Convert(a.DefaultTemperature), 4));

        this.burstPressure.SelectedItem = pressureDrop;
        this.minPressure.SelectedItem = pressureDrop;
        // The two pressure controls are zeroed, and their unit is set at the end from
        // DefaultPressures rather than the gauge unit used for the other pressure boxes.
        this.PrimaryPressure.Value = 0d;
        this.DischargePressureControl.Value = 0d;
        this.maxPressure.SelectedItem = pressure;
        this.maxTemperature.SelectedItem = temperature;
        this.inletPressure.SelectedItem = pressure;
        this.inletTemperature.SelectedItem = temperature;
        this.designPressure.SelectedItem = pressure;
        this.designTemperature.SelectedItem = temperature;
        this.PrimaryPressure.SelectedPressureType = a.DefaultPressures;
        this.DischargePressureControl.SelectedPressureType = a.DefaultPressures;

        this.ConversionState.ApplyUnitSystem(a);
    }

    /// <summary>
    /// Shows a loaded input in the form's unit system: each box takes the system's unit and keeps
    /// its value, converted (ApplyUnitSystem's units without its new-case values).
    /// </summary>
    private void LoadConvertionToIP()
    {
        UnitSystem a = this.SelectedUnitSystem;
        this.SelectUnitTypes(a);
        this.maxPressure.SelectedPressureType = a.DefaultPressuresGauge;
        this.inletPressure.SelectedPressureType = a.DefaultPressuresGauge;
        this.designPressure.SelectedPressureType = a.DefaultPressuresGauge;
        this.maxTemperature.SelectedTemperatureType = a.DefaultTemperature;
        this.inletTemperature.SelectedTemperatureType = a.DefaultTemperature;
        this.designTemperature.SelectedTemperatureType = a.DefaultTemperature;
        this.burstPressure.SelectedPressureType = a.DefaultPressureDrops;
        this.minPressure.SelectedPressureType = a.DefaultPressureDrops;
        this.PrimaryPressure.SelectedPressureType = a.DefaultPressures;
        this.DischargePressureControl.SelectedPressureType = a.DefaultPressures;
        // ConversionState receives the system only after every box's unit is set, the same order
        // ApplyUnitSystem uses.
        this.ConversionState.ApplyUnitSystem(a);
    }

    /// <summary>The units of the boxes that both a new case and a loaded input show in the system's units.</summary>
    private void SelectUnitTypes(UnitSystem a)
    {
        this.minPressureControl.SelectedPressureType = a.DefaultPressuresGauge;
        this.outletPressure.SelectedPressureType = a.DefaultPressuresGauge;
        this.designPressure2.SelectedPressureType = a.DefaultPressuresGauge;
        this.HxResistanceControl.SelectedHxResistanceType = a.DefaultFoulingResistance;
        this.BaffleVelocityControl.SelectedVelocityType = a.DefaultVelocity;
        this.ShellVelocityControl.SelectedVelocityType = a.DefaultVelocity;
        this.TubeVelocityControl.SelectedVelocityType = a.DefaultVelocity;
        this.NozzleVelocityControl.SelectedVelocityType = a.DefaultVelocity;
        this.OutletVelocityControl.SelectedVelocityType = a.DefaultVelocity;
        this.InletVelocityControl.SelectedVelocityType = a.DefaultVelocity;
    }

    /// <summary>
    /// Each entry's Key names a control searched for recursively under generalTab. Entries matching
    /// no control, or more than one, are skipped. PendingRefresh stays true for the whole loop and
    /// is cleared just before OnValuesApplied runs.
    /// </summary>
    private void ApplyControlValues(List<KeyValuePair<string, RunRequest>> a)
    {
        this.PendingRefresh = true;
        for (int i = 0; i < a.Count; ++i)
        {
            var keyValuePair = a[i];
            Control[] controlArray = generalTab.Controls.Find(keyValuePair.Key, true);
            if (controlArray.Length != 1)
                continue;

            // For a key in changedFieldNames the value comes through GetControlValue, which also
            // gives null when the request itself is null. Otherwise the payload is read directly.
            object value = this.changedFieldNames.Contains(keyValuePair.Key)
                ? this.GetControlValue(keyValuePair)
                : keyValuePair.Value.Payload;

            var comboBoxHost = controlArray[0] as ComboBoxHost;
            if (comboBoxHost != null)
            {
                // A host without ValueMemberName matches the value against the items themselves;
                // otherwise it matches against their value member. If that leaves
                // SelectedItemValue null, the first item is selected. For example, payload 5 with
                // no item of value 5 selects index 0.
                if (value != null)
                {
                    if (string.IsNullOrEmpty(comboBoxHost.ValueMemberName))
                        comboBoxHost.SelectedEntry = value;
                    else
                        comboBoxHost.SelectedItemValue = value;
                    if (comboBoxHost.SelectedItemValue == null && comboBoxHost.ItemCollection.Count > 0)
                        comboBoxHost.SelectedItemIndex = 0;
                }
                else
                {
                    // With no value, -1 is selected when any item is a default code according to
                    // DefaultChecks.IsDefaultCode; otherwise the first item is taken. An empty
                    // list leaves the selection untouched.
                    bool hasDefault = false;
                    for (int j = 0; j < comboBoxHost.ItemCollection.Count; j++)
                    {
                        if (DefaultChecks.IsDefaultCode<object>(comboBoxHost.ItemCollection[j]))
                        {
                            hasDefault = true;
                            break;
                        }
                    }
                    if (hasDefault)
                        comboBoxHost.SelectedItemValue = -1;
                    else if (comboBoxHost.ItemCollection.Count > 0)
                        comboBoxHost.SelectedItemIndex = 0;
                }
            }
            else
            {
                // A plain ComboBox follows the same rules as the host branch, except that the
                // value is always matched through SelectedValue.
                var comboBox = controlArray[0] as ComboBox;
                if (value != null)
                {
                    comboBox.SelectedValue = value;
                    if (comboBox.SelectedValue == null && comboBox.Items.Count > 0)
                        comboBox.SelectedIndex = 0;
                }
                else
                {
                    bool hasDefault = false;
                    for (int j = 0; j < comboBox.Items.Count; j++)
                    {
                        if (DefaultChecks.IsDefaultCode<object>(comboBox.Items[j]))
                        {
                            hasDefault = true;
                            break;
                        }
                    }
                    if (hasDefault)
                        comboBox.SelectedValue = -1;
                    else if (comboBox.Items.Count > 0)
                        comboBox.SelectedIndex = 0;
                }
            }
        }
        this.PendingRefresh = false;
        this.OnValuesApplied();
    }

    /// <summary>
    /// Returns the request's payload, or null when either the request or its payload is null.
    /// </summary>
    private object GetControlValue(KeyValuePair<string, RunRequest> a)
    {
        RunRequest request = a.Value;
        if (request == null)
            return null;
        if (request.Payload != null)
            return request.Payload;
        return null;
    }

    private void OnValuesApplied() { }

    /// <summary>
    /// The int is parsed only when the host has a selected value and non-empty text, and b keeps
    /// its value otherwise. If parsing fails, int.TryParse writes 0 into b.
    /// </summary>
    private static void ParseInputInt(ComboBoxHost a, ref int b) {
        if (a.SelectedItemValue != null && a.Text.Length > 0)
            int.TryParse(a.SelectedItemValue.ToString(), out b);
    }

    /// <summary>
    /// Starts the check-state refresh at the model tree's root nodes.
    /// </summary>
    private void RefreshResultTree() => this.UpdateTreeCheckStates(this.modelTree.RootNodes);

    private void UpdateTreeCheckStates(TreeNodeCollection a) {
        // Only the nodes of the given collection are visited, not their children. A node with no
        // parent is forced to Checked before each node recomputes its state through
        // RefreshCheckState.
        for (int index = 0; index < a.Count; ++index)
        {
            var node = a[index] as ThreeStateTreeNode;
            if (node.Parent == null)
                node.CheckState = CustomCommon.CheckBoxState.Checked;
            node.RefreshCheckState();
        }
    }

    public void Recalculate() => ConversionState.Calculate();

    /// <summary>
    /// Saving the input under the current inputId stores it in the units now selected.
    /// </summary>
    public void ApplySelectedUnits() => SaveInput(this.inputId);

    private void RefreshOutputs()
    {
        // While ModeChanged is set, nothing is refreshed and errors from the previous run stay on
        // the controls.
        if (this.ModeChanged)
            return;

        FlowArrangement arrangement = this.SelectedCalculationMode;
        // The arrangement is read first, but nothing is checked until ModeSelector has a selected
        // value.
        if (this.ModeSelector.SelectedItemValue == null)
            return;

        string channelText = this.ChnlPanel.Text.Trim();

        // The cast drops any fraction, so a value of 2.7 counts as 2 in every check below.
        int sideOneFirst = (int)this.PlateAreaInput.Value;
        int sideOneSecond = (int)this.BaseValue.Value;
        int sideTwoFirst = (int)this.NozzleUnitCombo.Value;
        int sideTwoSecond = (int)this.TubeUnitCombo.Value;
        int groupsOneFirst = (int)this.FlangeUnitCombo.Value;
        int groupsOneSecond = (int)this.PlateUnitCombo.Value;
        int groupsTwoFirst = (int)this.ShellUnitCombo.Value;
        int groupsTwoSecond = (int)this.HeadUnitCombo.Value;

        // These messages are format strings. The count and group messages take the side number, 1
        // or 2, as their only argument.
        string missingCountText = StringTable.GetText2(70952);
        string missingGroupText = StringTable.GetText2(70994);

        // Every count control is cleared first, so each call starts with no errors and only the
        // checks below add them.
        this.PlateAreaInput.ClearError();
        this.BaseValue.ClearError();
        this.NozzleUnitCombo.ClearError();
        this.TubeUnitCombo.ClearError();
        this.FlangeUnitCombo.ClearError();
        this.PlateUnitCombo.ClearError();
        this.ShellUnitCombo.ClearError();
        this.HeadUnitCombo.ClearError();

        // Count validation runs only for Rating and BackCalculation outside metric mode. In metric
        // mode these run types show the length and area inputs instead.
        if (this.ThreadSafeRunType == Common.RunType.Rating || this.ThreadSafeRunType == Common.RunType.BackCalculation)
        {
            if (!IsMetricMode)
            {
                bool separated = HasSlashSeparator(channelText);

                // A side whose two count fields are both zero or less marks both fields. For
                // example, side one with 0 and 0 gets the side-1 message on PlateAreaInput and
                // BaseValue.
                if (sideOneFirst <= 0 && sideOneSecond <= 0)
                {
                    this.PlateAreaInput.AddError(string.Format(missingCountText, 1));
                    this.BaseValue.AddError(string.Format(missingCountText, 1));
                }
                if (sideTwoFirst <= 0 && sideTwoSecond <= 0)
                {
                    this.NozzleUnitCombo.AddError(string.Format(missingCountText, 2));
                    this.TubeUnitCombo.AddError(string.Format(missingCountText, 2));
                }
                if (groupsOneFirst <= 0 && groupsOneSecond <= 0)
                {
                    this.FlangeUnitCombo.AddError(string.Format(missingGroupText, 1));
                    this.PlateUnitCombo.AddError(string.Format(missingGroupText, 1));
                }
                if (groupsTwoFirst <= 0 && groupsTwoSecond <= 0)
                {
                    this.ShellUnitCombo.AddError(string.Format(missingGroupText, 2));
                    this.HeadUnitCombo.AddError(string.Format(missingGroupText, 2));
                }

                // Without a separator in the channel text, every count must come with its matching
                // group and the reverse. For example, sideOneFirst 0 with groupsOneFirst 3 marks
                // PlateAreaInput and FlangeUnitCombo with (side 1, pass 1).
                if (!separated)
                {
                    string countWithoutGroupText = StringTable.GetText2(71038);
                    string groupWithoutCountText = StringTable.GetText2(71126);

                    if (sideOneFirst == 0 && groupsOneFirst != 0)
                    {
                        this.PlateAreaInput.AddError(string.Format(countWithoutGroupText, 1, 1));
                        this.FlangeUnitCombo.AddError(string.Format(countWithoutGroupText, 1, 1));
                    }
                    if (sideOneSecond == 0 && groupsOneSecond != 0)
                    {
                        this.BaseValue.AddError(string.Format(countWithoutGroupText, 1, 2));
                        this.PlateUnitCombo.AddError(string.Format(countWithoutGroupText, 1, 2));
                    }
                    if (sideTwoFirst == 0 && groupsTwoFirst != 0)
                    {
                        this.NozzleUnitCombo.AddError(string.Format(countWithoutGroupText, 2, 1));
                        this.ShellUnitCombo.AddError(string.Format(countWithoutGroupText, 2, 1));
                    }
                    if (sideTwoSecond == 0 && groupsTwoSecond != 0)
                    {
                        this.TubeUnitCombo.AddError(string.Format(countWithoutGroupText, 2, 2));
                        this.HeadUnitCombo.AddError(string.Format(countWithoutGroupText, 2, 2));
                    }
                    if (sideOneFirst != 0 && groupsOneFirst == 0)
                    {
                        this.PlateAreaInput.AddError(string.Format(groupWithoutCountText, 1, 1));
                        this.FlangeUnitCombo.AddError(string.Format(groupWithoutCountText, 1, 1));
                    }
                    if (sideOneSecond != 0 && groupsOneSecond == 0)
                    {
                        this.BaseValue.AddError(string.Format(groupWithoutCountText, 1, 2));
                        this.PlateUnitCombo.AddError(string.Format(groupWithoutCountText, 1, 2));
                    }
                    if (sideTwoFirst != 0 && groupsTwoFirst == 0)
                    {
                        this.NozzleUnitCombo.AddError(string.Format(groupWithoutCountText, 2, 1));
                        this.ShellUnitCombo.AddError(string.Format(groupWithoutCountText, 2, 1));
                    }
                    if (sideTwoSecond != 0 && groupsTwoSecond == 0)
                    {
                        this.TubeUnitCombo.AddError(string.Format(groupWithoutCountText, 2, 2));
                        this.HeadUnitCombo.AddError(string.Format(groupWithoutCountText, 2, 2));
                    }
                }

                // With a separator, both sides must have the same total count. For example, 2+1
                // against 3+0 passes, while 2+1 against 2+0 marks all four count fields.
                if (separated)
                {
                    if (sideOneFirst + sideOneSecond != sideTwoFirst + sideTwoSecond)
                    {
                        string unequalText = StringTable.GetText2(71214);
                        this.PlateAreaInput.AddError(unequalText);
                        this.BaseValue.AddError(unequalText);
                        this.NozzleUnitCombo.AddError(unequalText);
                        this.TubeUnitCombo.AddError(unequalText);
                    }
                }
                else
                {
                    // Without a separator, the first field of a pair may not be zero or less while
                    // the second is positive.
                    string firstCountText = StringTable.GetText2(71261);
                    string firstGroupText = StringTable.GetText2(71341);
                    if (sideOneFirst <= 0 && sideOneSecond > 0)
                        this.PlateAreaInput.AddError(string.Format(firstCountText, 1));
                    if (sideTwoFirst <= 0 && sideTwoSecond > 0)
                        this.NozzleUnitCombo.AddError(string.Format(firstCountText, 2));
                    if (groupsOneFirst <= 0 && groupsOneSecond > 0)
                        this.FlangeUnitCombo.AddError(string.Format(firstGroupText, 1));
                    if (groupsTwoFirst <= 0 && groupsTwoSecond > 0)
                        this.ShellUnitCombo.AddError(string.Format(firstGroupText, 2));
                }

                // Totals are compared only once there are calculation results. With a separator
                // each total is the sum of counts times the sum of groups, for example
                // (2+1)×(3+1)=12. Without one it is the sum of paired products, for example
                // 2×3+1×1=7.
                if (this.calculationResults.Count > 0)
                {
                    int totalOne;
                    int totalTwo;
                    if (separated)
                    {
                        totalOne = (sideOneFirst + sideOneSecond) * (groupsOneFirst + groupsOneSecond);
                        totalTwo = (sideTwoFirst + sideTwoSecond) * (groupsTwoFirst + groupsTwoSecond);
                    }
                    else
                    {
                        totalOne = sideOneFirst * groupsOneFirst + sideOneSecond * groupsOneSecond;
                        totalTwo = sideTwoFirst * groupsTwoFirst + sideTwoSecond * groupsTwoSecond;
                    }

                    // When the first result's family code is the default and the header box is
                    // unchecked, the totals must match exactly. Otherwise they may differ by at
                    // most 1: totals of 12 and 13 pass, while 12 and 14 put the message on all
                    // eight controls.
                    if (this.calculationResults[0].ModelComb.Model.FamilyCode.Code == default && !this.IncludeHeaderCheck.Checked)
                    {
                        if (totalOne != totalTwo)
                        {
                            string mismatchText = StringTable.GetText2(71427);
                            this.PlateAreaInput.AddError(mismatchText);
                            this.BaseValue.AddError(mismatchText);
                            this.NozzleUnitCombo.AddError(mismatchText);
                            this.TubeUnitCombo.AddError(mismatchText);
                            this.FlangeUnitCombo.AddError(mismatchText);
                            this.PlateUnitCombo.AddError(mismatchText);
                            this.ShellUnitCombo.AddError(mismatchText);
                            this.HeadUnitCombo.AddError(mismatchText);
                        }
                    }
                    else if (Math.Abs(totalOne - totalTwo) > 1)
                    {
                        string differenceText = StringTable.GetText2(71506);
                        this.PlateAreaInput.AddError(differenceText);
                        this.BaseValue.AddError(differenceText);
                        this.NozzleUnitCombo.AddError(differenceText);
                        this.TubeUnitCombo.AddError(differenceText);
                        this.FlangeUnitCombo.AddError(differenceText);
                        this.PlateUnitCombo.AddError(differenceText);
                        this.ShellUnitCombo.AddError(differenceText);
                        this.HeadUnitCombo.AddError(differenceText);
                    }
                }
            }
            else
            {
                // In metric mode no counts are validated. The length and area inputs are marked
                // not valid, laid out and shown instead.
                this.lengthControl.ValidationState = false;
                this.areaControl.ValidationState = false;
                // The length and area inputs are laid out left to right with 20 px gaps, each
                // placed from the right edge of the one before. A width change in one moves all
                // the controls after it.
                this.lengthLabel.Location = new Point(160, 220);
                // For a label 60 px wide at x=160, the control lands at x=240. The labels sit at
                // y=220, 5 px below their controls at y=215.
                this.lengthControl.Location = new Point(this.lengthLabel.Location.X + this.lengthLabel.Width + 20, 215);
                this.areaLabel.Location = new Point(this.lengthControl.Location.X + this.lengthControl.Width + 20, 220);
                this.areaControl.Location = new Point(this.areaLabel.Location.X + this.areaLabel.Width + 20, 215);
                this.areaLabel.Visible = true;
                this.lengthControl.Visible = true;
                this.lengthLabel.Visible = true;
                this.areaControl.Visible = true;
                // Greys both inputs. HasCustomForeColor then reports them as custom whenever
                // DimGray differs from Control.DefaultForeColor.
                this.HideMeasurementDefaults(this.lengthControl);
                this.HideMeasurementDefaults(this.areaControl);
                // Item 0 is unchecked, and item 1 is checked unless exactly one item remains
                // checked. This leaves CheckedItems[0] for ComputeArea and ComputeLength whenever
                // nothing was checked.
                this.calculationList.SetItemChecked(0, false);
                if (this.calculationList.CheckedItems.Count != 1)
                    this.calculationList.SetItemChecked(1, true);

                // The four boxes are unchecked before they are hidden, so no hidden box keeps a
                // checked state.
                this.HeadEnabledCheck.Checked = false;
                this.TubeEnabledCheck.Checked = false;
                this.anchorCheck.Checked = false;
                this.areaCheckBox.Checked = false;
                this.HeadEnabledCheck.Visible = false;
                this.TubeEnabledCheck.Visible = false;
                this.anchorCheck.Visible = false;
                this.areaCheckBox.Visible = false;
            }
        }
        else if ((this.ThreadSafeRunType == Common.RunType.Optimization || this.ThreadSafeRunType == Common.RunType.Batch) && IsMetricMode)
        {
            this.HeadEnabledCheck.Visible = true;
            this.TubeEnabledCheck.Visible = true;
            this.anchorCheck.Visible = true;
            this.areaCheckBox.Visible = true;
            this.areaLabel.Visible = false;
            this.lengthControl.Visible = false;
            this.lengthLabel.Visible = false;
            this.areaControl.Visible = false;
        }
        else
        {
            // All other cases hide the length and area inputs and leave the check boxes'
            // visibility unchanged.
            this.areaLabel.Visible = false;
            this.lengthControl.Visible = false;
            this.lengthLabel.Visible = false;
            this.areaControl.Visible = false;
        }

        // The single-pass check runs for every run type, but only when the arrangement is the
        // enum's default value. Any errors added above stay in place.
        if (arrangement != default(FlowArrangement))
            return;

        string singlePassText = StringTable.GetText2(71557);
        // A side whose panel reports IsSideMatched may not have a count total above 1. For
        // example, 1+1=2 marks that side's two count fields.
        if (this.ConversionState.side1Panel.IsSideMatched && sideOneFirst + sideOneSecond > 1)
        {
            this.PlateAreaInput.AddError(singlePassText);
            this.BaseValue.AddError(singlePassText);
        }
        if (this.ConversionState.side2Panel.IsSideMatched && sideTwoFirst + sideTwoSecond > 1)
        {
            this.NozzleUnitCombo.AddError(singlePassText);
            this.TubeUnitCombo.AddError(singlePassText);
        }
    }

    /// <summary>
    /// Greys the control's text, which HasCustomForeColor detects by comparing against the default
    /// fore color.
    /// </summary>
    private void HideMeasurementDefaults(CustomCommon.Conversion.MeasurementUserControl a) => a.ForeColor = Color.DimGray;

    public static bool HasCustomForeColor(CustomCommon.Conversion.MeasurementUserControl a) => a.ForeColor != Control.DefaultForeColor;

    /// <summary>
    /// Area = first checked size in metres × length in metres × count from codeCombo, converted
    /// into areaControl's unit. For example, 0.5 m × 2 m × 10 = 10 m². At least one item must be
    /// checked, and a null codeCombo item converts to a count of 0.
    /// </summary>
    public Measurements.Area ComputeArea()
    {
        int count = Convert.ToInt32(this.codeCombo.SelectedItem);
        var size = this.calculationList.CheckedItems[0] as LengthSize;
        Measurements.Length length = this.lengthControl.SelectedLength;
        var area = new Measurements.Area(
            Measurements.AreaType.MeterSqrd,
            size.Measure.Convert(Measurements.LengthType.Meter) * length.Convert(Measurements.LengthType.Meter) * count);
        return new Measurements.Area(this.areaControl.SelectedAreaType, area.Convert(this.areaControl.SelectedAreaType));
    }

    /// <summary>
    /// Inverts ComputeArea: area in square metres ÷ size in metres, converted into lengthControl's
    /// unit, then ÷ count. For example, 10 m² ÷ 0.5 m = 20 m, and 20 ÷ 10 = 2 m.
    /// </summary>
    public Measurements.Length ComputeLength()
    {
        var size = this.calculationList.CheckedItems[0] as LengthSize;
        Measurements.Area area = this.areaControl.SelectedArea;
        var length = new Measurements.Length(
            Measurements.LengthType.Meter,
            area.Convert(Measurements.AreaType.MeterSqrd) / size.Measure.Convert(Measurements.LengthType.Meter));
        length = new Measurements.Length(
            this.lengthControl.SelectedLengthType,
            length.Convert(this.lengthControl.SelectedLengthType) / Convert.ToInt32(this.codeCombo.SelectedItem));
        return length;
    }
}
