/*
 * Checks the geometry and temperature inputs of a conversion form, lays out its heat-related
 * controls, and switches its results grid between a full view and a limited view. ValidateInputs
 * checks the required sizes, compares the entered volume with the one worked out from the shape,
 * bounds the level in capHeightInput for each ConversionMode, and calls RefreshMeasurements only
 * when the level passes. Error text always comes from StringTable.GetText2 and is shown or cleared
 * on the controls themselves. The handlers share form fields such as changeHandlers, isDirty and
 * isReady, and PositionBelow stacks controls from the top down, so each anchor must be placed
 * before anything is placed under it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomCommon.Conversion;
using Measurements;

public partial class ConversionForm : CustomForms.PersistStateForm, IConversionView
{
    /// <summary>
    /// Builds the ValidateConcentration delegate once and caches it in changeHandlers. It then runs
    /// the delegate on both fluid selector and label pairs, and re-checks the temperature ranges
    /// with a null sender and a fresh CancelEventArgs.
    /// </summary>
    private void InvokeChangeHandlers(object sender, CancelEventArgs e)
    {
        if (changeHandlers == null)
        {
            changeHandlers = new Action<FluidSelector, CaptionLabel>(ConversionForm.ValidateConcentration);
        }
        Action<FluidSelector, CaptionLabel> handler = changeHandlers;
        handler(tankFluidSelector, concentrationBInput);
        handler(coldFluidSelector, concentrationAInput);
        ValidateTemperatureRanges(null, new CancelEventArgs());
    }

    private void ValidateInputs(object sender, CancelEventArgs e)
    {
        // With no source selected, only the source control shows an error and none of the field
        // errors below are touched.
        if (contextHolder.SelectedEntry == null)
        {
            contextHolder.ShowError(StringTable.GetText2(53149));
            return;
        }
        contextHolder.ClearError();
        ConversionMode mode = (contextHolder.SelectedEntry as ConversionSource).Mode;

        // Every mode except Capsule needs a cone height, and this flag gates the cone height check
        // further down.
        coneHeightInput.ValidationState = mode != ConversionMode.Capsule;

        // Only Vertical, ConeBottom and Capsule need a cylinder length; in every other mode any
        // old error on it is cleared.
        if (mode == ConversionMode.Vertical || mode == ConversionMode.ConeBottom || mode == ConversionMode.Capsule)
        {
            if (cylinderLengthInput.Text.Length == 0)
            {
                cylinderLengthInput.ShowError(StringTable.GetText2(53149));
            }
            else
            {
                cylinderLengthInput.ClearError();
            }
        }
        else
        {
            cylinderLengthInput.ClearError();
        }

        if (diameterInput.Text.Length == 0)
        {
            diameterInput.ShowError(StringTable.GetText2(53149));
        }
        else
        {
            diameterInput.ClearError();
        }

        if (coneHeightInput.ValidationState && coneHeightInput.Text.Length == 0)
        {
            coneHeightInput.ShowError(StringTable.GetText2(53149));
        }
        else
        {
            coneHeightInput.ClearError();
        }

        if (volumeInput.Text.Length == 0)
        {
            volumeInput.ShowError(StringTable.GetText2(53149));
        }
        else
        {
            // Removes only the required-field message, then compares the volume worked out from
            // the shape with the entered one, both in gallons, using FloatComparer with a
            // tolerance of 0.0001.
            volumeInput.RemoveError(StringTable.GetText2(53149));
            double expected = (contextHolder.SelectedEntry as ConversionSource).CalculateVolume(coneHeightInput, diameterInput, cylinderLengthInput).Convert(VolumeType.Gallons);
            double entered = volumeInput.Convert(VolumeType.Gallons);
            if (FloatComparer.AreEqual(expected, entered, 0.0001, false))
            {
                volumeInput.RemoveError(StringTable.GetText2(54360));
            }
            else
            {
                volumeInput.ShowError(StringTable.GetText2(54360));
            }
        }

        // Works out a level from the selected measurements; a zero level while the volume is
        // non-zero is flagged as an error.
        AreaCalculator calculator = new AreaCalculator();
        calculator.ConeHeight = coneHeightInput.SelectedItem as Length;
        calculator.Diameter = diameterInput.SelectedItem as Length;
        calculator.CylinderLength = cylinderLengthInput.SelectedItem as Length;
        calculator.Volume = volumeInput.SelectedItem as Volume;
        calculator.Mode = (contextHolder.SelectedEntry as ConversionSource).Mode;
        Length level = AreaCalculator.CalculateLevel(calculator);
        if (level.Value == 0d && !IsZeroValue(volumeInput))
        {
            volumeInput.ShowError(StringTable.GetText2(54379));
        }
        else
        {
            volumeInput.RemoveError(StringTable.GetText2(54379));
        }

        // Which field has focus decides what gets marked as defaulted: typing a volume while
        // isDirty marks the level, and typing a level while isReady marks the volume.
        if (volumeInput.ContainsFocus && volumeInput.Text.Length > 0 && isDirty)
        {
            MarkAsDefaulted(capHeightInput);
        }
        if (capHeightInput.ContainsFocus && capHeightInput.Text.Length > 0 && isReady)
        {
            MarkAsDefaulted(volumeInput);
        }

        // Level errors are cleared first so that each check below starts from a clean state, and
        // IsValid at the end reflects only these checks.
        capHeightInput.ClearError();
        // An empty or zero level skips the bound checks that compare the level with other sizes.
        bool noLevel = capHeightInput.Text.Length == 0 || IsZeroValue(capHeightInput);

        if (mode == ConversionMode.Vertical || mode == ConversionMode.ConeBottom)
        {
            // Vertical and ConeBottom need a diameter and a cone height, and they also need a
            // cylinder length once a level is given.
            if ((!noLevel && cylinderLengthInput.Text.Length == 0) || diameterInput.Text.Length == 0 || coneHeightInput.Text.Length == 0)
            {
                capHeightInput.ShowError(StringTable.GetText2(54397));
            }
            // Vertical limits the level to the cone height. ConeBottom needs the level strictly
            // above the cylinder length, so a 1 m level with a 1 m cylinder fails because the test
            // is <=.
            if (mode == ConversionMode.Vertical)
            {
                if (!noLevel && capHeightInput.Convert(LengthType.Meter) > coneHeightInput.Convert(LengthType.Meter))
                {
                    capHeightInput.ShowError(StringTable.GetText2(54426));
                }
            }
            else if (!noLevel && capHeightInput.Convert(LengthType.Meter) <= cylinderLengthInput.Convert(LengthType.Meter))
            {
                capHeightInput.ShowError(StringTable.GetText2(54481));
            }
        }
        else
        {
            // Covers Horizontal, Capsule and any other mode; the cone height is needed only when a
            // level is given and the mode is not Capsule.
            if ((!noLevel && coneHeightInput.Text.Length == 0 && mode != ConversionMode.Capsule) || diameterInput.Text.Length == 0)
            {
                capHeightInput.ShowError(StringTable.GetText2(54397));
            }
            if (mode != ConversionMode.Horizontal && mode != ConversionMode.Capsule)
            {
                // The level must be more than a quarter of the diameter: with a 48 in diameter, 12
                // in fails and 12.1 in passes.
                if (!noLevel && capHeightInput.Convert(LengthType.Inch) <= diameterInput.Convert(LengthType.Inch) * 0.25)
                {
                    capHeightInput.ShowError(StringTable.GetText2(54531));
                }
            }
            // A capsule level may not exceed its diameter; the two are compared through
            // SelectedLength instead of a unit conversion.
            if (mode == ConversionMode.Capsule && capHeightInput.Text.Length > 0 && capHeightInput.SelectedLength > diameterInput.SelectedLength)
            {
                capHeightInput.ShowError(StringTable.GetText2(54581));
            }
        }

        // The volume and level are worked out again only when the level passed every check.
        if (capHeightInput.IsValid)
        {
            RefreshMeasurements(false, false);
        }
    }

    /// <summary>
    /// Temperature and geometry share message 54607. The source check runs last, so the return
    /// after its error skips only the ClearError call.
    /// </summary>
    private void ValidateTemperature(object sender, CancelEventArgs e)
    {
        if (temperatureInput.Text.Length == 0)
        {
            temperatureInput.ShowError(StringTable.GetText2(54607));
        }
        else
        {
            temperatureInput.ClearError();
        }

        if (geometrySlot.SelectedEntry == null)
        {
            geometrySlot.ShowError(StringTable.GetText2(54607));
        }
        else
        {
            geometrySlot.ClearError();
        }

        if (platecoilSource.SelectedItemValue == null)
        {
            platecoilSource.ShowError(StringTable.GetText2(53149));
            return;
        }
        platecoilSource.ClearError();
    }

    private void SyncSecondHeatUnit(object sender, EventArgs e)
    {
        // The first and second heat units lock each other: each one can be edited only while the
        // other is zero.
        secondHeatUnitInput.AllowEdit = heatUnitInput.Value == 0d;
    }

    private void RefreshHeatUnitPanels(object sender, EventArgs e)
    {
        heatUnitInput.AllowEdit = secondHeatUnitInput.Value == 0d;
        // The alternate heat group is shown and editable only when the second heat unit is zero
        // and altHeatCheck is checked.
        bool showAltHeat = secondHeatUnitInput.Value == 0d && altHeatCheck.Checked;
        altTemperatureInput.AllowEdit = showAltHeat;
        flowInput.AllowEdit = showAltHeat;
        altHeatGroup.Visible = showAltHeat;
        // Controls are restacked top-down, because each PositionBelow reads the Location its
        // anchor was just given. alternateTempCheckBox goes under the group when the group is
        // visible, and under the checkbox otherwise.
        PositionBelow(altHeatGroup, altHeatCheck);
        if (showAltHeat)
        {
            PositionBelow(alternateTempCheckBox, altHeatGroup);
        }
        else
        {
            PositionBelow(alternateTempCheckBox, altHeatCheck);
        }
        PositionBelow(heatGroup, alternateTempCheckBox);
    }

    private void UpdateAltHeatPanel(object sender, EventArgs e)
    {
        // Relies on Visible being set elsewhere; heatGroup is not moved here.
        if (altHeatGroup.Visible)
        {
            PositionBelow(altHeatGroup, altHeatCheck);
            PositionBelow(alternateTempCheckBox, altHeatGroup);
            bool enabled = secondHeatUnitInput.Value == 0d;
            altTemperatureInput.AllowEdit = enabled;
            flowInput.AllowEdit = enabled;
        }
        else
        {
            PositionBelow(alternateTempCheckBox, altHeatCheck);
        }
    }

    private void ShowDefaultLayout(object sender, CancelEventArgs e)
    {
        RefreshMeasurements(true, false);
    }

    private void UpdateCheckBoxLayout(object sender, EventArgs e)
    {
        // Re-checks the temperature ranges, then keeps altHeatCheck and alternateTempCheckBox
        // opposite to each other.
        ValidateTemperatureRanges(null, new CancelEventArgs());
        altHeatGroup.Visible = altHeatCheck.Checked && secondHeatUnitInput.Value == 0d;
        PositionBelow(heatGroup, alternateTempCheckBox);
        alternateTempCheckBox.Checked = !altHeatCheck.Checked;
    }

    private void PositionBelow(Control control, Control anchor)
    {
        // The gap is the anchor's bottom margin plus the control's top margin, plus 3 pixels for
        // check boxes. An anchor at (10,50) with height 20 and two 3-pixel margins puts a check
        // box at (10,79).
        int spacing = anchor.Margin.Bottom + control.Margin.Top;
        if (control is CheckBox)
        {
            spacing += 3;
        }
        control.Location = Point.Add(anchor.Location, new Size(0, anchor.Height + spacing));
    }

    private void ToggleColumnVisibility(object sender, EventArgs e)
    {
        // Mirrors UpdateCheckBoxLayout for the other checkbox: heatGroup follows
        // alternateTempCheckBox, and altHeatCheck is set to its opposite.
        ValidateTemperatureRanges(null, new CancelEventArgs());
        heatGroup.Visible = alternateTempCheckBox.Checked;
        PositionBelow(heatGroup, alternateTempCheckBox);
        altHeatCheck.Checked = !alternateTempCheckBox.Checked;
    }

    private void ResetColumnsView(object sender, EventArgs e)
    {
        // Copies the radio states into their paired buttons before the layout changes;
        // SyncRadioButtons copies them the other way.
        customRadio.Checked = immersionRadio.Checked;
        standardRadio.Checked = imperialRadio.Checked;
        Point defaultLocation = new Point(516, 11);
        Point compactLocation = new Point(350, 11);
        // The grid is detached from its data source before columns are added or removed by hand.
        resultsGrid.DataSource = null;

        // The limited view clears the user name and item number, disables the input and output
        // tabs, opens the report tab, hides three groups, moves the add-column group to the
        // compact spot, adds one text column and unchecks every checked list item.
        if (limitCheck.Checked)
        {
            lastUserName = string.Empty;
            this.ItemNumber = 0;
            inputTab.Enabled = false;
            outputTab.Enabled = false;
            addColumnButton.Enabled = true;
            mainTabs.SelectedTab = reportTab;
            defaultTemp.ShowError(StringTable.GetText2(54622));
            columnsGroup.Visible = false;
            flowsGroup.Visible = false;
            fluidGroup.Visible = false;
            addColumnGroup.Location = compactLocation;

            DataGridViewColumn column = new DataGridViewColumn();
            column.HeaderText = StringTable.GetText2(25606);
            column.DataPropertyName = StringTable.GetText2(54634);
            column.CellTemplate = new DataGridViewTextBoxCell();
            resultsGrid.Columns.Add(column);
            notesBox.Clear();

            for (int i = 0; i < firstCheckList.Items.Count; i++)
            {
                if (firstCheckList.GetItemChecked(i))
                {
                    firstCheckList.SetItemChecked(i, false);
                }
            }
            for (int i = 0; i < alloyCheckList.Items.Count; i++)
            {
                if (alloyCheckList.GetItemChecked(i))
                {
                    alloyCheckList.SetItemChecked(i, false);
                }
            }
        }
        else
        {
            inputTab.Enabled = true;
            outputTab.Enabled = true;
            addColumnButton.Enabled = false;
            mainTabs.SelectedTab = inputTab;
            defaultTemp.RemoveError(StringTable.GetText2(54622));
            columnsGroup.Visible = true;
            flowsGroup.Visible = true;
            fluidGroup.Visible = true;
            addColumnGroup.Location = defaultLocation;
            // Removes the column at index 6, so the grid must hold at least seven columns here or
            // RemoveAt throws.
            resultsGrid.Columns.RemoveAt(6);
        }

        // Keeps detailsCheckBox in step with limitCheck.
        detailsCheckBox.Checked = limitCheck.Checked;
    }

    private void SyncRadioButtons(object sender, EventArgs e)
    {
        immersionRadio.Checked = customRadio.Checked;
        imperialRadio.Checked = standardRadio.Checked;
        limitCheck.Checked = detailsCheckBox.Checked;
        // Also empties the results list whenever the mirrored options change.
        resultsList.Items.Clear();
    }

    private void ValidateCheckedSelections(object sender, EventArgs e)
    {
        // Needs at least one alloy and then at least one item in the first list. Only the first
        // missing choice is reported in a box titled with text 4272, and prices are calculated
        // only when both lists have a checked item.
        if (alloyCheckList.CheckedItems.Count == 0)
        {
            MessageBox.Show(StringTable.GetText2(54653), StringTable.GetText2(4272), MessageBoxButtons.OK);
            return;
        }
        if (firstCheckList.CheckedItems.Count == 0)
        {
            MessageBox.Show(StringTable.GetText2(54686), StringTable.GetText2(4272), MessageBoxButtons.OK);
            return;
        }
        CalculatePrices();
    }
}
