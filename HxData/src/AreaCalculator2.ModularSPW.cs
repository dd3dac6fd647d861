/*
 * Builds a modular SPW construction and its cost for one exchanger case. Nozzle size ids, design
 * pressures and a shell material are derived from the calculation result. Each component row is
 * then picked from the DataContext tables through predicates on a ModularContext whose fields are
 * filled step by step, so later queries see what earlier steps chose. Each chosen part's number
 * and description is queued in one of two lists. Labor is priced per process sequence, then the
 * lists are priced into material, labor and adder totals stored on the model and its
 * BreakDownReport. Any exception inside is replaced by a CalculationException2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    /// <summary>
    /// Returns the filled ModularSpwModel as the CalcState. The jagged arrays are indexed by
    /// channel, 0 and 1, and channelNames[i][0] is read as each channel's first name. noOfPasses,
    /// noOfChannels, hasDoubleInlet, hasDoubleOutlet and nozzleLocations go to
    /// NozzleLayout.SetPlateOutput; noOfPasses is also summed per side for the nozzle map. The
    /// nozzleLocations parameter is later replaced by a freshly built map, so the value passed in
    /// only reaches SetPlateOutput.
    /// </summary>
    private static CalcState GetModularSPWConstruction(PlateExchangerCalculator hxCalcResult, ExchangerCase engineAnswer, ExchangerSpecification input, Model model, ProductionLocation productionLocation, ModelControl modelControl,
        int[][] noOfPasses, int[][] noOfChannels, int[] totalNoOfChannels, String[][] channelNames, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations)
    {
        // BuildContext carries the plate calculation and the specification; its MatchesPlate
        // predicate selects the plate, and the Source or context field of every filter object
        // built below points back to this same instance.
        BuildContext buildContext = new BuildContext();
        buildContext.plateItem = hxCalcResult;
        buildContext.modelSet = input;
        // The model is also stored as buildContext.plateLimits and owns the BreakDownReport that
        // receives the cost dictionaries and totals at the end.
        ModularSpwModel modularSPWConstruction = new ModularSpwModel();
        buildContext.plateLimits = modularSPWConstruction;
        BreakDownReport constructionCosts = new BreakDownReport();
        modularSPWConstruction.Breakdown = constructionCosts;
        // Every part, labor and cost row used below comes from this context's tables.
        DataContext dataContext = hxCalcResult.CalcContext;

        // Many lookups inside this block depend on it: First and Last throw on empty sequences,
        // and a null from FirstOrDefault throws as soon as its partNo is read. The catch turns
        // each of these into the same CalculationException2.
        try
        {
            // The Matches* and Exceeds* predicates used below are methods of this ModularContext,
            // so every field assigned on it before a query is available to that query's predicate;
            // keep assignments ahead of the queries that follow them.
            ModularContext modularContext = new ModularContext();
            modularContext.context = buildContext;

            // Translation of nozzle size ids used only in the ASME branch below. An id with no key
            // leaves the out field at 0, because TryGetValue writes the default value on a miss.
            // Two different keys share one target value here.
            Dictionary<Int32, Int32> tempMappings = new Dictionary<Int32, Int32>() { { 1, 79 }, { 2, 80 }, { 3, 42 }, { 4, 44 }, { 5, 45 }, { 6, 48 }, { 8, 51 }, { 10, 39 }, { 78, 39 }, { 11, 55 }, { 12, 40 }, { 13, 41 }, { 14, 56 }, { 15, 43 }, { 16, 54 }, { 17, 46 }, { 18, 47 }, { 19, 49 }, { 20, 52 } };
            modularSPWConstruction.ModelComb = hxCalcResult.ModelComb;
            List<string> PartNoDescriptionList = new List<string>();
            List<List<string>> PartNoDescriptionMatList = new List<List<string>>();
            List<List<string>> PartNoDescriptionFitList = new List<List<string>>();

            // 1 when the first name of channel index 0 ends with the StringTable text for entry
            // 10202, else 0; the same test is repeated per channel later to fill isHotSide.
            int channel1IsChannelA = channelNames[0][0].EndsWith(StringTable.GetText2(10202)) ? 1 : 0;

            // Example: a value of 1 gives outletIndex 0 and inletIndex 1, a value of 0 gives
            // outletIndex 1 and inletIndex 0. The outlet index picks the nozzle size behind
            // nominalSizeId and the inlet index the one behind plateSizeId; inletIndex also
            // decides later which nozzles receive plate-side parts.
            modularContext.outletIndex = channel1IsChannelA != 0 ? 0 : 1;
            //We take Channel Two to be non-Channel One
            modularContext.inletIndex = modularContext.outletIndex == 0 ? 1 : 0;

            // Both ids are read from the Inlet nozzle size of the channel chosen by each index.
            if (hxCalcResult.InputData.EngineeringStandard.Standard == EngineeringStandards.ASME)
            {
                //The numbering is different
                tempMappings.TryGetValue(hxCalcResult.NozzleSizes[modularContext.outletIndex].Inlet.nominalSizeId, out modularContext.nominalSizeId);
                tempMappings.TryGetValue(hxCalcResult.NozzleSizes[modularContext.inletIndex].Inlet.nominalSizeId, out modularContext.plateSizeId);
            }
            else
            {
                // Outside ASME the nozzle size ids are copied unchanged.
                modularContext.nominalSizeId = hxCalcResult.NozzleSizes[modularContext.outletIndex].Inlet.nominalSizeId;
                modularContext.plateSizeId = hxCalcResult.NozzleSizes[modularContext.inletIndex].Inlet.nominalSizeId;
            }

            // Each of the three rows comes from DesignSize.AllDimensions: when any row passes the
            // first predicate, the first row passing the second predicate is taken; otherwise the
            // first row passing the Exceeds* predicate is taken. Table order therefore decides
            // ties. If nothing qualifies the row is null, and reading its dimensions below throws
            // into the catch.
            var maxPressures = (DesignSize.AllDimensions.Where(modularContext.MatchesNominalSize).Any() ? DesignSize.AllDimensions.Where(modularContext.MatchesNominalSizeEntry).FirstOrDefault() : DesignSize.AllDimensions.Where(modularContext.ExceedsNominalSize).FirstOrDefault());
            var maxTemperatures = (DesignSize.AllDimensions.Where(modularContext.MatchesNominalSizeItem).Any() ? DesignSize.AllDimensions.Where(modularContext.MatchesNominalSizeRecord).FirstOrDefault() : DesignSize.AllDimensions.Where(modularContext.ExceedsNominalSizeRecord).FirstOrDefault());
            var maxPressuresTemperatures = (DesignSize.AllDimensions.Where(modularContext.MatchesPlateSize).Any() ? DesignSize.AllDimensions.Where(modularContext.MatchesPlateSizeEntry).FirstOrDefault() : DesignSize.AllDimensions.Where(modularContext.ExceedsPlateSize).FirstOrDefault());

            // designMargin is passed unchanged to all three GetModelPressureIndex calls.
            Double designMargin = 0.875;
            // Each array holds Dimension3 through Dimension9 of one selected row in slot order,
            // e.g. testPressures[0] is maxPressures.Dimension3 and testPressures[6] is its
            // Dimension9.
            Double[] testPressures = new Double[7];
            Double[] testTemperatures = new Double[7];
            Double[] memoizePressures = new Double[7];

            testPressures[0] = maxPressures.Dimension3;
            testPressures[1] = maxPressures.Dimension4;
            testPressures[2] = maxPressures.Dimension5;
            testPressures[3] = maxPressures.Dimension6;
            testPressures[4] = maxPressures.Dimension7;
            testPressures[5] = maxPressures.Dimension8;
            testPressures[6] = maxPressures.Dimension9;

            testTemperatures[0] = maxTemperatures.Dimension3;
            testTemperatures[1] = maxTemperatures.Dimension4;
            testTemperatures[2] = maxTemperatures.Dimension5;
            testTemperatures[3] = maxTemperatures.Dimension6;
            testTemperatures[4] = maxTemperatures.Dimension7;
            testTemperatures[5] = maxTemperatures.Dimension8;
            testTemperatures[6] = maxTemperatures.Dimension9;

            memoizePressures[0] = maxPressuresTemperatures.Dimension3;
            memoizePressures[1] = maxPressuresTemperatures.Dimension4;
            memoizePressures[2] = maxPressuresTemperatures.Dimension5;
            memoizePressures[3] = maxPressuresTemperatures.Dimension6;
            memoizePressures[4] = maxPressuresTemperatures.Dimension7;
            memoizePressures[5] = maxPressuresTemperatures.Dimension8;
            memoizePressures[6] = maxPressuresTemperatures.Dimension9;

            // Only the first frame material code is checked: a 316, 316L, 304L or 304 stainless
            // code gives a 316L shell, while any other code or an empty list gives carbon steel.
            if (hxCalcResult.InputData.FrameMatlCode.Count != 0)
            {
                if (hxCalcResult.InputData.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316_SS || hxCalcResult.InputData.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316L_SS || hxCalcResult.InputData.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304L_SS || hxCalcResult.InputData.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304_SS)
                {
                    modularContext.shellMaterial = MetalMatlCodes.m316L_SS;
                }
                else
                {
                    modularContext.shellMaterial = MetalMatlCodes.Carbon_Steel;
                }
            }
            else
            {
                modularContext.shellMaterial = MetalMatlCodes.Carbon_Steel;
            }

            // isCarbonSteel feeds the first design-temperature factor; the third factor is
            // computed with false whatever the shell material is.
            bool isCarbonSteel = modularContext.shellMaterial == MetalMatlCodes.Carbon_Steel;

            // The maximum side temperature is converted to Fahrenheit before each factor lookup,
            // matching the unit passed to ComputeDesignPressure.
            Double unitDesignPressureInDegrees = GetDesignTemperatureFactor(hxCalcResult.InputData.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), isCarbonSteel, true);
            GetDesignTemperatureFactor(hxCalcResult.InputData.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), isCarbonSteel, true);
            Double unitdesignTemperature = GetDesignTemperatureFactor(hxCalcResult.InputData.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), false, true);

            // Dimension2 of each selected row serves as the equivalent pressure for the matching
            // design pressure computation.
            Double equivalentPressure1 = maxPressures.Dimension2;
            Double equivalentPressure2 = maxTemperatures.Dimension2;
            Double equivalentPressure3 = maxPressuresTemperatures.Dimension2;

            int maxPressureListIndex = 0;
            int maxTemperatureListIndex = 0;
            int maxPressureAndTemperatureListIndex = 0;

            // Pressure goes in as psig and temperature as Fahrenheit, with 1 as the last argument.
            // design1Pressure combines maxPressures.Dimension2 with the material-dependent factor;
            // design3Pressure combines the third row's Dimension2 with the factor computed for
            // false.
            Double design1Pressure = ComputeDesignPressure(hxCalcResult.InputData.MaxSidePressure.Convert(PressureType.PoundPerSquareInchGauge), hxCalcResult.InputData.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), equivalentPressure1, unitDesignPressureInDegrees, 1d);
            ComputeDesignPressure(hxCalcResult.InputData.MaxSidePressure.Convert(PressureType.PoundPerSquareInchGauge), hxCalcResult.InputData.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), equivalentPressure2, unitDesignPressureInDegrees, 1d);
            Double design3Pressure = ComputeDesignPressure(hxCalcResult.InputData.MaxSidePressure.Convert(PressureType.PoundPerSquareInchGauge), hxCalcResult.InputData.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), equivalentPressure3, unitdesignTemperature, 1d);

            // Each call takes one seven-value array and an index passed by ref that starts at 0;
            // maxPressureListIndex is the index that sets the pipe schedule next.
            GetModelPressureIndex(design1Pressure, designMargin, testPressures, ref maxPressureListIndex);
            GetModelPressureIndex(design1Pressure, designMargin, testTemperatures, ref maxTemperatureListIndex);
            GetModelPressureIndex(design3Pressure, designMargin, memoizePressures, ref maxPressureAndTemperatureListIndex);

            // Pipe schedule id is 2 when maxPressureListIndex is at most 40, otherwise 4; e.g. an
            // index of 3 gives 2, and an index left at its starting 0 also gives 2.
            modularContext.pipeScheduleId = 0;
            if (maxPressureListIndex <= 40)
            {
                modularContext.pipeScheduleId = 2;
            }
            else
            {
                modularContext.pipeScheduleId = 4;
            }

            // SetPlateOutput returns plate counts for the passes, channels and nozzle locations
            // passed in. MaxLength first takes RtlPlates + OtherPlates, e.g. 80 + 40 = 120, but it
            // is replaced by the shell length map's plate count further down.
            NozzleLayout.PlateCounts modcombL = NozzleLayout.SetPlateOutput(hxCalcResult.ModelComb, input.HotSideIndex,
                noOfPasses, noOfChannels, channelNames, modelControl.SubstituteThetaCode, hasDoubleInlet, hasDoubleOutlet, nozzleLocations, productionLocation);
            modularSPWConstruction.MaxLength = modcombL.RtlPlates + modcombL.OtherPlates;
            modularSPWConstruction.PlateThickness = hxCalcResult.PlateThickness;

            //Get the Plate, which is the core of the SPW construction
            modularContext.modularPlate = dataContext.ModularPlates.Where(buildContext.MatchesPlate).FirstOrDefault();
            // The plate row's part number and description form the first entry in the material
            // list, using the list object created at the start. If no plate matches, modularPlate
            // is null and reading partNo throws.
            modularSPWConstruction.ModularPlate = modularContext.modularPlate;
            PartNoDescriptionList.Add(modularContext.modularPlate.partNo);
            PartNoDescriptionList.Add(modularContext.modularPlate.Description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);
            // PlateMatl comes from the plate row, not from the shell material chosen above.
            modularSPWConstruction.PlateMatl = modularContext.modularPlate.MetalMatlCode;

            //Supermax
            modularContext.modularSupermaxModel = dataContext.ModularSuperMaxModels.Where(buildContext.MatchesSuperMaxModel);
            // The filtered query is kept on modularContext unevaluated; only its first row goes on
            // the model, or null when none match.
            modularSPWConstruction.ModularSuperMaxModel = modularContext.modularSupermaxModel.FirstOrDefault();

            //Get the Pressure Class Code, the modular site works with letter codes
            modularContext.modularPressureClassCode = default(PressureClassCodes);
            // Thresholds are in barg: up to 16 gives P, up to 25 S, up to 40 X and up to 63 Y;
            // e.g. 20 barg falls in S. Above 63 barg the code stays at
            // default(PressureClassCodes).
            if (hxCalcResult.InputData.MaxSidePressure <= new Pressure(PressureType.BarGauge, 16))
                modularContext.modularPressureClassCode = PressureClassCodes.P;
            else if (hxCalcResult.InputData.MaxSidePressure <= new Pressure(PressureType.BarGauge, 25))
                modularContext.modularPressureClassCode = PressureClassCodes.S;
            else if (hxCalcResult.InputData.MaxSidePressure <= new Pressure(PressureType.BarGauge, 40))
                modularContext.modularPressureClassCode = PressureClassCodes.X;
            else if (hxCalcResult.InputData.MaxSidePressure <= new Pressure(PressureType.BarGauge, 63))
                modularContext.modularPressureClassCode = PressureClassCodes.Y;

            // This is kept as a deferred query, so the pressure class predicate sees whatever code
            // is on modularContext when the query is enumerated.
            modularContext.pressureClassCode = dataContext.PressureClassCodes.Where(modularContext.MatchesPressureClass);

            // plateTheta takes a fixed StringTable text for the DPW family, or when the trimmed
            // part of nominalModel before the first hyphen equals another StringTable text.
            // Otherwise it takes the first character of the first channel name on engine side 0.
            // Substring(0, 1) keeps one character and throws on an empty string.
            modularContext.plateTheta = "";
            if (hxCalcResult.ModelComb.Model.FamilyCode.code == (Int32)FamilyCodes.DPW || hxCalcResult.ModelComb.nominalModel.Split('-').First().Trim().Equals(StringTable.GetText2(48099)))
            {
                modularContext.plateTheta = StringTable.GetText2(24548);
            }
            else
            {
                modularContext.plateTheta = engineAnswer.Sides[0].ChannelName[0].First().ToString();
                modularContext.plateTheta = modularContext.plateTheta.Substring(0, 1);
            }

            // Among matching shell-length map rows, the one with the smallest GetPlateCountThird
            // value is chosen; OrderBy is stable, so ties keep table order, and First throws when
            // none match. Its numOfPlates becomes the final MaxLength, which later scales the
            // plate material cost.
            var controlPlateMap = dataContext.ModularShellLengthPlateMap.Where(modularContext.MatchesShellLengthPlateMap);
            modularContext.modularShellLengthPlateMap = controlPlateMap.OrderBy(m => GetPlateCountThird(m)).First();
            modularSPWConstruction.MaxLength = modularContext.modularShellLengthPlateMap.numOfPlates;

            //Get the Shell, which together with the end cover contributes to the body of the HE
            modularContext.modularShell = dataContext.ModularShell.Where(modularContext.MatchesShell).FirstOrDefault();
            // The shell row supplies ShellLength to the unit support, cross member and cost steps,
            // and receives the diameters computed at the end. A missing shell throws when its
            // partNo is read.
            modularSPWConstruction.ModularShell = modularContext.modularShell;

            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularContext.modularShell.partNo);
            PartNoDescriptionList.Add(modularContext.modularShell.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            //Get the CoreClosing
            var modularCore = dataContext.modularCoreClosing.Where(modularContext.MatchesCoreClosingSize).OrderBy(a => GetPassBitMask(a));
            // Core closing rows are sorted by GetPassBitMask: the last row becomes cover one and
            // the first becomes cover two, so a single match fills both. The query is deferred and
            // runs once for Last and again for First.
            modularSPWConstruction.modularCoreCoverOne = modularCore.Last();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.modularCoreCoverOne.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.modularCoreCoverOne.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);
            modularSPWConstruction.modularCoreCoverTwo = modularCore.First();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.modularCoreCoverTwo.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.modularCoreCoverTwo.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            //Get the ClampingPlate
            modularContext.modularClampingPlate = dataContext.modularCoreClosing.Where(modularContext.MatchesCoreClosingMaterial).OrderBy(a => GetPassBitMaskAlt(a));
            // Clamping plates come from the same core closing table, filtered by the material
            // predicate and sorted by GetPassBitMaskAlt. As with the covers, Last gives plate one
            // and First gives plate two. The sorted query stays on modularContext.
            modularSPWConstruction.modularClampingPlateOne = modularContext.modularClampingPlate.Last();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.modularClampingPlateOne.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.modularClampingPlateOne.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            modularSPWConstruction.modularClampingPlateTwo = modularContext.modularClampingPlate.First();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.modularClampingPlateTwo.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.modularClampingPlateTwo.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            //Baffle Shroud
            var modularBaffleShroud = dataContext.ModularBaffleShrouds.Select(a => SelectBaffleShroud(a)).First();
            // The shroud is the first row of the table after mapping through SelectBaffleShroud.
            // No filter is applied, so table order decides, and an empty table makes First throw.
            modularSPWConstruction.ModularBaffleShroud = modularBaffleShroud;

            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularBaffleShroud.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularBaffleShroud.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            //Dead Man Plate
            var modularDeadManPlate = dataContext.ModularDeadManPlate.Where(modularContext.MatchesDeadManPlate);
            // The first matching dead man plate must exist, because its partNo is read for the
            // material list.
            modularSPWConstruction.ModularDeadManPlate = modularDeadManPlate.FirstOrDefault();

            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularDeadManPlate.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularDeadManPlate.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            //Get the Plate Connection
            modularContext.engineeringStandardId = hxCalcResult.InputData.EngineeringStandard.engineeringStandardId == 5 ? 15 : hxCalcResult.InputData.EngineeringStandard.engineeringStandardId;
            modularContext.modularPlateConnection = dataContext.ModularEndConnection.Where(modularContext.MatchesEndConnectionPart).FirstOrDefault();

            modularContext.modularShellConnection = dataContext.ModularEndConnection.Where(modularContext.MatchesEndConnection).FirstOrDefault();

            //Plate and Shell fittings
            var unitOfPlateFitting = dataContext.ModularFittings.Where(modularContext.MatchesFittingsInlet).FirstOrDefault();

            // The plate fitting and plate thread fitting stay local rather than on the model. They
            // may be null, and each is attached to plate-side nozzles only when found.
            var unitOfPlateThreadFitting = dataContext.ModularFittings.Where(modularContext.MatchesFittingsDescription).FirstOrDefault();

            // These are all fittings passing the pipe schedule predicate, with repeats removed by
            // Distinct under ModularFittings equality. Each one is priced later as a material
            // adder.
            List<ModularFittings> modularPlateReducerList = dataContext.ModularFittings.Where(modularContext.MatchesFittingsPipeSchedule).Distinct().ToList();
            if (modularPlateReducerList != null)
                modularSPWConstruction.plateReducerList = modularPlateReducerList;

            // The shell fitting is kept on modularContext; besides being attached to shell-side
            // nozzles, its presence gates labor sequence 320.
            modularContext.modularShellFitting = dataContext.ModularFittings.Where(modularContext.MatchesFittingsOutlet).FirstOrDefault();

            var unitOfShellThreadFitting = dataContext.ModularFittings.Where(modularContext.MatchesFittingsDescriptionShell).FirstOrDefault();

            // Shell reducers are gathered the same way as plate reducers and are priced later as
            // adders.
            List<ModularFittings> modularShellReducerList = dataContext.ModularFittings.Where(modularContext.MatchesFittingsShellConnection).Distinct().ToList();
            if (modularShellReducerList != null)
                modularSPWConstruction.ShellReducerList = modularShellReducerList;

            // End covers are sorted by GetPortDiameterId: Last becomes cover one and First becomes
            // cover two, the same row when only one matches; an empty match throws.
            var endCoverList = dataContext.ModularEndCover.Where(modularContext.MatchesEndCover).OrderBy(db => GetPortDiameterId(db));

            modularSPWConstruction.ModularEndCoverOne = endCoverList.Last();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularEndCoverOne.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularEndCoverOne.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            modularSPWConstruction.ModularEndCoverTwo = endCoverList.First();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularEndCoverTwo.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularEndCoverTwo.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            modularContext.modularFlowControl = dataContext.ModularFlowControl.Where(modularContext.MatchesFlowControl);
            // Flow control is listed for costing, so a missing row throws when its partNo is read.
            modularSPWConstruction.ModularFlowControl = modularContext.modularFlowControl.FirstOrDefault();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularFlowControl.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularFlowControl.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            // The four diverter kinds are each set to their first match or to null. They are not
            // put in either part list, so their cost is not part of the totals computed here.
            var divertersLower = dataContext.ModularFlowDiverterlower.Where(modularContext.MatchesFlowDiverterLower);
            modularSPWConstruction.ModularFlowDiverterlower = divertersLower.FirstOrDefault();
            var divertersUpper = dataContext.ModularFlowDiverterUpper.Where(modularContext.MatchesFlowDiverterUpper);
            modularSPWConstruction.ModularFlowDiverterUpper = divertersUpper.FirstOrDefault();
            var divertersSingle = dataContext.ModularFlowDiverterSingle.Where(modularContext.MatchesFlowDiverterSingle);
            modularSPWConstruction.ModularFlowDiverterSingle = divertersSingle.FirstOrDefault();
            var divertersSymmetrical = dataContext.ModularFlowDiverterSymetrical.Where(modularContext.MatchesFlowDiverterSymmetrical);
            modularSPWConstruction.ModularFlowDiverterSymetrical = divertersSymmetrical.FirstOrDefault();

            //Get the correct leg bracket
            IEnumerable<modularLegBracket> legBracket;
            // A shell material codeId of 2 selects the default leg bracket predicate, and any
            // other value selects the material-specific one. The chosen bracket must exist, since
            // its partNo is read.
            if (modularContext.modularShell.ShellMaterial.codeId == 2)
                legBracket = dataContext.modularLegBracket.Where(modularContext.MatchesLegBracketDefault);
            else
                legBracket = dataContext.modularLegBracket.Where(modularContext.MatchesLegBracketMaterial);
            modularSPWConstruction.modularLegBracket = legBracket.FirstOrDefault();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.modularLegBracket.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.modularLegBracket.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            ModularLug varyingLug = new ModularLug();
            // Models 17, 30, 40 and 55 take the MatchesLug row with the lowest GetLugPartNo; other
            // models take the MatchesHingeLug row with the highest GetLugPartNoAlt. Both branches
            // throw when no row matches, so the empty ModularLug created above is replaced
            // whenever this step succeeds.
            if (hxCalcResult.ModelComb.Model.model == 17 || hxCalcResult.ModelComb.Model.model == 30 || hxCalcResult.ModelComb.Model.model == 40 || hxCalcResult.ModelComb.Model.model == 55)
            {
                var lug = dataContext.ModularLug.Where(modularContext.MatchesLug);
                var unitOfLug = lug.OrderBy(db => GetLugPartNo(db)).First();
                varyingLug = unitOfLug;
            }
            else
            {
                var lug = dataContext.ModularLug.Where(modularContext.MatchesHingeLug);
                var unitOfLug = lug.OrderBy(db => GetLugPartNoAlt(db)).Last();
                varyingLug = unitOfLug;
            }
            modularSPWConstruction.ModularLug = varyingLug;
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularLug.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularLug.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            // The reinforcement pad is attached only to shell-side nozzles in the nozzle loop, and
            // those nozzles then drive labor sequence 230.
            modularContext.modularReinforcementPad = dataContext.ModularReinforcementPad.Where(modularContext.MatchesReinforcementPad).FirstOrDefault();

            //Tie Rod
            modularContext.modularTieRodAssy = dataContext.ModularTieRodAssy.Where(modularContext.MatchesTieRodAssy);
            // The tie rod assembly is optional. Only when one is found is it listed for costing,
            // and only then are the tie rod and washer looked up; the rod and washer themselves
            // are not listed for costing.
            modularSPWConstruction.ModularTieRodAssy = modularContext.modularTieRodAssy.FirstOrDefault();
            if (modularSPWConstruction.ModularTieRodAssy != null)
            {
                PartNoDescriptionList = new List<string>();
                PartNoDescriptionList.Add(modularSPWConstruction.ModularTieRodAssy.partNo);
                PartNoDescriptionList.Add(modularSPWConstruction.ModularTieRodAssy.description);
                PartNoDescriptionMatList.Add(PartNoDescriptionList);
            }

            if (modularSPWConstruction.ModularTieRodAssy != null)
            {
                var modularTieRod = dataContext.ModularTieRod.Where(modularContext.MatchesTieRod);
                modularSPWConstruction.ModularTieRod = modularTieRod.FirstOrDefault();

                var modularTieRodWasher = dataContext.ModularTieRodWasher.Where(modularContext.MatchesTieRodWasher);
                modularSPWConstruction.ModularTieRodWasher = modularTieRodWasher.FirstOrDefault();
            }

            //Unit Support changes die to changes in Shell length
            var UnitSupport = dataContext.ModularUnitSupport.Where(modularContext.MatchesUnitSupport);
            // Both supports start as new empty objects. Each matching row is sorted by the last
            // character of the last hyphen-separated segment of its part number: '1' fills support
            // one, '2' fills support two, and other endings are ignored. A later row with the same
            // ending overwrites an earlier one. A part number that is empty or ends in a hyphen
            // makes Last throw.
            var modularUnitSupport1 = new ModularUnitSupport();
            var modularUnitSupport2 = new ModularUnitSupport();

            foreach (ModularUnitSupport unitSupport in UnitSupport)
            {
                if (unitSupport.partNo.Split('-').Last().ToCharArray().Last().Equals('1'))
                    modularUnitSupport1 = unitSupport;
                else if (unitSupport.partNo.Split('-').Last().ToCharArray().Last().Equals('2'))
                    modularUnitSupport2 = unitSupport;
            }

            // Shells longer than 510 mm use support one; others, including exactly 510 mm, use
            // support two. If no row filled that slot, the empty placeholder is queued as it is.
            // The support goes to the fitting list, so it is priced as a material adder rather
            // than inside the unit price.
            if (modularContext.modularShell.ShellLength.length > new Length(LengthType.MilliMeter, 510))
                modularSPWConstruction.ModularUnitSupport = modularUnitSupport1;
            else
                modularSPWConstruction.ModularUnitSupport = modularUnitSupport2;

            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularUnitSupport.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularUnitSupport.description);
            PartNoDescriptionFitList.Add(PartNoDescriptionList);

            //if there is a cross member, show it
            if (modularSPWConstruction.ModularUnitSupport != null && modularSPWConstruction.ModularUnitSupport.ModularUnitSupportCrossMember != null)
            {
                // CrossMemberFilter holds both contexts and the reduced length used by its
                // ExceedsCrossMemberLength predicate.
                CrossMemberFilter crossMemberFilter = new CrossMemberFilter();
                crossMemberFilter.filters = modularContext;
                crossMemberFilter.context = buildContext;
                Length constraintLength = new Length();
                if (hxCalcResult.ModelComb.Model.model == 17 || hxCalcResult.ModelComb.Model.model == 30 || hxCalcResult.ModelComb.Model.model == 40)
                {
                    constraintLength = new Length(LengthType.MilliMeter, 80);
                }
                else
                {
                    constraintLength = new Length(LengthType.MilliMeter, 105);
                }
                // The usable length is the shell length minus twice the end allowance. Example: a
                // 600 mm shell on model 30 gives 600 − 2 × 80 = 440 mm; on model 55 it gives 600 −
                // 2 × 105 = 390 mm.
                crossMemberFilter.lengthConverter = new Length(LengthType.MilliMeter, modularContext.modularShell.ShellLength.length.Convert(LengthType.MilliMeter) - (2 * constraintLength.Convert(LengthType.MilliMeter)));

                var unitOfUnitSupportCrossMember = dataContext.ModularUnitSupportCrossMember.Where(crossMemberFilter.ExceedsCrossMemberLength);
                modularSPWConstruction.ModularUnitSupportCrossMember = unitOfUnitSupportCrossMember.FirstOrDefault();
            }

            // Brace, comb and rope are stored on the model only and are not priced here.
            var modularUnitSupportBrace = dataContext.ModularUnitSupportBrace.Where(modularContext.MatchesUnitSupportBrace);
            modularSPWConstruction.ModularUnitSupportBrace = modularUnitSupportBrace.FirstOrDefault();

            modularContext.modularBypassPrevention = dataContext.ModularBypassPrevention.Where(modularContext.MatchesBypassPrevention);
            // Bypass prevention is listed for costing, so it must match; a null row throws when
            // its partNo is read.
            modularSPWConstruction.ModularBypassPrevention = modularContext.modularBypassPrevention.FirstOrDefault();
            PartNoDescriptionList = new List<string>();
            PartNoDescriptionList.Add(modularSPWConstruction.ModularBypassPrevention.partNo);
            PartNoDescriptionList.Add(modularSPWConstruction.ModularBypassPrevention.description);
            PartNoDescriptionMatList.Add(PartNoDescriptionList);

            var modularComb = dataContext.ModularComb.Where(modularContext.MatchesModularComb);
            modularSPWConstruction.ModularComb = modularComb.FirstOrDefault();

            var modularRope = dataContext.ModularRope.Where(modularContext.MatchesRope);
            modularSPWConstruction.ModularRope = modularRope.FirstOrDefault();

            // isHotSide[i] is true when channel i's first name ends with the same StringTable text
            // tested for channel1IsChannelA. isHotSide1 refers to the same array rather than a
            // copy.
            Boolean[] isHotSide = new bool[2];
            isHotSide[0] = channelNames[0][0].EndsWith(StringTable.GetText2(10202));
            isHotSide[1] = channelNames[1][0].EndsWith(StringTable.GetText2(10202));

            Boolean[] isHotSide1 = isHotSide;
            Boolean[] isCriticalFlow = new Boolean[2];
            // ClassifyFlowArrangement runs on the specification before HotSideIndex, HotSide,
            // ComplementSideIndex and FlowDirectionFluid are read below.
            input.ClassifyFlowArrangement();
            Fluids.Fluid channel1CurrentFluid = input.Sides[input.HotSideIndex].Fluid;
            // Only the hot side's entry is computed, and the complement stays false. It is true
            // when inlet and outlet vapor quality, both converted to mass fraction with the hot
            // side fluid, differ and neither value is open; e.g. a set inlet of 1.0 and a set
            // outlet of 0.0 gives true.
            isCriticalFlow[input.HotSideIndex] = engineAnswer.Sides[input.HotSideIndex].InletVaporQuality.Convert(VaporFractionType.Mass, channel1CurrentFluid) != engineAnswer.Sides[input.HotSideIndex].OutletVaporQuality.Convert(VaporFractionType.Mass, channel1CurrentFluid)
                && (!engineAnswer.Sides[input.HotSideIndex].OutletVaporQuality.IsValueOpen && !engineAnswer.Sides[input.HotSideIndex].InletVaporQuality.IsValueOpen);
            // The map is built from the hot side, the per-channel flags, the total passes per side
            // (e.g. passes {2, 1} sum to 3) and the flow direction fluid. Assigning it to the
            // parameter replaces only the local reference, and GetNozzles receives the new map.
            nozzleLocations = NozzleLayout.BuildNozzleMap(input.HotSide, isHotSide1, isCriticalFlow, noOfPasses[input.HotSideIndex].Sum(), noOfPasses[input.ComplementSideIndex].Sum(), input.FlowDirectionFluid);
            modularSPWConstruction.NozzleList.AddRange(GetNozzles(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, nozzleLocations, channelNames));

            // Each nozzle is assigned a side by comparing its fluid's side index with inletIndex:
            // cold nozzles test ComplementSideIndex and hot nozzles test HotSideIndex. A match
            // attaches the plate connection and fittings, otherwise the shell connection, fitting,
            // pad and thread fitting. Each attached part is queued once per nozzle, so two nozzles
            // on one side list and price the same connection twice. Nozzles with any other
            // NozzleFlow get nothing.
            foreach (Nozzle2 plateConnection in modularSPWConstruction.NozzleList)
            {
                if (plateConnection.NozzleFlow == NozzleFlow.ColdInlet || plateConnection.NozzleFlow == NozzleFlow.ColdOutlet)
                {
                    if (input.ComplementSideIndex == modularContext.inletIndex)
                    {
                        if (modularContext.modularPlateConnection != null)
                        {
                            plateConnection.mfPlateConnection = modularContext.modularPlateConnection.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularPlateConnection.partNo);
                            PartNoDescriptionList.Add(modularContext.modularPlateConnection.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }

                        if (unitOfPlateFitting != null)
                        {
                            plateConnection.mfPlateFitting = unitOfPlateFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(unitOfPlateFitting.partNo);
                            PartNoDescriptionList.Add(unitOfPlateFitting.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }

                        if (unitOfPlateThreadFitting != null)
                        {
                            plateConnection.mfPlateThreadFitting = unitOfPlateThreadFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(unitOfPlateThreadFitting.partNo);
                            // Thread fittings go to the fitting list with a StringTable text
                            // appended to the description, and that extended text later becomes
                            // the adder's label.
                            PartNoDescriptionList.Add(unitOfPlateThreadFitting.description + StringTable.GetText2(87409));
                            PartNoDescriptionFitList.Add(PartNoDescriptionList);
                        }
                    }
                    else
                    {
                        if (modularContext.modularShellConnection != null)
                        {
                            // In the shell branch, mfPlateConnection and mfPlateFitting hold the
                            // shell connection and shell fitting part numbers, because the nozzle
                            // has one set of fields for either side.
                            plateConnection.mfPlateConnection = modularContext.modularShellConnection.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularShellConnection.partNo);
                            PartNoDescriptionList.Add(modularContext.modularShellConnection.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }

                        if (modularContext.modularShellFitting != null)
                        {
                            plateConnection.mfPlateFitting = modularContext.modularShellFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularShellFitting.partNo);
                            PartNoDescriptionList.Add(modularContext.modularShellFitting.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }
                        if (modularContext.modularReinforcementPad != null)
                        {
                            // Setting mfReinforcementPad here is what makes this nozzle count in
                            // labor sequence 230.
                            plateConnection.mfReinforcementPad = modularContext.modularReinforcementPad.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularReinforcementPad.partNo);
                            PartNoDescriptionList.Add(modularContext.modularReinforcementPad.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }
                        if (unitOfShellThreadFitting != null)
                        {
                            plateConnection.mfPlateThreadFitting = unitOfShellThreadFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(unitOfShellThreadFitting.partNo);
                            PartNoDescriptionList.Add(unitOfShellThreadFitting.description + StringTable.GetText2(23839));
                            PartNoDescriptionFitList.Add(PartNoDescriptionList);
                        }
                    }
                }
                else if (plateConnection.NozzleFlow == NozzleFlow.HotInlet || plateConnection.NozzleFlow == NozzleFlow.HotOutlet)
                {
                    // Hot nozzles follow the same plate-or-shell split, tested with HotSideIndex.
                    if (input.HotSideIndex == modularContext.inletIndex)
                    {
                        if (modularContext.modularPlateConnection != null)
                        {
                            plateConnection.mfPlateConnection = modularContext.modularPlateConnection.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularPlateConnection.partNo);
                            PartNoDescriptionList.Add(modularContext.modularPlateConnection.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }

                        if (unitOfPlateFitting != null)
                        {
                            plateConnection.mfPlateFitting = unitOfPlateFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(unitOfPlateFitting.partNo);
                            PartNoDescriptionList.Add(unitOfPlateFitting.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }

                        if (unitOfPlateThreadFitting != null)
                        {
                            plateConnection.mfPlateThreadFitting = unitOfPlateThreadFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(unitOfPlateThreadFitting.partNo);
                            PartNoDescriptionList.Add(unitOfPlateThreadFitting.description + StringTable.GetText2(87409));
                            PartNoDescriptionFitList.Add(PartNoDescriptionList);
                        }
                    }
                    else
                    {
                        if (modularContext.modularShellConnection != null)
                        {
                            plateConnection.mfPlateConnection = modularContext.modularShellConnection.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularShellConnection.partNo);
                            PartNoDescriptionList.Add(modularContext.modularShellConnection.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }

                        if (modularContext.modularShellFitting != null)
                        {
                            plateConnection.mfPlateFitting = modularContext.modularShellFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularShellFitting.partNo);
                            PartNoDescriptionList.Add(modularContext.modularShellFitting.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }
                        if (modularContext.modularReinforcementPad != null)
                        {
                            plateConnection.mfReinforcementPad = modularContext.modularReinforcementPad.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(modularContext.modularReinforcementPad.partNo);
                            PartNoDescriptionList.Add(modularContext.modularReinforcementPad.description);
                            PartNoDescriptionMatList.Add(PartNoDescriptionList);
                        }

                        if (unitOfShellThreadFitting != null)
                        {
                            plateConnection.mfPlateThreadFitting = unitOfShellThreadFitting.partNo;
                            PartNoDescriptionList = new List<string>();
                            PartNoDescriptionList.Add(unitOfShellThreadFitting.partNo);
                            PartNoDescriptionList.Add(unitOfShellThreadFitting.description + StringTable.GetText2(23839));
                            PartNoDescriptionFitList.Add(PartNoDescriptionList);
                        }
                    }
                }
            }

            // Diameters are in millimetres: inside is plate diameter + 2 × annularSpacing, and
            // outside adds 2 × shell thickness as well. Example: a 300 mm plate, spacing 5 and
            // thickness 3 give 310 mm inside and 316 mm outside. annularSpacing is added
            // unconverted, so it is taken as millimetres.
            modularSPWConstruction.ModularShell.InsideDiameter = new Length(LengthType.MilliMeter, modularSPWConstruction.ModularShell.PlateDiameter.diameter.Convert(LengthType.MilliMeter) + (2 * modularSPWConstruction.ModularShell.annularSpacing));
            modularSPWConstruction.ModularShell.OutsideDiameter = new Length(LengthType.MilliMeter, modularSPWConstruction.ModularShell.PlateDiameter.diameter.Convert(LengthType.MilliMeter) + (2 * (modularSPWConstruction.ModularShell.annularSpacing + modularSPWConstruction.ModularShell.ShellThickness.thickness.Convert(LengthType.MilliMeter))));

            // laborOperations and cost map each computed price to its source row, while uop maps
            // each adder price to a description. Dictionary.Add throws when the key is already
            // present, and that ends in the catch.
            Dictionary<Pricing2, ModularSPWLaborTime> laborOperations = new Dictionary<Pricing2, ModularSPWLaborTime>();
            Dictionary<Pricing2, ModularSPWMaterialCost> cost = new Dictionary<Pricing2, ModularSPWMaterialCost>();
            Dictionary<Pricing2, String> uop = new Dictionary<Pricing2, String>();
            Pricing unitOfTotalMaterialCost = new Pricing();
            // The process sequences are the distinct GetLaborSequence values of labor rows
            // matching the context, and each value drives one pass of the loop below.
            var processEnumList = dataContext.ModularSPWLaborTime.Where(modularContext.MatchesLaborTime).Select(db => GetLaborSequence(db)).Distinct();
            Pricing unitOfLaborCost = new Pricing();
            Pricing laborCostUOP;

            // Labor cost by each process
            FilterState filterState = new FilterState();
            // One FilterState is reused for every process; only Sequence changes between passes,
            // and each rate filter holds it as Matcher.
            filterState.Context = modularContext;
            filterState.context = buildContext;
            foreach (Int32 process in processEnumList)
            {
                filterState.Sequence = process;
                laborCostUOP = new Pricing();
                // Each branch prices an operation the same way: the labor row's run time plus
                // setup time, times the matched labor rate, after setting the rate's divisor.
                // PartID 39 or 40 sets the divisor to (CachedFactor − 1) / CachedFactor, e.g. 4
                // gives 0.75; any other PartID sets 0.60. The price is added to unitOfLaborCost
                // and stored against the labor row.
                if (filterState.Sequence == 200)
                {
                    // Sequence 200 adds one plate fitting operation per nozzle at M1 to M4. The
                    // nozzle is not passed to the filters, so the same lookup repeats; e.g. three
                    // such nozzles add its cost three times. Nozzles at other locations add
                    // nothing.
                    foreach (Nozzle2 plateConnection in modularSPWConstruction.NozzleList)
                    {
                        FirstWorkCenterRateFilter rateFilter = new FirstWorkCenterRateFilter();
                        rateFilter.Matcher = filterState;
                        rateFilter.Context = modularContext;
                        rateFilter.Source = buildContext;
                        if (plateConnection.NozzleLocation == NozzleLocation.M1 || plateConnection.NozzleLocation == NozzleLocation.M2 || plateConnection.NozzleLocation == NozzleLocation.M3 || plateConnection.NozzleLocation == NozzleLocation.M4)
                        {
                            rateFilter.laborOp = dataContext.ModularSPWLaborTime.Where(filterState.MatchesPlateFittingSequence).FirstOrDefault();
                            if (rateFilter.laborOp != null)
                            {
                                var unitOfRate = dataContext.ArternLaborRate.Where(rateFilter.MatchesWorkCenter).FirstOrDefault();
                                if (unitOfRate != null)
                                {
                                    if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                                        unitOfRate.divisor = (CachedFactor - 1d) / CachedFactor;
                                    else
                                        unitOfRate.divisor = 0.60;

                                    laborCostUOP = (rateFilter.laborOp.runTime + rateFilter.laborOp.setUpTime) * (Pricing)(CostDetail)unitOfRate;
                                    unitOfLaborCost = laborCostUOP + unitOfLaborCost;
                                    laborOperations.Add(laborCostUOP, rateFilter.laborOp);
                                }
                            }
                        }
                    }
                }
                else if (filterState.Sequence == 320)
                {
                    // Sequence 320 runs only when a shell fitting was found. It then adds one
                    // operation matched on plate fitting thickness for each nozzle at M1 to M4.
                    if (modularContext.modularShellFitting != null)
                    {
                        foreach (Nozzle2 plateConnection in modularSPWConstruction.NozzleList)
                        {
                            SecondWorkCenterRateFilter rateFilter = new SecondWorkCenterRateFilter();
                            rateFilter.Matcher = filterState;
                            rateFilter.Context = modularContext;
                            rateFilter.Source = buildContext;
                            if (plateConnection.NozzleLocation == NozzleLocation.M1 || plateConnection.NozzleLocation == NozzleLocation.M2 || plateConnection.NozzleLocation == NozzleLocation.M3 || plateConnection.NozzleLocation == NozzleLocation.M4)
                            {
                                rateFilter.laborOp = dataContext.ModularSPWLaborTime.Where(filterState.MatchesPlateFittingThicknessSequence).FirstOrDefault();
                                if (rateFilter.laborOp != null)
                                {
                                    var unitOfRate = dataContext.ArternLaborRate.Where(rateFilter.MatchesWorkCenter).FirstOrDefault();
                                    if (unitOfRate != null)
                                    {
                                        if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                                            unitOfRate.divisor = (CachedFactor - 1d) / CachedFactor;
                                        else
                                            unitOfRate.divisor = 0.60;
                                        laborCostUOP = (rateFilter.laborOp.runTime + rateFilter.laborOp.setUpTime) * (Pricing)(CostDetail)unitOfRate;
                                        unitOfLaborCost = laborCostUOP + unitOfLaborCost;
                                        laborOperations.Add(laborCostUOP, rateFilter.laborOp);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (filterState.Sequence == 220)
                {
                    // Sequence 220 adds one shell fitting operation for each nozzle at M1 to M4,
                    // in the same per-nozzle way as sequence 200.
                    foreach (Nozzle2 plateConnection in modularSPWConstruction.NozzleList)
                    {
                        ShellLaborContext rateFilter = new ShellLaborContext();
                        rateFilter.Matcher = filterState;
                        rateFilter.Context = modularContext;
                        rateFilter.Source = buildContext;
                        if (plateConnection.NozzleLocation == NozzleLocation.M1 || plateConnection.NozzleLocation == NozzleLocation.M2 || plateConnection.NozzleLocation == NozzleLocation.M3 || plateConnection.NozzleLocation == NozzleLocation.M4)
                        {
                            rateFilter.laborOp = dataContext.ModularSPWLaborTime.Where(filterState.MatchesShellFittingSequence).FirstOrDefault();
                            if (rateFilter.laborOp != null)
                            {
                                var unitOfRate = dataContext.ArternLaborRate.Where(rateFilter.MatchesWorkCenter).FirstOrDefault();
                                if (unitOfRate != null)
                                {
                                    if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                                        unitOfRate.divisor = (CachedFactor - 1d) / CachedFactor;
                                    else
                                        unitOfRate.divisor = 0.60;
                                    laborCostUOP = (rateFilter.laborOp.runTime + rateFilter.laborOp.setUpTime) * (Pricing)(CostDetail)unitOfRate;
                                    unitOfLaborCost = laborCostUOP + unitOfLaborCost;
                                    laborOperations.Add(laborCostUOP, rateFilter.laborOp);
                                }
                            }
                        }
                    }
                }
                else if (filterState.Sequence == 270 || filterState.Sequence == 260)
                {
                    // Sequences 260 and 270 each price one shell operation, independent of the
                    // nozzles.
                    FourthWorkCenterRateFilter rateFilter = new FourthWorkCenterRateFilter();
                    rateFilter.Matcher = filterState;
                    rateFilter.Context = modularContext;
                    rateFilter.Source = buildContext;
                    rateFilter.laborOp = dataContext.ModularSPWLaborTime.Where(filterState.MatchesShellSequence).FirstOrDefault();
                    if (rateFilter.laborOp != null)
                    {
                        var unitOfRate = dataContext.ArternLaborRate.Where(rateFilter.MatchesWorkCenter).FirstOrDefault();
                        if (unitOfRate != null)
                        {
                            if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                                unitOfRate.divisor = (CachedFactor - 1d) / CachedFactor;
                            else
                                unitOfRate.divisor = 0.60;
                            laborCostUOP = (rateFilter.laborOp.runTime + rateFilter.laborOp.setUpTime) * (Pricing)(CostDetail)unitOfRate;
                            unitOfLaborCost = laborCostUOP + unitOfLaborCost;
                            laborOperations.Add(laborCostUOP, rateFilter.laborOp);
                        }
                    }
                }
                else if (filterState.Sequence == 125)
                {
                    // Sequence 125 prices one operation matched on plate thickness, independent of
                    // the nozzles.
                    BracketLaborContext rateFilter = new BracketLaborContext();
                    rateFilter.Matcher = filterState;
                    rateFilter.Context = modularContext;
                    rateFilter.Source = buildContext;
                    rateFilter.laborOp = dataContext.ModularSPWLaborTime.Where(filterState.MatchesPlateThicknessSequence).FirstOrDefault();
                    if (rateFilter.laborOp != null)
                    {
                        var unitOfRate = dataContext.ArternLaborRate.Where(rateFilter.MatchesWorkCenter).FirstOrDefault();
                        if (unitOfRate != null)
                        {
                            if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                                unitOfRate.divisor = (CachedFactor - 1d) / CachedFactor;
                            else
                                unitOfRate.divisor = 0.60;
                            laborCostUOP = (rateFilter.laborOp.runTime + rateFilter.laborOp.setUpTime) * (Pricing)(CostDetail)unitOfRate;
                            unitOfLaborCost = laborCostUOP + unitOfLaborCost;
                            laborOperations.Add(laborCostUOP, rateFilter.laborOp);
                        }
                    }
                }
                else if (filterState.Sequence == 230)
                {
                    // Sequence 230 adds one operation per nozzle carrying a reinforcement pad, so
                    // only shell-side nozzles with a pad count.
                    foreach (Nozzle2 plateConnection in modularSPWConstruction.NozzleList)
                    {
                        PadLaborContext rateFilter = new PadLaborContext();
                        rateFilter.Matcher = filterState;
                        rateFilter.Context = modularContext;
                        rateFilter.Source = buildContext;
                        if (plateConnection.mfReinforcementPad != null)
                        {
                            rateFilter.laborOp = dataContext.ModularSPWLaborTime.Where(filterState.MatchesReinforcementPadSequence).FirstOrDefault();
                            if (rateFilter.laborOp != null)
                            {
                                var unitOfRate = dataContext.ArternLaborRate.Where(rateFilter.MatchesWorkCenter).FirstOrDefault();
                                if (unitOfRate != null)
                                {
                                    if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                                        unitOfRate.divisor = (CachedFactor - 1d) / CachedFactor;
                                    else
                                        unitOfRate.divisor = 0.60;
                                    laborCostUOP = (rateFilter.laborOp.runTime + rateFilter.laborOp.setUpTime) * (Pricing)(CostDetail)unitOfRate;
                                    unitOfLaborCost = laborCostUOP + unitOfLaborCost;
                                    laborOperations.Add(laborCostUOP, rateFilter.laborOp);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other sequence prices one plate operation. Unlike the branches above, a
                    // labor row without a matching rate is still recorded against a new, empty
                    // Pricing so it appears in the breakdown, and nothing is added to the labor
                    // total.
                    FallbackLaborContext rateFilter = new FallbackLaborContext();
                    rateFilter.Matcher = filterState;
                    rateFilter.Context = modularContext;
                    rateFilter.Source = buildContext;
                    rateFilter.laborOp = dataContext.ModularSPWLaborTime.Where(filterState.MatchesPlateSequence).FirstOrDefault();
                    if (rateFilter.laborOp != null)
                    {
                        var unitOfRate = dataContext.ArternLaborRate.Where(rateFilter.MatchesWorkCenter).FirstOrDefault();

                        if (unitOfRate == null)
                        {
                            laborOperations.Add(new Pricing(), rateFilter.laborOp);
                        }
                        else
                        {
                            if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                                unitOfRate.divisor = (CachedFactor - 1d) / CachedFactor;
                            else
                                unitOfRate.divisor = 0.60;
                            laborCostUOP = (rateFilter.laborOp.runTime + rateFilter.laborOp.setUpTime) * (Pricing)(CostDetail)unitOfRate;
                            unitOfLaborCost = laborCostUOP + unitOfLaborCost;
                            laborOperations.Add(laborCostUOP, rateFilter.laborOp);
                        }
                    }
                }
            }

            //Cost
            List<List<String>> missingFittingsOrParts = new List<List<String>>();
            // Each queued pair of part number and description is looked up in the material cost
            // table. Pairs with no row are gathered in missingFittingsOrParts, which becomes the
            // breakdown's ExtraCostRows.
            FirstPartNumberMatcher partNumberMatcher = new FirstPartNumberMatcher();
            partNumberMatcher.Context = modularContext;
            partNumberMatcher.Source = buildContext;
            foreach (List<String> testlist in PartNoDescriptionMatList)
            {
                partNumberMatcher.PartNumbers = testlist;
                var unitOfMaterialProcess = dataContext.ModularSPWMaterialCost.Where(partNumberMatcher.MatchesPartNumber).FirstOrDefault();

                if (unitOfMaterialProcess == null)
                {
                    missingFittingsOrParts.Add(testlist);
                }
                else
                {
                    // The divisor rule is the same as for labor rates: (CachedFactor − 1) /
                    // CachedFactor for PartID 39 or 40, otherwise 0.60.
                    if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                        unitOfMaterialProcess.divisor = (CachedFactor - 1d) / CachedFactor;
                    else
                        unitOfMaterialProcess.divisor = 0.60;

                    // A part number equal to one StringTable text is priced per metre of shell,
                    // twice; e.g. a 0.8 m shell gives 1.6 × the row's price.
                    if (testlist[0].Trim() == StringTable.GetText2(87412))
                    {
                        unitOfTotalMaterialCost = (Pricing)(CostDetail)unitOfMaterialProcess * modularContext.modularShell.ShellLength.length.Convert(LengthType.Meter) * 2d + unitOfTotalMaterialCost;
                        cost.Add((Pricing)(CostDetail)unitOfMaterialProcess * modularContext.modularShell.ShellLength.length.Convert(LengthType.Meter) * 2d, unitOfMaterialProcess);
                    }
                    else if (testlist[0].Trim().StartsWith(StringTable.GetText2(81801)))
                    {
                        // Part numbers starting with another text are priced by plate count: the
                        // price is multiplied by MaxLength and then divided by the plate row's
                        // NoOfPlates, both cast to double. For example, MaxLength 120 and
                        // NoOfPlates 40 give 3 × the price.
                        unitOfTotalMaterialCost = (Pricing)(CostDetail)unitOfMaterialProcess * (double)modularSPWConstruction.MaxLength / (double)modularContext.modularPlate.NoOfPlates + unitOfTotalMaterialCost;
                        cost.Add((Pricing)(CostDetail)unitOfMaterialProcess * (double)modularSPWConstruction.MaxLength / (double)modularContext.modularPlate.NoOfPlates, unitOfMaterialProcess);
                    }
                    else
                    {
                        // Every other part is priced once at the row's price.
                        unitOfTotalMaterialCost = (Pricing)(CostDetail)unitOfMaterialProcess + unitOfTotalMaterialCost;
                        cost.Add((Pricing)(CostDetail)unitOfMaterialProcess, unitOfMaterialProcess);
                    }
                }
            }

            // Fitting list items, the unit support and the thread fittings, become material adders
            // in uop. Each is keyed by its price and labelled with the trimmed queued description.
            // They do not enter the unit price; unmatched items are gathered separately.
            List<List<String>> partNotFoundList = new List<List<String>>();
            FlangeContext flangeContext = new FlangeContext();
            flangeContext.Context = modularContext;
            flangeContext.Source = buildContext;
            foreach (List<String> list in PartNoDescriptionFitList)
            {
                flangeContext.PartNumbers = list;
                var unitOfMaterial = dataContext.ModularSPWMaterialCost.Where(flangeContext.MatchesPartNumber).FirstOrDefault();
                if (unitOfMaterial == null)
                {
                    partNotFoundList.Add(list);
                }
                else
                {
                    if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                        unitOfMaterial.divisor = (CachedFactor - 1d) / CachedFactor;
                    else
                        unitOfMaterial.divisor = 0.60;
                    unitOfMaterial.Description = list[1].Trim();
                    uop.Add((Pricing)(CostDetail)unitOfMaterial, unitOfMaterial.Description);
                }
            }

            // Plate reducers are priced as adders too and labelled with the reducer's own
            // description. A reducer with no cost row is skipped without being recorded.
            ReducerPartFilter plateReducerFilter = new ReducerPartFilter();
            plateReducerFilter.Context = modularContext;
            plateReducerFilter.Source = buildContext;
            foreach (ModularFittings reducer in modularPlateReducerList)
            {
                plateReducerFilter.reducer = reducer;
                var unitOfMaterial = dataContext.ModularSPWMaterialCost.Where(plateReducerFilter.MatchesReducerPart).FirstOrDefault();
                if (unitOfMaterial != null)
                {
                    if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                        unitOfMaterial.divisor = (CachedFactor - 1d) / CachedFactor;
                    else
                        unitOfMaterial.divisor = 0.60;
                    unitOfMaterial.Description = reducer.description;
                    uop.Add((Pricing)(CostDetail)unitOfMaterial, unitOfMaterial.Description);
                }
            }

            // Shell reducers are handled exactly like plate reducers, with their own filter
            // object.
            ReducerContext shellReducerFilter = new ReducerContext();
            shellReducerFilter.Context = modularContext;
            shellReducerFilter.Source = buildContext;
            foreach (ModularFittings reducer in modularShellReducerList)
            {
                shellReducerFilter.reducer = reducer;
                var unitOfMaterial = dataContext.ModularSPWMaterialCost.Where(shellReducerFilter.MatchesReducerPart).FirstOrDefault();
                if (unitOfMaterial != null)
                {
                    if (input.PerformanceFactor.PartID == 39 || input.PerformanceFactor.PartID == 40)
                        unitOfMaterial.divisor = (CachedFactor - 1d) / CachedFactor;
                    else
                        unitOfMaterial.divisor = 0.60;
                    unitOfMaterial.Description = reducer.description;
                    uop.Add((Pricing)(CostDetail)unitOfMaterial, unitOfMaterial.Description);
                }
            }

            // UnitPrice is material plus labor, and ClientCost multiplies it by the engine's
            // TotalUnits; e.g. a unit price of 1,000 and 3 units give 3,000.
            modularSPWConstruction.UnitPrice = unitOfTotalMaterialCost + unitOfLaborCost;
            modularSPWConstruction.ClientCost = modularSPWConstruction.UnitPrice * (double)engineAnswer.TotalUnits;
            // The breakdown receives the priced dictionaries. Its PipeCost, ElbowCost and
            // ReducerCost fields carry the material total, the labor total and the unit price
            // respectively, together with the unpriced part rows. The adders in uop go on the
            // model itself.
            constructionCosts.modularSPWMaterialCosts = cost;
            constructionCosts.modularSPWLaborCosts = laborOperations;
            constructionCosts.PipeCost = unitOfTotalMaterialCost;
            constructionCosts.ElbowCost = unitOfLaborCost;
            constructionCosts.ReducerCost = modularSPWConstruction.UnitPrice;
            constructionCosts.ExtraCostRows = missingFittingsOrParts;
            modularSPWConstruction.MaterialAdderCosts = uop;
        }
        catch (Exception)
        {
            // The caught exception is not attached, so callers see only ModularConstructionFailed
            // with a StringTable message.
            throw new CalculationException2(ErrorCode.ModularConstructionFailed, StringTable.GetText2(87130));
        }

        // The model is returned only when every step inside the try completed.
        return modularSPWConstruction;
    }
}
