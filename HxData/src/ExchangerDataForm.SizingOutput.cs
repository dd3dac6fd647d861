/*
 * Copies the choices made on this exchanger form into the selected model output's design and saves
 * it through the sizing program service. It also fills the form's lookup lists from ModelSelector
 * when the form loads, sets which run-type controls and context menu are shown, and shows a cost
 * breakdown. PopulateLookupLists attaches ShowCostBreakdown to the parent form's report menu item,
 * and OnFormClosing detaches it again. SaveSizingOutput reads nozzle rows from EditableControls
 * and many combo, check and up-down controls. It then converts the model to the service's output
 * type and reports success or failure to the user.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CustomForms;
using IxdeTec.HxSizingProgramIOService;
using HxData.Model;
using Common;
using Measurements;

public partial class ExchangerDataForm : PersistStateForm {
	#region Helper Functions
	/// <summary>
	/// Rebuilds the selected model's nozzle list from the editable nozzle rows, then copies the
	/// material and frame settings from the form onto whichever design types the model implements.
	/// Finally it sends the result to the service under outputId. The model is changed in place
	/// before the save, so its new values stay even if the save fails.
	/// </summary>
	public void SaveSizingOutput(int outputId) {
		ModelOutput model = this.GetSelectedItem();
		// A new list replaces the old one, so nozzles from an earlier save are not kept.
		model.Design.Nozzles = new List<Nozzle2>();
		// Holds the index of the next nozzle to add, which is the number added so far. Rows with
		// no connection code are skipped, so if rows 0 and 2 are filled and row 1 is empty, the
		// saved nozzles sit at indexes 0 and 1.
		int rowNumberToUse = 0;
		// These counters limit how many side and main nozzles get a reducer part.
		int firstFittingCount = 0;
		int secondFittingCount = 0;

		for (int i = 0; i < this.EditableControls.Count; i++) {
			FlangeSpec flange = this.EditableControls[i].Nozzle;
			// A row counts as a nozzle only when a connection code has been chosen.
			if (flange.Nozzle.ConnectionCode != null) {
				Nozzle2 source = flange.Nozzle;
				model.Design.Nozzles.Add(new Nozzle2());
				Nozzle2 target = model.Design.Nozzles[rowNumberToUse];
				target.Location = source.Location;
				target.ConnectionCode = source.ConnectionCode;
				target.NominalSize = source.NominalSize;
				target.MatlCode = source.MatlCode;
				target.Projection = source.Projection;
				target.Flow = source.Flow;
				target.RatingCode = source.RatingCode;

				NozzleLocation location = source.Location;
				bool isSideLocation = location == NozzleLocation.S1 || location == NozzleLocation.S2 || location == NozzleLocation.S3 || location == NozzleLocation.S4;
				bool isMainLocation = location == NozzleLocation.M1 || location == NozzleLocation.M2 || location == NozzleLocation.M3 || location == NozzleLocation.M4;

				// The elbow part is copied only for side (S1–S4) and main (M1–M4) locations.
				// Other locations keep the new nozzle's value.
				if (source.ElbowPartNo != null && isSideLocation) {
					target.ElbowPartNo = source.ElbowPartNo;
				}
				if (source.ElbowPartNo != null && isMainLocation) {
					target.ElbowPartNo = source.ElbowPartNo;
				}
				if (source.EndConnectionPartNo != null) {
					target.EndConnectionPartNo = source.EndConnectionPartNo;
				}
				if (source.FlangePartNo != null && (isSideLocation || isMainLocation)) {
					target.FlangePartNo = source.FlangePartNo;
				}
				// Only the first shellCountUpDown.Value side nozzles, in row order, get the first
				// fitting's part number. With a value of 2 and three side nozzles, the third keeps
				// no reducer. The same check box and count are saved below as the
				// parts-interchangeable flag and code.
				if (this.bypassCheck.Checked && isSideLocation && firstFittingCount < this.shellCountUpDown.Value) {
					ModularFittings fitting = this.FirstFilterCombo.SelectedItem as ModularFittings;
					target.ReducerPartNo = fitting.partNo;
					firstFittingCount++;
				}
				// Works the same way for main nozzles, using the stamping check box and
				// plateCountUpDown.Value.
				if (this.summaryPrintCheck.Checked && isMainLocation && secondFittingCount < this.plateCountUpDown.Value) {
					ModularFittings fitting = this.SecondFilterCombo.SelectedItem as ModularFittings;
					target.ReducerPartNo = fitting.partNo;
					secondFittingCount++;
				}
				if (source.ReinforcementPadPartNo != null) {
					target.ReinforcementPadPartNo = source.ReinforcementPadPartNo;
				}
				// A main-location nozzle whose connection code requires pipe is always saved with
				// an elbow. Every other nozzle keeps its own setting.
				if (isMainLocation && source.ConnectionCode.PipeRequired) {
					target.IsElbow = true;
				}
				else {
					target.IsElbow = source.IsElbow;
				}
				// A missing price is saved as Pricing.Zero.
				if (source.Price == null) {
					target.Price = Pricing.Zero;
				}
				else {
					target.Price = source.Price;
				}
				// A missing weight is saved as 40 kilograms.
				if (source.Weight == null) {
					target.Weight = new Mass(MassType.KiloGrams, 40d);
				}
				else {
					target.Weight = source.Weight;
				}
				rowNumberToUse++;
			}
		}

		// Model.Design can match several of the types cast to below. Each block runs on its own
		// when its cast succeeds and is skipped when the cast gives null.
		model.Design.PlateMatl = (MetalMatlCode)this.TitleLabel.SelectedEntry;
		model.Design.PlateThickness = (PlateThickness)this.designPressureValue.SelectedEntry;

		SuperchangerDesign superchangerDesign = model.Design as SuperchangerDesign;
		if (superchangerDesign != null) {
			superchangerDesign.Gasket[0] = (GasketMatlCode)this.side1GasketField.SelectedEntry;
			superchangerDesign.Gasket[1] = (GasketMatlCode)this.side2GasketField.SelectedEntry;
			superchangerDesign.Frame.LowerGuideBarMatlCode = (MetalMatlCode)this.LabelSix.SelectedEntry;
			superchangerDesign.Frame.UpperGuideBarMatlCode = (MetalMatlCode)this.LabelTen.SelectedEntry;
			superchangerDesign.Frame.FrameSupportMatlCode = (MetalMatlCode)this.LabelEight.SelectedEntry;
			superchangerDesign.Frame.MetalMatlCode = (MetalMatlCode)this.LabelSeven.SelectedEntry;
			superchangerDesign.Frame.BoltMatlCode = (MetalMatlCode)this.LabelNine.SelectedEntry;
			superchangerDesign.Frame.RollerAssyMatlCode = (MetalMatlCode)this.labelFive.SelectedEntry;
			superchangerDesign.Frame.FootPadMatlCode = (MetalMatlCode)this.footPadMaterialField.SelectedEntry;
			superchangerDesign.Frame.LowerGuideBarSurfaceTypeCode = (SurfaceTypeCode)this.lowerGuideBarSurfaceTypeField.SelectedEntry;
			superchangerDesign.Frame.LowerGuideBarSurfaceColorCode = (SurfaceColorCode)this.lowerGuideBarAssyColorField.SelectedEntry;
			superchangerDesign.Frame.UpperGuideBarSurfaceTypeCode = (SurfaceTypeCode)this.heightMax.SelectedEntry;
			superchangerDesign.Frame.UpperGuideBarSurfaceColorCode = (SurfaceColorCode)this.heightMin.SelectedEntry;
			superchangerDesign.Frame.FrameSupportSurfaceTypeCode = (SurfaceTypeCode)this.frameSupportSurfaceTypeField.SelectedEntry;
			superchangerDesign.Frame.FrameSupportSurfaceColorCode = (SurfaceColorCode)this.frameSupportSurfaceColorField.SelectedEntry;
			superchangerDesign.Frame.FrameSurfaceTypeCode = (SurfaceTypeCode)this.frameSurfaceTypeField.SelectedEntry;
			superchangerDesign.Frame.FrameSurfaceColorCode = (SurfaceColorCode)this.frameSurfaceColorField.SelectedEntry;
			superchangerDesign.Frame.FootPadSurfaceTypeCode = (SurfaceTypeCode)this.footPadSurfaceTypeField.SelectedEntry;
			superchangerDesign.Frame.FootPadSurfaceColorCode = (SurfaceColorCode)this.footPadSurfaceColorField.SelectedEntry;
			superchangerDesign.Frame.BoltAssySurfaceTypeCode = (SurfaceTypeCode)this.boltAssySurfaceTypeField.SelectedEntry;
			superchangerDesign.Frame.SupportTypeCode = (SupportTypeCode)this.frameSupportTypeField.SelectedEntry;
			superchangerDesign.Frame.PressureClassCode = (PressureClassCode)this.framePressureClassField.SelectedEntry;
			superchangerDesign.Frame.BoltDiameterCode = (BoltDiameterCode)this.boltDiameterField.SelectedEntry;
			superchangerDesign.Frame.IsWidthFixed = this.widthEnableCheck.Checked;
			superchangerDesign.Frame.IsHeightFixed = this.heightEnableCheck.Checked;
		}

		// Shell and cover plate lengths come from the length fields' SelectedLength, and their
		// materials come from the label combos.
		ShellConfiguration shellConfiguration = model.Design as ShellConfiguration;
		if (shellConfiguration != null) {
			shellConfiguration.Shell.EdgeOffset = this.edgeOffset.SelectedLength;
			shellConfiguration.Shell.CornerWidth = this.cornerWidth.SelectedLength;
			shellConfiguration.Shell.MatlCode = (MetalMatlCode)this.LabelThree.SelectedEntry;
			shellConfiguration.Shell.CornerHeight = this.cornerHeight.SelectedLength;
			shellConfiguration.LeftCoverPlate.MatlCode = (MetalMatlCode)this.LabelTwo.SelectedEntry;
			shellConfiguration.LeftCoverPlate.Length = this.flowLength.SelectedLength;
			shellConfiguration.RightCoverPlate.MatlCode = (MetalMatlCode)this.LabelOne.SelectedEntry;
			shellConfiguration.RightCoverPlate.Length = this.clearanceLength.SelectedLength;
		}

		ExchangerOptions exchangerOptions = model.Design as ExchangerOptions;
		if (exchangerOptions != null) {
			// When a limit check box is clear, the matching value and its flag are not written, so
			// they keep whatever the design already held. A checked box stores the combo's index,
			// not its item.
			if (this.limitVisibleCheck.Checked) {
				exchangerOptions.MaxFrameWidth = this.limitTypeCombo.SelectedIndex;
				exchangerOptions.IsMaxFrameWidthChecked = true;
			}
			if (this.limitLockCheck.Checked) {
				exchangerOptions.MinFrameHeight = this.limitScopeCombo.SelectedIndex;
				exchangerOptions.IsMinFrameHeightChecked = true;
			}
			exchangerOptions.IsFrameSupportRequired = this.limitAlarmCheck.Checked;
			if (this.limitRequiredCheck.Checked) {
				exchangerOptions.BoltDiameterCode = (int)this.limitValueUpDown.Value;
				exchangerOptions.IsBoltDiameterCodeChecked = true;
			}
			if (this.limitEnableCheck.Checked) {
				exchangerOptions.ExchangerOrientation = this.limitUnitCombo.SelectedIndex;
				exchangerOptions.IsExchangerOrientationChecked = true;
			}
		}

		// The four flags are set first so that each number below is stored only when its flag is
		// on. With a flag off, the earlier number stays on the design.
		ModularConstruction modularConstruction = model.Design as ModularConstruction;
		if (modularConstruction != null) {
			if (!this.gasketCheck.Checked) {
				modularConstruction.IsEngineeringSpecificationYes = false;
			}
			else {
				modularConstruction.IsEngineeringSpecificationYes = true;
			}
			modularConstruction.IsNfpaYes = this.summaryApproveCheck.Checked;
			modularConstruction.IsOemYes = this.drainCheck.Checked;
			modularConstruction.IsPartsInterchangeableYes = this.bypassCheck.Checked;
			modularConstruction.IsStampingYes = this.summaryPrintCheck.Checked;
			if (modularConstruction.IsNfpaYes) {
				modularConstruction.NfpaRating = (int)this.passCountUpDown.Value;
			}
			if (modularConstruction.IsOemYes) {
				modularConstruction.OemNumber = (int)this.summaryScaleUpDown.Value;
			}
			if (modularConstruction.IsPartsInterchangeableYes) {
				modularConstruction.PartsInterchangeableCode = (int)this.shellCountUpDown.Value;
			}
			if (modularConstruction.IsStampingYes) {
				modularConstruction.StampingDescription = (int)this.plateCountUpDown.Value;
			}
		}

		// The model is converted only after all the form values above have been copied into it.
		HxRemoting.Output.v2.Output output = model.ToOutput();
		bool result = false;
		// The binding is HTTP, with security chosen by AppSettings2.UseSecureBinding, and the
		// client uses the main form's secondary endpoint.
		HxSizingProgramIOClient proxy = new HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), MainForm2.SecondaryEndpoint);

		using (proxy) {
			// If the open or the save throws, the parent is marked offline, a message is shown and
			// the error is reported. The result then stays false, so the failure message below
			// appears as well.
			try {
				proxy.Open();
				result = proxy.SaveOutput(outputId, output);
			}
			catch (Exception ex) {
				(this.MdiParent as MainForm2).SetOnlineState(false);
				MessageBox.Show(StringTable.GetText2(24285), StringTable.GetText2(24383), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				ErrorReporter.Report(ex, StringTable.GetText2(24395));
			}
			finally {
				// A faulted WCF channel is aborted rather than closed, because closing a faulted
				// channel throws.
				if (proxy.State == System.ServiceModel.CommunicationState.Faulted) {
					proxy.Abort();
				}
				else {
					proxy.Close();
				}
			}
		}
		// The id is padded to six digits, so 42 shows as 000042, and the form title is updated
		// with it.
		if (result) {
			MessageBox.Show(String.Format(StringTable.GetText2(24415), outputId.ToString().PadLeft(6, '0')));
			this.Text = String.Format(StringTable.GetText2(13290), outputId.ToString().PadLeft(6, '0'));
		}
		else {
			MessageBox.Show(StringTable.GetText2(24456));
		}
	}

	/// <summary>
	/// Returns defaultValue for null and otherwise uses Convert.ChangeType. For example, ("12", 0)
	/// gives 12 and (null, 5) gives 5. An input that cannot be converted throws instead of falling
	/// back to the default.
	/// </summary>
	private static T Convert<T>(object value, T defaultValue) where T : IConvertible {
		return value == null ? defaultValue : (T)System.Convert.ChangeType(value, typeof(T));
	}

	/// <summary>
	/// Runs as an event handler. It fills every binding list, loads designInput into the form,
	/// rebuilds the items and sets the run-type controls, in that order.
	/// </summary>
	private void PopulateLookupLists(object sender, EventArgs e) {
		// In the designer nothing is loaded or hooked.
		if (AppFlags.IsDesignMode) {
			return;
		}
		// A saved design shows its six-digit sequence number in the title. Zero or less leaves the
		// title as it is.
		if (this.designInput.SequenceNumber > 0) {
			this.Text = String.Format(StringTable.GetText2(13290), this.designInput.SequenceNumber.ToString().PadLeft(6, '0'));
		}
		// When the setting matches, the parent's report menu is shown and wired to this form.
		// OnFormClosing undoes both.
		if (AppSetting.Settings[StringTable.GetText2(24478)].MatchesValue(StringTable.GetText2(4018))) {
			(this.ParentForm as MainForm2).reportMenuItem.Visible = true;
			(this.ParentForm as MainForm2).reportMenuItem.Click += new System.EventHandler(this.ShowCostBreakdown);
		}
		// FlangeSpec's options, units and standard are static, so they are shared by every
		// FlangeSpec, and they are set before any data is loaded.
		FlangeSpec.Options = this.ModelSelector;
		FlangeSpec.Units = this.Units;
		FlangeSpec.Standard = this.PrimaryLayout.EngineeringStandard.Standard;

		// Lists are only appended to, so running this handler a second time would add each entry
		// twice.
		foreach (PlateThickness pt in this.ModelSelector.PlateThicknesses) {
			this.plateThicknessBindingList.Add(pt);
		}
		// A metal joins each part's list only when it carries that part's group, and one metal can
		// appear in several lists. The two guide bar lists always get the same metals.
		foreach (MetalMatlCode mm in this.ModelSelector.MetalMatlCodes) {
			if (mm.HasMetalGroup(MetalGroups.Plate)) {
				this.plateMatlBindingList.Add(mm);
			}
			if (mm.HasMetalGroup(MetalGroups.GuideBar)) {
				this.lowerGuideBarMatlBindingList.Add(mm);
				this.upperGuideBarMatlBindingList.Add(mm);
			}
			if (mm.HasMetalGroup(MetalGroups.Frame)) {
				this.frameMatlBindingList.Add(mm);
			}
			if (mm.HasMetalGroup(MetalGroups.FrameSupport)) {
				this.frameSupportMatlBindingList.Add(mm);
			}
			if (mm.HasMetalGroup(MetalGroups.Bolt)) {
				this.boltAssyMatlBindingList.Add(mm);
			}
			if (mm.HasMetalGroup(MetalGroups.RollAssy)) {
				this.rollerAssyMatlBindingList.Add(mm);
			}
			if (mm.HasMetalGroup(MetalGroups.FootPad)) {
				this.footPadMatlBindingList.Add(mm);
			}
			// Shell and cover plate lists take every metal, whatever its group.
			this.shellMatlBindingList.Add(mm);
			this.leftCoverPlateMatlBindingList.Add(mm);
			this.rightCoverPlateMatlBindingList.Add(mm);
		}
		foreach (SurfaceColorCode sc in this.ModelSelector.SurfaceColorCodes) {
			this.frameSurfaceColorCodeBindingList.Add(sc);
			this.footPadSurfaceColorCodeBindingList.Add(sc);
			this.surfaceColorCodeBindingList.Add(sc);
			this.lowerGuideBarAssySurfaceColorCodeBindingList.Add(sc);
			this.upperGuideBarAssySurfaceColorCodeBindingList.Add(sc);
			this.frameSupportSurfaceColorCodeBindingList.Add(sc);
			this.paintSurfaceColorCodeBindingList.Add(sc);
		}
		foreach (SurfaceTypeCode st in this.ModelSelector.SurfaceTypeCodes) {
			this.footPadSurfaceTypeBindingList.Add(st);
			this.lowerGuideBarSurfaceTypeBindingList.Add(st);
			this.frameSupportSurfaceTypeBindingList.Add(st);
			this.frameSurfaceTypeBindingList.Add(st);
			this.upperGuideBarSurfaceTypeBindingList.Add(st);
			this.boltAssySurfaceTypeBindingList.Add(st);
			this.surfaceTypeBindingList.Add(st);
			this.paintSurfaceTypeBindingList.Add(st);
		}
		foreach (SupportTypeCode stc in this.ModelSelector.SupportTypeCodes) {
			this.frameSupportTypeCodeBindingList.Add(stc);
		}
		foreach (PressureClassCode pc in this.ModelSelector.PressureClassCodes) {
			this.framePressureClassBindingList.Add(pc);
		}
		foreach (BoltDiameterCode bdc in this.ModelSelector.BoltDiameterCodes) {
			this.boltDiameterBindingList.Add(bdc);
		}
		foreach (GasketMatlCode gm in this.ModelSelector.GasketMatlCodes) {
			this.side1GasketMatlBindingList.Add(gm);
			this.side2GasketMatlBindingList.Add(gm);
		}

		// Form data is loaded only after all the lookup lists are filled.
		if (this.designInput != null) {
			this.LoadFormFromData(this.designInput);
		}
		this.RebuildItems();
		this.UpdateRunTypeControls();
	}

	/// <summary>
	/// The context menu and status labels are shown only when rightSelection is an optimization or
	/// back-calculation run and rating or back calculation is enabled. Every other case, including
	/// a null rightSelection, clears the menu and hides both labels.
	/// </summary>
	private void UpdateRunTypeControls() {
		if (this.rightSelection != null && (this.rightSelection.RunType == RunType.Optimization || this.rightSelection.RunType == RunType.BackCalculation)) {
			if (AppSetting.IsRunTypeEnabled(RunType.Rating) || AppSetting.IsRunTypeEnabled(RunType.BackCalculation)) {
				this.ItemList.ContextMenuStrip = this.contextMenu;
				// The result status and copy item need an optimization run with rating enabled.
				// The message status and paste item need back calculation enabled.
				this.resultStatus.Visible = this.rightSelection.RunType == RunType.Optimization && AppSetting.IsRunTypeEnabled(RunType.Rating);
				this.copyMenuItem.Visible = this.rightSelection.RunType == RunType.Optimization && AppSetting.IsRunTypeEnabled(RunType.Rating);
				this.messageStatus.Visible = AppSetting.IsRunTypeEnabled(RunType.BackCalculation);
				this.pasteMenuItem.Visible = AppSetting.IsRunTypeEnabled(RunType.BackCalculation);
				// With the message status hidden, the result status is moved so its right edge
				// lines up with the message status's right edge, taking its place.
				if (!AppSetting.IsRunTypeEnabled(RunType.BackCalculation)) {
					this.resultStatus.Left = this.messageStatus.Right - this.resultStatus.Width;
				}
				return;
			}
		}
		this.ItemList.ContextMenuStrip = null;
		this.resultStatus.Visible = false;
		this.messageStatus.Visible = false;
	}

	/// <summary>
	/// Detaches the handler attached in PopulateLookupLists and hides the shared menu item, so the
	/// parent's menu stops calling into a closed form. A new delegate for the same method and
	/// instance still matches the one attached, so the removal works.
	/// </summary>
	protected override void OnFormClosing(FormClosingEventArgs e) {
		(this.ParentForm as MainForm2).reportMenuItem.Click -= new System.EventHandler(this.ShowCostBreakdown);
		(this.ParentForm as MainForm2).reportMenuItem.Visible = false;
		base.OnFormClosing(e);
	}

	/// <summary>
	/// Picks how to show the selected model's cost breakdown. Spiral specifications are checked
	/// before modular ones, so a specification flagged as both gets the cost-rows dialog. All other
	/// models get a message box.
	/// </summary>
	private void ShowCostBreakdown(object sender, EventArgs e) {
		string breakdown = null;
		ModelOutput model = this.GetSelectedItem();
		if (model == null) {
			return;
		}
		// The details flag comes from a setting and is passed to both the breakdown text and the
		// dialogs.
		bool showDetails = AppSetting.Settings[StringTable.GetText2(24493)].MatchesValue(StringTable.GetText2(4018));
		breakdown = model.Design.GetBreakDownInfo(showDetails, CurrencyItem.FindCurrency(AppSettings2.Currency).DbCurrency);
		if (model.Specification.IsSpiral) {
			DataGridDialog dialog = new DataGridDialog(CostBreakdownReport.CostRows, showDetails, false, true);
			dialog.ShowDialog(this);
			return;
		}
		if (model.Specification.IsModular) {
			DataGridDialog dialog = new DataGridDialog(BreakDownReport.BreakDownList, showDetails, true, false);
			dialog.ShowDialog(this);
			return;
		}
		// The message box title is formatted with the current currency setting, and an empty
		// breakdown shows nothing.
		if (!string.IsNullOrEmpty(breakdown.ToString())) {
			MessageBox.Show(breakdown.ToString(), String.Format(StringTable.GetText2(24506), AppSettings2.Currency));
		}
	}
	#endregion
}
