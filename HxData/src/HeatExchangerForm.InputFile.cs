/*
 * Loads a saved exchanger specification into the form's controls and model tree, and writes the
 * current calculation out as an XML input file. LoadRunInput sets the isExporting flag and the
 * wait cursor. It then unhooks control events and detaches the conversion handlers while it pushes
 * values from each side of the specification into the controls, and reattaches them afterwards.
 * Its finally block rewires events and clears the flags whether or not loading threw.
 * SetChoiceFromList selects the first element of a list or clears the selection.
 * RemoveModelsWithWarning filters a copy of a model list through a fixed series of boxes, and
 * SaveInputFile serializes the current calculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

public partial class HeatExchangerForm : CustomForms.PersistStateForm, IConversionView
{
	/// <summary>
	/// The caller's specification is changed in place: filtered-out models may be appended to its
	/// Models and a pending fluid may replace a side's fluid. Any exception is reported and then
	/// rethrown.
	/// </summary>
	internal void LoadRunInput(ExchangerSpecification args, HxRemoting.Input.InputInfo input) {
		try {
			this.isExporting = true;
			this.UseWaitCursor = true;
			modelTree.DataSource = null;
			RefreshModelCombs();
			// Except for Rating and BackCalculation runs, filtered-out models are appended to
			// args.Models, so the tree loop below can check them too.
			if (args.FilteredOutModels.Count != 0 && (args.RunType != Common.RunType.Rating) && (args.RunType != Common.RunType.BackCalculation)) { args.Models.AddRange(args.FilteredOutModels); }
			
			productionLocationBox.SelectedItem = args.ProductionLocation;
			performanceFactorInput.SelectedItemValue = args.PerformanceFactor.PerformanceValue;
			PressureFilterCheck.Checked = false;
			
			if (IsMetricMode) { InitializeNozzleBindingList(); }
			
			// Only a positive InputId counts as a stored input. Otherwise the file name and
			// inputId are reset, and DisplayedNumber keeps its previous value.
			if (input != null && input.InputId > 0) {
				currentFileName = input.UserName;
				DisplayedNumber = input.RunNumber;
				inputId = input.InputId;
			} else {
				currentFileName = string.Empty;
				inputId = 0;
			}
			
			// IsLoading is true while the mode changes and the model tree is rebuilt and checked,
			// and it goes back to false once every model has been processed.
			IsLoading = true;
			ModeSelector.SelectedItemValue = args.RunType;
			(this.ParentForm as MainForm2).RefreshMenuState();
			
			// A pending fluid with a valid index overrides that side's fluid in args. It is then
			// cleared so that it applies to one load only.
			if (ActiveFluid != null && ActiveFluidIndex != -1) {
				args.Sides[ActiveFluidIndex].Fluid = ActiveFluid;
				ActiveFluid = null;
				ActiveFluidIndex = -1;
			}
			
			if (args.Sides[0].IsSecondMode) { CalculationRadioButton.Checked = true; } else { ImperialRadio.Checked = true; }
			if (args.Sides[1].IsSecondMode) { BatchRadioButton.Checked = true; } else { XmlRadio.Checked = true; }
			
			// Handlers are removed before the radios and fields are set so these assignments do
			// not fire change logic, and WireEvents in the finally block restores them.
			UnhookEvents();
			ascendingRadio.Checked = (args.MultiPassAlgorithm == FlowArrangement.Ascending);
			// Descending is set as the complement, so exactly one of the two radios ends up
			// checked.
			descendingRadio.Checked = !ascendingRadio.Checked;
			
			PrimaryResultView.ResetView();
			OutletResultView.ResetView();
			formState.ResetFields(true);
			
			// Customer fields are loaded only when the specification has a customer; otherwise
			// they stay as ResetFields(true) left them.
			if (args.Customer != null) {
				formState.Model = new CustomerDetails(args.Customer);
				formState.Model.LoadReference(args.Customer.ReferenceNumber, false);
				formState.Model.HasData = true;
				formState.LoadFieldsFromModel();
			}
			
			printSettings.Remarks = args.Remarks;
			engineeringStandardInput.SelectedEntry = args.EngineeringStandard;
			GuiMetalMatlCode.EngineeringStandard = engineeringStandardInput.SelectedEntry as HxData.Model.EngineeringStandard;
			
			// The factor is rounded to two decimals (1.4286 becomes 1.43). With no standard
			// selected, the previous cached value is kept.
			if (engineeringStandardInput.SelectedEntry != null) {
				cachedTestPressureFactor = Math.Round((engineeringStandardInput.SelectedEntry as HxData.Model.EngineeringStandard).testPressureFactor, 2);
			}
			
			// Flow types other than these three leave the mode radios unchanged.
			switch (args.ModelFlowType) {
				case Common.ModelFlowType.Optimum: thirdModeRadio.Checked = true; break;
				case Common.ModelFlowType.Diagonal: dualModeRadio.Checked = true; break;
				case Common.ModelFlowType.Parallel: firstModeRadio.Checked = true; break;
			}
			
			RefreshResultTree();
			// The rebuilt tree comes with every model checked; only the input's models are checked below.
			ClearModelSelection();
			
			// Duplicate combinations are first added to the tree. Then each root's children are
			// searched, and the first matching node is checked, which ends the search for that
			// model.
			for (int i = 0; i < args.Models.Count; i++) {
				CalculationCase ctrV1 = args.Models[i];
				
				if (ctrV1.ModelComb.IsDuplicate) {
					LoadModelIntoTree(ctrV1.ModelComb as HxData.Model.DuplicateModelComb);
				}
				
				for (int j = 0; j < modelTree.RootNodes.Count; j++) {
					TreeNode parentNode = modelTree.RootNodes[j];
					
					ThreeStateTreeNode modelNode = (ThreeStateTreeNode)modelTree.FindNodeIn(ctrV1.ModelComb.modelCombId, parentNode.Nodes);
					
					if (modelNode != null) {
						var modelComb = modelNode.Payload as CalculationCase;
						// A node matches when the options are equal, when the combination is alpha
						// or beta testing, or when the input's option is zero or NoSet; the last
						// three cases accept the node whatever its option.
						bool isTheSameValueObject = (modelComb.ModelOption == ctrV1.ModelOption) || (ctrV1.ModelComb.IsAlphaTesting || ctrV1.ModelComb.IsBetaTesting) || (((int)ctrV1.ModelOption == 0) || (ctrV1.ModelOption == HxData.Model.ModelOptionType.NoSet));
						if (isTheSameValueObject) {
							modelNode.CheckState = CustomCommon.CheckBoxState.Checked;
							modelNode.RefreshCheckState();
							break;
						}
					}
				}
			}
			IsLoading = false;
			
			// Conversion handlers stay detached while pressures and the specification are loaded,
			// and are reattached only after LoadConvertionToIP.
			ConversionState.DetachHandlers();
			burstPressure.SelectedItem = args.Sides[0].AllowedPressureDrop;
			minPressure.SelectedItem = args.Sides[1].AllowedPressureDrop;
			PrimaryPressure.SelectedItem = args.Sides[0].OperatingPressure;
			PrimaryPressure.IsUserDefined = args.Sides[0].OperatingPressureUserDefined;
			DischargePressureControl.SelectedItem = args.Sides[1].OperatingPressure;
			DischargePressureControl.IsUserDefined = args.Sides[1].OperatingPressureUserDefined;
			
			// Without suppressEvents, side 0 design and test values go to the max and min
			// controls, and the inlet, outlet and design boxes only copy their unit types with
			// text emptied. With suppressEvents, both sides' values go straight into those boxes.
			if (!suppressEvents) {
				maxPressure.SelectedItem = args.Sides[0].DesignPressure;
				maxTemperature.SelectedItem = args.Sides[0].DesignTemperature;
				minPressureControl.SelectedItem = args.Sides[0].TestPressure;
				
				inletPressure.SelectedPressureType = maxPressure.SelectedPressureType;
				inletPressure.Text = string.Empty;
				inletTemperature.SelectedTemperatureType = maxTemperature.SelectedTemperatureType;
				inletTemperature.Text = string.Empty;
				outletPressure.SelectedPressureType = minPressureControl.SelectedPressureType;
				outletPressure.Text = string.Empty;
				
				designPressure.SelectedPressureType = maxPressure.SelectedPressureType;
				designPressure.Text = string.Empty;
				designTemperature.SelectedTemperatureType = maxTemperature.SelectedTemperatureType;
				designTemperature.Text = string.Empty;
				designPressure2.SelectedPressureType = minPressureControl.SelectedPressureType;
				designPressure2.Text = string.Empty;
				
				if (IsMetricMode) {
					designPressureInput.SelectedPressure = args.Sides[1].DesignPressure;
					testPressureInput.SelectedPressure = args.Sides[1].TestPressure;
					designTempInput.SelectedTemperature = args.Sides[1].DesignTemperature;
				}
			} else {
				inletPressure.SelectedItem = args.Sides[0].DesignPressure;
				inletTemperature.SelectedItem = args.Sides[0].DesignTemperature;
				outletPressure.SelectedItem = args.Sides[0].TestPressure;
				designPressure.SelectedItem = args.Sides[1].DesignPressure;
				designTemperature.SelectedItem = args.Sides[1].DesignTemperature;
				designPressure2.SelectedItem = args.Sides[1].TestPressure;
			}
			
			SetFlowDirection(args.FlowDirectionFluid);
			ConversionState.LoadSpecification(args);
			ChnlPanel.SelectedEntry = args.ChnlCombination;
			// When the saved channel combination is not in the panel, an optimization run with
			// CalculationRadioButton checked falls back to the entry found by a string-table text.
			if (ChnlPanel.SelectedItemIndex == NotFound && ThreadSafeRunType == Common.RunType.Optimization && CalculationRadioButton.Checked) {
				ChnlPanel.SelectedItemIndex = ChnlPanel.FindItem(StringTable.GetText2(70763));
			}
			HxResistanceControl.SelectedItem = args.FoulingResistance;
			
			if (args.PressureClassCode.Count > 0) {
				// Frames are kept whose PressureClass is in PressureClassCode, then narrowed by
				// SupportTypeCode when that list has entries. For example, codes [A] against
				// frames with classes A, B, A leave two frames, and the first is selected.
				IEnumerable<IxdeTec.FrameType> frames = args.PressureClassCode.Join(frameTypeItems, pc => pc, ft => ft.PressureClass, (pc, ft) => ft);
				if (args.SupportTypeCode.Count > 0) {
					frames = args.SupportTypeCode.Join(frames, st => st, ft => ft.SupportType, (st, ft) => ft);
				}
				if (frames.Any()) {
					applicationTypeInput.SelectedEntry = frames.First();
				} else {
					// -1 clears the selection when no frame matches both code lists.
					applicationTypeInput.SelectedEntry = -1;
				}
			} else {
				applicationTypeInput.SelectedEntry = -1;
			}
			
			SetChoiceFromList(ShellThicknessBox, args.FrameMatlCode);
			SetChoiceFromList(ShellLengthBox, args.PlateMatlCode);
			SetChoiceFromList(ShellDiameterBox, args.PlateThickness);
			MinimumValueInput.Value = (decimal)args.NoOfParallelUnits;
			HeadMaterialCombo.Value = (decimal)args.NoOfSerialUnits;
			
			// A zero value is shown as an empty box rather than "0"; PlateExpansion below is
			// handled the same way.
			if (args.Oversurface != 0d) {
				ThresholdInput.Text = args.Oversurface.ToString();
			} else {
				ThresholdInput.Text = string.Empty;
			}
			if (args.PlateExpansion != 0d) {
				sideTwoDropdown.Text = args.PlateExpansion.ToString();
			} else {
				sideTwoDropdown.Text = string.Empty;
			}
			// Only the sign of the allowance is shown here: any positive value checks the box.
			ReadyCheckBox.Checked = args.PressureDropAllowance > 0d;
			
			CheckBoxLogging.Checked = args.OverrideMaxPlates;
			CheckBoxVisible.Checked = args.OverrideTemperature;
			CheckBoxEnabled.Checked = args.OverridePressure;
			IncludeHeaderCheck.Checked = args.OverrideConstruction;
			BaffleVelocityControl.SelectedItem = args.MaxNozzleVelocityGas;
			ShellVelocityControl.SelectedItem = args.MaxPortVelocityGas;
			TubeVelocityControl.SelectedItem = args.MaxChannelVelocityGas;
			NozzleVelocityControl.SelectedItem = args.MaxNozzleVelocityLiquid;
			OutletVelocityControl.SelectedItem = args.MaxPortVelocityLiquid;
			InletVelocityControl.SelectedItem = args.MaxChannelVelocityLiquid;
			SetChoiceFromList(PassCountBox, args.Sides[0].GasketMatlCode);
			SetChoiceFromList(TubeLengthBox, args.Sides[1].GasketMatlCode);
			SetChoiceFromList(BaffleCutBox, args.Sides[0].NozzleMatlCodeInlet);
			SetChoiceFromList(HeadThicknessBox, args.Sides[1].NozzleMatlCodeInlet);
			SetChoiceFromList(TubeDiameterBox, args.Sides[0].NozzleTypeInlet);
			SetChoiceFromList(HeadDiameterBox, args.Sides[1].NozzleTypeInlet);
			SetChoiceFromList(BaffleSpacingBox, args.Sides[0].NozzleDiameterInlet);
			SetChoiceFromList(TubeCountBox, args.Sides[1].NozzleDiameterInlet);
			PrintCheck.Checked = args.Sides[0].TrueVapor;
			UseDefaultsCheck.Checked = args.Sides[0].TrueCondensate;
			ExportHeaderCheck.Checked = args.Sides[1].TrueVapor;
			LockRatioCheck.Checked = args.Sides[1].TrueCondensate;
			PlateAreaInput.Value = (decimal)args.Sides[0].CsaCode;
			NozzleUnitCombo.Value = (decimal)args.Sides[1].CsaCode;
			BaseValue.Value = (decimal)args.Sides[0].SheetMaterialCode;
			TubeUnitCombo.Value = (decimal)args.Sides[1].SheetMaterialCode;
			FlangeUnitCombo.Value = (decimal)args.Sides[0].TemperatureClassLower;
			ShellUnitCombo.Value = (decimal)args.Sides[1].TemperatureClassLower;
			PlateUnitCombo.Value = (decimal)args.Sides[0].CoverType;
			HeadUnitCombo.Value = (decimal)args.Sides[1].CoverType;
			
			// A null value means the factor assigned at the start matched no entry. The integer
			// app setting is used instead, and the user is told which item was chosen.
			if (performanceFactorInput.SelectedItemValue == null) {
				int defaultFactor = AppSetting.Settings[StringTable.GetText2(69623)].AsInt();
				performanceFactorInput.SelectedItemValue = defaultFactor;
				MessageBox.Show(string.Format(StringTable.GetText2(70767), performanceFactorInput.Text), StringTable.GetText2(70826));
			}
			
			ratioCombo.Text = args.PerformanceFactor.FactorA.ToString();
			angleCombo.Text = args.PerformanceFactor.FactorB.ToString();
			pitchCombo.Text = args.PerformanceFactor.FactorC.ToString();
			
			// OnUnitChanged is detached while the value is set. If a value is not found, the next
			// is tried in order: the input's bit, then the trimmed setting, then the first item.
			if (hasChanges && compositionCombo.Items.Count > 0) {
				compositionCombo.SelectedIndexChanged -= new EventHandler(OnUnitChanged);
				compositionCombo.SelectedValue = args.ApplicationTypeBit;
				if (compositionCombo.SelectedIndex < 0) { compositionCombo.SelectedValue = AppSetting.Settings[StringTable.GetText2(69623)].Value.Trim(); }
				if (compositionCombo.SelectedIndex < 0) { compositionCombo.SelectedIndex = 0; }
				compositionCombo.SelectedIndexChanged += new EventHandler(OnUnitChanged);
			}
			
			// A null or empty diverter selects a default entry text from the string table.
			if (string.IsNullOrEmpty(args.FlowDiverter)) {
				flowDiverterPanel.SelectedEntry = StringTable.GetText2(70210);
			} else {
				flowDiverterPanel.SelectedEntry = args.FlowDiverter;
			}
			
			AutoSizeCheck.Checked = args.IsRemovableCore;
			ShowNotesCheck.Checked = args.IsSpringLoaded;
			ValueCache.Clear();
			LoadConvertionToIP();
			isExporting = false;
			
			// Inputs with a positive run number load as unchanged, and anything else is marked
			// dirty in the title.
			if (input != null && input.RunNumber > 0) {
				UpdateDirtyTitle(false);
			} else {
				UpdateDirtyTitle(true);
			}
			
			ConversionState.AttachHandlers();
			
			// Spiral-only fields. Each two-element array is read at indexes 0 and 1, so each must
			// hold at least two entries. isLoaded stays true until the finally block.
			if (args.IsSpiral) {
				isLoaded = true;
				pressureLimitDecimal.Value = (decimal)args.ChannelHeight[0].Value;
				NoteComboThree.Value = (decimal)args.ChannelHeight[1].Value;
				codeCombo.SelectedItem = args.NoOfCoils;
				FilterComboThree.Value = (decimal)args.LengthStudPitch[0].Value;
				filterCombo.Value = (decimal)args.LengthStudPitch[1].Value;
				FilterComboFour.Value = (decimal)args.WidthStudPitch[0].Value;
				FilterComboTwo.Value = (decimal)args.WidthStudPitch[1].Value;
				// The core diameter is converted to millimetres and truncated, so 250.7 mm selects
				// entry 250.
				factorInput.SelectedEntry = (int)args.CoreDiameter.Convert(Measurements.LengthType.MilliMeter);
				NoteComboTwo.Value = (decimal)args.StudDiameter[0].Value;
				NoteComboOne.Value = (decimal)args.StudDiameter[1].Value;
				// The first list item is always checked. Items from index 1 on are checked from
				// bits, and nothing here unchecks an item.
				calculationList.SetItemChecked(0, true);
				
				// -1 means no width bits. An item is checked when all of its Multiplier bits are
				// set: width 5 (binary 101) checks multiplier 4 (5 & 4 = 4) but not multiplier 2
				// (5 & 2 = 0).
				if (args.SpiralPlateWidth != -1) {
					for (int item = 1; item < calculationList.Items.Count; item++) {
						int multiplier = (calculationList.Items[item] as LengthSize).Multiplier;
						int? result = args.SpiralPlateWidth & multiplier;
						
						if (result == multiplier) { calculationList.SetItemChecked(item, true); }
					}
				}
				
				// For back calculation and rating, the length control's colour and font are reset.
				// It is given a blank length before the saved one is assigned.
				if (ThreadSafeRunType == Common.RunType.BackCalculation || ThreadSafeRunType == Common.RunType.Rating) {
					lengthControl.ForeColor = Control.DefaultForeColor;
					lengthControl.Font = Control.DefaultFont;
					lengthControl.SelectedLength = new Measurements.Length();
					lengthControl.SelectedLength = args.SpiralPlateLength;
				}
				// ChnlPanel is rebound here and then selected by index, replacing the combination
				// chosen earlier for non-spiral data.
				ChnlPanel.BoundDataSource = shellMaterialNames;
				NoteValueBox.BoundDataSource = flangeMaterialItems;
				ChnlPanel.SelectedItemIndex = args.ChannelClosure[0];
				NoteValueBox.SelectedItemIndex = args.ChannelClosure[1];
				
				SetChoiceFromList(NozzleRatingBox, args.SpiralSide1ShellNozzle1Diameter);
				SetChoiceFromList(TubeRatingBox, args.SpiralSide2ShellNozzle1Diameter);
				
				// Second nozzle sizes are applied only for a double shell nozzle.
				// ShellEnabledCheck is not cleared here when there is none.
				if (args.SpiralDoubleShellNozzle) {
					SetChoiceFromList(HeadRatingBox, args.SpiralSide1ShellNozzle2Diameter);
					SetChoiceFromList(ShellRatingBox, args.SpiralSide2ShellNozzle2Diameter);
					
					ShellEnabledCheck.Checked = true;
				}
				
				BaffleCutBox.Refresh();
				HeadThicknessBox.Refresh();
				NozzleRatingBox.Refresh();
				TubeRatingBox.Refresh();
				HeadRatingBox.Refresh();
				ShellRatingBox.Refresh();
				ResistanceControlTwo.SelectedHxResistance = args.Side2FoulingResistance;
				// A BindingList built from an existing list wraps that list, so flangeItems shares
				// modelItems' contents.
				flangeItems = new BindingList<GuiMetalMatlCode>(modelItems);
				ShellThicknessBox.BoundDataSource = flangeItems;
				ShellThicknessBox.SelectedEntry = args.endCoverMaterial;
				HeadEnabledCheck.Checked = args.IsSide1StudSpacingCheckBox;
				TubeEnabledCheck.Checked = args.IsSide2StudSpacingCheckBox;
				anchorCheck.Checked = args.ChannelSpacing1BestFit;
				areaCheckBox.Checked = args.ChannelSpacing2BestFit;
				// Welding methods 1, 2 and 3 select one radio each, and any other value leaves all
				// three unchecked.
				legRadio.Checked = args.WeldingMethod == 1;
				ringRadio.Checked = args.WeldingMethod == 2;
				saddleRadio.Checked = args.WeldingMethod == 3;
				// The four lengths are staged on the controller and then copied to its inputs by
				// PushValuesToInputs.
				formController.FirstLength = args.EndCoverCorrosionAllowance;
				formController.SecondLength = args.ShellCorrosionAllowance;
				formController.ThirdLength = args.CoilCorrosionAllowance;
				formController.FourthLength = args.MillingTolerance;
				formController.PushValuesToInputs();
			}
			
			autoCalcCheck.Checked = args.IsModular;
		} catch (Exception exception) {
			// The message includes the run number, or 0 when there is no input, and rethrowing
			// lets the caller see the failure.
			ErrorReporter.Show(exception, string.Format(StringTable.GetText2(70833), input != null ? input.RunNumber : 0));
			throw;
		} finally {
			this.isExporting = false;
			WireEvents();
			this.UseWaitCursor = false;
			this.isLoaded = false;
		}
	}

	/// <summary>
	/// Only the first element is used, and an empty list sets -1 to clear the selection.
	/// </summary>
	private void SetChoiceFromList<T>(ComboBoxHost comboBox, List<T> items) {
		if (items.Count > 0) {
			comboBox.SelectedEntry = items[0];
		} else {
			comboBox.SelectedEntry = -1;
		}
	}
	
	/// <summary>
	/// CheckWarning works on a copy, so the caller's collection is not changed here. The boxes are
	/// checked in a fixed order, and the calls stop as soon as the copy is empty.
	/// </summary>
	private IList<HxData.Model.ModelComb> RemoveModelsWithWarning(IList<HxData.Model.ModelComb> collection) {
		IList<HxData.Model.ModelComb> newCollection = new List<HxData.Model.ModelComb>(collection);
		
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(ShellThicknessBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(ShellLengthBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(ShellDiameterBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(PassCountBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(TubeLengthBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(BaffleCutBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(HeadThicknessBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(BaffleSpacingBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(TubeCountBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(TubeDiameterBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(HeadDiameterBox, ref newCollection); }
		if (newCollection.Any<HxData.Model.ModelComb>()) { CheckWarning(ChnlPanel, ref newCollection); }
		
		return newCollection;
	}
	
	/// <summary>
	/// ValidateChildren raises validation on the form's child controls after the model list is
	/// refreshed.
	/// </summary>
	private void ValidateInputs() {
		this.RefreshModelList(false);
		ValidateChildren();
	}

	/// <summary>
	/// The handler is copied to a local first, so an unsubscribe between the null check and the
	/// call cannot leave a null delegate.
	/// </summary>
	protected void RaiseInputChanged() {
		EventHandler handler = changedHandler;
		if (handler != null) {
			handler(this, EventArgs.Empty);
		}
	}

	public void ResetSelection() {
		SaveInput(0);
	}

	/// <summary>
	/// When IsSecondFlagSet is set, duplicate wrapper models are removed before conversion to the
	/// v2 input. File.Create overwrites an existing file, and the using block closes the stream
	/// even if serialization throws.
	/// </summary>
	public void SaveInputFile(string path) {
		ExchangerSpecification specification = CurrentCalculation;
		if (AppSetting.IsSecondFlagSet) {
			specification.Models.RemoveAll(IsDuplicateWrapper);
		}
		HxRemoting.Input.v2.Input input = specification.ToInput();
		using (Stream fs = File.Create(path)) {
			XmlSerializer serializer = new XmlSerializer(typeof(HxRemoting.Input.v2.Input));
			serializer.Serialize(fs, input);
		}
	}
}
