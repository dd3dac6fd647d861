/*
 * Validates the form's unit, temperature, length and fluid-concentration inputs, and keeps
 * two-mode rules on checked lists where item 0 stands apart from the other items. Each validator
 * runs ValidateInput on its controls and then calls ShowError with a string-table message on any
 * control that breaks a rule. Temperatures are converted to Fahrenheit and lengths to inches
 * before they are compared, so the units chosen on the controls do not affect the result.
 * Busy-state and status updates are wrapped in small context objects and passed to UIContext.Send.
 * The plate-thickness, tooltip and concentration handlers rebind or reset their controls from the
 * current selections.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CustomCommon.Conversion;
using CustomForms;
using Fluids;
using Measurements;

public partial class ConversionForm : PersistStateForm, IConversionView
{

    #region Properties

    /// <summary>
    /// Casts the combo's selected item directly, so a selected item of any other type throws
    /// InvalidCastException, and no selection yields null.
    /// </summary>
    private HxData.Model.ProductionLocation ProductionLocation
    {
        get
        {
            return (HxData.Model.ProductionLocation)this.locationCombo.SelectedItem;
        }
    }

    /// <summary>
    /// Reads and writes the isUpdating field directly, under a different name.
    /// </summary>
    private bool IsRefreshPending
    {
        get { return isUpdating; }
        set { isUpdating = value; }
    }

    /// <summary>
    /// Read from CurrentUnitSystem on every access, so it follows any change of unit system.
    /// </summary>
    private Measurements.LengthType DefaultLengthUnit
    {
        get
        {
            return CurrentUnitSystem.DefaultLength;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Rebinds materialBinder to the plate thicknesses for the selected platecoil source and keeps
    /// the earlier selection where it can. It exits early when no source value is selected, because
    /// the int cast below would fail on null.
    /// </summary>
    private void LoadPlateThicknesses(object sender, EventArgs e)
    {
        if (platecoilSource.SelectedItemValue == null)
        {
            return;
        }

        // Captured before the rebinding, because assigning a new data source can change the
        // selection.
        HxData.Model.PlateThickness selected = materialBinder.SelectedEntry as HxData.Model.PlateThickness;

        var plateThicknesses = GetPlatecoilPlateThicknesses(true, (int)platecoilSource.SelectedItemValue);

        //set the data source to the available plate thicknesses.
        materialBinder.BoundDataSource = plateThicknesses;

        // Restores the earlier entry; the null check below falls back to the first item when
        // nothing ends up selected.
        materialBinder.SelectedEntry = selected;

        if (materialBinder.SelectedEntry == null)
        {
            materialBinder.SelectedItemIndex = 0;
        }
    }

    /// <summary>
    /// While detailsCheckBox is checked, any click unchecks item 0. Otherwise a click on item 0
    /// while nothing is checked checks it. IndexFromPoint returns ListBox.NoMatches (-1) for a
    /// click below the last item, and no branch uses that value.
    /// </summary>
    private void CheckListMouseDown(object sender, MouseEventArgs e)
    {
        var clickedCheckBox = sender as CheckedListBox;
        int idx = clickedCheckBox.IndexFromPoint(e.X, e.Y);

        //if in one selection mode.
        if (detailsCheckBox.Checked)
        {
            clickedCheckBox.SetItemChecked(0, false);
            return;
        }

        if (idx == 0)
        {
            if (clickedCheckBox.CheckedItems.Count == 0)
            {
                clickedCheckBox.SetItemChecked(0, true);
                return;
            }
        }
    }

    /// <summary>
    /// ItemCheck fires before the new state is applied, so CheckedItems still shows the old state
    /// throughout this handler. SetItemChecked raises ItemCheck again for each item whose state
    /// changes, which can re-enter this handler.
    /// </summary>
    private void CheckListItemCheck(object sender, ItemCheckEventArgs e)
    {
        CheckedListBox clickedCheckBox = sender as CheckedListBox;

        // Single-selection mode: item 0 can never be checked, and checking another item clears the
        // one already checked.
        if (this.detailsCheckBox.Checked)
        {
            if (e.Index == 0 && e.NewValue == CheckState.Checked)
            {
                clickedCheckBox.SetItemChecked(0, false);
                e.NewValue = CheckState.Unchecked;
                return;
            }

            // CheckedItems.Count == 1 means one other item is already checked; the loop finds that
            // item (the last checked index) and clears it, so only the new item remains checked.
            if (e.Index != 0 && clickedCheckBox.CheckedItems.Count == 1 && e.NewValue == CheckState.Checked)
            {
                int currChkItem = 0;
                for (int i = 0; i < clickedCheckBox.Items.Count; i++)
                {
                    if (clickedCheckBox.GetItemChecked(i))
                    {
                        currChkItem = i;
                    }
                }

                clickedCheckBox.SetItemChecked(currChkItem, false);
            }

            return;
        }

        // if not in choose one mode.
        if (e.Index == 0 && e.NewValue == CheckState.Checked)
        {
            // Checking item 0 clears every item; any checked item that changes re-enters this
            // handler as an uncheck.
            for (int i = 0; i < clickedCheckBox.Items.Count; i++)
            {
                clickedCheckBox.SetItemChecked(i, false);
            }

            return;
        }

        // Item 0 is set back to checked with the handler detached, so these calls do not re-enter
        // it.
        if (e.Index == 0 && e.NewValue == CheckState.Unchecked)
        {
            clickedCheckBox.ItemCheck -= CheckListItemCheck;
            clickedCheckBox.SetItemCheckState(0, CheckState.Checked);
            clickedCheckBox.SetItemChecked(0, true);
            clickedCheckBox.ItemCheck += CheckListItemCheck;
            return;
        }

        // Checking any other item clears item 0, so item 0 and the other items are not checked
        // together.
        if (e.Index != 0 && e.NewValue == CheckState.Checked)
        {
            clickedCheckBox.SetItemChecked(0, false);
            return;
        }

        // Because the count still includes the item being unchecked, a count of 1 means this is
        // the last checked item. Item 0 is then checked again, with the handler detached.
        if (e.Index != 0 && e.NewValue == CheckState.Unchecked && clickedCheckBox.CheckedItems.Count == 1)
        {
            clickedCheckBox.ItemCheck -= CheckListItemCheck;
            clickedCheckBox.SetItemChecked(0, true);
            clickedCheckBox.ItemCheck += CheckListItemCheck;
            return;
        }
    }

    /// <summary>
    /// Packs the form and the flag into a BusyContext, because UIContext.Send takes only a callback
    /// and a state argument, which is passed as null here.
    /// </summary>
    internal void SetBusyState(bool toggleValue)
    {
        BusyContext context = new BusyContext();
        context.Form = this;
        context.flagValue = toggleValue;

        UIContext.Send(context.ApplyFlag, null);
    }

    /// <summary>
    /// The cast throws InvalidCastException if customerPresenter is not a CloseIconControl.
    /// </summary>
    internal void CloseHostForm()
    {
        ((CloseIconControl)customerPresenter).DropDown.Close();
    }

    /// <summary>
    /// Same pattern as SetBusyState: the event args go into an ApplyContext so UpdateStatusText can
    /// run through UIContext.Send.
    /// </summary>
    private void ApplyUpdate(object sender, CustomerDetailsEventArgs e)
    {
        ApplyContext context = new ApplyContext();
        context.Form = this;
        context.Source = e;

        UIContext.Send(context.UpdateStatusText, null);
    }

    private void ShowHelp(object sender, EventArgs e)
    {
        customerPresenter.ShowDropDown(helpLink);
    }

    /// <summary>
    /// Picks the tooltip text from the Parent kind of the selected geometry entry. A kind outside
    /// the five cases leaves the text empty, and the tooltip is set to that empty string.
    /// </summary>
    private void UpdateToolTipText(object sender, EventArgs e)
    {
        LabelledItem item = geometrySlot.SelectedEntry as LabelledItem;
        string toolTipText = string.Empty;
        EntryKind kind = item.Parent;

        switch (kind)
        {
            case EntryKind.First:
                toolTipText = StringTable.GetText2(51852);
                break;
            case EntryKind.Second:
                toolTipText = StringTable.GetText2(52089);
                break;
            case EntryKind.Third:
                toolTipText = StringTable.GetText2(52387);
                break;
            case EntryKind.Fourth:
                toolTipText = StringTable.GetText2(52587);
                break;
            case EntryKind.Fifth:
                toolTipText = StringTable.GetText2(52832);
                break;
        }

        tipHelper.SetToolTip(infoPicture, toolTipText);
    }

    /// <summary>
    /// A value equal to Temperature.OpenValue after ValidateInput gets the same message used for
    /// empty required inputs elsewhere in this class.
    /// </summary>
    private void ValidateTemperatureInput(object sender, CancelEventArgs e)
    {
        defaultTemp.ValidateInput();

        if (defaultTemp.SelectedTemperature.Value == Temperature.OpenValue)
        {
            defaultTemp.ShowError(StringTable.GetText2(53149));
        }
    }

    private void ValidatePressureInput(object sender, CancelEventArgs e)
    {
        pressureInput.ValidateInput();

        if (pressureInput.Value == Pressure.OpenValue)
        {
            pressureInput.ShowError(StringTable.GetText2(53149));
        }
    }

    /// <summary>
    /// Column visibility is recomputed only when the output tab becomes the selected tab.
    /// </summary>
    private void HandleTabChanged(object sender, EventArgs e)
    {
        if (mainTabs.SelectedTab == outputTab)
        {
            ToggleColumnVisibility(null, new EventArgs());
        }
    }

    private void HandleSettingsChanged(object sender, EventArgs e)
    {
        UpdateAltHeatPanel(null, new EventArgs());
    }

    /// <summary>
    /// An empty measurement control is reset first. A change on volumeInput clears isDirty; a
    /// change on any other measurement control clears isReady.
    /// </summary>
    private void HandleMeasurementChanged(object sender, EventArgs e)
    {
        if ((sender as MeasurementUserControl).Text.Length == 0)
        {
            this.ResetMeasurement(sender as MeasurementUserControl);
        }

        if (sender == volumeInput)
        {
            isDirty = false;
            return;
        }

        isReady = false;
    }

    /// <summary>
    /// Checks run in dependency order: the default temperature, then both fluids, then that the
    /// three main temperatures are set, then the steam rules, the heating or cooling direction, the
    /// alternate and alt-heat settings, and finally the fluid limits. Later steps use values that
    /// earlier steps confirmed, so an early return stops the rest. While isDirtyTrackingEnabled is
    /// set, only the default temperature is checked.
    /// </summary>
    private void ValidateTemperatureRanges(object sender, CancelEventArgs e)
    {
        defaultTemp.ValidateInput();

        if (defaultTemp.SelectedTemperature.Value == Temperature.OpenValue)
        {
            defaultTemp.ShowError(StringTable.GetText2(53149));
            return;
        }

        if (isDirtyTrackingEnabled)
        {
            return;
        }

        inletTemperatureInput.ValidateInput();
        hotTemperatureInput.ValidateInput();
        coldTemperatureInput.ValidateInput();
        altTemperatureInput.ValidateInput();
        flowInput.ValidateInput();
        timeInput.ValidateInput();
        alternateTemperatureInput.ValidateInput();
        coldFluidSelector.ValidateInput();
        tankFluidSelector.ValidateInput();

        // Both missing fluids are flagged together before return, so the user sees every empty
        // selector at once.
        if (coldFluidSelector.SelectedFluid == null && tankFluidSelector.SelectedFluid == null)
        {
            coldFluidSelector.ShowError(StringTable.GetText2(53149));
            tankFluidSelector.ShowError(StringTable.GetText2(53149));
            return;
        }

        if (coldFluidSelector.SelectedFluid == null)
        {
            coldFluidSelector.ShowError(StringTable.GetText2(53149));
            return;
        }

        if (tankFluidSelector.SelectedFluid == null)
        {
            tankFluidSelector.ShowError(StringTable.GetText2(53149));
            return;
        }

        // The default temperature must not be below any other active temperature. For example, a
        // default of 212°F and a cold input of 100°C (212°F) is not less, so no error is shown.
        double defaultTemperature = defaultTemp.Convert(TemperatureType.Fahrenheit);

        if (!alternateTempCheckBox.Checked)
        {
            if (defaultTemperature < coldTemperatureInput.Convert(TemperatureType.Fahrenheit)
                || defaultTemperature < hotTemperatureInput.Convert(TemperatureType.Fahrenheit)
                || defaultTemperature < inletTemperatureInput.Convert(TemperatureType.Fahrenheit))
            {
                defaultTemp.ShowError(StringTable.GetText2(53167));
            }
        }
        else if (defaultTemperature < coldTemperatureInput.Convert(TemperatureType.Fahrenheit)
            || defaultTemperature < alternateTemperatureInput.Convert(TemperatureType.Fahrenheit)
            || defaultTemperature < hotTemperatureInput.Convert(TemperatureType.Fahrenheit)
            || defaultTemperature < inletTemperatureInput.Convert(TemperatureType.Fahrenheit))
        {
            defaultTemp.ShowError(StringTable.GetText2(53167));
        }

        // Every open main temperature is flagged before returning, because the direction logic
        // below needs all three values.
        if (hotTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue
            || inletTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue
            || coldTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue)
        {
            if (hotTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue)
            {
                hotTemperatureInput.ShowError(StringTable.GetText2(53149));
            }
            if (inletTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue)
            {
                inletTemperatureInput.ShowError(StringTable.GetText2(53149));
            }
            if (coldTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue)
            {
                coldTemperatureInput.ShowError(StringTable.GetText2(53149));
            }
            return;
        }

        // A steam fluid from coldFluidSelector needs the hot and inlet temperatures to be equal
        // and the hot temperature above the cold one. Any other fluid needs hot and inlet to
        // differ.
        if (coldFluidSelector.SelectedFluid.IsFluidHackSteam)
        {
            if (hotTemperatureInput.Convert(TemperatureType.Fahrenheit) != inletTemperatureInput.Convert(TemperatureType.Fahrenheit))
            {
                hotTemperatureInput.ShowError(StringTable.GetText2(53195));
                inletTemperatureInput.ShowError(StringTable.GetText2(53252));
                return;
            }

            if (hotTemperatureInput.Convert(TemperatureType.Fahrenheit) <= coldTemperatureInput.Convert(TemperatureType.Fahrenheit))
            {
                hotTemperatureInput.ShowError(StringTable.GetText2(53309));
            }
        }
        else if (hotTemperatureInput.Convert(TemperatureType.Fahrenheit) == inletTemperatureInput.Convert(TemperatureType.Fahrenheit))
        {
            hotTemperatureInput.ShowError(StringTable.GetText2(53381));
            inletTemperatureInput.ShowError(StringTable.GetText2(53423));
            return;
        }

        double hotTemperature = hotTemperatureInput.Convert(TemperatureType.Fahrenheit);
        double inletTemperature = inletTemperatureInput.Convert(TemperatureType.Fahrenheit);
        double coldTemperature = coldTemperatureInput.Convert(TemperatureType.Fahrenheit);
        // The direction comes from hot against inlet, or from inlet against cold when those two
        // are equal (only possible on the steam path). Example: hot 180, inlet 120 gives cooling,
        // so cold must be below 120; steam with hot = inlet = 212 and cold 60 also gives cooling.
        bool isCooling = true;

        if (hotTemperature == inletTemperature)
        {
            isCooling = inletTemperature > coldTemperature;
        }
        else
        {
            isCooling = hotTemperature > inletTemperature;
        }

        // Cooling needs cold strictly below inlet, and heating needs it strictly above, so a cold
        // value equal to inlet fails in both directions.
        if (isCooling)
        {
            if (coldTemperature >= inletTemperature)
            {
                coldTemperatureInput.ShowError(StringTable.GetText2(53465));
            }
        }
        else if (coldTemperature <= inletTemperature)
        {
            coldTemperatureInput.ShowError(StringTable.GetText2(53547));
        }

        // Alternate settings need a positive time that is not zero in hours, and a set alternate
        // temperature that is not zero in Fahrenheit. That temperature must lie on the same side
        // of cold as the flow direction.
        if (alternateTempCheckBox.Checked)
        {
            if (timeInput.Value <= 0 || timeInput.Convert(TimeType.Hour) == 0)
            {
                timeInput.ShowError(StringTable.GetText2(53632));
            }

            if (alternateTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue || alternateTemperatureInput.Convert(TemperatureType.Fahrenheit) == 0)
            {
                alternateTemperatureInput.ShowError(StringTable.GetText2(53632));
            }

            if (isCooling)
            {
                if (alternateTemperatureInput.Convert(TemperatureType.Fahrenheit) >= coldTemperature)
                {
                    alternateTemperatureInput.ShowError(StringTable.GetText2(53686));
                }
            }
            else if (alternateTemperatureInput.Convert(TemperatureType.Fahrenheit) <= coldTemperature)
            {
                alternateTemperatureInput.ShowError(StringTable.GetText2(53765));
            }
        }

        // Alt heat is checked only when flow or temperature has text. Then both are required, and
        // the temperature must lie beyond cold in the flow direction.
        if (altHeatCheck.Checked)
        {
            if (flowInput.Text.Length != 0 || altTemperatureInput.Text.Length != 0)
            {
                if (altTemperatureInput.SelectedTemperature.Value == Temperature.OpenValue || altTemperatureInput.Convert(TemperatureType.Fahrenheit) == 0)
                {
                    altTemperatureInput.ShowError(StringTable.GetText2(53149));
                }

                if (flowInput.Text.Length == 0 || flowInput.Value == 0)
                {
                    flowInput.ShowError(StringTable.GetText2(53149));
                }

                if (isCooling)
                {
                    if (altTemperatureInput.Convert(TemperatureType.Fahrenheit) >= coldTemperature)
                    {
                        altTemperatureInput.ShowError(StringTable.GetText2(53847));
                    }
                }
                else if (altTemperatureInput.Convert(TemperatureType.Fahrenheit) <= coldTemperature)
                {
                    altTemperatureInput.ShowError(StringTable.GetText2(53930));
                }
            }
        }

        // The min and max of the fluid from coldFluidSelector bound the hot and inlet
        // temperatures; this check is skipped for a custom fluid. The error shows the limits
        // converted into the unit currently selected on that control.
        if (!coldFluidSelector.SelectedFluid.IsCustomFluid)
        {
            Fluid hotFluid = coldFluidSelector.SelectedFluid;
            Temperature hotMinTemp = hotFluid.GetMinTemp();
            Temperature hotMaxTemp = hotFluid.GetMaxTemp();

            if (hotTemperature < hotMinTemp.Convert(TemperatureType.Fahrenheit) || hotTemperature > hotMaxTemp.Convert(TemperatureType.Fahrenheit))
            {
                TemperatureType unit = hotTemperatureInput.SelectedTemperatureType;
                hotTemperatureInput.ShowError(string.Format(StringTable.GetText2(54016),
                    NumberFormat2.FormatNumber(hotMinTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit)),
                    NumberFormat2.FormatNumber(hotMaxTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit))));
            }

            if (inletTemperature < hotMinTemp.Convert(TemperatureType.Fahrenheit) || inletTemperature > hotMaxTemp.Convert(TemperatureType.Fahrenheit))
            {
                TemperatureType unit = inletTemperatureInput.SelectedTemperatureType;
                inletTemperatureInput.ShowError(string.Format(StringTable.GetText2(54072),
                    NumberFormat2.FormatNumber(hotMinTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit)),
                    NumberFormat2.FormatNumber(hotMaxTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit))));
            }
        }

        // A custom tank fluid ends validation, which also skips the alternate-temperature
        // range check.
        if (tankFluidSelector.SelectedFluid.IsCustomFluid)
        {
            return;
        }

        // The fluid from tankFluidSelector limits the cold, alt and alternate temperatures.
        Fluid coldFluid = tankFluidSelector.SelectedFluid;
        Temperature coldMinTemp = coldFluid.GetMinTemp();
        Temperature coldMaxTemp = coldFluid.GetMaxTemp();

        if (coldTemperature < coldMinTemp.Convert(TemperatureType.Fahrenheit) || coldTemperature > coldMaxTemp.Convert(TemperatureType.Fahrenheit))
        {
            TemperatureType unit = coldTemperatureInput.SelectedTemperatureType;
            coldTemperatureInput.ShowError(string.Format(StringTable.GetText2(54129),
                NumberFormat2.FormatNumber(coldMinTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit)),
                NumberFormat2.FormatNumber(coldMaxTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit))));
        }

        // The alt temperature is range-checked whenever it has a value, even if altHeatCheck is
        // unchecked.
        if (altTemperatureInput.SelectedTemperature.Value != Temperature.OpenValue)
        {
            double altTemperature = altTemperatureInput.Convert(TemperatureType.Fahrenheit);

            if (altTemperature < coldMinTemp.Convert(TemperatureType.Fahrenheit) || altTemperature > coldMaxTemp.Convert(TemperatureType.Fahrenheit))
            {
                TemperatureType unit = altTemperatureInput.SelectedTemperatureType;
                altTemperatureInput.ShowError(string.Format(StringTable.GetText2(54186),
                    NumberFormat2.FormatNumber(coldMinTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit)),
                    NumberFormat2.FormatNumber(coldMaxTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit))));
            }
        }

        // The alternate temperature is range-checked only while its checkbox is checked.
        if (!alternateTempCheckBox.Checked)
        {
            return;
        }

        double alternateTemperature = alternateTemperatureInput.Convert(TemperatureType.Fahrenheit);

        if (alternateTemperature < coldMinTemp.Convert(TemperatureType.Fahrenheit) || alternateTemperature > coldMaxTemp.Convert(TemperatureType.Fahrenheit))
        {
            TemperatureType unit = alternateTemperatureInput.SelectedTemperatureType;
            alternateTemperatureInput.ShowError(string.Format(StringTable.GetText2(54247),
                NumberFormat2.FormatNumber(coldMinTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit)),
                NumberFormat2.FormatNumber(coldMaxTemp.Convert(unit), Measurements.Measurement<TemperatureType, Temperature>.ToString(unit))));
        }
    }

    /// <summary>
    /// Count and fourth length are always passed through ValidateInput, but they are required and
    /// range-checked only when agitated is checked. The fourth length must stay more than 8 inches
    /// below a limiting length: the diameter alone when FlowTypeResolver matches the source kind,
    /// otherwise the shorter of cylinder length and diameter.
    /// </summary>
    private void ValidateLengthRanges(object sender, CancelEventArgs e)
    {
        countInput.ValidateInput();
        fourthLengthInput.ValidateInput();

        if (!agitatedCheckBox.Checked)
        {
            return;
        }

        if (fourthLengthInput.Text.Length == 0)
        {
            fourthLengthInput.ShowError(StringTable.GetText2(53149));
        }

        if (countInput.Text.Length == 0)
        {
            countInput.ShowError(StringTable.GetText2(53149));
        }

        if (FlowTypeResolver.IsMatch((contextHolder.SelectedEntry as ConversionSource).Kind))
        {
            // Example: a diameter of 48 in gives a limit of 40 in, so a fourth length of 40 in or
            // more is flagged.
            if (fourthLengthInput.Convert(LengthType.Inch) >= diameterInput.Convert(LengthType.Inch) - 8)
            {
                fourthLengthInput.ShowError(StringTable.GetText2(54306));
            }
            return;
        }

        Length shortestLength;

        // When the two lengths are equal, the diameter is used. Example: a cylinder of 60 in and a
        // diameter of 48 in select the diameter, so the limit is again 40 in.
        if (cylinderLengthInput.Convert(LengthType.Inch) < diameterInput.Convert(LengthType.Inch))
        {
            shortestLength = cylinderLengthInput.SelectedItem as Length;
        }
        else
        {
            shortestLength = diameterInput.SelectedItem as Length;
        }

        if (fourthLengthInput.Convert(LengthType.Inch) >= shortestLength.Convert(LengthType.Inch) - 8)
        {
            fourthLengthInput.ShowError(StringTable.GetText2(54306));
        }
    }

    /// <summary>
    /// Each FluidSelector checks its own concentration box against the fluid's min and max with a
    /// tolerance of 0.0001. A value out of range is replaced by the max concentration.
    /// </summary>
    private void ValidateFluidConcentration(object sender, EventArgs e)
    {
        if ((sender as FluidSelector).SelectedFluid == null)
        {
            return;
        }

        Fluid fluid = (sender as FluidSelector).SelectedFluid;
        double minConcentration = fluid.GetMinConc();
        double maxConcentration = fluid.GetMaxConc();

        if (sender == tankFluidSelector)
        {
            // TryParse sets the out value to 0 when parsing fails, so the -1 never reaches the
            // range check. Unparsable text counts as 0 and is replaced only if 0 falls outside the
            // fluid's range.
            double concentrationB = -1;
            double.TryParse(concentrationBInput.Text, out concentrationB);

            if (!FloatComparer.IsInRange(concentrationB, minConcentration, maxConcentration, 0.0001, false))
            {
                concentrationBInput.Text = maxConcentration.ToString();
            }
            return;
        }

        // Any selector other than tankFluidSelector is checked against concentrationAInput.
        double concentrationA = -1;
        double.TryParse(concentrationAInput.Text, out concentrationA);

        if (!FloatComparer.IsInRange(concentrationA, minConcentration, maxConcentration, 0.0001, false))
        {
            concentrationAInput.Text = maxConcentration.ToString();
        }
    }

    #endregion
}
