/*
 * Handles the heat exchanger form's control events, keeping visibility, layout, validation errors
 * and linked values consistent. The production location and performance factor set the static
 * IsCalculated flag and whether PressureFilterCheck is shown. UpdatePerformanceCheckVisibility,
 * run last from OnProductionLocationChanged, decides that visibility from location, standard,
 * metric mode and IsCalculated. When the filter check changes, the model tree is reloaded or the
 * calculation results are narrowed. The checked list handlers act as a single selection in rating
 * and back-calculation runs, deriving area from length or the reverse; in other runs, item 0 stays
 * checked while no other item is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Common;
using CustomCommon.Conversion;
using CustomForms;
using HxData.Model;
using Measurements;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
	private void OnProductionLocationChanged(object sender, EventArgs e)
	{
		// The selected item is cast with as, so anything that is not a ProductionLocation gives
		// null and the next line throws.
		ProductionLocation location = this.productionLocationBox.SelectedItem as ProductionLocation;
		// The filter check is offered only for this location outside metric mode; every other case
		// takes the else branch, which hides and unchecks it.
		if (location.Location == ProductionLocations.WichitaFalls && !HeatExchangerForm.IsMetricMode)
		{
			this.PressureFilterCheck.Visible = true;
			PerformanceFactor factor = this.performanceFactorInput.SelectedEntry as PerformanceFactor;
			// With no performance factor selected, only the visibility set above changes before
			// the shared refresh at the end.
			if (factor != null)
			{
				// Factor id 3 marks the form as calculated and drops the filter, the results and
				// the model selection instead of reloading models.
				if (factor.performanceFactorId == 3)
				{
					HeatExchangerForm.IsCalculated = true;
					this.PressureFilterCheck.Visible = false;
					this.PressureFilterCheck.CheckState = CheckState.Unchecked;
					this.calculationResults.Clear();
					this.ClearModelSelection();
				}
				else
				{
					HeatExchangerForm.IsCalculated = false;
					this.PressureFilterCheck.Visible = true;
					// The Optimum models are collected from the tree before its DataSource is
					// cleared; they are then reapplied through ApplyControlValues after the combos
					// refresh.
					IList<CalculationCase> models = CollectModels(this.modelTree.RootNodes, ModelFlowType.Optimum);
					this.modelTree.DataSource = null;
					this.RefreshModelCombs();
					this.ApplyControlValues(models.ToList());
				}
			}
		}
		else
		{
			this.PressureFilterCheck.Visible = false;
			this.PressureFilterCheck.CheckState = CheckState.Unchecked;
			HeatExchangerForm.IsCalculated = false;
			IList<CalculationCase> models = CollectModels(this.modelTree.RootNodes, ModelFlowType.Optimum);
			this.modelTree.DataSource = null;
			this.RefreshModelCombs();
			this.ApplyControlValues(models.ToList());
		}
		// Runs for every branch. UpdatePerformanceCheckVisibility then recomputes the check's
		// visibility and can override what was set above.
		this.RefreshModelList(false);
		UpdatePerformanceCheckVisibility(null, EventArgs.Empty);
	}

	private void OnFirstOptionChanged(object sender, EventArgs e)
	{
		// Validation runs before RefreshOutputs, so the outputs are refreshed with the current
		// error state.
		this.ApplyFirstOption(sender, e);
		RefreshOutputs();
	}

	private void ApplyFirstOption(object sender, EventArgs e)
	{
		// The same message text is used to add and to remove the error, so both calls refer to the
		// same entry.
		string text = StringTable.GetText2(71940);
		// For example, a non-parallel arrangement with a head material value of 2 gets the error;
		// a value of 1, or a parallel arrangement, clears it.
		if (this.SelectedCalculationMode != FlowArrangement.Parallel && this.HeadMaterialCombo.Value > 1m)
		{
			this.HeadMaterialCombo.AddError(text);
		}
		else
		{
			this.HeadMaterialCombo.RemoveError(text);
		}
	}

	private void HandlePaint(object sender, PaintEventArgs e)
	{
	}

	private void HandleToolStripItemClick(object sender, ToolStripItemClickedEventArgs e)
	{
	}

	private void HandleItemCheck(object sender, ItemCheckEventArgs e)
	{
		CheckedListBox list = sender as CheckedListBox;
		// In these two run types the list behaves as a single selection, and the chosen size links
		// the area and length inputs.
		if (this.ThreadSafeRunType == RunType.Rating || this.ThreadSafeRunType == RunType.BackCalculation)
		{
			// ItemCheck fires before the state changes, so CheckedItems still holds the previous
			// selection here.
			if (list.CheckedItems.Count < 1 || e.NewValue != CheckState.Checked)
			{
				return;
			}
			// The earlier checked item is cleared before the new one is checked, which leaves
			// exactly one checked item.
			int checkedIndex = list.CheckedIndices[0];
			list.SetItemChecked(checkedIndex, false);
			list.SetItemChecked(e.Index, true);
			// If neither area nor length holds a nonzero value, there is nothing to derive.
			if ((this.areaControl.Text.Length <= 0 || this.areaControl.Value == 0.0) && (this.lengthControl.Text.Length <= 0 || this.lengthControl.Value == 0.0))
			{
				return;
			}
			this.HideMeasurementDefaults(this.areaControl);
			this.HideMeasurementDefaults(this.lengthControl);
			// Length takes precedence when both are filled. Area = size × length × count, for
			// example 0.5 m × 2 m × 3 = 3 m², then shown in the area control's current unit.
			if (this.lengthControl.Text.Length > 0 && this.lengthControl.Value != 0.0)
			{
				int count = Convert.ToInt32(this.codeCombo.SelectedItem);
				LengthSize size = this.calculationList.Items[e.Index] as LengthSize;
				Length length = this.lengthControl.SelectedLength;
				Area area = new Area(AreaType.MeterSqrd, size.Measure.Convert(LengthType.Meter) * length.Convert(LengthType.Meter) * count);
				this.areaControl.SelectedArea = new Area(this.areaControl.SelectedAreaType, area.Convert(AreaType.MeterSqrd));
				return;
			}
			if (this.areaControl.Text.Length > 0 && this.areaControl.Value != 0.0)
			{
				int count = Convert.ToInt32(this.codeCombo.SelectedItem);
				LengthSize size = this.calculationList.Items[e.Index] as LengthSize;
				Area area = this.areaControl.SelectedArea;
				// The reverse divides by the count too, so length = area / (size × count). For
				// example, 3 m² / (0.5 m × 3) = 2 m.
				Length length = new Length(LengthType.Meter, area.Convert(AreaType.MeterSqrd) / (size.Measure.Convert(LengthType.Meter) * count));
				this.lengthControl.SelectedLength = new Length(this.lengthControl.SelectedLengthType, length.Convert(LengthType.Meter));
			}
			return;
		}
		// Outside rating runs, item 0 acts as the default that is checked whenever no other item
		// is.
		if (e.Index == 0 && e.NewValue == CheckState.Checked)
		{
			// Each SetItemChecked call here raises ItemCheck again through this handler.
			for (int i = 0; i < list.Items.Count; i++)
			{
				list.SetItemChecked(i, false);
			}
		}
		else if (e.Index == 0 && e.NewValue == CheckState.Unchecked)
		{
			// The handler is detached while item 0 is re-checked so that the nested event does not
			// recurse. Setting e.NewValue also cancels the uncheck the user asked for.
			list.ItemCheck -= this.HandleItemCheck;
			list.SetItemCheckState(0, CheckState.Checked);
			list.SetItemChecked(0, true);
			list.ItemCheck += this.HandleItemCheck;
			e.NewValue = CheckState.Checked;
		}
		else if (e.Index != 0 && e.NewValue == CheckState.Checked)
		{
			// Detached, so the nested ItemCheck for item 0 does not check it again.
			list.ItemCheck -= this.HandleItemCheck;
			list.SetItemChecked(0, false);
			list.ItemCheck += this.HandleItemCheck;
		}
		else if (e.Index != 0 && e.NewValue == CheckState.Unchecked && list.CheckedItems.Count == 1)
		{
			list.ItemCheck -= this.HandleItemCheck;
			list.SetItemChecked(0, true);
			list.ItemCheck += this.HandleItemCheck;
		}
		// Only item 21 drives the factor input.
		if (e.Index != 21)
		{
			return;
		}
		int factor = (int)this.factorInput.SelectedEntry;
		// Factor entries of 400 or more are left unchanged. Below that, checking item 21 selects
		// factor index 2 and unchecking it selects index 1.
		if (factor >= 400)
		{
			return;
		}
		if (e.NewValue == CheckState.Checked)
		{
			this.factorInput.SelectedItemIndex = 2;
			return;
		}
		this.factorInput.SelectedItemIndex = 1;
	}

	private void HandleMouseDown(object sender, MouseEventArgs e)
	{
		CheckedListBox list = sender as CheckedListBox;
		// IndexFromPoint gives ListBox.NoMatches when the click misses every item, so such clicks
		// never match index 0.
		int index = list.IndexFromPoint(e.X, e.Y);
		if (this.ThreadSafeRunType == RunType.Rating || this.ThreadSafeRunType == RunType.BackCalculation)
		{
			// In rating runs item 0 is never kept; if that leaves nothing checked, item 1 becomes
			// the selection.
			list.SetItemChecked(0, false);
			if (list.CheckedItems.Count == 0)
			{
				list.SetItemChecked(1, true);
			}
		}
		else if (index == 0 && list.CheckedItems.Count == 0)
		{
			list.SetItemChecked(0, true);
		}
	}

	private void LayoutControls(object sender, EventArgs e)
	{
		// With the shell enabled, the panels grow from 180 to 220 pixels. The rows below move down
		// 100 pixels instead of 60, and the schedule row moves from 190 to 230, both a 40-pixel
		// difference.
		if (this.ShellEnabledCheck.Checked)
		{
			this.panelFlangeHost.Height = 220;
			this.bottomRightPanel.Height = 220;
			this.midLeftPanel.Height = 220;
			this.flangeGroup.Location = new Point(this.plateGroup.Location.X, this.plateGroup.Location.Y + 45);
			this.firstGroupBox.Location = new Point(this.plateGroup.Location.X, this.plateGroup.Location.Y + 45);
			this.flangeGroup.Height = 40;
			this.flangeGroup.Width = 125;
			// The rating boxes are moved into their group boxes here, so their locations are
			// relative to those groups.
			this.flangeGroup.Controls.Add(this.HeadRatingBox);
			this.HeadRatingBox.Location = new Point(2, 12);
			this.firstGroupBox.Height = 40;
			this.firstGroupBox.Width = 125;
			this.firstGroupBox.Controls.Add(this.ShellRatingBox);
			this.ShellRatingBox.Location = new Point(2, 12);
			this.flangeGroup.Visible = true;
			this.firstGroupBox.Visible = true;
			this.HeadRatingBox.Visible = true;
			this.ShellRatingBox.Visible = true;
			this.LabelInfo.Location = new Point(this.LabelDescription.Location.X, this.LabelDescription.Location.Y + 100);
			this.TubeDiameterBox.Location = new Point(this.TubeDiameterBox.Location.X, this.LabelInfo.Location.Y - 5);
			this.HeadDiameterBox.Location = new Point(this.HeadDiameterBox.Location.X, this.LabelInfo.Location.Y - 5);
			this.NoteLabel.Location = new Point(this.NoteLabel.Location.X, this.LabelInfo.Location.Y + 25);
			this.NoteComboTwo.Location = new Point(this.TubeDiameterBox.Location.X, this.TubeDiameterBox.Location.Y + 25);
			this.NoteComboOne.Location = new Point(this.HeadDiameterBox.Location.X, this.HeadDiameterBox.Location.Y + 25);
			this.LabelSchedule.Location = new Point(173, 230);
			// The channel panel and note value box are placed relative to the schedule label, so
			// they follow its new row.
			this.ChnlPanel.Location = new Point(this.LabelSchedule.Location.X + this.LabelSchedule.Width + 10, this.LabelSchedule.Location.Y - 10);
			this.NoteValueBox.Location = new Point(this.ChnlPanel.Location.X + this.ChnlPanel.Width + 42, this.ChnlPanel.Location.Y);
			this.LabelSchedule.BringToFront();
		}
		else
		{
			this.panelFlangeHost.Height = 180;
			this.bottomRightPanel.Height = 180;
			this.midLeftPanel.Height = 180;
			this.HeadRatingBox.Visible = false;
			this.ShellRatingBox.Visible = false;
			this.flangeGroup.Visible = false;
			this.firstGroupBox.Visible = false;
			this.LabelInfo.Location = new Point(this.LabelDescription.Location.X, this.LabelDescription.Location.Y + 60);
			this.TubeDiameterBox.Location = new Point(this.TubeDiameterBox.Location.X, this.LabelInfo.Location.Y - 5);
			this.HeadDiameterBox.Location = new Point(this.HeadDiameterBox.Location.X, this.LabelInfo.Location.Y - 5);
			this.NoteLabel.Location = new Point(this.NoteLabel.Location.X, this.LabelInfo.Location.Y + 25);
			this.NoteComboTwo.Location = new Point(this.TubeDiameterBox.Location.X, this.TubeDiameterBox.Location.Y + 25);
			this.NoteComboOne.Location = new Point(this.HeadDiameterBox.Location.X, this.HeadDiameterBox.Location.Y + 25);
			this.LabelSchedule.Location = new Point(173, 190);
			this.ChnlPanel.Location = new Point(this.LabelSchedule.Location.X + this.LabelSchedule.Width + 10, this.LabelSchedule.Location.Y - 10);
			this.NoteValueBox.Location = new Point(this.ChnlPanel.Location.X + this.ChnlPanel.Width + 42, this.ChnlPanel.Location.Y);
			this.LabelSchedule.BringToFront();
		}
		// Runs after either layout so that visibility rules are applied on top of the new
		// positions.
		RefreshVisibility();
	}

	private void OnFirstGroupToggled(object sender, EventArgs e)
	{
		// The filter combos are validated only while the tube check is cleared, which is also when
		// they are visible.
		this.FilterComboTwo.ValidationState = !this.TubeEnabledCheck.Checked;
		this.filterCombo.ValidationState = !this.TubeEnabledCheck.Checked;
		if (this.TubeEnabledCheck.Checked)
		{
			this.FilterComboTwo.Visible = false;
			this.filterCombo.Visible = false;
			this.LabelF.Visible = false;
			this.LabelG.Visible = false;
			// The 50-pixel shift is relative. The checkbox returns to its place only because
			// checked and unchecked events alternate.
			this.TubeEnabledCheck.Location = new Point(this.TubeEnabledCheck.Location.X - 50, this.TubeEnabledCheck.Location.Y);
			return;
		}
		this.FilterComboTwo.Visible = true;
		this.filterCombo.Visible = true;
		this.LabelF.Visible = true;
		this.LabelG.Visible = true;
		this.TubeEnabledCheck.Location = new Point(this.TubeEnabledCheck.Location.X + 50, this.TubeEnabledCheck.Location.Y);
	}

	private void OnSecondGroupToggled(object sender, EventArgs e)
	{
		// Same pattern as the tube group: the combos are validated only while shown, and the
		// 50-pixel shift is relative.
		this.FilterComboFour.ValidationState = !this.HeadEnabledCheck.Checked;
		this.FilterComboThree.ValidationState = !this.HeadEnabledCheck.Checked;
		if (this.HeadEnabledCheck.Checked)
		{
			this.FilterComboFour.Visible = false;
			this.FilterComboThree.Visible = false;
			this.LabelD.Visible = false;
			this.LabelE.Visible = false;
			this.HeadEnabledCheck.Location = new Point(this.HeadEnabledCheck.Location.X - 50, this.HeadEnabledCheck.Location.Y);
			return;
		}
		this.FilterComboFour.Visible = true;
		this.FilterComboThree.Visible = true;
		this.LabelD.Visible = true;
		this.LabelE.Visible = true;
		this.HeadEnabledCheck.Location = new Point(this.HeadEnabledCheck.Location.X + 50, this.HeadEnabledCheck.Location.Y);
	}

	private void OnUnitSelectionChanged(object sender, EventArgs e)
	{
		if (this.codeCombo.SelectedIndex == 1)
		{
			this.factorInput.SelectedItemIndex = 3;
		}
	}

	private void OnFirstLimitChanged(object sender, EventArgs e)
	{
		// The threshold is strict: 30 gives 6 and 31 gives 8.
		if (this.pressureLimitDecimal.Value > 30m)
		{
			this.NoteComboTwo.Value = 8m;
			return;
		}
		this.NoteComboTwo.Value = 6m;
	}

	private void OnSecondLimitChanged(object sender, EventArgs e)
	{
		// Same rule as OnFirstLimitChanged, applied to the second limit and its note combo.
		if (this.NoteComboThree.Value > 30m)
		{
			this.NoteComboOne.Value = 8m;
			return;
		}
		this.NoteComboOne.Value = 6m;
	}

	private void OnPressureCheckChanged(object sender, EventArgs e)
	{
		// A checked anchor hides the pressure limit input.
		if (this.anchorCheck.Checked)
		{
			this.pressureLimitDecimal.Visible = false;
			return;
		}
		this.pressureLimitDecimal.Visible = true;
	}

	private void OnAreaCheckChanged(object sender, EventArgs e)
	{
		if (this.areaCheckBox.Checked)
		{
			this.NoteComboThree.Visible = false;
			return;
		}
		this.NoteComboThree.Visible = true;
	}

	private void OnPerformanceCheckChanged(object sender, EventArgs e)
	{
		// Turning the filter on sets both inputs to 1, starts the pressure at 100 psig, and keeps
		// only the distinct results that pass RequiresGluedOption.
		if (this.PressureFilterCheck.Checked)
		{
			this.RefreshModelList(false);
			this.Enable_SolveButton_for_superchanger();
			this.PlateAreaInput.Value = 1m;
			this.NozzleUnitCombo.Value = 1m;
			this.maxPressure.SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 100.0);
			this.calculationResults = this.calculationResults.Where(RequiresGluedOption).Distinct().ToList();
			return;
		}
		// Turning it off zeroes both inputs. The tree's DataSource is cleared before
		// RefreshModelCombs, in the same order as OnProductionLocationChanged uses.
		this.PlateAreaInput.Value = 0m;
		this.NozzleUnitCombo.Value = 0m;
		this.modelTree.DataSource = null;
		this.RefreshModelCombs();
		this.RefreshModelList(false);
	}

	private void OnPressureValueChanged(object sender, EventArgs e)
	{
		// Pressure snapping applies only while the filter is on.
		if (!this.PressureFilterCheck.Checked)
		{
			return;
		}
		// Values snap to one of two steps: 80 psig becomes 100 and 120 psig becomes 150. Each
		// result maps to itself, so repeated calls settle.
		if (this.maxPressure.SelectedPressure <= new Pressure(PressureType.PoundPerSquareInchGauge, 100.0))
		{
			this.maxPressure.SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 100.0);
			return;
		}
		this.maxPressure.SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 150.0);
	}

	private void UpdatePerformanceCheckVisibility(object sender, EventArgs e)
	{
		bool visible = false;
		// Visible only for location index 0 with engineering standard index 0 or 1, outside metric
		// mode, and while not calculated; every other case hides the check.
		if (this.productionLocationBox.SelectedIndex == 0)
		{
			if (this.engineeringStandardInput.SelectedItemIndex == 0 || this.engineeringStandardInput.SelectedItemIndex == 1)
			{
				if (!HeatExchangerForm.IsMetricMode)
				{
					visible = !HeatExchangerForm.IsCalculated;
				}
			}
		}
		this.PressureFilterCheck.Visible = visible;
	}
}
