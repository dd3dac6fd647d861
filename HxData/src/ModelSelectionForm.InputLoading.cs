/*
 * Fills the form's controls from a saved exchanger model and saves the form back to an XML file.
 * LoadInput raises loading flags, shows the wait cursor and detaches event handlers while it
 * copies each model field into its control. It matches saved model combinations to nodes in the
 * model tree and checks them. Its finally block always reattaches handlers and clears the flags,
 * even when loading throws. RemoveModelsWithWarning narrows a copied combination list through a
 * fixed chain of selector checks. SaveInput builds a model from the controls, converts it to the
 * v2 Input type and serializes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomCommon;
using CustomForms;
using HxData.Model;
using IxdeTec;
using MetalMaterial = GuiMetalMatlCode;

public partial class ModelSelectionForm: PersistStateForm, IModelSelectionView {
	
	/// <summary>
	/// Call order matters: the tree is rebuilt first, so checking saved combinations later finds
	/// fresh nodes. Presenter and form handlers stay detached until the controls are filled, so
	/// change events do not rerun selection logic halfway through a load.
	/// </summary>
	internal void LoadInput( ExchangerModel model, HxRemoting.Input.InputInfo inputInfo) {
		try {
			this.IsReady= true;
			this.isLoadingMode= true;
			this.UseWaitCursor= true;
			modelTree.DataSource= null;
			RebuildModelTree();

            // For run types other than Rating and BackCalculation, the wko entries are appended to
            // wkn, so the tree loop below also checks them. AppendRange does not remove
            // duplicates.
            if (model.wko.Count != 0 && model.RunType != Common.RunType.Rating && model.RunType != Common.RunType.BackCalculation)
            {
                model.wkn.AddRange(model.wko);
            }

			ProductionLocationCombo.SelectedItem= model.ProductionLocation;
			PerformanceSelector.SelectedValue= model.wld.PerformanceValue;
			filterByModelCheckBox.Checked= false;

            if (ModelSelectionForm.IsBatchMode) {
				this.ApplyPanelLayout();
			}

			// A positive InputId marks a stored input, whose user name and run number become the
			// sequence suffix and value. A null inputInfo or an id of 0 clears the suffix and the
			// last input id.
			if (inputInfo!= null&& inputInfo.InputId> 0) {
				this.SequenceSuffix= inputInfo.UserName;
				this.SequenceValue= inputInfo.RunNumber;
				this.lastInputId= inputInfo.InputId;
			}else {
				this.SequenceSuffix= string.Empty;
				this.lastInputId= 0;
			}
			this.IsReadOnly2= true;

			SideTwoSelector.SelectedItem= model.RunType;
            ((MainForm2) this.ParentForm).RefreshMenuState();
			
			// The pending fluid is used once. It goes to the side at PendingSideIndex, and both
			// static fields are then reset so the next load does not apply it again.
			if (ModelSelectionForm.ActiveFluid!= null && ModelSelectionForm.PendingSideIndex!= -1) {
				model.SideInputs[ModelSelectionForm.PendingSideIndex].Fluid= ModelSelectionForm.ActiveFluid;
				ModelSelectionForm.ActiveFluid= null;
				ModelSelectionForm.PendingSideIndex= -1;
			}

			if (model.SideInputs[0].IsTwoPhase) {
				siUnitsRadio.Checked= true;
			}else {
				SideOneRadioButton.Checked= true;
			}

			if (model.SideInputs[1].IsTwoPhase) {
				singleModeRadio.Checked= true;
			}else {
				multiModeRadio.Checked= true;
			}

			DetachEventHandlers();

			// Only FlowArrangement.Counter checks modeRadioButton. Every other arrangement checks
			// landscapeRadio.
			modeRadioButton.Checked= model.wmg== FlowArrangement.Counter;
			landscapeRadio.Checked= !modeRadioButton.Checked;
			 
            sideOneFluidSelector.ResetSelectionState();
			sideTwoFluidSelector.ResetSelectionState();

			// Customer fields are cleared even when the model has no customer data (wlo null), so
			// values from a previous load do not remain.
			ResultsProvider.ClearFields( true);

			if (model.wlo!= null) {
				ResultsProvider.Data= new CustomerInfoViewModel( model.wlo);
				ResultsProvider.Data.ChangeCustomerId( model.wlo.ReferenceNumber, false);
				ResultsProvider.Data.IsLoaded= true;
				ResultsProvider.RefreshFields();
			}

			ChangeTracker.Remarks=  model.wln;

			ItemSelectorOne.SelectedItem= model.EngineeringStandard;
			// The `as` cast leaves the static EngineeringStandard null when the selection is not
			// an EngineeringStandard.
			MetalMaterial.EngineeringStandard= ItemSelectorOne.SelectedItem as EngineeringStandard;

			if (ItemSelectorOne.SelectedItem!= null) {
				// The test pressure factor is rounded to two decimals, e.g. 1.4285 becomes 1.43.
				ModelSelectionForm.DefaultRatio= Math.Round(( ItemSelectorOne.SelectedItem as EngineeringStandard).testPressureFactor,  2);
			}

			// A flow type other than these three leaves all three radios as they were.
			switch(model.wmf) {
				case Common.ModelFlowType.Optimum:
					noRangeRadio.Checked= true;
					break;
				case Common.ModelFlowType.Diagonal:
					diagonalFlowRadio.Checked= true;
					break;
				case Common.ModelFlowType.Parallel:
					fullRangeRadio.Checked= true;
					break;
			}
			
			// The flow selection is updated after the radio choice above, so it reads the loaded
			// flow type.
			UpdateFlowSelection();

			// Set only when a checked node belongs to a DRARETRA combination. The notice shown at
			// the end of the try block depends on it.
			bool hasDraretraModel= false;
            for (int i = 0; i < model.wkn.Count; i++)
            {
                var modelComb = model.wkn[i];

				// Duplicate combinations are added to the tree first, so the node search below can
				// find them.
				if(modelComb.ModelComb.IsDuplicate){
					LoadModelIntoTree(modelComb.ModelComb as DuplicateModelComb);
				}

                // The root groups are searched in order. The first group whose matching node
                // passes the option test gets checked, and the break stops the search for that
                // combination.
                for (int j = 0; j < modelTree.RootNodes.Count; j++)
                {
                    var treeNode = modelTree.RootNodes[j];
                    var tn = (CheckNode)(modelTree.FindNodeIn(modelComb.ModelComb.modelCombId, treeNode.Nodes));
                    if (tn != null)
                    {
                        var mapper = tn.DataItem as InputModelMapper;
                        // A node is checked when its option matches, when the combination is alpha
                        // or beta testing, or when the saved option is Normal or NoSet. Otherwise
                        // the search continues in the next root group. Only a checked node counts
                        // towards the DRARETRA notice.
                        var flag2 = (mapper.ModelOption == modelComb.ModelOption || modelComb.ModelComb.IsAlphaTesting || modelComb.ModelComb.IsBetaTesting || modelComb.ModelOption == ModelOptionType.Normal || modelComb.ModelOption == ModelOptionType.NoSet);
                        if (flag2)
                        {
                            if (modelComb.ModelComb.IsDRARETRA)
                            {
                                hasDraretraModel = true;
                            }

                            tn.CheckState = CheckBoxState.Checked;
                            tn.RefreshCheckState();
                            break;
                        }
                    }
                }
				
			}

			// Paired with the assignment before the tree work began. Read-only mode covers only
			// the run-type change and the tree checking.
			this.IsReadOnly2= false;

			PresenterInstance.DetachHandlers();

			pressureInputSeven.SelectedItem = model.SideInputs[0].MaxPressureDrop;
			pressureInputEight.SelectedItem = model.SideInputs[1].MaxPressureDrop;

			operatingPressureConverter.SelectedItem = model.SideInputs[0].OperatingPressure;
			operatingPressureConverter.IsUserDefined = model.SideInputs[0].OperatingPressureUserDefined;

			dischargePressure.SelectedItem = model.SideInputs[1].OperatingPressure;
			dischargePressure.IsUserDefined = model.SideInputs[1].OperatingPressureUserDefined;
			
			// Before the form is ready, design values go to the process controls. The per-side
			// controls only copy their unit types and get blank text. Once the form is ready, each
			// side's controls take the model values directly.
			if (!this.isFormReady) {
				ProcessPressureControl.SelectedItem = model.SideInputs[0].DesignPressure;
				shellTempConverter.SelectedItem = model.SideInputs[0].DesignTemperature;
				pressureInputSix.SelectedItem = model.SideInputs[0].TestPressure;
				
				SideOnePressureControl.SelectedPressureType = ProcessPressureControl.SelectedPressureType;
				SideOnePressureControl.Text = string.Empty;
				
				SideOneTemperatureControl.SelectedTemperatureType = shellTempConverter.SelectedTemperatureType;
				SideOneTemperatureControl.Text = string.Empty;
				
				SideOnePressureControlTwo.SelectedPressureType = pressureInputSix.SelectedPressureType;
				SideOnePressureControlTwo.Text = string.Empty;
				
				SideTwoPressureControl.SelectedPressureType = ProcessPressureControl.SelectedPressureType;
				SideTwoPressureControl.Text = string.Empty;
				
				SideTwoTemperatureControl.SelectedTemperatureType = shellTempConverter.SelectedTemperatureType;
				SideTwoTemperatureControl.Text = string.Empty;
				
				SideTwoPressureControlTwo.SelectedPressureType = pressureInputSix.SelectedPressureType;
				SideTwoPressureControlTwo.Text = string.Empty;
				
				// In batch mode, side 1's design pressure, test pressure and design temperature
				// also go into the burst and hydro converters.
				if(ModelSelectionForm.IsBatchMode) {
					burstPressureConverter.SelectedPressure = model.SideInputs[1].DesignPressure;						
					hydroPressureConverter.SelectedPressure = model.SideInputs[1].TestPressure;
					burstTemperatureConverter.SelectedTemperature = model.SideInputs[1].DesignTemperature;
				}					
			}else {
				SideOnePressureControl.SelectedItem = model.SideInputs[0].DesignPressure;
				SideOneTemperatureControl.SelectedItem = model.SideInputs[0].DesignTemperature;
				SideOnePressureControlTwo.SelectedItem = model.SideInputs[0].TestPressure;
				
				SideTwoPressureControl.SelectedItem = model.SideInputs[1].DesignPressure;
				SideTwoTemperatureControl.SelectedItem = model.SideInputs[1].DesignTemperature;
				SideTwoPressureControlTwo.SelectedItem = model.SideInputs[1].TestPressure;
			}

            this.SetChoiceLayout(model.ChoiceLayout);
			
			// Process data is loaded after the choice layout is set, so it lands in the active
			// layout.
			PresenterInstance.LoadProcessData(model);

			SideOneSelector.SelectedItem = model.wkw;

			// When wkw is not in the list (index -1), the run is an optimization and side 0 is
			// two-phase, the selector falls back to the item found by that name.
			if (SideOneSelector.SelectedIndex == -1 && this.CurrentRunType == Common.RunType.Optimization && siUnitsRadio.Checked) {
				SideOneSelector.SelectedIndex =  this.SideOneSelector.FindItemIndex("Millwright Benchmark");
			}

            hxResistanceControl.SelectedItem = model.wlf;

			if (model.PressureClassCode.Count > 0) {

				// Frames are joined on pressure class and then filtered by support type if any are
				// given. For example, with class {10}, frames F1 (class 10, support 1) and F2
				// (class 10, support 2) and support {2}, F2 is selected.
				var pressureClassFrames = from pc in model.PressureClassCode
				join ft in this.frameTypesBindingList on pc equals ft.PressureClass
				select ft;

				if (model.SupportTypeCode.Count > 0) {
					pressureClassFrames = from st in model.SupportTypeCode
						join ft in pressureClassFrames on st equals ft.SupportType
						select ft;
				}
				
				if (pressureClassFrames.Any()) {
					ApplicationSelector.SelectedItem= pressureClassFrames.First();
				}else {						
					ApplicationSelector.SelectedItem= -1;
				}
			}else {					
				ApplicationSelector.SelectedItem= -1;
			}

			// Only the first code of each list is shown. An empty list sets -1 (see
			// BindFirstValue).
			this.BindFirstValue( this.ItemSelectorFour, model.FrameMatlCode);
			this.BindFirstValue( this.ItemSelectorThree, model.PlateMatlCode);
			this.BindFirstValue( this.ItemSelectorTwo, model.PlateThickness);

			MainGridSelectorTwo.Value=  (decimal)model.wky;
			MainGridSelector.Value=  (decimal)model.wkz;

			// A zero value shows as an empty box rather than "0".
			if (model.wlg!= 0.0) {
				this.flowRateTextBox.Text = model.wlg.ToString();
			}else {
				this.flowRateTextBox.Text = string.Empty;
			}

			if (model.wlb!= 0.0) {
				this.shellFlowSelector.Text = model.wlb.ToString();
			}else {
				this.shellFlowSelector.Text = string.Empty;
			}

			// The box is checked only for a positive ToggleValue. Zero or a negative value leaves
			// it unchecked.
			ToggleCheckBox.Checked= model.ToggleValue> 0.0;
			ThirdCheckBox.Checked= model.wlh;
			SecondCheckBox.Checked= model.wlj;
			FirstCheckBox.Checked= model.wli;
			AllFramesCheckBox.Checked= model.wlk;

			nozzleVelocityConverter.SelectedItem= model.wly;
			baffleVelocityConverter.SelectedItem= model.wlz;
			shellVelocityConverter.SelectedItem= model.wlx;
			tubeVelocityConverter.SelectedItem= model.wmb;
			outletVelocityConverter.SelectedItem= model.wmc;
			inletVelocityConverter.SelectedItem= model.wma;

			this.BindFirstValue( ItemSelectorTwelve, model.SideInputs[0].GasketMatlCode);
			this.BindFirstValue( ItemSelectorEight, model.SideInputs[1].GasketMatlCode);
			this.BindFirstValue( ItemSelectorEleven, model.SideInputs[0].NozzleMatlCodeInlet);
			this.BindFirstValue( ItemSelectorSix, model.SideInputs[1].NozzleMatlCodeInlet);

			includeCorrosionCheck.Checked= model.wpa;

			this.BindFirstValue( ItemSelectorNine, model.SideInputs[0].NozzleTypeInlet);
			this.BindFirstValue( ItemSelectorFive, model.SideInputs[1].NozzleTypeInlet);
			
			// At WichitaFalls, when both sides have an inlet nozzle type and either first type is
			// an LJSE flange, the corrosion check is forced on, overriding wpa above.
			if (model.ProductionLocation.Location== ProductionLocations.WichitaFalls && model.SideInputs[0].NozzleTypeInlet.Count> 0 && model.SideInputs[1].NozzleTypeInlet.Count> 0) {
				var ct1 = (ConnectionCodes)model.SideInputs[0].NozzleTypeInlet.FirstOrDefault();
				var ct2 = (ConnectionCodes)model.SideInputs[1].NozzleTypeInlet.FirstOrDefault();
				if (ct1== ConnectionCodes.LJSE_Flange || ct2== ConnectionCodes.LJSE_Flange) {
					includeCorrosionCheck.Checked= true;
				}
			}

			this.BindFirstValue( ItemSelectorTen, model.SideInputs[0].NozzleDiameterInlet);
			this.BindFirstValue( ItemSelectorSeven, model.SideInputs[1].NozzleDiameterInlet);

			fahrenheitOptionCheckBox.Checked= model.SideInputs[0].ConsiderDoubleInlet;
			includeFlangeCheck.Checked= model.SideInputs[0].ConsiderDoubleOutlet;
			celsiusOptionCheckBox.Checked= model.SideInputs[1].ConsiderDoubleInlet;
			includeBoltCheck.Checked= model.SideInputs[1].ConsiderDoubleOutlet;

			furnaceChoice.Value=  (decimal)model.SideInputs[0].NoOfPassesSplit1;
			outletPressureBox.Value=  (decimal)model.SideInputs[1].NoOfPassesSplit1;
			heatPumpChoice.Value=  (decimal)model.SideInputs[0].NoOfPassesSplit2;
			inletPressureBox.Value=  (decimal)model.SideInputs[1].NoOfPassesSplit2;
			flowRateBox.Value=  (decimal)model.SideInputs[0].NoOfChannelsSplit1;
			inletTemperatureBox.Value=  (decimal)model.SideInputs[1].NoOfChannelsSplit1;
			senaryChoice.Value=  (decimal)model.SideInputs[0].NoOfChannelsSplit2;
			outletTemperatureBox.Value=  (decimal)model.SideInputs[1].NoOfChannelsSplit2;

            // A null SelectedValue means the saved performance value matched no item. The selector
            // then falls back to the UserId setting and shows a message.
            if (PerformanceSelector.SelectedValue== null) {
				int userId= AppSetting.Settings["UserId"].AsInt();
				PerformanceSelector.SelectedValue= userId;
				System.Windows.Forms.MessageBox.Show(string.Format ("Pipe {0} does not have the correct tube diameter.", this.PerformanceSelector.Text), "Correct?");
			}

			coefficientAInput.Text=  model.wld.FactorA.ToString();
			coefficientBInput.Text=  model.wld.FactorB.ToString();
			coefficientCInput.Text=  model.wld.FactorC.ToString();

			// SaveSelectedValue is detached while the value is set, so loading does not trigger
			// it. The fallback order is wmh, then the trimmed UserId setting, then the first item.
			if (this.isReadOnly&& this.performanceFactorCombo.Items.Count> 0) {
				this.performanceFactorCombo.SelectedIndexChanged-= SaveSelectedValue;
				this.performanceFactorCombo.SelectedValue= model.wmh;
				if (this.performanceFactorCombo.SelectedIndex< 0) {
					this.performanceFactorCombo.SelectedValue= AppSetting.Settings["UserId"].Value.Trim();
				}

				if (this.performanceFactorCombo.SelectedIndex< 0) {
					this.performanceFactorCombo.SelectedIndex= 0;
				}
				this.performanceFactorCombo.SelectedIndexChanged+= SaveSelectedValue;
			}

			// A null or empty wlc selects "CSX100".
			if (string.IsNullOrEmpty( model.wlc)) {
				UnitSelector.SelectedItem= "CSX100";
			}else {
				UnitSelector.SelectedItem= model.wlc;
			}

			firstOptionCheck.Checked= model.wlt;
			includeGasketCheck.Checked= model.wlu;

			
			// The registry is rebuilt after all values are set.
			this.NamedControls.Clear();

			this.RegisterNamedControls();

			this.IsReady= false;

			// UpdateDirtyTitle gets false only when inputInfo exists with a run number above 0. A
			// null inputInfo passes true.
			if (inputInfo!= null &&  inputInfo.RunNumber> 0) {
				this.UpdateDirtyTitle(false);
			}else {
				this.UpdateDirtyTitle(true);
			}

			this.PresenterInstance.AttachHandlers();

			// This block indexes wod, wof, wog, wok and wop at positions 0 and 1, so each needs at
			// least two entries. isSelectionLocked stays set until the finally block clears it.
			if (model.woc) {
				this.isSelectionLocked= true;
				
				foulingBox.Value= (decimal)model.wod[0].Value;
				frameDepthBox.Value= (decimal)model.wod[1].Value;
				connectionSizeCombo.SelectedItem= model.woe;
				exportMarginBox.Value= (decimal)model.wof[0].Value;
				exportWidthBox.Value= (decimal)model.wof[1].Value;
				exportScaleBox.Value= (decimal)model.wog[0].Value;
				exportHeightBox.Value= (decimal)model.wog[1].Value;
				insulationSelector.SelectedItem= (int)model.woj.Convert( Measurements.LengthType.MilliMeter);
				frameHeightBox.Value= (decimal)model.wok[0].Value;
				frameWidthBox.Value= (decimal)model.wok[1].Value;
				frameTypeList.SetItemChecked(0, true);

				// wol is a bitmask, and -1 skips this step. Item 0 is always checked. Another item
				// is checked when all bits of its Quantity are set in wol. For example, wol 6
				// checks quantities 2 and 4 but not 8.
				if (model.wol!= -1) {
					for (int index= 1; index< frameTypeList.Items.Count; index++) {
						var quantity= (frameTypeList.Items[index] as LengthMeasure).Quantity;
						if ((model.wol& quantity)== quantity) {
							frameTypeList.SetItemChecked(index, true);
						}
					}
				}

				if(this.CurrentRunType== Common.RunType.BackCalculation || this.CurrentRunType== Common.RunType.Rating) {
					this.lengthConverter.ForeColor= SystemColors.ControlText;
					this.lengthConverter.Font= SystemFonts.DefaultFont;
					this.lengthConverter.SelectedLength= new Measurements.Length();
					this.lengthConverter.SelectedLength= model.won;
				}

				// The data source is swapped before the index is applied, so wop[0] refers to a
				// position in TextItemsTwo.
				SideOneSelector.DataSource= this.TextItemsTwo;
				
				SideOneSelector.SelectedIndex= model.wop[0];
				frameSelector.SelectedIndex= model.wop[1];
				
				this.BindFirstValue( this.SideTwoNominalSelector, model.SpiralSide1ShellNozzle1Diameter);
				this.BindFirstValue( this.SideTwoExtraSelector, model.SpiralSide2ShellNozzle1Diameter);
				
				// Second-nozzle diameters and the seal check are set only when woq is true.
				// Otherwise the seal check keeps its state.
				if (model.woq) {
					this.BindFirstValue( this.SideOneNominalSelector, model.SpiralSide1ShellNozzle2Diameter);
					this.BindFirstValue( this.SideOneExtraSelector, model.SpiralSide2ShellNozzle2Diameter);					
					this.includeSealCheck.Checked= true;
				}
				
				ItemSelectorEleven.Refresh();
				ItemSelectorSix.Refresh();				
				SideTwoNominalSelector.Refresh();
				SideTwoExtraSelector.Refresh();
				SideOneNominalSelector.Refresh();
				SideOneExtraSelector.Refresh();
				
				foulingResistanceConverter.SelectedHxResistance= model.FoulingResistance;
				
				// The BindingList(IList) constructor uses the primary list as its storage, so both
				// binding lists hold the same items.
				this.SecondaryItemsBindingList= new BindingList<MetalMaterial>( this.PrimaryItemsBindingList);
				ItemSelectorFour.DataSource= this.SecondaryItemsBindingList;
				ItemSelectorFour.SelectedItem= model.endCoverMaterial;
				
				includeSupportCheck.Checked= model.woh;
				includeTieRodCheck.Checked= model.woi;
				
				includeCoatingCheck.Checked= model.wos;
				includeInsulationCheck.Checked= model.wot;
				// A wor value of 1, 2 or 3 checks leg, saddle or none. Any other value checks none
				// of the three here.
				supportLegRadio.Checked= model.wor== 1;
				supportSaddleRadio.Checked= model.wor== 2;
				supportNoneRadio.Checked= model.wor== 3;
				
				ValidationService.FirstLength= model.wou;
				ValidationService.SecondLength= model.wov;
				ValidationService.ThirdLength= model.wow;
				ValidationService.FourthLength= model.wox;
				
				// Validation runs only after all four lengths are assigned.
				ValidationService.Validate();
			}
			
			defaultOptionCheck.Checked= model.woz;

			// The DRARETRA notice is shown only after every control has been filled.
			if (hasDraretraModel) {
				System.Windows.Forms.MessageBox.Show(StringTable.Get(64900), StringTable.Get(4284), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

		} catch(Exception ex) {
			// The error is reported and rethrown, with run number 0 when there is no input info. The
			// finally block still restores handlers, the cursor and the loading flags.
			ErrorReporter.ReportExceptionWithSubject( ex, string.Format ( "Unable to load existing tube inputs from save file for run number {0}", inputInfo!= null ? inputInfo.RunNumber : 0));
			throw;
		}finally {
			// These resets run whether loading succeeded or threw, so the form is never left with
			// handlers detached or the wait cursor on.
			this.IsReady= false;
			
			this.AttachHandlers();
			this.UseWaitCursor= false;
			
			this.isSelectionLocked= false;
			this.isLoadingMode= false;
			
			// This uses the form's ProductionLocation, not the model's, together with the static
			// IsValidated flag.
			if (ModelSelectionForm.IsValidated) {
				if (ProductionLocation.Location == ProductionLocations.WichitaFalls) {
					this.includeCorrosionCheck.Visible= true;
				}
			}
		}
	}
	
	/// <summary>
	/// Selects values[0], or -1 when the list is empty. A null list throws NullReferenceException
	/// at Count.
	/// </summary>
	private void BindFirstValue< T> (BindableComboBox comboBox, List< T> values) {
		if (values.Count> 0) {
			comboBox.SelectedItem= values[0];
		}else {
			comboBox.SelectedItem= -1;
		}
	}
	
	/// <summary>
	/// The input is copied into a new List, so the caller's collection is never changed.
	/// CheckWarning receives the copy by ref and may replace it. Selectors are checked in a fixed
	/// order, and once the list is empty the remaining checks are skipped. An empty input returns
	/// an empty list without calling CheckWarning.
	/// </summary>
	private IList< ModelComb> RemoveModelsWithWarning( IList<ModelComb> collection) {
		IList< ModelComb> result=  new List<ModelComb>( collection);

		bool ef=  result.Any();
		
		if (ef) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorFour, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorThree, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorTwo, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorTwelve, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorEight, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorEleven, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorSix, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorTen, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorSeven, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorNine, ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning(this.ItemSelectorFive , ref result);
		}
		
		if (result.Any()) {
			ModelSelectionForm.CheckWarning( this.SideOneSelector, ref result);
		}

		return result;
	}
	
	/// <summary>
	/// Error display is reset first, then ValidateChildren raises validation on the child controls.
	/// </summary>
	private void ValidateFields() {
		this.UpdateErrorDisplay( false);
		this.ValidateChildren();
	}
	
	/// <summary>
	/// The handler is copied to a local first, so an unsubscribe between the null check and the
	/// call cannot cause a null invocation.
	/// </summary>
	protected void OnInputChanged() {
		EventHandler fn=  this.changedHandler;
		if (fn!= null) {
			fn( this, System.EventArgs.Empty);
		}
	}
	
	/// <summary>
	/// Clearing is done by saving input info with id 0.
	/// </summary>
	public void ClearInput() {
		this.SaveInputInfo( 0);
	}
	
	/// <summary>
	/// File.Create overwrites any existing file at path. The stream is disposed in the finally
	/// block even when serialization throws.
	/// </summary>
	public void SaveInput (string path) {
		var input= BuildModel(true);
		// Duplicate combinations are written only when IsSecondFlagSet is true. Otherwise they are
		// removed from wkn before conversion.
		if (!AppSetting.IsSecondFlagSet) {
			input.wkn.RemoveAll(IsDuplicateItem);
		}
		var input2= input.ToInput();			
		System.IO.Stream stream= File.Create(path);
		
		try {
			var serializer= new System.Xml.Serialization.XmlSerializer(typeof(HxRemoting.Input.v2.Input));
			serializer.Serialize( stream, input2);
			return;
		} finally {
			if (stream!= null) {
				((IDisposable)( stream)).Dispose();
			}
		}
	} 
} 
