/*
 * Builds an ExchangerSpecification for a normal calculation run from the current state of the heat
 * exchanger form's controls. GetNormalRunCalc copies general options, materials and velocity
 * limits into a new specification. BuildSizingData then assembles the two sides from pressure and
 * temperature controls, which are chosen by construction type and metric mode. In metric mode the
 * method also fills spiral geometry, nozzles and allowances, and rewrites several group-box
 * captions. Last, when the filter is on and the process data allows, it takes glued, mechanically
 * affixed and double-wall options out of the model list and re-adds those that fit a velocity band
 * picked from the larger side's volume flow. Besides returning the specification, it changes some
 * controls: pressure values, a temporary selection and captions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomCommon.Conversion;

public partial class HeatExchangerForm : CustomForms.PersistStateForm, IConversionView
{
    #region Methods

    /// <summary>
    /// Reads the form without validating it. Parse failures and missing selections mostly fall back
    /// to 0, an unset field or an empty list, but the direct casts and the index on the checked
    /// spacers need a selection to succeed. Each call returns a fresh specification, yet the call
    /// is not read-only: the pressure filter, the end-cover lookup and the caption updates all
    /// change controls.
    /// </summary>
    internal ExchangerSpecification GetNormalRunCalc()
    {
        // The run type is read once here and used only for the batch check further down; the
        // spiral length step reads ThreadSafeRunType instead.
        var type = ReadRunTypeOnUiThread();
        var flowArrangement = SelectedCalculationMode;

        var runCalc = new ExchangerSpecification();

        runCalc.ChnlCombination = Convert.ToString(ChnlPanel.SelectedEntry);
        // The as casts here and below yield null instead of throwing when the selected entry is of
        // another type.
        runCalc.EngineeringStandard = engineeringStandardInput.SelectedEntry as HxData.Model.EngineeringStandard;
        runCalc.FlowDirectionFluid = FlowDirection;
        runCalc.FlowDiverter = Convert.ToString(flowDiverterPanel.SelectedEntry);
        runCalc.FoulingResistance = HxResistanceControl.SelectedHxResistance;
        runCalc.HotSide = ConversionState.ActiveSide;
        runCalc.IsRemovableCore = AutoSizeCheck.Checked;
        runCalc.IsSpringLoaded = ShowNotesCheck.Checked;
        // ToList makes a new list, so the removals and re-adds in the model filtering change
        // runCalc.Models but not calculationResults.
        runCalc.Models = calculationResults.ToList();
        runCalc.NoOfParallelUnits = (int)MinimumValueInput.Value;
        // HeadMaterialCombo is read only in the serial arrangement; any other arrangement forces a
        // single serial unit, so a leftover value in that control has no effect.
        runCalc.NoOfSerialUnits = flowArrangement == FlowArrangement.Serial ? (int)HeadMaterialCombo.Value : 1;
        runCalc.OverrideMaxPlates = CheckBoxLogging.Checked;
        runCalc.OverridePressure = CheckBoxEnabled.Checked;
        runCalc.OverrideTemperature = CheckBoxVisible.Checked;
        runCalc.OverrideConstruction = IncludeHeaderCheck.Checked;
        runCalc.RunType = type;
        runCalc.ProductionLocation = ProductionLocation;
        runCalc.Remarks = printSettings.Remarks;
        runCalc.Customer = formState.Model.Customer;
        runCalc.SequenceNumber = DisplayedNumber;
        runCalc.IntendedUse = ExportRadio.Checked ? Common.IntendedUse.Heating : Common.IntendedUse.Cooling;
        runCalc.MultiPassAlgorithm = flowArrangement;
        runCalc.IsPlatecoilInput = false;

        double expansion;
        // Empty or unparsable text gives 0 instead of an error; for example "1.5" gives 1.5 and
        // "abc" gives 0. Parsing follows the current culture.
        runCalc.PlateExpansion = Double.TryParse(sideTwoDropdown.Text, out expansion) ? expansion : 0;

        var performanceFactor1 = compositionCombo.SelectedItem as HxData.Model.PerformanceFactor;

        // With nothing selected, or an entry of another type, the bit is 0.
        runCalc.ApplicationTypeBit = performanceFactor1 != null ? performanceFactor1.bit : 0;

        // The radios are tested in this order, so the first checked one wins; with none checked,
        // ModelFlowType keeps the value the new specification starts with.
        if (thirdModeRadio.Checked)
        {
            runCalc.ModelFlowType = Common.ModelFlowType.Optimum;
        }
        else if (dualModeRadio.Checked)
        {
            runCalc.ModelFlowType = Common.ModelFlowType.Diagonal;
        }
        else if (firstModeRadio.Checked)
        {
            runCalc.ModelFlowType = Common.ModelFlowType.Parallel;
        }

        // The set is built only when an item value is selected. SelectedEntry is cast three times
        // and must then be a PerformanceFactor for the field reads to succeed.
        if (performanceFactorInput.SelectedItemValue != null)
        {
            runCalc.PerformanceFactor = new PerformanceFactorSet(
                (double)ratioCombo.Value,
                (double)angleCombo.Value,
                (double)pitchCombo.Value,
                (int)performanceFactorInput.SelectedItemValue,
                (performanceFactorInput.SelectedEntry as HxData.Model.PerformanceFactor).performanceFactorId,
                (performanceFactorInput.SelectedEntry as HxData.Model.PerformanceFactor).margin,
                (performanceFactorInput.SelectedEntry as HxData.Model.PerformanceFactor).description);

            // When the selected production location is this site and the user's profile location
            // is another one, the weight is replaced. The new value is the margin of the first
            // catalog factor whose description equals the localized text and whose bitmask is 1;
            // First needs at least one such entry.
            if ((AppSetting.UserProfileLocation != HxData.Model.ProductionLocations.WichitaFalls)
                && ((HxData.Model.ProductionLocations)productionLocationBox.SelectedValue == HxData.Model.ProductionLocations.WichitaFalls))
            {
                var options = new HxData.Model.PerformanceFactor();

                var query = (from pf in options.PerformanceFactors
                                where pf.description == StringTable.GetText2(72149)
                                    && pf.productionLocationBitMask == 1
                                select pf.margin);

                runCalc.PerformanceFactor.Weight = query.First();
            }
        }

        double margin;
        // Same rule as the plate expansion: text that does not parse gives an oversurface of 0.
        runCalc.Oversurface = Double.TryParse(ThresholdInput.Text, out margin) ? margin : 0;

        // A default code adds nothing and leaves the list as the specification created it; a real
        // selection adds exactly one code. The same shell box is read again in metric mode for the
        // end cover.
        var shell = ShellThicknessBox.SelectedEntry as GuiMetalMatlCode;
        if (shell != null && !DefaultChecks.IsDefaultCode(shell))
        {
            runCalc.FrameMatlCode.Add((HxData.Model.MetalMatlCode)shell);
        }

        var plate = ShellLengthBox.SelectedEntry as GuiMetalMatlCode;
        if (plate != null && !DefaultChecks.IsDefaultCode(plate))
        {
            runCalc.PlateMatlCode.Add((HxData.Model.MetalMatlCode)plate);
        }

        var plateThickness = ShellDiameterBox.SelectedEntry as HxData.Model.PlateThickness;
        if (plateThickness != null && !DefaultChecks.IsDefaultCode(plateThickness))
        {
            runCalc.PlateThickness.Add(plateThickness);
        }

        // A real frame always adds its pressure class, but adds its support type only when it has
        // one.
        var frame = applicationTypeInput.SelectedEntry as IxdeTec.FrameType;
        if (frame != null && !DefaultChecks.IsDefaultCode(frame))
        {
            runCalc.PressureClassCode.Add(frame.PressureClass);
            if (frame.SupportType != null)
            {
                runCalc.SupportTypeCode.Add(frame.SupportType);
            }
        }

        runCalc.Heatload = HeatUnitControl.SelectedHeatUnit;

        // The flag is set only when there is text and the entry is user-defined; otherwise it is
        // left untouched.
        if (HeatUnitControl.Text.Length > 0 && HeatUnitControl.IsUserDefined)
        {
            runCalc.HeatloadUserSpecified = true;
        }

        runCalc.MaxChannelVelocityGas = TubeVelocityControl.SelectedVelocity;
        runCalc.MaxNozzleVelocityGas = BaffleVelocityControl.SelectedVelocity;
        runCalc.MaxPortVelocityGas = ShellVelocityControl.SelectedVelocity;
        runCalc.MaxChannelVelocityLiquid = InletVelocityControl.SelectedVelocity;
        runCalc.MaxNozzleVelocityLiquid = NozzleVelocityControl.SelectedVelocity;
        runCalc.MaxPortVelocityLiquid = OutletVelocityControl.SelectedVelocity;

        // Slot 0 feeds side 1 and slot 1 feeds side 2 in the BuildSizingData calls below. The
        // arrays hold the controls themselves, so the pressure filter's assignments change the
        // values those controls show.
        PressureUserControl[] selectedInletMaxPressures = new PressureUserControl[2];
        PressureUserControl[] selectedInletMinPressures = new PressureUserControl[2];
        TemperatureUserControl[] selectedInletMaxTemperatures = new TemperatureUserControl[2];

        // The one-node semi-welded construction has separate inlet and design controls for each
        // side. Every other construction shares one max pressure, one min pressure and one max
        // temperature control across both sides, except that metric mode gives side 2 its own
        // design, test and temperature controls.
        if (IsOneNodeSemiWeldedSelected())
        {
            selectedInletMaxPressures[0] = inletPressure;
            selectedInletMaxPressures[1] = designPressure;
            selectedInletMinPressures[0] = outletPressure;
            selectedInletMinPressures[1] = designPressure2;
            selectedInletMaxTemperatures[0] = inletTemperature;
            selectedInletMaxTemperatures[1] = designTemperature;
        }
        else
        {
            selectedInletMaxPressures[0] = maxPressure;
            selectedInletMaxPressures[1] = maxPressure;
            if (IsMetricMode)
            {
                selectedInletMaxPressures[1] = designPressureInput;
            }

            selectedInletMinPressures[0] = minPressureControl;
            selectedInletMinPressures[1] = minPressureControl;
            if (IsMetricMode)
            {
                selectedInletMinPressures[1] = testPressureInput;
            }

            // The filter raises the max pressure to a class of 100 or 150 psig and sets both
            // min-pressure slots to 1.3 times that class. For example, maxPressure at 120 psig
            // fails the first test and passes the second, so both max slots become 150 and both
            // min slots become 195. Above 150 psig nothing changes. When both slots hold the same
            // control, that control is simply written twice.
            if (PressureFilterCheck.Checked)
            {
                if (maxPressure.SelectedPressure <=
                    new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 100))
                {
                    selectedInletMaxPressures[0].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 100);
                    selectedInletMaxPressures[1].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 100);

                    selectedInletMinPressures[0].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 130);
                    selectedInletMinPressures[1].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 130);
                }
                else if (maxPressure.SelectedPressure <=
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge,
                            150))
                {
                    selectedInletMaxPressures[0].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 150);
                    selectedInletMaxPressures[1].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 150);

                    selectedInletMinPressures[0].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 195);
                    selectedInletMinPressures[1].SelectedPressure =
                        new Measurements.Pressure(Measurements.PressureType.PoundPerSquareInchGauge, 195);
                }
            }

            // Both sides share maxTemperature unless metric mode gives side 2 its own design
            // temperature control.
            selectedInletMaxTemperatures[0] = maxTemperature;
            selectedInletMaxTemperatures[1] = maxTemperature;
            if (IsMetricMode)
            {
                selectedInletMaxTemperatures[1] = designTempInput;
            }
        }

        // Each side gets its own controls and its index, 0 or 1; both sides share
        // ShellEnabledCheck. Both sides must exist before the batch step, the metric block and the
        // model filtering, since all of them read Sides.
        runCalc.Sides[0] = BuildSizingData(
            PrimaryResultView, InletDropdown, PrintCheck, UseDefaultsCheck,
            selectedInletMaxPressures[0],
            selectedInletMaxTemperatures[0],
            PassCountBox, burstPressure, PlateAreaInput, BaseValue, FlangeUnitCombo, PlateUnitCombo,
            selectedInletMinPressures[0],
            BaffleSpacingBox, TubeDiameterBox, BaffleCutBox, ShellEnabledCheck,
            ConversionState.side1Panel, 0);

        runCalc.Sides[1] = BuildSizingData(
            OutletResultView, OutletDropdown, ExportHeaderCheck, LockRatioCheck,
            selectedInletMaxPressures[1],
            selectedInletMaxTemperatures[1],
            TubeLengthBox, minPressure, NozzleUnitCombo, TubeUnitCombo, ShellUnitCombo, HeadUnitCombo,
            selectedInletMinPressures[1],
            TubeCountBox, HeadDiameterBox, HeadThicknessBox, ShellEnabledCheck,
            ConversionState.side2Panel, 1);

        // Only batch runs pull in result values, and only after both sides have been built.
        if (type == Common.RunType.Batch)
        {
            ApplyResultValues(runCalc);
        }

        // Metric mode marks the run as spiral and reads every spiral-only input; all geometry
        // values are taken as millimetres.
        if (IsMetricMode)
        {
            runCalc.IsSpiral = true;

            runCalc.ChannelHeight[0] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)pressureLimitDecimal.Value);
            runCalc.ChannelHeight[1] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)NoteComboThree.Value);
            runCalc.NoOfCoils = Convert.ToInt32(codeCombo.SelectedItem);
            runCalc.LengthStudPitch[0] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)FilterComboThree.Value);
            runCalc.LengthStudPitch[1] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)filterCombo.Value);
            runCalc.WidthStudPitch[0] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)FilterComboFour.Value);
            runCalc.WidthStudPitch[1] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)FilterComboTwo.Value);
            // The core diameter entry is converted to an int first, so only whole millimetres
            // reach CoreDiameter.
            runCalc.CoreDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)Convert.ToInt32(factorInput.SelectedEntry));
            runCalc.StudDiameter[0] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)NoteComboTwo.Value);
            runCalc.StudDiameter[1] = new Measurements.Length(Measurements.LengthType.MilliMeter, (double)NoteComboOne.Value);

            // The first checked spacer is read, so at least one must be checked. A multiplier of
            // -1 there selects the whole size catalog minus its first entry, and SpiralPlateWidth
            // stays -1. Otherwise each checked item is added and the multipliers are ORed
            // together; for example, checked multipliers 2 and 4 give 6. The first item is ORed a
            // second time, which changes nothing.
            int value = (calculationList.CheckedItems[0] as LengthSize).Multiplier;

            if (value == -1)
            {
                runCalc.ChannelSpacers = SizeCatalog.BuildSizeList();
                runCalc.ChannelSpacers.RemoveAt(0);
            }
            else
            {
                for (int x = 0; x < calculationList.CheckedItems.Count; x++)
                {
                    value |= (calculationList.CheckedItems[x] as LengthSize).Multiplier;
                    runCalc.ChannelSpacers.Add(calculationList.CheckedItems[x] as LengthSize);
                }
            }

            runCalc.SpiralPlateWidth = value;

            // Only back-calculation and rating runs carry a fixed spiral plate length.
            if (ThreadSafeRunType == Common.RunType.BackCalculation ||
                ThreadSafeRunType == Common.RunType.Rating)
            {
                runCalc.SpiralPlateLength = lengthControl.SelectedLength;
            }

            // The end cover reuses the shell material box. If its entry is the default code, the
            // box is switched to item value 10 just long enough to read that entry's material,
            // then set to item value 0, so the box's selection changes as a side effect.
            var endCover = ShellThicknessBox.SelectedEntry as GuiMetalMatlCode;
            runCalc.endCoverMaterial = (HxData.Model.MetalMatlCode)endCover;

            if (endCover != null && DefaultChecks.IsDefaultCode(endCover))
            {
                ShellThicknessBox.SelectedItemValue = 10;
                endCover = ShellThicknessBox.SelectedEntry as GuiMetalMatlCode;
                runCalc.endCoverMaterial = (HxData.Model.MetalMatlCode)endCover;
                ShellThicknessBox.SelectedItemValue = 0;
            }

            runCalc.IsSide1StudSpacingCheckBox = HeadEnabledCheck.Checked;
            runCalc.IsSide2StudSpacingCheckBox = TubeEnabledCheck.Checked;

            // Both casts need an item value selected in each box.
            runCalc.ChannelClosure[0] = (int)ChnlPanel.SelectedItemValue;
            runCalc.ChannelClosure[1] = (int)NoteValueBox.SelectedItemValue;

            var nomMatl = NozzleRatingBox.SelectedEntry as HxData.Model.NominalSize;
            if (nomMatl != null && !DefaultChecks.IsDefaultCode(nomMatl))
            {
                runCalc.SpiralSide1ShellNozzle1Diameter.Add(nomMatl);
            }

            nomMatl = TubeRatingBox.SelectedEntry as HxData.Model.NominalSize;
            if (nomMatl != null && !DefaultChecks.IsDefaultCode(nomMatl))
            {
                runCalc.SpiralSide2ShellNozzle1Diameter.Add(nomMatl);
            }

            // The second nozzle on each side, and the double-nozzle flag, are set only when
            // ShellEnabledCheck is checked.
            if (ShellEnabledCheck.Checked)
            {
                nomMatl = HeadRatingBox.SelectedEntry as HxData.Model.NominalSize;
                if (nomMatl != null && !DefaultChecks.IsDefaultCode(nomMatl))
                {
                    runCalc.SpiralSide1ShellNozzle2Diameter.Add(nomMatl);
                }

                nomMatl = ShellRatingBox.SelectedEntry as HxData.Model.NominalSize;
                if (nomMatl != null && !DefaultChecks.IsDefaultCode(nomMatl))
                {
                    runCalc.SpiralSide2ShellNozzle2Diameter.Add(nomMatl);
                }

                runCalc.SpiralDoubleShellNozzle = true;
            }

            // With a real plate material, the first inlet nozzle material is removed from both
            // sides when side 1 has one; the removal on side 2 depends only on side 1's list. The
            // plate material is then added as inlet and outlet nozzle material on both sides.
            if (plate != null && !DefaultChecks.IsDefaultCode(plate))
            {
                if (runCalc.Sides[0].NozzleMatlCodeInlet.Any())
                {
                    runCalc.Sides[0].NozzleMatlCodeInlet.RemoveAt(0);
                    runCalc.Sides[1].NozzleMatlCodeInlet.RemoveAt(0);
                }

                runCalc.Sides[0].NozzleMatlCodeInlet.Add((HxData.Model.MetalMatlCode)plate);
                runCalc.Sides[1].NozzleMatlCodeInlet.Add((HxData.Model.MetalMatlCode)plate);
                runCalc.Sides[0].NozzleMatlCodeOutlet.Add((HxData.Model.MetalMatlCode)plate);
                runCalc.Sides[1].NozzleMatlCodeOutlet.Add((HxData.Model.MetalMatlCode)plate);
            }

            runCalc.Side2FoulingResistance = ResistanceControlTwo.SelectedHxResistance;

            // The radios map to welding methods 1, 2 and 3 in this order; with none checked, the
            // field is not set.
            if (legRadio.Checked)
            {
                runCalc.WeldingMethod = 1;
            }
            else if (ringRadio.Checked)
            {
                runCalc.WeldingMethod = 2;
            }
            else if (saddleRadio.Checked)
            {
                runCalc.WeldingMethod = 3;
            }

            runCalc.ChannelSpacing1BestFit = anchorCheck.Checked;
            runCalc.ChannelSpacing2BestFit = areaCheckBox.Checked;

            // PullValuesFromInputs has to run first so the four lengths read below reflect the
            // current inputs.
            formController.PullValuesFromInputs();
            runCalc.EndCoverCorrosionAllowance = formController.FirstLength;
            runCalc.ShellCorrosionAllowance = formController.SecondLength;
            runCalc.CoilCorrosionAllowance = formController.ThirdLength;
            runCalc.MillingTolerance = formController.FourthLength;

            // Captions are updated here as part of building the run, and the Tag must hold a
            // FlowDirectionFluid for the cast. In counter-current flow, Side2 as hot side swaps
            // the labels: tube, nozzle and first group get what Side1 gives shell, plate and
            // flange, and the reverse. Any other side value uses the Side1 layout.
            if ((Common.FlowDirectionFluid)flowDirectionButton.Tag ==
                      Common.FlowDirectionFluid.CounterCurrent)
            {
                if (ConversionState.ActiveSide == Common.HeatExchangerSide.Side1)
                {
                    shellGroup.Text = StringTable.GetText2(69983);
                    plateGroup.Text = StringTable.GetText2(69997);
                    flangeGroup.Text = StringTable.GetText2(69997);
                    tubeGroup.Text = StringTable.GetText2(70012);
                    nozzleGroup.Text = StringTable.GetText2(70027);
                    firstGroupBox.Text = StringTable.GetText2(70027);
                }
                else if (ConversionState.ActiveSide == Common.HeatExchangerSide.Side2)
                {
                    tubeGroup.Text = StringTable.GetText2(69983);
                    nozzleGroup.Text = StringTable.GetText2(69997);
                    firstGroupBox.Text = StringTable.GetText2(69997);
                    shellGroup.Text = StringTable.GetText2(70012);
                    plateGroup.Text = StringTable.GetText2(70027);
                    flangeGroup.Text = StringTable.GetText2(70027);
                }
                else
                {
                    shellGroup.Text = StringTable.GetText2(69983);
                    plateGroup.Text = StringTable.GetText2(69997);
                    flangeGroup.Text = StringTable.GetText2(69997);
                    tubeGroup.Text = StringTable.GetText2(70012);
                    nozzleGroup.Text = StringTable.GetText2(70027);
                    firstGroupBox.Text = StringTable.GetText2(70027);
                }
            }
            else
            {
                // In other flow directions the paired groups get matching labels whatever the
                // active side.
                shellGroup.Text = StringTable.GetText2(69983);
                tubeGroup.Text = StringTable.GetText2(69983);
                plateGroup.Text = StringTable.GetText2(69997);
                nozzleGroup.Text = StringTable.GetText2(69997);
                flangeGroup.Text = StringTable.GetText2(69997);
                firstGroupBox.Text = StringTable.GetText2(69997);
            }
        }

        // These two flags are set in both modes.
        runCalc.IsSpareFlag = PressureFilterCheck.Checked;
        runCalc.IsModular = autoCalcCheck.Checked;

        var possibleModelCombAvailable = new List<CalculationCase>();
        var modelsInVelocityRange = new List<CalculationCase>();

        // New Temperature values are made from each side's unit and value, then compared with the
        // Temperature type's equality; equal inlet and outlet marks that side isothermal.
        var side1Inlet = new Measurements.Temperature(runCalc.Sides[0].InletTemperature.MeasurementUOM, runCalc.Sides[0].InletTemperature.Value);
        var side1Outlet = new Measurements.Temperature(runCalc.Sides[0].OutletTemperature.MeasurementUOM, runCalc.Sides[0].OutletTemperature.Value);
        var side2Inlet = new Measurements.Temperature(runCalc.Sides[1].InletTemperature.MeasurementUOM, runCalc.Sides[1].InletTemperature.Value);
        var side2Outlet = new Measurements.Temperature(runCalc.Sides[1].OutletTemperature.MeasurementUOM, runCalc.Sides[1].OutletTemperature.Value);

        bool side1Isothermal = side1Inlet == side1Outlet;
        bool side2Isothermal = side2Inlet == side2Outlet;
        // A side passes this test when its fluid reports single phase and its vapor fraction is
        // exactly 1 at both inlet and outlet.
        bool side1SinglePhase = runCalc.Sides[0].Fluid.IsSinglePhase
            && runCalc.Sides[0].InletVaporFraction.Value == 1
            && runCalc.Sides[0].OutletVaporFraction.Value == 1;
        bool side2SinglePhase = runCalc.Sides[1].Fluid.IsSinglePhase
            && runCalc.Sides[1].InletVaporFraction.Value == 1
            && runCalc.Sides[1].OutletVaporFraction.Value == 1;

        // A real nozzle size on either side also stops the model filtering.
        bool hasNozzleSize = false;
        var side1Nozzle = BaffleSpacingBox.SelectedEntry as HxData.Model.NominalSize;
        var side2Nozzle = TubeCountBox.SelectedEntry as HxData.Model.NominalSize;

        if (side1Nozzle != null && !DefaultChecks.IsDefaultCode(side1Nozzle))
        {
            hasNozzleSize = true;
        }

        if (side2Nozzle != null && !DefaultChecks.IsDefaultCode(side2Nozzle))
        {
            hasNozzleSize = true;
        }

        // Any of these conditions returns Models exactly as copied from calculationResults.
        // Screening runs only when the filter radio is checked, neither fluid is custom, both
        // sides change temperature, neither side passes the single-phase test and no nozzle size
        // is chosen.
        if (!allFilterRadio.Checked
            || runCalc.Sides[0].Fluid.IsCustomFluid
            || runCalc.Sides[1].Fluid.IsCustomFluid
            || side1Isothermal || side2Isothermal
            || side1SinglePhase || side2SinglePhase
            || hasNozzleSize)
        {
            return runCalc;
        }

        // Candidates are collected first and removed in a second loop, because removing from a
        // List while enumerating it invalidates the enumerator.
        foreach (var modelComb in runCalc.Models)
        {
            if (modelComb.ModelOption == HxData.Model.ModelOptionType.Glued
                || modelComb.ModelOption == HxData.Model.ModelOptionType.MechanicallyAffixed
                || modelComb.ModelOption == HxData.Model.ModelOptionType.DoubleWall)
            {
                possibleModelCombAvailable.Add(modelComb);
            }
        }

        foreach (CalculationCase modelComb in possibleModelCombAvailable)
        {
            if (runCalc.Models.Contains(modelComb))
            {
                runCalc.Models.Remove(modelComb);
            }
        }

        // With no candidates nothing was removed, so Models goes back unchanged.
        if (possibleModelCombAvailable.Count == 0)
        {
            return runCalc;
        }

        // The band comes from the larger of the two sides' volume flows, converted to gallons per
        // minute and floored. For example, 150.7 gpm floors to 150, fails the 100 test and passes
        // the 200 test, giving 0.9 to 8.55 m/s. Bounds are inclusive, so exactly 100 gpm takes the
        // first band, and flows above 19000 gpm fall back to the first band's limits.
        var limits = new VelocityLimits();
        limits.FlowRate = Math.Max(
            runCalc.Sides[0].VolumeFlow.Convert(Measurements.VolumeFlowType.CubicMetersPerSec),
            runCalc.Sides[1].VolumeFlow.Convert(Measurements.VolumeFlowType.CubicMetersPerSec));
        var curVolFlow = new Measurements.VolumeFlow(Measurements.VolumeFlowType.CubicMetersPerSec, limits.FlowRate);

        if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 100)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 0.65);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 8.55);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 200)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 0.9);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 8.55);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 300)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 1.57);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 8.55);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 400)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 1.51);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.92);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 500)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 1.88);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.67);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 600)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.05);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 4.4);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 700)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.66);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 5.13);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 800)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.03);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 5.85);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 900)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.43);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 6.57);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 1000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.35);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.33);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 1500)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.98);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.4);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 2000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.75);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.65);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 2500)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.2);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.8);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 3000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.65);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.8);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 4000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.54);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 8.09);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 5000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.01);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 4.49);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 6000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.42);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 5.4);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 7000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 2.82);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 6.3);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 8000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.23);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.5);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 9000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.6);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.9);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 10000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 3.9);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 4.3);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 15000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 6.02);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 6.15);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 17000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.29);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.37);
        }
        else if (Math.Floor(curVolFlow.Convert(Measurements.VolumeFlowType.GallonsPerMin)) <= 19000)
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.7);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 7.81);
        }
        else
        {
            limits.MinVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 0.65);
            limits.MaxVelocity = new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, 8.55);
        }

        // Screening runs only with more than six candidates; with six or fewer the list stays
        // empty and the fallback below keeps all of them. CreateDiameterPair pairs each candidate
        // with a double, the limits drop the pairs they reject, the rest map back to their cases
        // and duplicates are removed.
        if (possibleModelCombAvailable.Count() > 6)
        {
            modelsInVelocityRange = possibleModelCombAvailable
                .Select<CalculationCase, ValuePair<CalculationCase, double>>(CreateDiameterPair)
                .Where(limits.IsVelocityInRange)
                .Select<ValuePair<CalculationCase, double>, CalculationCase>(GetModelOfPair)
                .Distinct()
                .ToList();
        }

        // If no candidate passes, all of them are kept, so this step never leaves Models without
        // the glued, mechanically fixed and double-wall options it took out, nor lists them as
        // filtered out.
        if (modelsInVelocityRange.Count() == 0)
        {
            modelsInVelocityRange = possibleModelCombAvailable.ToList();
        }

        // Kept candidates are appended after the models that were never removed, so they do not
        // return to their earlier positions.
        runCalc.Models.AddRange(modelsInVelocityRange);

        // Candidates that were not kept are recorded separately, and Except lists each of them
        // only once.
        runCalc.FilteredOutModels.AddRange(possibleModelCombAvailable.Except(modelsInVelocityRange));

        return runCalc;
    }

    #endregion
}
