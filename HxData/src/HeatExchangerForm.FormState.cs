/*
 * Configures the heat-exchanger form from application settings and wires a context menu for
 * managing duplicated models in the model tree. ApplyFormState reads settings through the local
 * IsSet helper to show or hide groups, collapse form rows and load cached pressure and temperature
 * values. It calls BuildContextMenu only when the second flag is set. The menu handlers open
 * dialogs and keep the duplicateModels list and the tree's root nodes in step through
 * LoadModelIntoTree and RemoveModelFromTree.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using HxData.Model;

#nullable disable

public partial class HeatExchangerForm : CustomForms.PersistStateForm, IConversionView
{
	/// <summary>
	///     Hides panes of the page based on user preferences and loads the default values.
	/// </summary>
	private void ApplyFormState(bool valChange)
	{
		// True when the setting named by the string-table key matches the text of entry 4018;
		// every visibility switch below goes through this helper.
		bool IsSet(int key) => AppSetting.Settings[StringTable.GetText2(key)].MatchesValue(StringTable.GetText2(4018));

		var hasLogging = IsSet(70261);
		var hasVisible = IsSet(70285);
		var hasEnabled = IsSet(70307);

		// The advanced group box is hidden only when none of its three check boxes would be shown.
		if (!hasLogging && !hasVisible && !hasEnabled)
		{
			GroupBoxAdvanced.Visible = false;
		}

		CheckBoxLogging.Visible = hasLogging;
		CheckBoxVisible.Visible = hasVisible;
		CheckBoxEnabled.Visible = hasEnabled;

		ResistanceGroup.Visible = IsSet(45461);

		var hasZone = IsSet(70333);
		if (!hasZone)
		{
			// Moves LeftGroup into the slot the hidden zone group would occupy so no empty gap is
			// left.
			LeftGroup.Left = ZoneGroup.Left;
		}
		ZoneGroup.Visible = hasZone;

		if (IsSet(70354))
		{
			AdvancedGroup.Visible = true;

			var isHeadLoss = IsSet(70383);
			// Head-loss mode is assigned to the six velocity controls only in this branch; when
			// the advanced group is hidden they keep their current setting.
			BaffleVelocityControl.IsHeadLoss = isHeadLoss;
			NozzleVelocityControl.IsHeadLoss = isHeadLoss;
			ShellVelocityControl.IsHeadLoss = isHeadLoss;
			OutletVelocityControl.IsHeadLoss = isHeadLoss;
			TubeVelocityControl.IsHeadLoss = isHeadLoss;
			InletVelocityControl.IsHeadLoss = isHeadLoss;
		}
		else
		{
			AdvancedGroup.Visible = false;
		}

		if (!IsSet(70412))
		{
			HxLabel.Visible = false;
			HxResistanceControl.Visible = false;
		}

		if (!IsSet(70433))
		{
			GroupBoxNotes.Visible = false;
		}

		// Row collapsing runs only when valChange is true.
		if (valChange)
		{
			var hasRange = IsSet(70454);
			if (!hasRange)
			{
				LabelRange.Visible = false;
				// Each hidden row is collapsed by moving the next control up to the hidden
				// control's Top and shrinking the containing panel by the hidden control's height
				// plus its top margin.
				LabelCounter.Top = LabelRange.Top;

				minPressureControl.Visible = false;
				maxTemperature.Top = minPressureControl.Top;
				HeadPanel.Height = HeadPanel.Height - minPressureControl.Height - minPressureControl.Margin.Top;

				outletPressure.Visible = false;
				inletTemperature.Top = outletPressure.Top;
				RadioOptionFirst.Top = inletTemperature.Bottom + inletTemperature.Margin.Bottom;
				PanelTop.Height = PanelTop.Height - outletPressure.Height - outletPressure.Margin.Top;

				designPressure2.Visible = false;
				designTemperature.Top = designPressure2.Top;
				BottomRadio.Top = designTemperature.Bottom + designTemperature.Margin.Bottom;
				PanelMiddle.Height = PanelMiddle.Height - designPressure2.Height - designPressure2.Margin.Top;
			}
		}

		maxPressurePsig = AppSetting.Settings[StringTable.GetText2(70474)].AsDouble();
		// Both pressures are rounded to two decimals, so a stored 101325.456 becomes 101325.46;
		// the temperature below is used unrounded.
		absolutePressure = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute,
			Math.Round(AppSetting.Settings[StringTable.GetText2(70499)].AsDouble(), 2));
		cachedDesignPressure = new Measurements.Pressure(Measurements.PressureType.PascalsGauge,
			Math.Round(AppSetting.Settings[StringTable.GetText2(70522)].AsDouble(), 2));
		cachedDesignTemp = new Measurements.Temperature(Measurements.TemperatureType.Kelvin,
			AppSetting.Settings[StringTable.GetText2(70544)].AsDouble());

		var hasExtra = IsSet(23369);
		ExtraGroup.Visible = hasExtra;
		PressureGroup.Visible = hasExtra;

		GroupBoxOptions.Visible = IsSet(70562);
		formState.IsReady = IsSet(48934);

		hasChanges = IsSet(23428);
		FlowGroup.Visible = hasChanges;

		// The stored integer is cast straight to the EngineeringStandards enum value.
		engineeringStandardInput.SelectedItemValue =
			(EngineeringStandards)AppSetting.Settings[StringTable.GetText2(70583)].AsInt();

		if (AppSetting.IsSecondFlagSet)
		{
			BuildContextMenu();
		}
	}

	private void BuildContextMenu()
	{
		// The menu is built only when this setting matches as well, so both this and
		// AppSetting.IsSecondFlagSet must hold.
		var showContextMenus = AppSetting.Settings[StringTable.GetText2(23382)].MatchesValue(StringTable.GetText2(4018));

		if (showContextMenus)
		{
			var contextMenuStrip = new ContextMenuStrip();

			contextMenuStrip.ShowImageMargin = false;

			// The add and remove items are kept in fields so OnContextMenuOpening can enable or
			// disable them each time the menu opens.
			addDuplicateItem = contextMenuStrip.Items.Add(StringTable.GetText2(37711), null,
				OnDuplicateClicked);

			removeDuplicateItem = contextMenuStrip.Items.Add(StringTable.GetText2(70604), null,
				OnRemoveDuplicateClicked);

			contextMenuStrip.Items.Add(StringTable.GetText2(70615), null,
				OnShowDuplicatesClicked);

			contextMenuStrip.Items.Add(StringTable.GetText2(70648), null,
				OnImportFilesClicked);

			contextMenuStrip.Opening += OnContextMenuOpening;

			modelTree.ContextMenuStrip = contextMenuStrip;
		}
	}

	private void OnContextMenuOpening(object sender, CancelEventArgs e)
	{
		// Cancel is never set here, so the menu still opens; only the enabled state of the two
		// items changes.
		if (addDuplicateItem == null || removeDuplicateItem == null)
		{
			return;
		}

		var node = modelTree.SelectedNode as ThreeStateTreeNode;

		if (node == null)
		{
			addDuplicateItem.Enabled = false;
			removeDuplicateItem.Enabled = false;
			return;
		}

		var calculationCase = node.Payload as CalculationCase;

		// Exactly one of the two items is enabled for a calculation case: add when its model is
		// not a duplicate, remove when it is; both are disabled for other payloads.
		addDuplicateItem.Enabled = calculationCase != null && !calculationCase.ModelComb.IsDuplicate;
		removeDuplicateItem.Enabled = calculationCase != null && calculationCase.ModelComb.IsDuplicate;
	}

	private void OnDuplicateClicked(object sender, EventArgs e)
	{
		var node = modelTree.SelectedNode as ThreeStateTreeNode;

		if (node == null)
		{
			return;
		}

		var dialog = new DuplicateModelForm();

		// The dialog starts from the selected case's model and returns the new copy in
		// DuplicatedModel.
		dialog.DuplicateFromModel = (node.Payload as CalculationCase).ModelComb;

		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			var model = dialog.DuplicatedModel;

			LoadModelIntoTree(model);
		}
	}

	private void OnRemoveDuplicateClicked(object sender, EventArgs e)
	{
		var node = modelTree.SelectedNode as ThreeStateTreeNode;

		if (node == null)
		{
			return;
		}

		var dialog = new DuplicateModelForm();

		dialog.DuplicatedModel = (node.Payload as CalculationCase).ModelComb as DuplicateModelComb;

		// The model is captured before the dialog runs because the dialog may replace
		// DuplicatedModel, and the old one must still be removed from the tree.
		var previousModel = dialog.DuplicatedModel;

		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			var model = dialog.DuplicatedModel;

			RemoveModelFromTree(previousModel);
			LoadModelIntoTree(model);
		}
	}

	private void OnShowDuplicatesClicked(object sender, EventArgs e)
	{
		using (var dialog = new DuplicateModelsForm())
		{
			dialog.DuplicatedModels = duplicateModels;

			dialog.ShowDialog(this);
		}
	}

	private void OnImportFilesClicked(object sender, EventArgs e)
	{
		using (var dialog = new OpenFileDialog())
		{
			dialog.AddExtension = true;
			dialog.DefaultExt = StringTable.GetText2(38075);
			dialog.Filter = StringTable.GetText2(38079);
			dialog.Title = StringTable.GetText2(70683);
			dialog.Multiselect = true;

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The finally block restores the cursor even if a file fails to load; an
					// exception leaves the remaining files unloaded.
					Cursor = Cursors.WaitCursor;

					foreach (var fileName in dialog.FileNames)
					{
						LoadModelsFromFile(fileName);
					}
				}
				finally
				{
					Cursor = Cursors.Default;
				}
			}
		}
	}

	private void LoadModelIntoTree(DuplicateModelComb model)
	{
		// A model already in duplicateModels is skipped, so loading the same model twice adds no
		// second tree node.
		var isPresent = duplicateModels.Contains(model);

		if (!isPresent)
		{
			duplicateModels.Add(model);

			TreeNode tnod;

			if (GetNodes(StringTable.GetText2(69802), new[] { model }, out tnod, null))
			{
				modelTree.RootNodes.Add(tnod);

				tnod.ExpandAll();
			}
		}
	}

	private void RemoveModelFromTree(DuplicateModelComb model)
	{
		duplicateModels.Remove(model);

		TreeNode tnod;

		// Builds the node for the model under the same root text used when loading, then removes
		// it from the root nodes.
		GetNodes(StringTable.GetText2(69802), new[] { model }, out tnod, null);

		modelTree.RootNodes.Remove(tnod);
	}
}
