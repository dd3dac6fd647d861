/*
 * Handles user input on the model selection form. The validation handlers set or clear error
 * messages on the flow inputs, depending on the run type chosen in SideTwoSelector. The state
 * methods lock, enable or reset the choice inputs and option check boxes, based on IsDirty, the
 * default option check and isLoadingMode. ApplyFeatureVisibility reads application settings to
 * show, hide, move and resize panels and to set default pressures and temperature. When
 * AppSetting.IsSecondFlagSet holds, it also builds the model tree's context menu, whose dialogs
 * reload edited models into the tree. ToggleConversionWorker restarts calculationWorker on
 * conversionTabs, and the completion handler writes the worker's result text to the status label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using HxData.Model;
using Measurements;
using CustomForms;

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
	#region EventHandlers

	private void UpdateUnitsText(object sender, EventArgs e)
	{
		if (ToggleCheckBox.Checked)
			baffleFlowSelector.Text = StringTable.Get(63966);
		else
			baffleFlowSelector.Text = StringTable.Get(63971);
	}

	/// <summary>
	/// Flags a missing flow rate. An error shows only for the Rating and BackCalculation run types
	/// with a value of zero or less. For example, Rating with 0 gets the error, while Rating with 5
	/// or any other run type clears it.
	/// </summary>
	private void ValidateFlowRate(object sender, CancelEventArgs e)
	{
		if (SideTwoSelector.SelectedValue != null)
		{
			Common.RunType runType = (Common.RunType)SideTwoSelector.SelectedValue;
			if (runType == Common.RunType.Rating || runType == Common.RunType.BackCalculation)
			{
				if (MainGridSelectorTwo.Value <= new decimal(0))
				{
					MainGridSelectorTwo.SetError(StringTable.Get(63976));
					return;
				}
			}
		}
		// Also reached when SideTwoSelector has no selection, so an error left over from an
		// earlier run type is cleared.
		MainGridSelectorTwo.RemoveError(StringTable.Get(63976));
	}

	private void SaveSettingsBeforeClose(object sender, CancelEventArgs e)
	{
		// The cancel arguments are left untouched, so this handler never stops the close itself.
		OnValidating();
	}

	/// <summary>
	/// Expects a TabControl as the worker argument. Any other argument leaves Result unset and the
	/// run ends without a result.
	/// </summary>
	private void ProcessConversionWork(object sender, DoWorkEventArgs e)
	{
		BackgroundWorker worker = sender as BackgroundWorker;
		TabControl tabControl = e.Argument as TabControl;
		if (tabControl != null)
		{
			e.Result = ScanNestedControlsForValidation(e.Argument as Control, worker);
			// Cancellation is checked only after the scan returns, so a cancel request does not
			// stop a scan already under way.
			if (worker.CancellationPending)
				e.Cancel = true;
		}
	}

	private void ShowConversionResult(object sender, RunWorkerCompletedEventArgs e)
	{
		// A cancelled run leaves the previous status text in place.
		if (!e.Cancelled)
		{
			statusLabel.Text = e.Result.ToString();
		}
	}

	private void ToggleConversionWorker(object sender, EventArgs e)
	{
		//For those that switched back to this window we can reload the status bar info
		if (ContainsFocus)
		{
			// CancelAsync only requests a stop. If the worker still reports busy straight after
			// the request, no new run starts on this call.
			if (calculationWorker.IsBusy)
				calculationWorker.CancelAsync();

			if (calculationWorker.IsBusy == false)
			{
				// Guards against starting work on a form that has already been torn down.
				if (!IsDisposed)
					calculationWorker.RunWorkerAsync(conversionTabs);
			}
		}
	}

	private void ValidateFlowTextInput(object sender, CancelEventArgs e)
	{
		Boolean removeMessage = true;

		if (SideTwoSelector.SelectedValue != null && (Common.RunType)SideTwoSelector.SelectedValue == Common.RunType.Rating)
		{
			double flowRate = 0d;
			if (double.TryParse(flowRateTextBox.Text, out flowRate) && flowRate > 0)
			{
				flowRateTextBox.SetError(Localizer.LocalizedText210);
				removeMessage = false;
			}
		}

		if (removeMessage)
			flowRateTextBox.RemoveError(Localizer.LocalizedText210);
	}

	private void UpdateContextMenuState(object sender, CancelEventArgs e)
	{
		// The menu items exist only after BuildContextMenu has created them, which depends on
		// settings, so the handler does nothing until then.
		if (newModelMenuItem == null || duplicateMenuItem == null)
			return;

		if (modelTree.SelectedNode as CheckNode != null)
		{
			InputModelMapper mapper = (modelTree.SelectedNode as CheckNode).DataItem as InputModelMapper;
			// The two items are mutually exclusive. A normal model enables only the first item, a
			// duplicate enables only the second, and a node whose DataItem is not an
			// InputModelMapper disables both.
			newModelMenuItem.Enabled = mapper != null && !mapper.ModelComb.IsDuplicate;
			duplicateMenuItem.Enabled = mapper != null && mapper.ModelComb.IsDuplicate;
			return;
		}

		newModelMenuItem.Enabled = false;
		duplicateMenuItem.Enabled = false;
	}

	private void ShowNewModelDialog(object sender, EventArgs e)
	{
		// A tree node that is not a CheckNode carries no model, so no dialog opens.
		if (modelTree.SelectedNode as CheckNode == null)
			return;

		DuplicateModelForm form = new DuplicateModelForm();
		// The selected model becomes the source for a new duplicate. Only an OK result adds the
		// form's DuplicatedModel to the tree.
		form.DuplicateFromModel = ((modelTree.SelectedNode as CheckNode).DataItem as InputModelMapper).ModelComb;
		if (form.ShowDialog(this) == DialogResult.OK)
		{
			DuplicateModelComb duplicatedModel = form.DuplicatedModel;
			LoadModelIntoTree(duplicatedModel);
		}
	}

	private void ShowDuplicateModelDialog(object sender, EventArgs e)
	{
		if (modelTree.SelectedNode as CheckNode == null)
			return;

		DuplicateModelForm form = new DuplicateModelForm();
		form.DuplicatedModel = ((modelTree.SelectedNode as CheckNode).DataItem as InputModelMapper).ModelComb as DuplicateModelComb;
		// Captured before the dialog opens, so the entry that was in the tree can still be removed
		// after the form replaces its DuplicatedModel.
		DuplicateModelComb originalModel = form.DuplicatedModel;
		if (form.ShowDialog(this) != DialogResult.OK)
			return;

		DuplicateModelComb updatedModel = form.DuplicatedModel;
		// The old entry is removed before the edited one is loaded, so the tree does not hold
		// both.
		RemoveModelFromTree(originalModel);
		LoadModelIntoTree(updatedModel);
	}

	private void ShowDuplicatedModelsList(object sender, EventArgs e)
	{
		// The dialog result is not used. The list form only displays the duplicateModels
		// collection and is disposed on exit.
		using (DuplicateModelsForm form = new DuplicateModelsForm())
		{
			form.DuplicatedModels = duplicateModels;
			form.ShowDialog(this);
		}
	}

	#endregion

	#region Class Methods

	/// <summary>
	/// Sets the editability of the four choice inputs and the option check boxes, and resets their
	/// values. The inputs are locked only when the form is dirty and the default option is checked.
	/// In that case they take fixed defaults of 1, 0, 1 and 0.
	/// </summary>
	private void UpdateInputStates()
	{
		#region Enable the choice inputs

		((ControlBase)furnaceChoice).IsEditable = !IsDirty || !defaultOptionCheck.Checked;
		((ControlBase)heatPumpChoice).IsEditable = !IsDirty || !defaultOptionCheck.Checked;
		((ControlBase)outletPressureBox).IsEditable = !IsDirty || !defaultOptionCheck.Checked;
		((ControlBase)inletPressureBox).IsEditable = !IsDirty || !defaultOptionCheck.Checked;

		#endregion

		#region Enable the option check boxes

		// Enabling happens first. If the default block below then applies, it disables the check
		// boxes again, so the later block wins.
		if ((Common.RunType)SideTwoSelector.SelectedValue == Common.RunType.Rating || (Common.RunType)SideTwoSelector.SelectedValue == Common.RunType.BackCalculation || !defaultOptionCheck.Checked)
		{
			fahrenheitOptionCheckBox.Enabled = true;
			includeFlangeCheck.Enabled = true;
			celsiusOptionCheckBox.Enabled = true;
			includeBoltCheck.Enabled = true;
		}

		#endregion

		#region Default values

		// Example: IsDirty true with the default option checked gives IsEditable false on all four
		// inputs and the values 1, 0, 1 and 0, with every option cleared and disabled.
		if (defaultOptionCheck.Checked && IsDirty)
		{
			furnaceChoice.Value = new decimal(1);
			heatPumpChoice.Value = new decimal(0);
			outletPressureBox.Value = new decimal(1);
			inletPressureBox.Value = new decimal(0);

			fahrenheitOptionCheckBox.Checked = false;
			includeFlangeCheck.Checked = false;
			celsiusOptionCheckBox.Checked = false;
			includeBoltCheck.Checked = false;

			fahrenheitOptionCheckBox.Enabled = false;
			includeFlangeCheck.Enabled = false;
			celsiusOptionCheckBox.Enabled = false;
			includeBoltCheck.Enabled = false;
			return;
		}

		// Rating and BackCalculation keep whatever values the user entered.
		if ((Common.RunType)SideTwoSelector.SelectedValue == Common.RunType.Rating || (Common.RunType)SideTwoSelector.SelectedValue == Common.RunType.BackCalculation)
			return;

		// While a model is being loaded, the loaded values must not be overwritten by the zero
		// reset below.
		if (isLoadingMode)
			return;

		furnaceChoice.Value = new decimal(0);
		heatPumpChoice.Value = new decimal(0);
		outletPressureBox.Value = new decimal(0);
		inletPressureBox.Value = new decimal(0);

		fahrenheitOptionCheckBox.Enabled = true;
		includeFlangeCheck.Enabled = true;
		celsiusOptionCheckBox.Enabled = true;
		includeBoltCheck.Enabled = true;

		#endregion
	}

	/// <summary>
	/// Only a validated form at the Secondary production location, outside loading, gets the same
	/// 1, 0, 1, 0 defaults and the corrosion option. Every other case only hides that option.
	/// </summary>
	private void UpdateLocationDependentControls()
	{
		if (IsValidated && ProductionLocation.Location == ProductionLocations.Secondary && !isLoadingMode)
		{
			furnaceChoice.Value = new decimal(1);
			heatPumpChoice.Value = new decimal(0);
			outletPressureBox.Value = new decimal(1);
			inletPressureBox.Value = new decimal(0);
			includeCorrosionCheck.Visible = true;
			return;
		}

		includeCorrosionCheck.Visible = false;
	}

	private void ApplyFeatureVisibility(Boolean compactLayout)
	{
		#region Declarations

		Boolean showThirdOption;
		Boolean showSecondOption;
		Boolean showFirstOption;
		Boolean showConversion;
		Boolean showFirstGroup;
		Boolean velocityEditable;
		Boolean showResistance;
		Boolean showFourthGroup;
		Boolean showSideTwo;
		Boolean showModeGroups;
		Boolean showSecondGroup;
		EngineeringStandards standard;

		#endregion

		#region #1 Establish option check boxes

		// Each visibility flag comes from a named setting compared against the same reference
		// text.
		showThirdOption = AppSetting.Settings[StringTable.Get(64009)].MatchesValue(StringTable.Get(4018));
		showSecondOption = AppSetting.Settings[StringTable.Get(64033)].MatchesValue(StringTable.Get(4018));
		showFirstOption = AppSetting.Settings[StringTable.Get(64055)].MatchesValue(StringTable.Get(4018));

		// The group is only hidden here, never shown, so it keeps its designer visibility while at
		// least one option is on.
		if (!showThirdOption && !showSecondOption && !showFirstOption)
			ThirdGroup.Visible = false;

		ThirdCheckBox.Visible = showThirdOption;
		SecondCheckBox.Visible = showSecondOption;
		FirstCheckBox.Visible = showFirstOption;

		#endregion

		#region #2 Establish optional panels

		if (AppSetting.Settings[StringTable.Get(45023)].MatchesValue(StringTable.Get(4018)))
			hxGroup.Visible = true;
		else
			hxGroup.Visible = false;

		showConversion = AppSetting.Settings[StringTable.Get(64081)].MatchesValue(StringTable.Get(4018));

		if (!showConversion)
			detailsGroup.Left = conversionGroup.Left;

		conversionGroup.Visible = showConversion;

		showFirstGroup = AppSetting.Settings[StringTable.Get(64102)].MatchesValue(StringTable.Get(4018));

		if (showFirstGroup)
		{
			FirstGroup.Visible = true;

			velocityEditable = AppSetting.Settings[StringTable.Get(64131)].MatchesValue(StringTable.Get(4018));
			nozzleVelocityConverter.IsEditable = velocityEditable;
			tubeVelocityConverter.IsEditable = velocityEditable;
			baffleVelocityConverter.IsEditable = velocityEditable;
			outletVelocityConverter.IsEditable = velocityEditable;
			shellVelocityConverter.IsEditable = velocityEditable;
			inletVelocityConverter.IsEditable = velocityEditable;
		}
		else
			FirstGroup.Visible = false;

		showResistance = AppSetting.Settings[StringTable.Get(64160)].MatchesValue(StringTable.Get(4018));

		// The resistance controls and FourthGroup below are only ever hidden here, never shown.
		if (!showResistance)
		{
			TwentySeventhLabel.Visible = false;
			hxResistanceControl.Visible = false;
		}

		showFourthGroup = AppSetting.Settings[StringTable.Get(64181)].MatchesValue(StringTable.Get(4018));

		if (!showFourthGroup)
		{
			FourthGroup.Visible = false;
		}

		#endregion

		#region #3 Establish side two layout

		if (compactLayout)
		{
			showSideTwo = AppSetting.Settings[StringTable.Get(64202)].MatchesValue(StringTable.Get(4018));

			// Hides the second pressure row in each of the three panels. Each following control
			// moves up into the freed slot, and the panel shrinks by the hidden control's height
			// plus its top margin. For example, a row 24 high with a top margin of 3 shrinks
			// flowPanel by 27. Each call with this path taken subtracts again.
			if (!showSideTwo)
			{
				FifteenthLabel.Visible = false;
				FourteenthLabel.Top = FifteenthLabel.Top;

				pressureInputSix.Visible = false;
				shellTempConverter.Top = pressureInputSix.Top;
				flowPanel.Height = flowPanel.Height - pressureInputSix.Height - pressureInputSix.Margin.Top;

				SideOnePressureControlTwo.Visible = false;
				SideOneTemperatureControl.Top = SideOnePressureControlTwo.Top;
				// The radio button is placed below the moved temperature control, with that
				// control's bottom margin as the gap.
				FirstRadioButton.Top = SideOneTemperatureControl.Bottom + SideOneTemperatureControl.Margin.Bottom;
				pressurePanel.Height = pressurePanel.Height - SideOnePressureControlTwo.Height - SideOnePressureControlTwo.Margin.Top;

				SideTwoPressureControlTwo.Visible = false;
				SideTwoTemperatureControl.Top = SideTwoPressureControlTwo.Top;
				SecondRadioButton.Top = SideTwoTemperatureControl.Bottom + SideTwoTemperatureControl.Margin.Bottom;
				alternatePanel.Height = alternatePanel.Height - SideTwoPressureControlTwo.Height - SideTwoPressureControlTwo.Margin.Top;
			}
		}

		#endregion

		#region #4 Establish default values

		MaxDoubleValue = AppSetting.Settings[StringTable.Get(64222)].AsDouble();

		// Rounded to two decimals, so a setting of 101325.456 gives 101325.46. Math.Round rounds
		// midpoints to even by default.
		OutletPressure = new Pressure(PressureType.PascalsAbsolute, Math.Round(AppSetting.Settings[StringTable.Get(64247)].AsDouble(), 2));

		InletPressure = new Pressure(PressureType.PascalsGauge, Math.Round(AppSetting.Settings[StringTable.Get(64270)].AsDouble(), 2));

		ProcessTemperature = new Temperature(TemperatureType.Kelvin, AppSetting.Settings[StringTable.Get(64292)].AsDouble());

		#endregion

		#region #5 Establish remaining panels

		showModeGroups = AppSetting.Settings[StringTable.Get(23633)].MatchesValue(StringTable.Get(4018));
		conversionGroupBox.Visible = showModeGroups;
		modeGroupBox.Visible = showModeGroups;

		showSecondGroup = AppSetting.Settings[StringTable.Get(64310)].MatchesValue(StringTable.Get(4018));
		SecondGroup.Visible = showSecondGroup;

		ResultsProvider.IsReady = AppSetting.Settings[StringTable.Get(49385)].MatchesValue(StringTable.Get(4018));

		isReadOnly = AppSetting.Settings[StringTable.Get(23692)].MatchesValue(StringTable.Get(4018));
		velocityGroupBox.Visible = isReadOnly;

		// The stored integer is cast straight to EngineeringStandards and becomes the selected
		// standard.
		standard = (EngineeringStandards)AppSetting.Settings[StringTable.Get(64331)].AsInt();
		ItemSelectorOne.SelectedValue = standard;

		if (AppSetting.IsSecondFlagSet)
			BuildContextMenu();

		#endregion
	}

	/// <summary>
	/// Creates the model tree's context menu only when its setting matches. The first two item
	/// references are kept in fields so UpdateContextMenuState can toggle them each time the menu
	/// opens.
	/// </summary>
	private void BuildContextMenu()
	{
		if (!AppSetting.Settings[StringTable.Get(23646)].MatchesValue(StringTable.Get(4018)))
			return;

		ContextMenuStrip menu = new ContextMenuStrip();
		menu.ShowImageMargin = false;
		newModelMenuItem = menu.Items.Add(StringTable.Get(38321), null, new EventHandler(ShowNewModelDialog));
		duplicateMenuItem = menu.Items.Add(StringTable.Get(64352), null, new EventHandler(ShowDuplicateModelDialog));
		menu.Items.Add(StringTable.Get(64363), null, new EventHandler(ShowDuplicatedModelsList));
		menu.Items.Add(StringTable.Get(64396), null, new EventHandler(SelectFilesAndLoad));
		menu.Opening += new CancelEventHandler(UpdateContextMenuState);
		modelTree.ContextMenuStrip = menu;
	}

	#endregion
}
