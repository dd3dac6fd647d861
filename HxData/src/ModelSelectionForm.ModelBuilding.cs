/*
 * Collects the model-selection form's control values into a new ExchangerModel and returns it.
 * BuildModel copies the scalar settings first, then picks a performance factor, materials and the
 * per-side pressure and temperature controls, which BuildCalculationInput turns into SideInputs[0]
 * and SideInputs[1]. Batch mode adds sizing, nozzle and support data. A last pass may take the
 * glued, mechanically affixed and double-wall candidates out of wkn, keep those that pass a
 * velocity band chosen from the larger volume flow, and move the rest to wko. Some steps write
 * back into the form's controls, so building a model also changes what the form shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common;
using Measurements;

using CustomForms;
using HxData.Model;
using IxdeTec;
using MiscUtility;
using MetalMaterial = GuiMetalMatlCode;

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
    /// <summary>
    /// Returns a new model on each call. When useEnteredFactor is true, the coefficients typed on
    /// the form are used even when a calculated factor would otherwise be taken. The method is not
    /// read-only: it can overwrite pressure control values, move ItemSelectorFour's selection and
    /// change group box captions. Callers should expect the form to change after calling it.
    /// </summary>
    internal ExchangerModel BuildModel(Boolean useEnteredFactor = false)
    {
        // The run type and run mode are read once here and reused below. The batch sizing block
        // later reads CurrentRunType and IsBatchMode directly instead of these locals.
        var runType = GetRunType();
        var runMode = SelectedRunMode;
        var model = new ExchangerModel();
        model.wkw = Convert.ToString(SideOneSelector.SelectedItem);
        model.EngineeringStandard = ItemSelectorOne.SelectedItem as EngineeringStandard;
        model.wkx = FlowDirection;
        model.wlc = Convert.ToString(UnitSelector.SelectedItem);
        model.wlf = hxResistanceControl.SelectedHxResistance;
        model.wlp = PresenterInstance.CurrentSide;
        model.wlt = firstOptionCheck.Checked;
        model.wlu = includeGasketCheck.Checked;
        // ToList makes a separate list, so the removals and appends done on wkn further down leave
        // DuplicateItems itself untouched.
        model.wkn = DuplicateItems.ToList();
        model.wky = (Int32)MainGridSelectorTwo.Value;
        // The second grid count is taken from MainGridSelector only for run mode value 2. Every
        // other mode gets a fixed count of 1.
        model.wkz = runMode == (FlowArrangement)2 ? (Int32)MainGridSelector.Value : 1;
        model.wlh = ThirdCheckBox.Checked;
        model.wli = FirstCheckBox.Checked;
        model.wlj = SecondCheckBox.Checked;
        model.wlk = AllFramesCheckBox.Checked;
        model.wkv = runType;
        model.ProductionLocation = ProductionLocation;
        model.wln = ChangeTracker.Remarks;
        model.wlo = ResultsProvider.Data.Customer;
        model.wmd = SequenceValue;
        // IntendedUse is cast from 0 when sideOneRadio is checked and from 1 otherwise.
        model.wme = (IntendedUse)(sideOneRadio.Checked ? 0 : 1);
        model.wmg = runMode;
        model.wkl = false;
        // When the first option check is set, the candidate list is replaced by a new list that
        // keeps only the items IsNotMaxchanger accepts.
        if (model.wlt)
            model.wkn = model.wkn.Where(IsNotMaxchanger).ToList();
        // Text that does not parse as a double, including empty text, gives a shell flow of 0
        // rather than an error. Parsing uses the current culture's number format.
        if (double.TryParse(shellFlowSelector.Text, out Double shellFlow))
            model.wlb = shellFlow;
        else
            model.wlb = 0;
        // With no selection, or a selection that is not a PerformanceFactor, the as-cast yields
        // null and reading bit throws. The catch turns any exception here into 0.
        try
        {
            model.wmh = (performanceFactorCombo.SelectedItem as PerformanceFactor).bit;
        }
        catch
        {
            model.wmh = 0;
        }
        // Only one of the three flow-type radios is expected to be checked. If none is, wmf keeps
        // whatever value the new model started with.
        if (noRangeRadio.Checked)
        {
            model.wmf = ModelFlowType.Optimum;
        }
        else if (diagonalFlowRadio.Checked)
        {
            model.wmf = ModelFlowType.Diagonal;
        }
        else if (fullRangeRadio.Checked)
        {
            model.wmf = ModelFlowType.Parallel;
        }
        if (PerformanceSelector.SelectedValue != null)
        {
            // The stored factor is used only when the form is marked as calculated, the selected
            // value is not 0 and the caller did not ask for the entered factor. Every other case
            // builds the set from the three coefficient inputs and the selected item.
            if (IsCalculated2 &&
               (Int32)PerformanceSelector.SelectedValue != 0 && !useEnteredFactor)
            {
                var factor = ProcessStateInstance.PerformanceFactors.Where(m => m.performanceFactorId == 43).FirstOrDefault();
                // The null-forgiving operators only silence compiler nullability warnings. They do
                // no runtime check on factor or its members.
                model.wld = new PerformanceFactorSet(factor.CoefficientA!, factor.CoefficientB!, factor.CoefficientC!, factor.bit!, factor.performanceFactorId!,
                    factor.margin!, factor.description!);
            }
            else
            {
                model.wld = new PerformanceFactorSet((Double)coefficientAInput.Value, (Double)coefficientBInput.Value,
                    (Double)coefficientCInput.Value, (Int32)PerformanceSelector.SelectedValue, (PerformanceSelector.SelectedItem as PerformanceFactor).performanceFactorId,
                    (PerformanceSelector.SelectedItem as PerformanceFactor).margin, (PerformanceSelector.SelectedItem as PerformanceFactor).description);
            }
            // The weight is overridden only when the user's profile location differs from the
            // location picked in the combo, and the combo holds this particular enum value. The
            // weight becomes the first margin whose description matches the string table entry and
            // whose location bit mask is 1. First throws when nothing matches.
            if (AppSetting.UserProfileLocation != ProductionLocations.WichitaFalls && (ProductionLocations)ProductionLocationCombo.SelectedValue ==
                ProductionLocations.WichitaFalls)
            {
                var locationFactor = new PerformanceFactor();
                var margins = locationFactor.PerformanceFactors.Where(pf => pf.description == StringTable.tne(73364) &&
                    pf.productionLocationBitMask == 1).Select(pf => pf.margin);
                model.wld.Weight = margins.First();
            }
        }
        // As with shell flow, unparsable or empty flow rate text becomes 0.
        if (Double.TryParse(flowRateTextBox.Text, out Double enteredFlowRate))
            model.wlg = enteredFlowRate;
        else
            model.wlg = 0;
        var frameMaterial = ItemSelectorFour.SelectedItem as MetalMaterial;
        // A material, thickness or frame type is added only when something is selected and
        // ValidityHelper.IsValidItem returns false for it. Each list then holds at most the one
        // item added here.
        if (frameMaterial != null
            && !ValidityHelper.IsValidItem(frameMaterial))
            model.FrameMatlCode.Add((MetalMatlCode)frameMaterial);
        var plateMaterial = ItemSelectorThree.SelectedItem as MetalMaterial;
        if (plateMaterial != null
            && !ValidityHelper.IsValidItem(plateMaterial))
            model.PlateMatlCode.Add((MetalMatlCode)plateMaterial);
        var plateThickness = ItemSelectorTwo.SelectedItem as PlateThickness;
        if (plateThickness != null
            && !ValidityHelper.IsValidItem(plateThickness))
            model.PlateThickness.Add(plateThickness);
        var frameType = ApplicationSelector.SelectedItem as FrameType;
        if (frameType != null
            && !ValidityHelper.IsValidItem(frameType))
        {
            // A frame type always contributes its pressure class. Its support type is added only
            // when it is not null.
            model.PressureClassCode.Add(frameType.PressureClass);
            if (frameType.SupportType != null)
                model.SupportTypeCode.Add(frameType.SupportType);
        }
        model.wkt = heatDutyConverter.SelectedHeatUnit;
        // wku is set only when the converter has text and reports a user-defined value. Otherwise
        // the model's own value is left alone.
        if (heatDutyConverter.Text.Length > 0 &&
            heatDutyConverter.IsUserDefined)
            model.wku = true;
        model.wlx = shellVelocityConverter.SelectedVelocity;
        model.wly = nozzleVelocityConverter.SelectedVelocity;
        model.wlz = baffleVelocityConverter.SelectedVelocity;
        model.wma = inletVelocityConverter.SelectedVelocity;
        model.wmb = tubeVelocityConverter.SelectedVelocity;
        model.wmc = outletVelocityConverter.SelectedVelocity;
        // Each two-element array holds the control to use for side one at index 0 and for side two
        // at index 1. These are the actual form controls, not copies, so writing to
        // SelectedPressure below changes the form.
        var designPressures = new CustomCommon.Conversion.PressureUserControl[2];
        var testPressures = new CustomCommon.Conversion.PressureUserControl[2];
        var designTemperatures = new CustomCommon.Conversion.TemperatureUserControl[2];
        // For a one-node semi-welded selection each side has its own design pressure, test
        // pressure and temperature controls. Otherwise both sides start from the shared process
        // controls, and batch mode swaps side two onto the burst, hydro and burst temperature
        // controls.
        if (IsOneNodeSemiWeldedSelected())
        {
            designPressures[0] = SideOnePressureControl;
            designPressures[1] = SideTwoPressureControl;
            testPressures[0] = SideOnePressureControlTwo;
            testPressures[1] = SideTwoPressureControlTwo;
            designTemperatures[0] = SideOneTemperatureControl;
            designTemperatures[1] = SideTwoTemperatureControl;
        }
        else
        {
            designPressures[0] = ProcessPressureControl;
            designPressures[1] = ProcessPressureControl;
            if (IsBatchMode)
                designPressures[1] = burstPressureConverter;
            testPressures[0] = pressureInputSix;
            testPressures[1] = pressureInputSix;
            if (IsBatchMode)
                testPressures[1] = hydroPressureConverter;
            // With the model filter checked, the process pressure is rounded up to a class. At or
            // below 100 psig it becomes 100 design and 130 test; above 100 up to 150 psig it
            // becomes 150 design and 195 test, so test is 1.3 times design. For example, 120 psig
            // becomes 150 and 195. Above 150 psig nothing is changed.
            if (filterByModelCheckBox.Checked)
                if (ProcessPressureControl.SelectedPressure <= new Pressure(PressureType.PoundPerSquareInchGauge, 100))
                {
                    // When both array slots hold ProcessPressureControl, the two design writes hit
                    // the same control. In batch mode the second write changes the burst pressure
                    // control instead.
                    designPressures[0].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 100);
                    designPressures[1].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 100);
                    testPressures[0].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 130);
                    testPressures[1].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 130);
                }
                else if (ProcessPressureControl.SelectedPressure <= new Pressure(PressureType.PoundPerSquareInchGauge, 150))
                {
                    designPressures[0].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 150);
                    designPressures[1].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 150);
                    testPressures[0].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 195);
                    testPressures[1].SelectedPressure = new Pressure(PressureType.PoundPerSquareInchGauge, 195);
                }
            designTemperatures[0] = shellTempConverter;
            designTemperatures[1] = shellTempConverter;
            if (IsBatchMode)
                designTemperatures[1] = burstTemperatureConverter;
        }
        // Each side's calculation input is built from its own set of controls plus the pressure
        // and temperature controls picked above. The trailing 0 or 1 is the side index.
        // includeSealCheck is passed for both sides.
        model.SideInputs[0] = BuildCalculationInput(sideOneFluidSelector, sideOneFlowSelector, fahrenheitOptionCheckBox, includeFlangeCheck,
            designPressures[0], designTemperatures[0], ItemSelectorTwelve, pressureInputSeven, furnaceChoice, heatPumpChoice, flowRateBox,
            senaryChoice, testPressures[0], ItemSelectorTen, ItemSelectorNine, ItemSelectorEleven, includeSealCheck, PresenterInstance.SideOnePanel, 0);
        model.SideInputs[1] = BuildCalculationInput(sideTwoFluidSelector, sideTwoFlowSelector, celsiusOptionCheckBox, includeBoltCheck,
            designPressures[1], designTemperatures[1], ItemSelectorEight, pressureInputEight, outletPressureBox, inletPressureBox, inletTemperatureBox,
            outletTemperatureBox, testPressures[1], ItemSelectorSeven, ItemSelectorFive, ItemSelectorSix, includeSealCheck, PresenterInstance.SideTwoPanel, 1);
        // Default units are applied only after both side inputs exist, because they belong to the
        // model being built.
        if (runType == RunType.Batch)
            ApplyDefaultUnits(model);
        if (IsBatchMode)
        {
            model.woc = true;
            // CheckedItems[0] requires at least one checked size. A quantity of -1 on the first
            // checked item selects every nominal size built by PipeSizing, minus its first entry.
            Int32 checkedSize = (frameTypeList.CheckedItems[0] as LengthMeasure).Quantity;
            if (checkedSize == -1)
            {
                model.wom = PipeSizing.BuildNominalSizes();
                model.wom.RemoveAt(0);
            }
            else
            {
                for (var index = 0; index < frameTypeList.CheckedItems.Count; index++)
                {
                    // Every checked size is added to wom, and its quantity is ORed into
                    // checkedSize, starting from the first item's quantity. For example,
                    // quantities 2 and 4 give 2|2=2, then 2|4=6, and wol stores 6. When -1 was
                    // checked first, wol stores -1.
                    checkedSize |= (frameTypeList.CheckedItems[index] as LengthMeasure).Quantity;
                    model.wom.Add(frameTypeList.CheckedItems[index] as LengthMeasure);
                }
            }
            model.wol = checkedSize;
            // Each numeric box value is taken as millimetres. Index 0 and index 1 of wok, wod, wog
            // and wof are filled from separate pairs of boxes.
            model.wok[0] = new Length(LengthType.MilliMeter, (Double)frameHeightBox.Value);
            model.wod[0] = new Length(LengthType.MilliMeter, (Double)foulingBox.Value);
            model.wog[0] = new Length(LengthType.MilliMeter, (Double)exportScaleBox.Value);
            model.wof[0] = new Length(LengthType.MilliMeter, (Double)exportMarginBox.Value);
            model.wok[1] = new Length(LengthType.MilliMeter, (Double)frameWidthBox.Value);
            model.wod[1] = new Length(LengthType.MilliMeter, (Double)frameDepthBox.Value);
            model.wog[1] = new Length(LengthType.MilliMeter, (Double)exportHeightBox.Value);
            model.wof[1] = new Length(LengthType.MilliMeter, (Double)exportWidthBox.Value);
            model.woj = new Length(LengthType.MilliMeter, Convert.ToInt32(insulationSelector.SelectedItem));
            model.woe = Convert.ToInt32(connectionSizeCombo.SelectedItem);
            // A length from lengthConverter is recorded only for back-calculation and rating runs.
            if (CurrentRunType == RunType.BackCalculation || CurrentRunType == RunType.Rating)
                model.won = lengthConverter.SelectedLength;
            // The end cover material is first taken from the same selector as the frame material.
            // When ValidityHelper.IsValidItem accepts that item, the selector is moved to index
            // 10, the item there is read, and the selector is then set to index 0. It is not
            // restored to its earlier index, so the form's selection changes.
            var endCover = ItemSelectorFour.SelectedItem as MetalMaterial;
            model.endCoverMaterial = (MetalMatlCode)endCover;
            if (endCover != null && ValidityHelper.IsValidItem(endCover))
            {
                ItemSelectorFour.SelectedIndex = 10;
                endCover = ItemSelectorFour.SelectedItem as MetalMaterial;
                model.endCoverMaterial = (MetalMatlCode)endCover;
                ItemSelectorFour.SelectedIndex = 0;
            }
            model.woh = includeSupportCheck.Checked;
            model.woi = includeTieRodCheck.Checked;
            model.wop[0] = SideOneSelector.SelectedIndex;
            model.wop[1] = frameSelector.SelectedIndex;

            // Nozzle diameters follow the same rule as the materials: a value is added only when
            // something is selected and IsValidItem returns false. The second nozzle of each side
            // is filled only when the seal check is on, and only then is woq set.
            var nozzleSize = SideTwoNominalSelector.SelectedItem as NominalSize;
            if (nozzleSize != null && !ValidityHelper.IsValidItem(nozzleSize))
                model.SpiralSide1ShellNozzle1Diameter.Add(nozzleSize);
            nozzleSize = SideTwoExtraSelector.SelectedItem as NominalSize;
            if (nozzleSize != null && !ValidityHelper.IsValidItem(nozzleSize))
                model.SpiralSide2ShellNozzle1Diameter.Add(nozzleSize);
            if (includeSealCheck.Checked)
            {
                nozzleSize = SideOneNominalSelector.SelectedItem as NominalSize;
                if (nozzleSize != null && !ValidityHelper.IsValidItem(nozzleSize))
                    model.SpiralSide1ShellNozzle2Diameter.Add(nozzleSize);
                nozzleSize = SideOneExtraSelector.SelectedItem as NominalSize;
                if (nozzleSize != null && !ValidityHelper.IsValidItem(nozzleSize))
                    model.SpiralSide2ShellNozzle2Diameter.Add(nozzleSize);
                model.woq = true;
            }

            // When a plate material was recorded, it also becomes the inlet and outlet nozzle
            // material on both sides. The existing first inlet entry on each side is dropped
            // first, but only when side one's inlet list is not empty.
            if (plateMaterial != null && !ValidityHelper.IsValidItem(plateMaterial))
            {
                if (model.SideInputs[0].NozzleMatlCodeInlet.Any())
                {
                    model.SideInputs[0].NozzleMatlCodeInlet.RemoveAt(0);
                    model.SideInputs[1].NozzleMatlCodeInlet.RemoveAt(0);
                }
                model.SideInputs[0].NozzleMatlCodeInlet.Add((MetalMatlCode)plateMaterial);
                model.SideInputs[1].NozzleMatlCodeInlet.Add((MetalMatlCode)plateMaterial);
                model.SideInputs[0].NozzleMatlCodeOutlet.Add((MetalMatlCode)plateMaterial);
                model.SideInputs[1].NozzleMatlCodeOutlet.Add((MetalMatlCode)plateMaterial);
            }

            model.woo = foulingResistanceConverter.SelectedHxResistance;
            // Support type codes are 1 for legs, 2 for saddle and 3 for none. With no radio
            // checked, wor keeps the model's value.
            if (supportLegRadio.Checked)
                model.wor = 1;
            else if (supportSaddleRadio.Checked)
                model.wor = 2;
            else if (supportNoneRadio.Checked)
                model.wor = 3;
            model.wos = includeCoatingCheck.Checked;
            model.wot = includeInsulationCheck.Checked;

            // PullValuesFromInputs must run before the four lengths are read. Otherwise the
            // service would still hold values from an earlier pull.
            ValidationService.PullValuesFromInputs();
            model.wou = ValidationService.FirstLength;
            model.wov = ValidationService.SecondLength;
            model.wow = ValidationService.ThirdLength;
            model.wox = ValidationService.FourthLength;
            // The group box captions are relabelled from string table entries, depending on the
            // fluid flow direction in viewModel.Tag and on the current side. This changes only the
            // form, not the model.
            if ((FlowDirectionFluid)viewModel.Tag == FlowDirectionFluid.CounterCurrent)
            {
                if (PresenterInstance.CurrentSide == 0)
                {
                    shellSettingsGroupBox.Text = StringTable.tne(63717);
                    flangeSettingsGroupBox.Text = StringTable.tne(106089 - 42358);
                    nozzleSettingsGroupBox.Text = StringTable.tne(10537 + 53194);
                    tubeSettingsGroupBox.Text = StringTable.tne(9624 + 54122);
                    baffleSettingsGroupBox.Text = StringTable.tne(105185 - 41424);
                    passSettingsGroupBox.Text = StringTable.tne(6227 + 57534);
                }
                else if (PresenterInstance.CurrentSide == HeatExchangerSide.Side2)
                {
                    tubeSettingsGroupBox.Text = StringTable.tne(63717);
                    baffleSettingsGroupBox.Text = StringTable.tne(106880 - 43149);
                    passSettingsGroupBox.Text = StringTable.tne(3099 + 60632);
                    shellSettingsGroupBox.Text = StringTable.tne(8046 + 55700);
                    flangeSettingsGroupBox.Text = StringTable.tne(6958 + 56803);
                    nozzleSettingsGroupBox.Text = StringTable.tne(106080 - 42319);
                }
                else
                {
                    shellSettingsGroupBox.Text = StringTable.tne(63717);
                    flangeSettingsGroupBox.Text = StringTable.tne(3791 + 59940);
                    nozzleSettingsGroupBox.Text = StringTable.tne(8754 + 54977);
                    tubeSettingsGroupBox.Text = StringTable.tne(7803 + 55943);
                    baffleSettingsGroupBox.Text = StringTable.tne(14478 + 49283);
                    passSettingsGroupBox.Text = StringTable.tne(3322 + 60439);
                }
            }
            else
            {
                shellSettingsGroupBox.Text = StringTable.tne(63717);
                tubeSettingsGroupBox.Text = StringTable.tne(9999 + 53718);
                flangeSettingsGroupBox.Text = StringTable.tne(3514 + 60217);
                baffleSettingsGroupBox.Text = StringTable.tne(6071 + 57660);
                nozzleSettingsGroupBox.Text = StringTable.tne(5398 + 58333);
                passSettingsGroupBox.Text = StringTable.tne(13651 + 50080);
            }
        }
        model.woy = filterByModelCheckBox.Checked;
        model.woz = defaultOptionCheck.Checked;
        model.wpa = includeCorrosionCheck.Checked;
        // Both lists are filled only inside the bonded-candidate filter below. removedModels holds
        // every bonded candidate taken out of wkn, and keptModels holds those that go back in.
        var removedModels = new List<InputModelMapper>();
        var keptModels = new List<InputModelMapper>();
        // New Temperature values are built from each side's inlet and outlet unit and value. They
        // feed the isothermal test, the temperature interval and the specific heat lookups.
        Temperature inletOne = new(model.SideInputs[0].Inlet.MeasurementUOM, model.SideInputs[0].Inlet.Value),
            outletOne = new(model.SideInputs[0].Outlet.MeasurementUOM, model.SideInputs[0].Outlet.Value),
            inletTwo = new(model.SideInputs[1].Inlet.MeasurementUOM, model.SideInputs[1].Inlet.Value),
            outletTwo = new(model.SideInputs[1].Outlet.MeasurementUOM, model.SideInputs[1].Outlet.Value);
        // A side is isothermal when its inlet and outlet temperatures compare equal.
        var sideOneIsothermal = inletOne == outletOne ? true : false; var sideTwoIsothermal = inletTwo == outletTwo ? true : false;
        var sideOneUnity = false;
        // A side counts as unity when it is single phase and both InletVaporQuality and OutletVaporQuality equal 1.
        if (model.SideInputs[0].Fluid.IsSinglePhase && model.SideInputs[0].InletVaporQuality.Value == 1 && model.SideInputs[0].OutletVaporQuality.Value == 1)
            sideOneUnity = true;
        var sideTwoUnity = false;
        if (model.SideInputs[1].Fluid.IsSinglePhase && model.SideInputs[1].InletVaporQuality.Value == 1 && model.SideInputs[1].OutletVaporQuality.Value == 1)
            sideTwoUnity = true;
        // The port size counts as picked when either side's port selector has an item that
        // IsValidItem rejects.
        var portSizeSelected = false;
        var portOne = ItemSelectorTen.SelectedItem as NominalSize;
        var portTwo = ItemSelectorSeven.SelectedItem as NominalSize;
        if (portOne != null &&
            !ValidityHelper.IsValidItem(portOne))
            portSizeSelected = true;
        if (portTwo != null &&
            !ValidityHelper.IsValidItem(portTwo))
            portSizeSelected = true;
        // The interval is computed from the flow direction and all four temperatures. It is stored
        // on the model whether or not the filter below runs.
        var interval = ComputeTemperatureInterval(model.wkx, inletOne, outletOne, inletTwo, outletTwo);
        model.wle = interval;
        // Bonded candidates are removed and velocity-filtered only when the first option is
        // chosen, neither side has IsTwoPhase set, neither side is isothermal or at unity, and no port
        // size was picked. Otherwise wkn is left as it is.
        if (FirstOptionRadio.Checked &&
            !model.SideInputs[0].IsTwoPhase &&
            !model.SideInputs[1].IsTwoPhase &&
            !sideOneIsothermal && !sideTwoIsothermal &&
            !sideOneUnity && !sideTwoUnity &&
            !portSizeSelected)
        {
            // Specific heat is evaluated at each side's inlet temperature and inlet vapor quality.
            // Multiplying mass flow in kg/s by specific heat in kJ/kg°C gives each side's capacity
            // rate in kW/°C. For example, 2 kg/s at 4.18 gives 8.36.
            var heatOne = model.SideInputs[0].Fluid.GetSpecificHeat(inletOne!, model.SideInputs[0].InletVaporQuality!);
            var heatTwo = model.SideInputs[1].Fluid.GetSpecificHeat(inletTwo!, model.SideInputs[1].InletVaporQuality!);
            var capacityOne = model.SideInputs[0].MassFlow.Convert(MassFlowType.KiloGramsPerSec) * MeasurementExtensions.ConvertSpecificHeats(heatOne, SpecificHeatType.KJ_KGC).Primary;
            var capacityTwo = model.SideInputs[1].MassFlow.Convert(MassFlowType.KiloGramsPerSec) * MeasurementExtensions.ConvertSpecificHeats(heatTwo, SpecificHeatType.KJ_KGC).Primary;
            var minCapacity = Math.Min(capacityOne, capacityTwo);
            var ranges = new Dictionary<InputModelMapper, Double[]>();
            // Each row is a two-value array keyed by family code and model number. Some pairs
            // share a row: GC 51 and 52, GL 230 and 240, GL 330 and 340, and GL 430 and 440.
            Double[][] rangeTable = new Double[32][];
            rangeTable[0] = new[] { 1.5, 2.4 }; rangeTable[1] = new[] { 1.2, 2.5 };
            rangeTable[2] = new[] { 0.6, 1.7 }; rangeTable[3] = new[] { 0.5, 1.25 };
            rangeTable[4] = new[] { 0.25, 0.9 }; rangeTable[5] = new[] { 0.9, 1.5 };
            rangeTable[6] = new[] { 0.6, 1.8 }; rangeTable[7] = new[] { 2.5, 7.8 };
            rangeTable[8] = new[] { 1.5, 2.3 }; rangeTable[9] = new[] { 0.6, 1.7 };
            rangeTable[10] = new[] { 2.5, 7.3 }; rangeTable[11] = new[] { 2.2, 4.3 };
            rangeTable[12] = new[] { 3.2, 6.9 }; rangeTable[13] = new[] { 4.4, 8.8 };
            rangeTable[14] = new[] { 0.2, 0.5 }; rangeTable[15] = new[] { 0.3, 1.0 };
            rangeTable[16] = new[] { 0.9, 1.3 }; rangeTable[17] = new[] { 1.8, 3.3 };
            rangeTable[18] = new[] { 2.8, 5.8 }; rangeTable[19] = new[] { 1.6, 2.2 };
            rangeTable[20] = new[] { 2.9, 5.0 }; rangeTable[21] = new[] { 4.0, 7.9 };
            rangeTable[22] = new[] { 5.2, 10.6 }; rangeTable[23] = new[] { 6.6, 13.8 };
            rangeTable[24] = new[] { 0.9, 2.1 }; rangeTable[25] = new[] { 1.9, 3.9 };
            rangeTable[26] = new[] { 1.6, 3.9 }; rangeTable[27] = new[] { 1.8, 5.2 };
            rangeTable[28] = new[] { 2.0, 6.7 }; rangeTable[29] = new[] { 0.9, 2.2 };
            rangeTable[30] = new[] { 1.4, 4.1 };
            rangeTable[31] = new[] { 2.0, 6.0 };
            // Only candidates with a bonded option type get an entry, and only when their family
            // and model pair is listed. Others are skipped. Dictionary.Add throws if the same
            // candidate appears twice in wkn.
            foreach (var item in model.wkn)
                if (item.ModelOption.Equals(ModelOptionType.Glued) || item.ModelOption.Equals(ModelOptionType.MechanicallyAffixed) ||
                    item.ModelOption.Equals(ModelOptionType.DoubleWall))
                {
                    if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 8)
                        ranges.Add(item, rangeTable[0]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 16)
                        ranges.Add(item, rangeTable[1]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 9)
                        ranges.Add(item, rangeTable[2]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 13)
                        ranges.Add(item, rangeTable[3]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 26)
                        ranges.Add(item, rangeTable[4]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 26)
                        ranges.Add(item, rangeTable[5]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 42)
                        ranges.Add(item, rangeTable[6]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 44)
                        ranges.Add(item, rangeTable[7]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 51)
                        ranges.Add(item, rangeTable[8]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 51)
                        ranges.Add(item, rangeTable[9]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 52)
                        ranges.Add(item, rangeTable[9]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 54)
                        ranges.Add(item, rangeTable[10]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 64)
                        ranges.Add(item, rangeTable[11]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 91)
                        ranges.Add(item, rangeTable[12]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 118)
                        ranges.Add(item, rangeTable[13]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.UX && item.ModelComb.Model.model == 5)
                        ranges.Add(item, rangeTable[14]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GC && item.ModelComb.Model.model == 60)
                        ranges.Add(item, rangeTable[15]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 60)
                        ranges.Add(item, rangeTable[16]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 100)
                        ranges.Add(item, rangeTable[17]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 140)
                        ranges.Add(item, rangeTable[18]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 85)
                        ranges.Add(item, rangeTable[19]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 145)
                        ranges.Add(item, rangeTable[20]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 205)
                        ranges.Add(item, rangeTable[21]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 265)
                        ranges.Add(item, rangeTable[22]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GX && item.ModelComb.Model.model == 325)
                        ranges.Add(item, rangeTable[23]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 85)
                        ranges.Add(item, rangeTable[24]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 145)
                        ranges.Add(item, rangeTable[25]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 230)
                        ranges.Add(item, rangeTable[26]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 240)
                        ranges.Add(item, rangeTable[26]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 330)
                        ranges.Add(item, rangeTable[27]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 340)
                        ranges.Add(item, rangeTable[27]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 430)
                        ranges.Add(item, rangeTable[28]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 440)
                        ranges.Add(item, rangeTable[28]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 152)
                        ranges.Add(item, rangeTable[29]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 218)
                        ranges.Add(item, rangeTable[30]);
                    else if ((FamilyCodes)item.ModelComb.Model.FamilyCode == FamilyCodes.GL && item.ModelComb.Model.model == 284)
                        ranges.Add(item, rangeTable[31]);
                }
            // Every glued, mechanically affixed or double-wall candidate is collected, whether or
            // not it received a range entry above.
            foreach (var item in model.wkn)
                if (item.ModelOption.Equals(ModelOptionType.Glued) || item.ModelOption.Equals(ModelOptionType.MechanicallyAffixed) ||
                    item.ModelOption.Equals(ModelOptionType.DoubleWall))
                    removedModels.Add(item);
            // List.Remove takes out only the first matching occurrence. The Contains check just
            // skips items that are already gone.
            foreach (var item in removedModels)
                if (model.wkn.Contains(item))
                    model.wkn.Remove(item);
            if (removedModels.Count != 0)
            {
                // The velocity band is chosen from the larger of the two sides' volume flows. It
                // is converted to gallons per minute and floored before comparison. For example,
                // 0.02 m³/s is about 317 gpm, which falls in the up-to-400 band of 1.51 to 2.92
                // m/s. Flooring means 100.9 gpm still counts as 100. Flows above 19000 gpm get the
                // same band as flows up to 100.
                var limits = new VelocityLimits();
                limits.flowRate = Math.Max(model.SideInputs[0].VolumeFlow.Convert(VolumeFlowType.CubicMetersPerSec),
                    model.SideInputs[1].VolumeFlow.Convert(VolumeFlowType.CubicMetersPerSec));
                var volumeFlow = new VolumeFlow(VolumeFlowType.CubicMetersPerSec, limits.flowRate);
                if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 100)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 0.65);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 8.55);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 200)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 0.9);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 8.55);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 300)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 1.57);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 8.55);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 400)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 1.51);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 2.92);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 500)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 1.88);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 3.67);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 600)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.05);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 4.40);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 700)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.66);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 5.13);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 800)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.03);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 5.85);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 900)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.43);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 6.57);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 1000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.35);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 7.33);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 1500)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.98);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 7.40);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 2000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.75);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 7.65);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 2500)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.20);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 7.80);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 3000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.65);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 7.80);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 4000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.54);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 8.09);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 5000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.01);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 4.49);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 6000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.42);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 5.40);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 7000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 2.82);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 6.30);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 8000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.23);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 3.50);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 9000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.60);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 3.90);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 10000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 3.90);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 4.30);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 15000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 6.02);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 6.15);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 17000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 7.29);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 7.37);
                }
                else if (Math.Floor(volumeFlow.Convert(VolumeFlowType.GallonsPerMin)) <= 19000)
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 7.70);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 7.81);
                }
                else
                {
                    limits.minVelocity = new Velocity(VelocityType.MeterPerSec, 0.65);
                    limits.maxVelocity = new Velocity(VelocityType.MeterPerSec, 8.55);
                }
                // Velocity filtering runs only when more than six bonded candidates were removed.
                // Each candidate is turned into a port diameter pair, kept only if the limits
                // accept it, and mapped back through GetPairKey, with Distinct dropping repeats.
                // Six or fewer leaves keptModels empty, so all of them are kept.
                if (removedModels.Count() > 6)
                    keptModels = removedModels.Select(CreatePortDiameterPair).Where(limits.IsVelocityInRange).Select(GetPairKey).Distinct().ToList();
                // If filtering leaves nothing, or was skipped, every removed candidate is kept
                // rather than leaving none, and is restored by appending keptModels afterwards.
                if (keptModels.Count() == 0)
                    keptModels = removedModels.ToList();
                // Kept candidates are appended, so they come back at the end of wkn rather than in
                // their original positions.
                model.wkn.AddRange(keptModels);
            }
            // Except uses default equality and returns distinct items. Only candidates removed and
            // not kept are recorded in wko, so nothing is added there when every removed candidate
            // was kept.
            var rejected = removedModels.Except(keptModels);
            model.wko.AddRange(rejected);
        }
        // The model is returned even when the filter did not run. In that case wkn keeps every
        // candidate that survived the optional first-option filter.
        return model;
    }
}
