/*
 * Event handlers for a model selection form that react to combo, checkbox, checked-list and
 * spinner changes by showing, hiding, moving, resetting or refilling other controls. Several
 * handlers share one rebuild sequence: read the checked models from modelTree, clear its
 * DataSource, call RebuildModelTree, reapply the saved models with ApplyControlValues, then call
 * RefreshModelList(false). The checked-list handlers treat item 0 as an entry that excludes the
 * others, except in rating and back-calculation runs, where one item stays checked and the area
 * and length converters are recalculated from each other. Layout handlers place controls at pixel
 * offsets from controls already moved, so the order of assignments matters.
 */
using System;
using System.Linq;
using System.Windows.Forms;

public partial class ModelSelectionForm : CustomForms.PersistStateForm, IModelSelectionView
{
	/// <summary>
	/// Only a selected location that is not Southsea, outside batch mode, shows the filter
	/// checkbox, and then the tree is rebuilt only when PerformanceSelector holds a
	/// PerformanceFactor. A null location, Southsea or batch mode hides and unchecks the checkbox
	/// and always rebuilds the tree. RefreshModelList and ApplyMeasurementDefaults run in every
	/// case.
	/// </summary>
	private void UpdateLocationDetails(System.Object a, EventArgs b)
	{
		HxData.Model.ProductionLocation loc = ProductionLocationCombo.SelectedItem as HxData.Model.ProductionLocation;
		if (!(loc == null) && !(loc.Location == HxData.Model.ProductionLocations.Southsea) && IsBatchMode == false) {
			filterByModelCheckBox.Visible = true;
			if (PerformanceSelector.SelectedItem is HxData.Model.PerformanceFactor) {
				IsCalculated = false;
				filterByModelCheckBox.Visible = true;
				// The checked Optimum models are read before the tree is cleared and rebuilt, then
				// passed to ApplyControlValues so the selection carries over to the new tree.
				System.Collections.Generic.IList<InputModelMapper> lst = GetCheckedModels(modelTree.RootNodes, Common.ModelFlowType.Optimum);
				modelTree.DataSource = null;
				this.RebuildModelTree();
				this.ApplyControlValues(lst.ToList());
			}
		} else {
			filterByModelCheckBox.Visible = false;
			filterByModelCheckBox.CheckState = CheckState.Unchecked;
			IsCalculated = false;
			System.Collections.Generic.IList<InputModelMapper> lst1 = GetCheckedModels(modelTree.RootNodes, Common.ModelFlowType.Optimum);
			modelTree.DataSource = null;
			this.RebuildModelTree();
			this.ApplyControlValues(lst1.ToList());
		}
		
		this.RefreshModelList(false);

		ApplyMeasurementDefaults();
	}
	private void ApplyAndClose(System.Object a, EventArgs b)
	{
		// The same sender and arguments are passed on, and kxo is called whatever the check finds,
		// because ShowValidationMessage only sets or clears an error and returns nothing.
		this.ShowValidationMessage(a, b);
		kxo();
	}
	private void ShowValidationMessage(System.Object a, EventArgs b)
	{
		// The error is set only when the run mode is not Parallel and the grid value is above 1.
		// For example, a value of 2 in a non-parallel mode sets it, while 1, or any value in
		// Parallel, clears it.
		bool flg = SelectedRunMode != FlowArrangement.Parallel && MainGridSelector.Value > 1;
		if (flg == true) {
			MainGridSelector.SetError("[GIRTH]");
		} else {
			MainGridSelector.RemoveError("[GIRTH]");
		}
	}
	private void OnPanelPaint(System.Object a, System.Windows.Forms.PaintEventArgs b)
	{
	}
	private void OnToolStripItemClicked(System.Object a, System.Windows.Forms.ToolStripItemClickedEventArgs b)
	{
	}
	private void OnListItemCheck(System.Object a, System.Windows.Forms.ItemCheckEventArgs b)
	{
		// ItemCheck fires before the item's state changes, so CheckedItems and CheckedIndices do
		// not yet include the item at b.Index.
		CheckedListBox chk_list = a as CheckedListBox;
		if (CurrentRunType == Common.RunType.Rating || CurrentRunType == Common.RunType.BackCalculation) {
			// In rating and back-calculation runs, checking an item while another is checked
			// unchecks the first checked index and checks the new one, so one item stays selected.
			// These SetItemChecked calls re-enter this handler because it stays attached here.
			if (chk_list.CheckedItems.Count >= 1 && b.NewValue == CheckState.Checked) {
				int i = chk_list.CheckedIndices[0];
				chk_list.SetItemChecked(i, false);
				chk_list.SetItemChecked(b.Index, true);
				// The conversion runs only when one converter holds text and a nonzero value, and
				// it uses the newly checked item's frame length together with the count from
				// connectionSizeCombo.
				if (areaConverter.Text.Length > 0 && areaConverter.Value != 0 || lengthConverter.Text.Length > 0 && lengthConverter.Value != 0) {
					this.HideMeasurementDefaults(areaConverter);
					this.HideMeasurementDefaults(lengthConverter);
					// Convert to area
					if (lengthConverter.Text.Length > 0 && lengthConverter.Value != 0) {
						LengthMeasure rec = frameTypeList.Items[b.Index] as LengthMeasure;
						Measurements.Length ist = lengthConverter.SelectedLength;
						int n = Convert.ToInt32(connectionSizeCombo.SelectedItem);
						// The area is frame length × converter length × count, all in metres. For
						// example, 0.5 m × 2 m × 4 gives 4 m², which is then written in the area
						// converter's selected unit.
						Measurements.Area arc = new Measurements.Area(Measurements.AreaType.MeterSqrd, rec.Measurement.Convert(Measurements.LengthType.Meter) * ist.Convert(Measurements.LengthType.Meter) * n);
						areaConverter.SelectedArea = new Measurements.Area(areaConverter.SelectedAreaType, arc.Convert(Measurements.AreaType.MeterSqrd));
					} else if (areaConverter.Text.Length > 0 && areaConverter.Value != 0) { // Convert to length
						LengthMeasure rec = frameTypeList.Items[b.Index] as LengthMeasure;
						Measurements.Area arc = areaConverter.SelectedArea;
						int n = Convert.ToInt32(connectionSizeCombo.SelectedItem);
						// Length is the area divided by the frame length and the count from
						// connectionSizeCombo. For example 4 m² / 0.5 m / 4 gives 2 m.
						Measurements.Length ist = new Measurements.Length(Measurements.LengthType.Meter, arc.Convert(Measurements.AreaType.MeterSqrd) / (rec.Measurement.Convert(Measurements.LengthType.Meter) * n));
						lengthConverter.SelectedLength = new Measurements.Length(lengthConverter.SelectedLengthType, ist.Convert(Measurements.LengthType.Meter));
					}
				}
			}
		} else {
			// Outside those run types, checking item 0 unchecks every item in the list, and each
			// SetItemChecked call re-enters this handler.
			if (b.Index == 0 && b.NewValue == CheckState.Checked) {
				for (int index = 0; index < chk_list.Items.Count; index++) {
					chk_list.SetItemChecked(index, false);
				}
			} else if (b.Index == 0 && b.NewValue == CheckState.Unchecked) {
				// Unchecking item 0 is refused. The handler is detached while item 0 is set again,
				// and NewValue is forced to Checked so the pending change leaves it checked.
				chk_list.ItemCheck -= OnListItemCheck;
				chk_list.SetItemCheckState(0, CheckState.Checked);
				chk_list.SetItemChecked(0, true);
				chk_list.ItemCheck += OnListItemCheck;
				b.NewValue = CheckState.Checked;
			} else if (b.Index != 0 && b.NewValue == CheckState.Checked) {
				// Detached, so the nested ItemCheck for item 0 does not check it again.
				chk_list.ItemCheck -= OnListItemCheck;
				chk_list.SetItemChecked(0, false);
				chk_list.ItemCheck += OnListItemCheck;
			} else if (b.Index != 0 && b.NewValue == CheckState.Unchecked && chk_list.CheckedItems.Count == 1) {
				chk_list.ItemCheck -= OnListItemCheck;
				chk_list.SetItemChecked(0, true);
				chk_list.ItemCheck += OnListItemCheck;
			}
			
			// Item 21 switches insulationSelector between index 2 (checked) and index 1
			// (unchecked), but only while the selected value, cast to int, is below 400.
			if (b.Index == 21) {
				if ((int)insulationSelector.SelectedItem < 400) {
					if (b.NewValue == CheckState.Checked) {
						insulationSelector.SelectedIndex = 2;
					} else {
						insulationSelector.SelectedIndex = 1;
					}
				}
			}
		}
	}
	private void OnListMouseClick(System.Object a, System.Windows.Forms.MouseEventArgs b)
	{
		int index = default(int);
		CheckedListBox box = a as CheckedListBox;

		index = box.IndexFromPoint(b.X, b.Y);

		// In rating and back-calculation runs every click clears item 0, and item 1 is checked if
		// nothing else is left checked. The clicked index is used only in the other run types.
		if (CurrentRunType == Common.RunType.Rating || CurrentRunType == Common.RunType.BackCalculation) {
			box.SetItemChecked(0, false);

			if (box.CheckedItems.Count > 0) {
				return;
			} else {
				box.SetItemChecked(1, true);
				return;
			}
		}

		// Outside those run types, a click on item 0 checks it only when no item is checked.
		if (index != 0) {
			return;
		} else if (box.CheckedItems.Count > 0) {
			return;
		} else {
			box.SetItemChecked(0, true);
			return;
		}
	}
	private void LayoutMeasurementControls(System.Object a, System.EventArgs b)
	{
		// Without the seal option the panels are 180 px high, the nominal and extra selectors and
		// their group boxes are hidden, NinthLabel sits 60 px below TenthLabel, and
		// TwentySixthLabel is at y 190. Each position after that is taken from one set just before
		// it, for example ItemSelectorNine 5 px above NinthLabel and frameHeightBox 25 px below
		// ItemSelectorNine.
		if (includeSealCheck.Checked == false) {
			rightPanel.Height = 180;
			centerPanel.Height = 180;
			bottomPanel.Height = 180;
			SideOneNominalSelector.Visible = false;
			SideOneExtraSelector.Visible = false;
			nozzleSettingsGroupBox.Visible = false;
			passSettingsGroupBox.Visible = false;
			NinthLabel.Location = new System.Drawing.Point(TenthLabel.Location.X, TenthLabel.Location.Y + 60);
			ItemSelectorNine.Location = new System.Drawing.Point(ItemSelectorNine.Location.X, NinthLabel.Location.Y - 5);
			ItemSelectorFive.Location = new System.Drawing.Point(ItemSelectorFive.Location.X, NinthLabel.Location.Y - 5);
			frameDetailLabel.Location = new System.Drawing.Point(frameDetailLabel.Location.X, NinthLabel.Location.Y + 25);
			frameHeightBox.Location = new System.Drawing.Point(ItemSelectorNine.Location.X, ItemSelectorNine.Location.Y + 25);
			frameWidthBox.Location = new System.Drawing.Point(ItemSelectorFive.Location.X, ItemSelectorFive.Location.Y + 25);
			TwentySixthLabel.Location = new System.Drawing.Point(173, 190);
			// SideOneSelector goes 10 px right of the label's right edge and 10 px higher, and
			// frameSelector goes 42 px past SideOneSelector's right edge on the same row.
			SideOneSelector.Location = new System.Drawing.Point(TwentySixthLabel.Location.X + TwentySixthLabel.Width + 10, TwentySixthLabel.Location.Y - 10);
			frameSelector.Location = new System.Drawing.Point(SideOneSelector.Location.X + SideOneSelector.Width + 42, SideOneSelector.Location.Y);
			TwentySixthLabel.BringToFront();
		} else {
			// With the seal option everything is 40 px lower: the panels are 220 px, NinthLabel is
			// 100 px below TenthLabel and TwentySixthLabel is at y 230. The two selectors are
			// placed inside their group boxes at (2, 12), and both boxes sit 45 px below the
			// flange group box.
			rightPanel.Height = 220;
			centerPanel.Height = 220;
			bottomPanel.Height = 220;
			nozzleSettingsGroupBox.Location = new System.Drawing.Point(flangeSettingsGroupBox.Location.X, flangeSettingsGroupBox.Location.Y + 45);
			passSettingsGroupBox.Location = new System.Drawing.Point(flangeSettingsGroupBox.Location.X, flangeSettingsGroupBox.Location.Y + 45);
			nozzleSettingsGroupBox.Size = new System.Drawing.Size(125, 40);
			nozzleSettingsGroupBox.Controls.Add(SideOneNominalSelector);
			SideOneNominalSelector.Location = new System.Drawing.Point(2, 12);
			passSettingsGroupBox.Size = new System.Drawing.Size(125, 40);
			passSettingsGroupBox.Controls.Add(SideOneExtraSelector);
			SideOneExtraSelector.Location = new System.Drawing.Point(2, 12);
			nozzleSettingsGroupBox.Visible = true;
			passSettingsGroupBox.Visible = true;
			SideOneNominalSelector.Visible = true;
			SideOneExtraSelector.Visible = true;
			NinthLabel.Location = new System.Drawing.Point(TenthLabel.Location.X, TenthLabel.Location.Y + 100);
			ItemSelectorNine.Location = new System.Drawing.Point(ItemSelectorNine.Location.X, NinthLabel.Location.Y - 5);
			ItemSelectorFive.Location = new System.Drawing.Point(ItemSelectorFive.Location.X, NinthLabel.Location.Y - 5);
			frameDetailLabel.Location = new System.Drawing.Point(frameDetailLabel.Location.X, NinthLabel.Location.Y + 25);
			frameHeightBox.Location = new System.Drawing.Point(ItemSelectorNine.Location.X, ItemSelectorNine.Location.Y + 25);
			frameWidthBox.Location = new System.Drawing.Point(ItemSelectorFive.Location.X, ItemSelectorFive.Location.Y + 25);
			TwentySixthLabel.Location = new System.Drawing.Point(173, 230);
			SideOneSelector.Location = new System.Drawing.Point(TwentySixthLabel.Location.X + TwentySixthLabel.Width + 10, TwentySixthLabel.Location.Y - 10);
			frameSelector.Location = new System.Drawing.Point(SideOneSelector.Location.X + SideOneSelector.Width + 42, SideOneSelector.Location.Y);
			TwentySixthLabel.BringToFront();
		}
		
		// The flow labels are updated after either layout.
		UpdateFlowLabels();
	}
	private void ToggleSecondaryInputs(System.Object a, System.EventArgs b)
	{
		// The two boxes are editable and visible only while the tie-rod option is unchecked. The
		// 50 px shift is relative to the checkbox's current location, so it returns to its
		// starting place only when calls alternate between checked and unchecked.
		exportHeightBox.IsEditable = ! includeTieRodCheck.Checked;
		exportWidthBox.IsEditable = ! includeTieRodCheck.Checked;
		if (includeTieRodCheck.Checked == false) {
			exportHeightBox.Visible = true;
			exportWidthBox.Visible = true;
			outletTemperatureLabel.Visible = true;
			inletTemperatureLabel.Visible = true;
			includeTieRodCheck.Location = new System.Drawing.Point(includeTieRodCheck.Location.X + 50, includeTieRodCheck.Location.Y);
		} else {
			exportHeightBox.Visible = false;
			exportWidthBox.Visible = false;
			outletTemperatureLabel.Visible = false;
			inletTemperatureLabel.Visible = false;
			includeTieRodCheck.Location = new System.Drawing.Point(includeTieRodCheck.Location.X - 50, includeTieRodCheck.Location.Y);
		}
		
	}
	private void ToggleTertiaryInputs(System.Object a, System.EventArgs b)
	{
		// The scale and margin boxes and the pressure labels follow the support checkbox in the
		// same way, including the relative 50 px shift.
		exportScaleBox.IsEditable = ! includeSupportCheck.Checked;
		exportMarginBox.IsEditable = ! includeSupportCheck.Checked;
		if (includeSupportCheck.Checked == false) {
			exportScaleBox.Visible = true;
			exportMarginBox.Visible = true;
			outletPressureLabel.Visible = true;
			inletPressureLabel.Visible = true;
			includeSupportCheck.Location = new System.Drawing.Point(includeSupportCheck.Location.X + 50, includeSupportCheck.Location.Y);
		} else {
			exportScaleBox.Visible = false;
			exportMarginBox.Visible = false;
			outletPressureLabel.Visible = false;
			inletPressureLabel.Visible = false;
			includeSupportCheck.Location = new System.Drawing.Point(includeSupportCheck.Location.X - 50, includeSupportCheck.Location.Y);
		}
		
	}
	private void SetRunModeOnSelection(System.Object a, System.EventArgs b)
	{
		// Only index 1 changes the insulation selection, and it sets index 3; any other index
		// leaves it as it is.
		if (connectionSizeCombo.SelectedIndex == 1) {
			insulationSelector.SelectedIndex = 3;
		}
	}
	private void AdjustLeftSpinnerLimit(System.Object a, System.EventArgs b)
	{
		// A fouling value above 30 sets the frame height to 8, otherwise to 6. For example, 30
		// gives 6 and 31 gives 8.
		if (foulingBox.Value > 30) {
			frameHeightBox.Value = 8;
		} else {
			frameHeightBox.Value = 6;
		}
		
	}
	private void AdjustRightSpinnerLimit(System.Object a, System.EventArgs b)
	{
		// Frame depth sets the frame width with the same threshold of 30 and the same values 8 and
		// 6.
		if (frameDepthBox.Value > 30) {
			frameWidthBox.Value = 8;
		} else {
			frameWidthBox.Value = 6;
		}
	}
	private void ToggleFirstSpinnerVisibility(System.Object a, System.EventArgs b)
	{
		// The fouling box is shown only while the coating option is unchecked.
		if (includeCoatingCheck.Checked == false) {
			foulingBox.Visible = true;
		} else {
			foulingBox.Visible = false;
		}
	}
	private void ToggleSecondSpinnerVisibility(System.Object a, System.EventArgs b)
	{
		// The depth box is shown only while the insulation option is unchecked.
		if (includeInsulationCheck.Checked == false) {
			frameDepthBox.Visible = true;
		} else {
			frameDepthBox.Visible = false;
		}
	}
	private void ResetInputDefaults(System.Object a, System.EventArgs b)
	{
		// When unchecked, both values are reset to 0 and the tree is cleared and rebuilt before
		// the list is refreshed. When checked, the list is refreshed first, kwq is called, both
		// values are set to 1 and the pressure is set to 100 psig.
		if (filterByModelCheckBox.Checked == false) {
			furnaceChoice.Value = 0;
			outletPressureBox.Value = 0;
			modelTree.DataSource = null;
			this.RebuildModelTree();
			this.RefreshModelList(false);
		} else {
			this.RefreshModelList(false);
			this.kwq();
			furnaceChoice.Value = 1;
			outletPressureBox.Value = 1;
			ProcessPressureControl.SelectedPressure = new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 100);
			
			System.Collections.Generic.IEnumerable<InputModelMapper> uniqueList = DuplicateItems.Where(IsGluedSpecial).Distinct();
			// ToList runs the filtering query before DuplicateItems is replaced, because the query
			// reads DuplicateItems lazily.
			DuplicateItems = uniqueList.ToList();
		}
	}
	private void ConfigureOptionControls(System.Object a, System.EventArgs b)
	{
		// Input states are updated and the model list is refreshed before the option checkboxes
		// are changed. Checking the default option clears and disables both other options;
		// unchecking it enables them again but does not restore their earlier values.
		UpdateInputStates();
		bool lpp = false;
		this.RefreshModelList(lpp);
		if (defaultOptionCheck.Checked == true) {
			firstOptionCheck.Checked = false;
			includeGasketCheck.Checked = false;
			firstOptionCheck.Enabled = false;
			includeGasketCheck.Enabled = false;
		} else {
			firstOptionCheck.Enabled = true;
			includeGasketCheck.Enabled = true;
		}
	}
	private void HandlePlaceholderEvent(System.Object a, System.EventArgs b)
	{
	}
}
