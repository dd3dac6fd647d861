/*
 * Reconfigures the heat exchanger form for its sizing view and keeps parts of it in step with the
 * current selections. ApplySizingLayout sets visibility, parents, positions, heights and captions
 * of many controls; its panel shift runs once, guarded by isInitialized.
 * Update_engineeringstandard_combobox derives two metric lengths on formController from the
 * material, production location and engineering standard. Enable_SolveButton_for_superchanger
 * shows, hides and unchecks four option boxes based on the models in calculationResults.
 * Fluid_Side1 relabels group boxes by flow direction and active side, and RevalidateInputs raises
 * OnInputChanged for a fixed set of inputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;
using Measurements;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
	private void ApplySizingLayout()
	{
		this.PressureFilterCheck.Visible = true;
		this.clearLink.Visible = false;
		this.ProjectPanel.Visible = false;
		this.HeadPanel.Location = new Point(192, this.ProjectPanel.Location.Y);
		// The && short-circuits, so the combo's selected item is cast to ProductionLocation only
		// when IsCalculated is true. Stored results are then cleared and the option boxes are
		// re-evaluated against the emptied list.
		if (IsCalculated && ((ProductionLocation)this.productionLocationBox.SelectedItem).Location == ProductionLocations.WichitaFalls)
		{
			this.calculationResults.Clear();
			this.Enable_SolveButton_for_superchanger();
		}
		this.ShellEnabledCheck.Visible = false;
		// Hidden and unchecked together, so the box cannot stay checked while out of view.
		this.ShellEnabledCheck.Checked = false;
		this.LabelDetail.Visible = true;
		// Three panels get height 172 and the next three get 141.
		this.panelFlangeHost.Height = 172;
		this.bottomRightPanel.Height = 172;
		this.midLeftPanel.Height = 172;
		this.midRightPanel.Height = 141;
		this.topRightPanel.Height = 141;
		this.footerLeftPanel.Height = 141;
		this.BaffleCutBox.Visible = true;
		this.HeadThicknessBox.Visible = true;
		this.shellGroup.Visible = false;
		this.tubeGroup.Visible = false;
		this.plateGroup.Visible = false;
		this.nozzleGroup.Visible = false;
		this.flangeGroup.Visible = false;
		this.firstGroupBox.Visible = false;
		this.NozzleRatingBox.Visible = false;
		this.TubeRatingBox.Visible = false;
		this.HeadRatingBox.Visible = false;
		this.ShellRatingBox.Visible = false;
		// Adding a control to another panel's Controls moves it out of its current parent, since a
		// WinForms control has one parent. The Location values set below are relative to the new
		// panel.
		this.topRightPanel.Controls.Add(this.BaffleSpacingBox);
		this.topRightPanel.Controls.Add(this.NozzleRatingBox);
		this.topRightPanel.Controls.Add(this.HeadRatingBox);
		this.footerLeftPanel.Controls.Add(this.TubeCountBox);
		this.footerLeftPanel.Controls.Add(this.TubeRatingBox);
		this.footerLeftPanel.Controls.Add(this.ShellRatingBox);
		// BaffleSpacingBox and TubeCountBox share the point (5, 33) without overlapping, because
		// they sit in different panels. TubeDiameterBox and HeadDiameterBox share (5, 62) in the
		// same way.
		this.BaffleSpacingBox.Location = new Point(5, 33);
		this.TubeCountBox.Location = new Point(5, 33);
		this.LabelInfo.Location = new Point(17, 69);
		this.TubeDiameterBox.Location = new Point(5, 62);
		this.HeadDiameterBox.Location = new Point(5, 62);
		// Both nozzle panels keep their X and move to Y 235 with height 88.
		this.panelNozzleRight.Location = new Point(this.panelNozzleRight.Location.X, 235);
		this.panelNozzleLeft.Location = new Point(this.panelNozzleLeft.Location.X, 235);
		this.panelNozzleRight.Height = 88;
		this.panelNozzleLeft.Height = 88;
		this.LabelSchedule.Text = StringTable.GetText2(62799);
		this.ChnlPanel.BoundDataSource = this.ResultBindingSource;
		this.LabelMode.Text = StringTable.GetText2(69974);
		this.LabelMode.Location = new Point(152, 299);
		this.PlateAreaInput.Visible = true;
		this.BaseValue.Visible = true;
		this.NozzleUnitCombo.Visible = true;
		this.TubeUnitCombo.Visible = true;
		this.HeatCaptionLabel.Visible = true;
		this.FlangeUnitCombo.Visible = true;
		this.PlateUnitCombo.Visible = true;
		this.ShellUnitCombo.Visible = true;
		this.HeadUnitCombo.Visible = true;
		this.HeadEnabledCheck.Visible = false;
		this.TubeEnabledCheck.Visible = false;
		this.LabelE.Location = new Point(84, this.LabelE.Location.Y);
		this.LabelG.Location = new Point(76, this.LabelG.Location.Y);
		this.pressureLimitDecimal.Visible = false;
		this.NoteComboThree.Visible = false;
		this.LabelSchedule.Visible = true;
		this.ChnlPanel.Visible = true;
		((ValidatedTextBox)this.ChnlPanel).IsEditable = true;
		this.NoteValueBox.Visible = false;
		this.LabelSchedule.Location = new Point(195, 207);
		this.ChnlPanel.Location = new Point(352, 201);
		this.GroupBoxSummary.Text = StringTable.GetText2(67055);
		this.GroupBoxSummary.Visible = true;
		this.optionGroup.Visible = true;
		this.codeGroup.Visible = false;
		this.ShellThicknessBox.BoundDataSource = this.metalMatlList;
		this.FilterComboFour.Visible = false;
		this.FilterComboThree.Visible = false;
		this.FilterComboTwo.Visible = false;
		this.filterCombo.Visible = false;
		this.FilterLabel.Visible = false;
		// LabelD and LabelF get one caption, and LabelE and LabelG another.
		this.LabelD.Text = StringTable.GetText2(4018);
		this.LabelE.Text = StringTable.GetText2(4010);
		this.LabelF.Text = StringTable.GetText2(4018);
		this.LabelG.Text = StringTable.GetText2(4010);
		this.sortGroup.Visible = true;
		this.listGroup.Visible = false;
		this.ResistanceControlTwo.Visible = false;
		// FilterLabel is hidden above; only its X coordinate is used here.
		this.HxLabel.Location = new Point(this.FilterLabel.Location.X, 350);
		this.NoteLabel.Visible = false;
		this.TubeDiameterBox.Visible = true;
		this.HeadDiameterBox.Visible = true;
		this.noteGroup.Visible = false;
		// The control goes 40 px right of HxLabel's right edge and 5 px higher. For example, a
		// label at X 10 and width 60 puts it at X 110.
		this.HxResistanceControl.Location = new Point(this.HxLabel.Location.X + this.HxLabel.Size.Width + 40, this.HxLabel.Location.Y - 5);
		this.NoteComboTwo.Visible = false;
		this.NoteComboOne.Visible = false;
		// The panel shift is relative, so it must run only once. A repeat call would move the
		// three panels up again each time.
		if (!this.isInitialized)
		{
			this.velocityUnitLabel.Visible = false;
			this.velocityTitleLabel.Visible = false;
			this.topLeftPanel.Visible = true;
			this.footerRightPanel.Visible = true;
			this.bottomLeftPanel.Visible = true;
			int height = this.topLeftPanel.Height;
			// Half the top-left panel's height, truncated. For example, a height of 141 gives
			// 70.5, which becomes 70.
			int offset = Convert.ToInt32(Math.Truncate(height / 2d));
			this.midLeftPanel.Top -= offset;
			this.panelFlangeHost.Top -= offset;
			this.bottomRightPanel.Top -= offset;
			this.isInitialized = true;
			((ValidatedTextBox)this.PassCountBox).IsEditable = true;
			((ValidatedTextBox)this.TubeLengthBox).IsEditable = true;
		}
		this.thirdModeRadio.Visible = true;
		this.dualModeRadio.Visible = true;
		this.firstModeRadio.Visible = true;
		this.supportGroup.Visible = false;
		this.filterGroup.Visible = true;
		this.anchorCheck.Visible = false;
		this.areaCheckBox.Visible = false;
		this.areaLabel.Visible = false;
		this.lengthControl.Visible = false;
		this.lengthLabel.Visible = false;
		this.areaControl.Visible = false;
	}

	private void Update_engineeringstandard_combobox()
	{
		// Acts only in metric mode, outside loading, and with a valid material selection whose
		// value is not -1.
		if (IsMetricMode && !this.isLoaded && this.ShellThicknessBox.SelectedEntry != null && !this.ShellThicknessBox.HasError() && (int)this.ShellThicknessBox.SelectedItemValue != -1)
		{
			if ((MetalMatlCodes)this.ShellThicknessBox.SelectedItemValue == MetalMatlCodes.Carbon_Steel || (MetalMatlCodes)this.ShellThicknessBox.SelectedItemValue == MetalMatlCodes.P265GH || (MetalMatlCodes)this.ShellThicknessBox.SelectedItemValue == MetalMatlCodes.SA_516_70)
			{
				// For the three listed materials, 1.6 mm applies to Wichita Falls with ASME or to
				// any NonCode standard, and 1.3 mm to Vanersborg with PED. Other combinations
				// leave SecondLength and ThirdLength as they were.
				if (((ProductionLocations)this.productionLocationBox.SelectedValue == ProductionLocations.WichitaFalls && (EngineeringStandards)this.engineeringStandardInput.SelectedItemValue == EngineeringStandards.ASME) || (EngineeringStandards)this.engineeringStandardInput.SelectedItemValue == EngineeringStandards.NonCode)
				{
					this.formController.SecondLength = new Measurements.Length(LengthType.MilliMeter, 1.6);
				}
				if ((ProductionLocations)this.productionLocationBox.SelectedValue == ProductionLocations.Vanersborg && (EngineeringStandards)this.engineeringStandardInput.SelectedItemValue == EngineeringStandards.PED)
				{
					this.formController.SecondLength = new Measurements.Length(LengthType.MilliMeter, 1.3);
				}
			}
			else
			{
				// Any other material zeroes both lengths.
				this.formController.SecondLength = new Measurements.Length(LengthType.MilliMeter, 0);
				this.formController.ThirdLength = new Measurements.Length(LengthType.MilliMeter, 0);
			}
			// Writes the controller's values back into the input controls, after either branch.
			this.formController.PushValuesToInputs();
		}
	}

	private void Fluid_Side1()
	{
		// The button's Tag must hold a FlowDirectionFluid value, or the unboxing cast throws.
		Common.FlowDirectionFluid check_flowsheet_direction = (Common.FlowDirectionFluid)this.flowDirectionButton.Tag;
		if (check_flowsheet_direction == Common.FlowDirectionFluid.CounterCurrent)
		{
			// In counter-current flow the active side decides which groups get caption 69983 and
			// which get 70012. Side2 gives it to the tube group and Side1 to the shell group.
			if (this.ConversionState.ActiveSide == Common.HeatExchangerSide.Side2)
			{
				this.tubeGroup.Text = StringTable.GetText2(69983);
				this.nozzleGroup.Text = StringTable.GetText2(69997);
				this.firstGroupBox.Text = StringTable.GetText2(69997);
				this.shellGroup.Text = StringTable.GetText2(70012);
				this.plateGroup.Text = StringTable.GetText2(70027);
				this.flangeGroup.Text = StringTable.GetText2(70027);
				return;
			}
			this.shellGroup.Text = StringTable.GetText2(69983);
			this.plateGroup.Text = StringTable.GetText2(69997);
			this.flangeGroup.Text = StringTable.GetText2(69997);
			this.tubeGroup.Text = StringTable.GetText2(70012);
			this.nozzleGroup.Text = StringTable.GetText2(70027);
			this.firstGroupBox.Text = StringTable.GetText2(70027);
			return;
		}
		// Any other flow direction gives shell and tube 69983 and the remaining four groups 69997.
		this.shellGroup.Text = StringTable.GetText2(69983);
		this.tubeGroup.Text = StringTable.GetText2(69983);
		this.plateGroup.Text = StringTable.GetText2(69997);
		this.nozzleGroup.Text = StringTable.GetText2(69997);
		this.flangeGroup.Text = StringTable.GetText2(69997);
		this.firstGroupBox.Text = StringTable.GetText2(69997);
	}

	private void Update_limits_variables()
	{
	}

	internal void Enable_SolveButton_for_superchanger()
	{
		bool flag = false;
		// In metric mode flag stays false, so the four boxes are always hidden and unchecked.
		if (!IsMetricMode)
		{
			IList<CalculationCase> cases = this.calculationResults;
			if (this.modelOfItem == null)
			{
				// The delegate is built on first use and cached in modelOfItem for later calls.
				this.modelOfItem = new Func<CalculationCase, Model>(GetModelOfWrapper);
			}
			// The second test runs only when the first is false. It reads each case's
			// ModelComb.Model directly instead of going through the cached delegate.
			flag = this.IsSuperChangerSelected(Enumerable.Select<CalculationCase, Model>(cases, this.modelOfItem)) || IsSuperMaxSelected(Enumerable.Select<CalculationCase, Model>(this.calculationResults, (CalculationCase mc) => mc.ModelComb.Model));
		}
		// The boxes are cleared whenever they are to be hidden, so no hidden option stays checked.
		if (!flag)
		{
			this.PrintCheck.Checked = false;
			this.UseDefaultsCheck.Checked = false;
			this.ExportHeaderCheck.Checked = false;
			this.LockRatioCheck.Checked = false;
		}
		// RefreshOnChange follows the same flag as the boxes' visibility.
		this.RefreshOnChange = flag;
		this.PrintCheck.Visible = flag;
		this.UseDefaultsCheck.Visible = flag;
		this.ExportHeaderCheck.Visible = flag;
		this.LockRatioCheck.Visible = flag;
		if (flag)
		{
			// Captions are refreshed only while the boxes are shown.
			this.UpdateRunTypeTexts();
		}
	}

	private void UpdateRunTypeTexts()
	{
		// Run types other than these four leave the captions unchanged. PrintCheck and
		// ExportHeaderCheck always share a caption, as do UseDefaultsCheck and LockRatioCheck.
		switch (this.ThreadSafeRunType)
		{
		case Common.RunType.BackCalculation:
		case Common.RunType.Rating:
			this.PrintCheck.Text = StringTable.GetText2(70041);
			this.UseDefaultsCheck.Text = StringTable.GetText2(70063);
			this.ExportHeaderCheck.Text = StringTable.GetText2(70041);
			this.LockRatioCheck.Text = StringTable.GetText2(70063);
			break;
		case Common.RunType.Batch:
		case Common.RunType.Optimization:
			this.PrintCheck.Text = StringTable.GetText2(70086);
			this.UseDefaultsCheck.Text = StringTable.GetText2(70109);
			this.ExportHeaderCheck.Text = StringTable.GetText2(70086);
			this.LockRatioCheck.Text = StringTable.GetText2(70109);
			break;
		}
	}

	private void Enable_SolveButton()
	{
		// Queues ResetDisplay on UIContext with a null state. Post returns without waiting for it
		// to run.
		UIContext.Post(new SendOrPostCallback(this.ResetDisplay), null);
	}

	private void RevalidateInputs()
	{
		// Runs the change handler for thirteen inputs with EventArgs.Empty, as though each had
		// just been edited.
		this.OnInputChanged(this.flowDiverterPanel, EventArgs.Empty);
		this.OnInputChanged(this.ChnlPanel, EventArgs.Empty);
		this.OnInputChanged(this.ShellDiameterBox, EventArgs.Empty);
		this.OnInputChanged(this.ShellLengthBox, EventArgs.Empty);
		this.OnInputChanged(this.ShellThicknessBox, EventArgs.Empty);
		this.OnInputChanged(this.BaffleCutBox, EventArgs.Empty);
		this.OnInputChanged(this.BaffleSpacingBox, EventArgs.Empty);
		this.OnInputChanged(this.TubeDiameterBox, EventArgs.Empty);
		this.OnInputChanged(this.PassCountBox, EventArgs.Empty);
		this.OnInputChanged(this.HeadThicknessBox, EventArgs.Empty);
		this.OnInputChanged(this.TubeCountBox, EventArgs.Empty);
		this.OnInputChanged(this.HeadDiameterBox, EventArgs.Empty);
		this.OnInputChanged(this.TubeLengthBox, EventArgs.Empty);
	}
}
