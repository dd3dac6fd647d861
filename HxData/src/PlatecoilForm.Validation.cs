/*
 * Keeps the platecoil form's inputs consistent and flags bad values on the controls themselves.
 * The plate-size list handler enforces selection rules that depend on autoUpdateCheck, and
 * re-entrant ItemCheck events are avoided by detaching the handler around programmatic changes.
 * The validators clear and set errors on each input and never cancel the event, so focus is never
 * held; ValidateTemperatures carries most of the logic and compares every reading in Fahrenheit.
 * Selection and text handlers reset flags, swap tooltips, correct concentrations, or forward to
 * jhu and jhs.
 */
using CustomCommon;
using Fluids;
using Measurements;
using System;
using System.ComponentModel;
using System.Windows.Forms;

public partial class PlatecoilForm : CustomForms.PersistStateForm, IModelSelectionView
{
	/// <summary>
	/// ItemCheck fires before the item's state changes, so CheckedItems still reflects the old
	/// selection and e.NewValue decides the outcome.
	/// </summary>
	private void OnPlateSizeItemCheck(object sender, ItemCheckEventArgs e)
	{
		CheckedListBox list = sender as CheckedListBox;
		// With auto update off, item 0 cannot be used together with any other item, and the list
		// is never left with nothing checked.
		if (!autoUpdateCheck.Checked)
		{
			// Clears every item; the outer event's Checked value is applied to item 0 afterwards,
			// so it ends as the only checked item. The nested events raised by the loop also run
			// through this handler.
			if (e.Index == 0 && e.NewValue == CheckState.Checked)
			{
				for (int i = 0; i < list.Items.Count; i++)
				{
					list.SetItemChecked(i, false);
				}
				return;
			}
			// Unchecking item 0 is refused: the handler is detached so the forced re-check does
			// not re-enter, and NewValue is reset to Checked.
			if (e.Index == 0 && e.NewValue == CheckState.Unchecked)
			{
				list.ItemCheck -= new ItemCheckEventHandler(OnPlateSizeItemCheck);
				list.SetItemCheckState(0, CheckState.Checked);
				list.SetItemChecked(0, true);
				list.ItemCheck += new ItemCheckEventHandler(OnPlateSizeItemCheck);
				e.NewValue = CheckState.Checked;
				return;
			}
			// Checking any other item drops item 0 so the two kinds of choice stay exclusive.
			if (e.Index != 0 && e.NewValue == CheckState.Checked)
			{
				list.ItemCheck -= new ItemCheckEventHandler(OnPlateSizeItemCheck);
				list.SetItemChecked(0, false);
				list.ItemCheck += new ItemCheckEventHandler(OnPlateSizeItemCheck);
				return;
			}
			// Count is 1 before the change, so this uncheck would empty the list; item 0 is
			// checked instead.
			if (e.Index != 0 && e.NewValue == CheckState.Unchecked && list.CheckedItems.Count == 1)
			{
				list.ItemCheck -= new ItemCheckEventHandler(OnPlateSizeItemCheck);
				list.SetItemChecked(0, true);
				list.ItemCheck += new ItemCheckEventHandler(OnPlateSizeItemCheck);
			}
			return;
		}
		// With auto update on, item 0 may not be checked at all.
		if (e.Index == 0 && e.NewValue == CheckState.Checked)
		{
			list.SetItemChecked(0, false);
			e.NewValue = CheckState.Unchecked;
			return;
		}
		// Only one other item may be checked. If one is already checked, it is found and unchecked
		// before the new check applies. Example: item 3 checked, user checks item 5, so item 3 is
		// cleared.
		if (e.Index != 0 && list.CheckedItems.Count == 1 && e.NewValue == CheckState.Checked)
		{
			int lastChecked = 0;
			for (int i = 0; i < list.Items.Count; i++)
			{
				if (list.GetItemChecked(i))
					lastChecked = i;
			}
			list.SetItemChecked(lastChecked, false);
		}
	}

	private HxData.Model.ProductionLocation ProductionLocation
	{
		get { return (HxData.Model.ProductionLocation)locationCombo.SelectedItem; }
	}

	private bool IsLoading { get { return isLoading; } set { isLoading = value; } }
	
	private LengthType DefaultLengthUnit { get { return CurrentUnitSystem.DefaultLength; } }

	/// <summary>
	/// Wraps the flag and this form in a VbgFlagHandler and passes its AssignVbgFlag to
	/// UIContext.Send with no state.
	/// </summary>
	internal void ApplyVbgFlag(bool accepted)
	{
		VbgFlagHandler handler = new VbgFlagHandler();
		handler.IsVbgEnabled = accepted;
		handler.Owner = this;
		UIContext.Send(handler.AssignVbgFlag, null);
	}

	internal void CloseCustomerInfoDropDown()
	{
		((TitleBarDropDown)customerInfoEditor).DropDown.Close();
	}

	/// <summary>
	/// Passes the length event args to a StatusTextUpdater through UIContext.Send, the same way
	/// ApplyVbgFlag does.
	/// </summary>
	private void OnLengthValueChanged(object sender, LengthValueEventArgs args)
	{
		StatusTextUpdater updater = new StatusTextUpdater();
		updater.Record = args;
		updater.Owner = this;
		UIContext.Send(updater.UpdateStatusText, null);
	}

	private void OnHelpLinkClicked(object sender, EventArgs e)
	{
		customerInfoEditor.ShowDropDown(helpLink);
	}

	/// <summary>
	/// Chooses the tooltip text on infoIcon from the selected item's code. Any code not listed
	/// leaves the hint empty.
	/// </summary>
	private void OnFlowSelectionChanged(object sender, EventArgs e)
	{
		ErrorDetail detail = flowSelector.SelectedItem as ErrorDetail;
		string hint = string.Empty;
		switch (detail.Code)
		{
			case ErrorCode2.Rectangular:
				hint = StringTable.tne(49486);
				break;
			case ErrorCode2.Elliptic:
				hint = StringTable.tne(49723);
				break;
			case ErrorCode2.Oval:
				hint = StringTable.tne(50021);
				break;
			case ErrorCode2.Slot:
				hint = StringTable.tne(50221);
				break;
			case ErrorCode2.Octagon:
				hint = StringTable.tne(50466);
				break;
		}
		hintTooltip.SetToolTip(infoIcon, hint);
	}

	private void ValidateDesignTemperature(object sender, CancelEventArgs e)
	{
		designTemperatureInput.ClearError();
		// A reading equal to -9999 is reported as an error on that input.
		if (designTemperatureInput.SelectedTemperature.Value == -9999d)
			designTemperatureInput.SetError(StringTable.tne(50783));
	}

	private void ValidatePressure(object sender, CancelEventArgs e)
	{
		pressureInput.ClearError();
		if (pressureInput.Value == -9999d)
			pressureInput.SetError(StringTable.tne(50783));
	}

	private void OnMainTabSelectionChanged(object sender, EventArgs e)
	{
		// jhu runs only when the details tab becomes the selected one.
		if (mainTabs.SelectedTab == detailsTab)
			jhu(null, new EventArgs());
	}

	private void OnDimensionSelectionChanged(object sender, EventArgs e)
	{
		jhs(null, new EventArgs());
	}

	/// <summary>
	/// An emptied measurement box is highlighted. An edit to volumeInput clears isRefreshing; an
	/// edit to any other box clears jar.
	/// </summary>
	private void OnMeasurementTextChanged(object sender, EventArgs e)
	{
		if ((sender as CustomCommon.Conversion.MeasurementUserControl).Text.Length == 0)
			HighlightInput(sender as CustomCommon.Conversion.MeasurementUserControl);
		if (sender == volumeInput)
		{
			isRefreshing = false;
			return;
		}
		jar = false;
	}

	/// <summary>
	/// Checks run in a fixed order. A missing fluid, a -9999 reading, or a bad inlet/outlet pairing
	/// stops the checks early. Other failures only set an error, so later checks still run.
	/// </summary>
	private void ValidateTemperatures(object sender, CancelEventArgs e)
	{
		designTemperatureInput.ClearError();
		if (designTemperatureInput.SelectedTemperature.Value == -9999d)
		{
			designTemperatureInput.SetError(StringTable.tne(50783));
			return;
		}
		// On first load only the design temperature is checked.
		if (isFirstLoad)
			return;
		ambientTemperatureInput.ClearError();
		midTemp.ClearError();
		bulkTemperatureInput.ClearError();
		finalTemp.ClearError();
		flowInput.ClearError();
		timeInput.ClearError();
		ambientTemperatureInput2.ClearError();
		fluidSecondary.ClearError();
		fluidPrimary.ClearError();
		if (fluidSecondary.SelectedFluid == null && fluidPrimary.SelectedFluid == null)
		{
			fluidSecondary.SetError(StringTable.tne(50783));
			fluidPrimary.SetError(StringTable.tne(50783));
			return;
		}
		if (fluidSecondary.SelectedFluid == null)
		{
			fluidSecondary.SetError(StringTable.tne(50783));
			return;
		}
		if (fluidPrimary.SelectedFluid == null)
		{
			fluidPrimary.SetError(StringTable.tne(50783));
			return;
		}
		// Readings are compared in Fahrenheit, so inputs shown in different units still compare
		// correctly.
		double designF = designTemperatureInput.Convert(TemperatureType.Fahrenheit);
		// The design temperature must be at least as high as bulk, mid and ambient. When
		// defaultCheckBox is checked, ambientTemperatureInput2 must also be at or below it.
		if (!defaultCheckBox.Checked)
		{
			if (designF < bulkTemperatureInput.Convert(TemperatureType.Fahrenheit) || designF < midTemp.Convert(TemperatureType.Fahrenheit) || designF < ambientTemperatureInput.Convert(TemperatureType.Fahrenheit))
				designTemperatureInput.SetError(StringTable.tne(50801));
		}
		else if (designF < bulkTemperatureInput.Convert(TemperatureType.Fahrenheit) || designF < ambientTemperatureInput2.Convert(TemperatureType.Fahrenheit) || designF < midTemp.Convert(TemperatureType.Fahrenheit) || designF < ambientTemperatureInput.Convert(TemperatureType.Fahrenheit))
		{
			designTemperatureInput.SetError(StringTable.tne(50801));
		}
		if (midTemp.SelectedTemperature.Value == -9999d || ambientTemperatureInput.SelectedTemperature.Value == -9999d || bulkTemperatureInput.SelectedTemperature.Value == -9999d)
		{
			if (midTemp.SelectedTemperature.Value == -9999d)
				midTemp.SetError(StringTable.tne(50783));
			if (ambientTemperatureInput.SelectedTemperature.Value == -9999d)
				ambientTemperatureInput.SetError(StringTable.tne(50783));
			if (bulkTemperatureInput.SelectedTemperature.Value == -9999d)
				bulkTemperatureInput.SetError(StringTable.tne(50783));
			return;
		}
		// For a steam heating fluid, mid and ambient must match and mid must be above bulk. For
		// any other fluid, the two must differ.
		if (fluidSecondary.SelectedFluid.IsFluidHackSteam)
		{
			if (midTemp.Convert(TemperatureType.Fahrenheit) != ambientTemperatureInput.Convert(TemperatureType.Fahrenheit))
			{
				midTemp.SetError(StringTable.tne(50829));
				ambientTemperatureInput.SetError(StringTable.tne(50886));
				return;
			}
			if (midTemp.Convert(TemperatureType.Fahrenheit) <= bulkTemperatureInput.Convert(TemperatureType.Fahrenheit))
				midTemp.SetError(StringTable.tne(50943));
		}
		else if (midTemp.Convert(TemperatureType.Fahrenheit) == ambientTemperatureInput.Convert(TemperatureType.Fahrenheit))
		{
			midTemp.SetError(StringTable.tne(51015));
			ambientTemperatureInput.SetError(StringTable.tne(51057));
			return;
		}
		double inletF = midTemp.Convert(TemperatureType.Fahrenheit);
		double outletF = ambientTemperatureInput.Convert(TemperatureType.Fahrenheit);
		double bulkF = bulkTemperatureInput.Convert(TemperatureType.Fahrenheit);
		// Heating means inlet is above outlet. When the two are equal, as steam requires, heating
		// means outlet is above bulk. Example: inlet 300, outlet 250 means heating, so bulk must
		// be below 250. Inlet 40, outlet 50 means cooling, so bulk must be above 50.
		bool heating = true;
		if (inletF == outletF)
			heating = outletF > bulkF;
		else
			heating = inletF > outletF;
		if (heating)
		{
			if (bulkF >= outletF)
				bulkTemperatureInput.SetError(StringTable.tne(51099));
		}
		else if (bulkF <= outletF)
		{
			bulkTemperatureInput.SetError(StringTable.tne(51181));
		}
		// When defaultCheckBox is checked, time must be positive and the second ambient reading
		// must be set and non-zero. That reading must be below bulk when heating, or above it when
		// cooling.
		if (defaultCheckBox.Checked)
		{
			if (timeInput.Value <= 0d || timeInput.Convert(TimeType.Hour) == 0d)
				timeInput.SetError(StringTable.tne(51266));
			if (ambientTemperatureInput2.SelectedTemperature.Value == -9999d || ambientTemperatureInput2.Convert(TemperatureType.Fahrenheit) == 0d)
				ambientTemperatureInput2.SetError(StringTable.tne(51266));
			if (heating)
			{
				if (ambientTemperatureInput2.Convert(TemperatureType.Fahrenheit) >= bulkF)
					ambientTemperatureInput2.SetError(StringTable.tne(51320));
			}
			else if (ambientTemperatureInput2.Convert(TemperatureType.Fahrenheit) <= bulkF)
			{
				ambientTemperatureInput2.SetError(StringTable.tne(51399));
			}
		}
		// The final temperature and flow are checked only in dual-flow mode, and only when at
		// least one of the two has text. Once that holds, both are required.
		if (dualFlowCheck.Checked && (flowInput.Text.Length != 0 || finalTemp.Text.Length != 0))
		{
			if (finalTemp.SelectedTemperature.Value == -9999d || finalTemp.Convert(TemperatureType.Fahrenheit) == 0d)
				finalTemp.SetError(StringTable.tne(50783));
			if (flowInput.Text.Length == 0 || flowInput.Value == 0d)
				flowInput.SetError(StringTable.tne(50783));
			if (heating)
			{
				if (finalTemp.Convert(TemperatureType.Fahrenheit) >= bulkF)
					finalTemp.SetError(StringTable.tne(51481));
			}
			else if (finalTemp.Convert(TemperatureType.Fahrenheit) <= bulkF)
			{
				finalTemp.SetError(StringTable.tne(51564));
			}
		}
		// Inlet and outlet must lie within the heating fluid's temperature limits, unless it is a
		// custom fluid. The message shows the limits in the unit each control displays.
		if (!fluidSecondary.SelectedFluid.IsCustomFluid)
		{
			Fluid heatingFluid = fluidSecondary.SelectedFluid;
			Temperature minimum = heatingFluid.GetMinTemp();
			Temperature maximum = heatingFluid.GetMaxTemp();
			if (inletF < minimum.Convert(TemperatureType.Fahrenheit) || inletF > maximum.Convert(TemperatureType.Fahrenheit))
			{
				TemperatureType unit = midTemp.SelectedTemperatureType;
				midTemp.SetError(string.Format(StringTable.tne(51650), NumberFormat2.FormatNumber(minimum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit)), NumberFormat2.FormatNumber(maximum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit))));
			}
			if (outletF < minimum.Convert(TemperatureType.Fahrenheit) || outletF > maximum.Convert(TemperatureType.Fahrenheit))
			{
				TemperatureType unit = ambientTemperatureInput.SelectedTemperatureType;
				ambientTemperatureInput.SetError(string.Format(StringTable.tne(51706), NumberFormat2.FormatNumber(minimum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit)), NumberFormat2.FormatNumber(maximum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit))));
			}
		}
		// The process fluid's limits apply to bulk, to the final temperature when it is set, and,
		// with defaultCheckBox checked, to the second ambient reading. Custom process fluids skip
		// all of these checks.
		if (fluidPrimary.SelectedFluid.IsCustomFluid)
			return;
		Fluid processFluid = fluidPrimary.SelectedFluid;
		Temperature processMinimum = processFluid.GetMinTemp();
		Temperature processMaximum = processFluid.GetMaxTemp();
		if (bulkF < processMinimum.Convert(TemperatureType.Fahrenheit) || bulkF > processMaximum.Convert(TemperatureType.Fahrenheit))
		{
			TemperatureType unit = bulkTemperatureInput.SelectedTemperatureType;
			bulkTemperatureInput.SetError(string.Format(StringTable.tne(51763), NumberFormat2.FormatNumber(processMinimum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit)), NumberFormat2.FormatNumber(processMaximum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit))));
		}
		if (finalTemp.SelectedTemperature.Value != -9999d)
		{
			double finalF = finalTemp.Convert(TemperatureType.Fahrenheit);
			if (finalF < processMinimum.Convert(TemperatureType.Fahrenheit) || finalF > processMaximum.Convert(TemperatureType.Fahrenheit))
			{
				TemperatureType unit = finalTemp.SelectedTemperatureType;
				finalTemp.SetError(string.Format(StringTable.tne(51820), NumberFormat2.FormatNumber(processMinimum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit)), NumberFormat2.FormatNumber(processMaximum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit))));
			}
		}
		if (!defaultCheckBox.Checked)
			return;
		double startF = ambientTemperatureInput2.Convert(TemperatureType.Fahrenheit);
		if (startF < processMinimum.Convert(TemperatureType.Fahrenheit) || startF > processMaximum.Convert(TemperatureType.Fahrenheit))
		{
			TemperatureType unit = ambientTemperatureInput2.SelectedTemperatureType;
			ambientTemperatureInput2.SetError(string.Format(StringTable.tne(51881), NumberFormat2.FormatNumber(processMinimum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit)), NumberFormat2.FormatNumber(processMaximum.Convert(unit), Measurement<TemperatureType, Temperature>.ToString(unit))));
		}
	}

	/// <summary>
	/// The impeller checks apply only when optionsCheck is checked.
	/// </summary>
	private void ValidateImpeller(object sender, CancelEventArgs e)
	{
		impellerSpeedBox.ClearError();
		impellerDiameterInput.ClearError();
		if (!optionsCheck.Checked)
			return;
		if (impellerDiameterInput.Text.Length == 0)
			impellerDiameterInput.SetError(StringTable.tne(50783));
		if (impellerSpeedBox.Text.Length == 0)
			impellerSpeedBox.SetError(StringTable.tne(50783));
		// When the selected element option's kind is usable, the impeller diameter must be more
		// than 8 inches below diameterControl. Otherwise it is measured against the smaller of
		// dimension3Input and diameterControl. Example: 48 and 36 inches allow an impeller below
		// 28 inches.
		if (StateExtensions.IsUsable((conversionHolder.SelectedItem as ElementOption).Kind))
		{
			if (impellerDiameterInput.Convert(LengthType.Inch) >= diameterControl.Convert(LengthType.Inch) - 8d)
				impellerDiameterInput.SetError(StringTable.tne(51940));
			return;
		}
		Measurements.Length smallerSide = dimension3Input.Convert(LengthType.Inch) < diameterControl.Convert(LengthType.Inch)
			? dimension3Input.SelectedItem as Measurements.Length
			: diameterControl.SelectedItem as Measurements.Length;
		if (impellerDiameterInput.Convert(LengthType.Inch) >= smallerSide.Convert(LengthType.Inch) - 8d)
			impellerDiameterInput.SetError(StringTable.tne(51940));
	}

	/// <summary>
	/// Fits the concentration box paired with the changed picker: bulkSelector for fluidPrimary and
	/// ambientTypeSelector for the other picker. Text that fails parsing leaves 0.
	/// </summary>
	private void OnFluidSelectionChanged(object sender, EventArgs e)
	{
		if ((sender as FluidPicker).SelectedFluid == null)
			return;
		Fluid fluid = (sender as FluidPicker).SelectedFluid;
		double minimum = fluid.GetMinConc();
		double maximum = fluid.GetMaxConc();
		if (sender == fluidPrimary)
		{
			double concentration = -1d;
			double.TryParse(bulkSelector.Text, out concentration);
			// When MathHelper.IsNearlyBelowOrEqual rejects the value against the fluid's minimum
			// and maximum, with a tolerance of 0.0001, the text is replaced with the maximum.
			if (!MathHelper.IsNearlyBelowOrEqual(concentration, minimum, maximum, 0.0001, false))
				bulkSelector.Text = maximum.ToString();
			return;
		}
		double otherConcentration = -1d;
		double.TryParse(ambientTypeSelector.Text, out otherConcentration);
		if (!MathHelper.IsNearlyBelowOrEqual(otherConcentration, minimum, maximum, 0.0001, false))
			ambientTypeSelector.Text = maximum.ToString();
	}

	private void ValidateFluidInputs(object sender, CancelEventArgs e)
	{
		// Checks each picker's concentration box, then reruns the full temperature validation,
		// because the allowed temperatures depend on the chosen fluids.
		Action<FluidPicker, CustomTextBox> validate = ValidateConcentrationInput;
		validate(fluidPrimary, bulkSelector);
		validate(fluidSecondary, ambientTypeSelector);
		ValidateTemperatures(null, new CancelEventArgs());
	}
}
