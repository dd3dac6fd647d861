/*
 * Keeps the heat exchanger form's display in step with user input. It swaps between two layouts of
 * pressure and temperature inputs, pushes validation flags through control trees, unchecks
 * duplicate calculation cases in the model tree, keeps the dirty marker in the window title, and
 * restacks the result option groups. Most handlers end in UpdateDirtyTitle, which owns the title
 * suffix and clears the form and conversion dirty state when it removes it. The suppressEvents
 * field records which input layout is showing, so SyncUnitControls copies and swaps only once per
 * transition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomCommon;
using CustomForms;
using CustomCommon.Conversion;
using Measurements;
using Fluids;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{

	#region Update

	/// <summary>
	/// Each panel's own Visible value becomes the ValidationState of every ControlBase beneath it,
	/// so controls in a hidden panel are left out of validation.
	/// </summary>
	public void RefreshVisibility()
	{
		SetVisibleRecursive(HeadPanel, HeadPanel.Visible);
		SetVisibleRecursive(PanelTop, PanelTop.Visible);
		SetVisibleRecursive(PanelMiddle, PanelMiddle.Visible);
	}


	/// <summary>
	/// Walks the whole control tree depth first; it changes only ValidationState and revalidates
	/// ValidatedTextBox children, never the Visible property.
	/// </summary>
	public static void SetVisibleRecursive(Control parent, bool value)
	{
		for (int i = 0; i < parent.Controls.Count; i++)
		{
			Control child = parent.Controls[i];
			ControlBase target = child as ControlBase;
			if (target != null)
			{
				target.ValidationState = value;
			}
			if (child is ValidatedTextBox)
			{
				(child as ValidatedTextBox).ValidateChildren();
			}
			if (child.HasChildren)
			{
				SetVisibleRecursive(child, value);
			}
		}
	}


	/// <summary>
	/// suppressEvents doubles as the "alternate layout shown" flag; both branches check it first,
	/// so repeated calls without a change in selection do nothing but pump messages.
	/// </summary>
	public void SyncUnitControls()
	{
		if (IsOneNodeSemiWeldedSelected())
		{
			if (!suppressEvents)
			{
				suppressEvents = true;
				// PanelTop and PanelMiddle are laid over the spot HeadPanel held, and HeadPanel is
				// then hidden, so only one set of inputs shows.
				PanelTop.Top = HeadPanel.Top;
				PanelTop.Left = NozzlePanel.Left;
				PanelTop.Visible = true;
				// suppressEvents is already true here, so the inlet and design controls start
				// validating while the max/min controls stop.
				inletPressure.ValidationState = suppressEvents;
				outletPressure.ValidationState = suppressEvents;
				inletTemperature.ValidationState = suppressEvents;
				PanelMiddle.Top = HeadPanel.Top;
				PanelMiddle.Left = FlangePanel.Left;
				PanelMiddle.Visible = true;
				designPressure.ValidationState = suppressEvents;
				designPressure2.ValidationState = suppressEvents;
				designTemperature.ValidationState = suppressEvents;
				HeadPanel.Visible = false;
				maxPressure.ValidationState = !suppressEvents;
				minPressureControl.ValidationState = !suppressEvents;
				maxTemperature.ValidationState = !suppressEvents;
				// Seeds both alternate sets from the head controls, unit first and then text, so
				// the user keeps the values already entered.
				inletPressure.SelectedItem = maxPressure.SelectedItem;
				inletPressure.Text = maxPressure.Text;
				outletPressure.SelectedItem = minPressureControl.SelectedItem;
				outletPressure.Text = minPressureControl.Text;
				inletTemperature.SelectedItem = maxTemperature.SelectedItem;
				inletTemperature.Text = maxTemperature.Text;
				designPressure.SelectedItem = maxPressure.SelectedItem;
				designPressure.Text = maxPressure.Text;
				designPressure2.SelectedItem = minPressureControl.SelectedItem;
				designPressure2.Text = minPressureControl.Text;
				designTemperature.SelectedItem = maxTemperature.SelectedItem;
				designTemperature.Text = maxTemperature.Text;
			}
		}
		else if (suppressEvents)
		{
			// Cleared before the ValidationState lines below, which read it: inlet and design
			// controls stop validating and the max/min controls validate again.
			suppressEvents = false;
			PanelTop.Visible = false;
			PanelMiddle.Visible = false;
			HeadPanel.Visible = true;
			// Only the inlet values are copied back; anything typed into the design fields is
			// dropped.
			maxPressure.SelectedItem = inletPressure.SelectedItem;
			maxPressure.Text = inletPressure.Text;
			minPressureControl.SelectedItem = outletPressure.SelectedItem;
			minPressureControl.Text = outletPressure.Text;
			maxTemperature.SelectedItem = inletTemperature.SelectedItem;
			maxTemperature.Text = inletTemperature.Text;
			inletPressure.ValidationState = suppressEvents;
			outletPressure.ValidationState = suppressEvents;
			inletTemperature.ValidationState = suppressEvents;
			designPressure.ValidationState = suppressEvents;
			designPressure2.ValidationState = suppressEvents;
			designTemperature.ValidationState = suppressEvents;
			maxPressure.ValidationState = !suppressEvents;
			minPressureControl.ValidationState = !suppressEvents;
			maxTemperature.ValidationState = !suppressEvents;
		}
		// Pumps pending window messages so the moved and shown panels repaint before the caller
		// goes on.
		Application.DoEvents();
	}


	private void OnTreeNodeAfterSelect(object sender, TreeViewEventArgs e)
	{
		ThreeStateTreeNode node = e.Node as ThreeStateTreeNode;
		if (node != null)
		{
			// A checked node is walked down to its leaves, and each leaf unchecks its copies
			// elsewhere in the tree, so a model combination stays checked in one place at most.
			if (node.IsChecked)
			{
				ProcessNodeRecursive(node);
			}
			// The project name is set only when the node text starts with the string-table entry;
			// any other node clears it.
			if (node.Text.StartsWith(StringTable.GetText2(69795)))
			{
				CurrentProjectName = StringTable.GetText2(69795);
			}
			else
			{
				CurrentProjectName = "";
			}
		}
		Enable_SolveButton();
		UpdateDirtyTitle(true);
	}


	/// <summary>
	/// Only leaves are acted on; inner nodes just recurse into their children.
	/// </summary>
	private void ProcessNodeRecursive(ThreeStateTreeNode node)
	{
		if (node.Nodes.Count == 0)
		{
			UncheckMatchingNodes(node);
			return;
		}
		for (int j = 0; j < node.Nodes.Count; j++)
		{
			ProcessNodeRecursive(node.Nodes[j] as ThreeStateTreeNode);
		}
	}


	/// <summary>
	/// Expects the node's Payload to be a CalculationCase and looks up its ModelComb id among the
	/// children of every root node.
	/// </summary>
	private void UncheckMatchingNodes(ThreeStateTreeNode node)
	{
		ThreeStateTreeNode match = null;
		CalculationCase calcCase = node.Payload as CalculationCase;
		List<ThreeStateTreeNode> lstTreenodes = new List<ThreeStateTreeNode>();
		for (int j = 0; j < modelTree.RootNodes.Count; j++)
		{
			TreeNode rootNode = modelTree.RootNodes[j];
			// FindNodeIn returns at most one match per root, so with three roots holding the same
			// id, one of them the given node, two nodes get unchecked.
			match = (ThreeStateTreeNode)modelTree.FindNodeIn(calcCase.ModelComb.modelCombId, rootNode.Nodes);
			if (match != null)
			{
				if (!match.Equals(node))
				{
					lstTreenodes.Add(match);
				}
			}
		}
		if (lstTreenodes.Count >= 1)
		{
			for (int i = 0; i < lstTreenodes.Count; i++)
			{
				ThreeStateTreeNode treeNode = lstTreenodes[i];
				treeNode.CheckState = CheckBoxState.Unchecked;
				// RefreshCheckState runs after each change so the node's displayed check box
				// follows the new state.
				treeNode.RefreshCheckState();
			}
		}
	}


	private void OnSummaryTabChanged(object sender, System.EventArgs e)
	{
		// The export link shows only while the selected tab is the page keyed by that string-table
		// entry.
		ConversionState.SetExportLinkVisible(mainTabs.SelectedTab.Equals(mainTabs.TabPages[StringTable.GetText2(26192)]));
	}


	private void OnMeasurementChanged(object sender, System.EventArgs e)
	{
		MeasurementUserControl userControl = sender as MeasurementUserControl;
		// A sender that is not a MeasurementUserControl still marks the form dirty; built-in
		// measurements do not.
		if (userControl == null || userControl.IsUserDefined)
		{
			UpdateDirtyTitle(true);
		}
	}


	private void OnMeasurementSelected(object sender, System.EventArgs e)
	{
		MeasurementUserControl userControl = sender as MeasurementUserControl;
		if (userControl == null || userControl.IsUserDefined)
		{
			UpdateDirtyTitle(true);
		}
	}


	private void OnMeasurementEdited(object sender, System.EventArgs e)
	{
		MeasurementUserControl userControl = sender as MeasurementUserControl;
		if (userControl == null || userControl.IsUserDefined)
		{
			UpdateDirtyTitle(true);
		}
	}


	private void OnMeasurementRemoved(object sender, System.EventArgs e)
	{
		MeasurementUserControl userControl = sender as MeasurementUserControl;
		if (userControl == null || userControl.IsUserDefined)
		{
			UpdateDirtyTitle(true);
		}
	}


	private void UpdateDirtyTitle(bool bValue)
	{
		// Outside exporting and mode changes, the flag follows bValue; during them a true is
		// ignored and only a false clears it, so those operations cannot mark the form dirty.
		if (!isExporting && !ModeChanged)
		{
			isRefreshing = bValue;
		}
		else if (!bValue)
		{
			isRefreshing = false;
		}
		if (isRefreshing)
		{
			// The Contains check keeps the marker from being appended twice when several edits
			// arrive.
			if (Text.Contains(StringTable.GetText2(40317)) == false)
			{
				Text = Text + StringTable.GetText2(40317);
			}
		}
		else
		{
			// Removing the marker also resets the persisted form state and the conversion state,
			// so all three agree the form is clean.
			Text = Text.Replace(StringTable.GetText2(40317), "");
			if (formState != null)
			{
				formState.IsDirty = false;
			}
			ConversionState.SetDirty(false);
		}
	}


	private void OnReportLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		printSettings.ShowDropDown(reportLink);
	}


	private void OnReportTextChanged(object sender, System.EventArgs e)
	{
		// Remarks longer than 10 characters are cut; a 15-character remark shows its first 10 plus
		// a suffix, while an exactly 10-character one shows whole.
		if (printSettings.Remarks.Remark.Length > 10)
		{
			reportLink.Text = StringTable.GetText2(71930) + printSettings.Remarks.Remark.Substring(0, 10) + StringTable.GetText2(45960);
		}
		else
		{
			reportLink.Text = StringTable.GetText2(71930) + printSettings.Remarks.Remark;
		}
	}


	private void OnAutoCheckChanged(object sender, System.EventArgs e)
	{
		// Only checking has an effect: the group is hidden and the setting saved at once, and
		// unchecking does not bring the group back.
		if (autoCheck.Checked)
		{
			ResistanceGroup.Visible = false;
			AppSettings2.ResistanceGroupHidden = true;
			AppSettings2.Save();
		}
	}


	private void OnValidatingRating(object sender, System.ComponentModel.CancelEventArgs e)
	{
		ConcentrationControl ctrlHost = sender as ConcentrationControl;
		if (ctrlHost == null)
		{
			return;
		}
		// Flags a zero or negative value only in Rating runs with a mode selected; every other
		// case clears an earlier error.
		if (ctrlHost.Value <= 0 && ModeSelector.SelectedItemValue != null && ThreadSafeRunType == Common.RunType.Rating)
		{
			ctrlHost.SetError(StringTable.GetText2(70228));
			return;
		}
		ctrlHost.ClearError();
	}


	private void OnUnitChanged(object sender, System.EventArgs e)
	{
		// Runs only when there are pending changes and no mode switch is under way, then copies
		// the composition selection and recomputes limits.
		if (hasChanges && !ModeChanged)
		{
			performanceFactorInput.SelectedItemValue = compositionCombo.SelectedValue;
			Update_limits_variables();
		}
	}

	#region StageConditionHeadOut

	private Measurements.Density ComputeDensityFromInputs(object sender, System.EventArgs e)
	{
		Measurements.Density density = default(Measurements.Density);
		try
		{
			Measurements.Temperature outletTemperature = OutletTempControl.SelectedTemperature;
			Measurements.Temperature inletTemperatureValue = InletTempControl.SelectedTemperature;
			Measurements.VaporFraction vaporFraction = ConversionState.side1Panel.calculator.vaporFractionInput.SelectedVaporFraction;
			Fluid fluid = PrimaryResultView.SelectedFluid;
			// The outlet temperature goes in as the second argument and the inlet temperature
			// last; any exception while reading inputs or computing gives null.
			density = PlateExchangerCalculator.GetFluidDensity(fluid, outletTemperature, vaporFraction, inletTemperatureValue);
		}
		catch
		{
			density = null;
		}
		return density;
	}

	#endregion

	#region StageConditionFeed

	private Measurements.Density ComputeDensityFromOutputs(object sender, System.EventArgs e)
	{
		Measurements.Density density = default(Measurements.Density);
		try
		{
			Measurements.Temperature foulingTemperature = FoulingTempControl.SelectedTemperature;
			Measurements.Temperature wallTemperature = WallTempControl.SelectedTemperature;
			Measurements.VaporFraction vaporFraction = ConversionState.side2Panel.calculator.vaporFractionInput.SelectedVaporFraction;
			Fluid fluid = OutletResultView.SelectedFluid;
			// Same as the inlet-side calculation but reads the side-2 vapor fraction, the fouling
			// and wall temperatures, and the outlet result view's fluid.
			density = PlateExchangerCalculator.GetFluidDensity(fluid, foulingTemperature, vaporFraction, wallTemperature);
		}
		catch
		{
			density = null;
		}
		return density;
	}

	#endregion


	private void UpdateNullCheckVisibility(object sender, System.EventArgs e)
	{
		CheckBox filterCheck = PressureFilterCheck;
		bool visible = false;
		// The filter check shows only for the first production location with one of the first two
		// standards, outside metric mode, and before a result is calculated.
		if (productionLocationBox.SelectedIndex == 0
			&& (engineeringStandardInput.SelectedItemIndex == 0 || engineeringStandardInput.SelectedItemIndex == 1)
			&& !IsMetricMode)
		{
			visible = !IsCalculated;
		}
		filterCheck.Visible = visible;
		// In metric mode the standard list is rebuilt, since the check stays hidden there.
		if (IsMetricMode)
		{
			Update_engineeringstandard_combobox();
		}
	}

	#endregion

	#region Checks

	/// <summary>
	/// Stacks the groups top to bottom with a 1-pixel gap, each placed from the one above, so the
	/// order of assignments matters.
	/// </summary>
	private void ApplyResultMode(ResultMode mode)
	{
		switch (mode)
		{
			case ResultMode.None:
				checkGroup.Visible = false;
				// With checks hidden, the option group moves right under the summary box and both
				// checks are cleared and taken out of the tab order.
				optionGroup.Location = new Point(GroupBoxSummary.Location.X, GroupBoxSummary.Location.Y + GroupBoxSummary.Height + 1);
				AutoSizeCheck.Checked = false;
				AutoSizeCheck.TabStop = false;
				ShowNotesCheck.Checked = false;
				ShowNotesCheck.TabStop = false;
				break;
			case ResultMode.Simple:
			case ResultMode.Detailed:
				AutoSizeCheck.TabStop = true;
				checkGroup.Visible = true;
				// Simple gives room for one check row (38) and Detailed for two (61); with
				// checkGroup at Y=100 in Simple, optionGroup lands at Y=139.
				checkGroup.Height = mode == ResultMode.Simple ? 38 : 61;
				ShowNotesCheck.TabStop = mode == ResultMode.Detailed;
				// Simple always clears the notes check; Detailed keeps its current value.
				ShowNotesCheck.Checked = mode != ResultMode.Simple && ShowNotesCheck.Checked;
				optionGroup.Location = new Point(GroupBoxSummary.Location.X, checkGroup.Location.Y + checkGroup.Height + 1);
				break;
		}
		// Runs for any mode, so the details, validation and flow diverter groups are restacked
		// even when the switch matched no case.
		GroupBoxDetails.Location = new Point(optionGroup.Location.X, optionGroup.Location.Y + optionGroup.Height + 1);
		ValidationHost.Location = new Point(ValidationHost.Location.X, GroupBoxDetails.Location.Y + GroupBoxDetails.Height + 1);
		flowDiverterGroup.Location = new Point(GroupBoxDetails.Location.X, ValidationHost.Location.Y + ValidationHost.Height + 1);
	}


	/// <summary>
	/// Rebuilds the model list, passing false.
	/// </summary>
	private void HideDetailPanels(object sender, System.EventArgs e)
	{
		RefreshModelList(false);
	}

	#endregion
}
