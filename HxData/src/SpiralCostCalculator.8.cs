/*
 * Works out the price, weight and parts list of a modular exchanger from a finished rating, using
 * the component, labour, outside-operation and cost tables carried in the rating's context. Nozzle
 * sizes and a pressure index pick the connection dimensions. The plate count then keys the lookups
 * for plate, shell, covers, brackets, lugs, tie rods, supports and nozzle fittings, and each part
 * found is added as a part number and description pair to one of two lists. The method then prices
 * labour by operation sequence, adds outside-operation costs, and prices and weighs the collected
 * parts. Once the shell map is read, output.NoOfPlates holds the mapped count, so every later
 * lookup by SerialNo depends on that step having run. Any exception ends in one of two catch
 * blocks, each of which throws a new exception, so a model comes back only from a complete run.
 */
using HxData.Model;
using Measurements;
using MiscUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
	/// <summary>
	/// Builds and returns one ModularSpwModel whose Breakdown carries the material, labour and
	/// outside-operation dictionaries. channelNames, noOfPasses and noOfChannels are read by side
	/// index: channelNames[s][0] is the first channel name of side s, and noOfChannels[0][0] and
	/// noOfChannels[1][0] act as pass and row counts. nozzleLocations is passed to the plate count
	/// step as received, then replaced by a freshly computed layout before the nozzles are built.
	/// The method writes engineAnswer.Side[coldInletIndex].wcf just before it returns.
	/// </summary>
	private static ConstructionQuote GetModularSPWConstruction(ExchangerRating hxCalcResult, HeatExchangerSpec engineAnswer, ExchangerModel input, Model model, 
		ProductionLocation productionLocation, ModelControl modelControl, int[][] noOfPasses, int[][] noOfChannels, 
		int[] totalNoOfChannels, string[][] channelNames, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, 
		Dictionary<Common.NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations)
	{
		// The model and its breakdown are created before the try block so the return after it can
		// hand back the filled object; an exception inside the block never reaches that return,
		// because both catch blocks throw.
		ModularSpwModel output = new ModularSpwModel();
		BreakDownReport breakdown = new BreakDownReport();
		output.Breakdown = breakdown;
		
		// spwDetails supplies every table read below (plates, shells, fittings, labour times,
		// labour rates, outside-operation costs, material costs and weights), and every component
		// is picked from it by LINQ filters.
		IHxModelSource spwDetails = hxCalcResult.Context;

		// Running total in kilograms, built only from the ModularWeight rows of parts in
		// partNumDescList and stored as WeightPerUnit at the end.
		double totalWeight = 0d;

		try
		{

			// Maps a nominal size id to another size id and is used only when the run's standard
			// is ASME. With TryGetValue a missing key sets the out value to 0, so an id such as 7,
			// which is not a key here, becomes size 0. Keys 10 and 78 both give 39. For example,
			// id 3 gives 42.
			Dictionary<int, int> dictionary = new Dictionary<int, int>
			{
				{ 1, 79 },
				{ 2, 80 },
				{ 3, 42 },
				{ 4, 44 },
				{ 5, 45 },
				{ 6, 48 },
				{ 8, 51 },
				{ 10, 39 },
				{ 78, 39 },
				{ 11, 55 },
				{ 12, 40 },
				{ 13, 41 },
				{ 14, 56 },
				{ 15, 43 },
				{ 16, 54 },
				{ 17, 46 },
				{ 18, 47 },
				{ 19, 49 },
				{ 20, 52 }
			};

			output.ModelComb = hxCalcResult.ModelComb;

			// Holds part number and description pairs that are both weighed and priced as
			// material; a part with no cost row ends up in ExtraCostRows.
			var partNumDescList = new List<List<string>>();
			// Holds pairs that are priced separately as material adders (unit supports, cross
			// members, butt weld fittings) and are never weighed.
			var mappedPartNums = new List<List<string>>();

			// Picks which side counts as "cold inlet" from the last character of side 0's first
			// channel name. If it matches, side 0 is the cold inlet and side 1 the cold outlet;
			// otherwise the roles swap. Both indexes are used throughout to read NozzleSizes and
			// SideInputs.
			var coldInletIndex = channelNames[0][0].EndsWith(Convert.ToChar(66).ToString()) ? 0 : 1;
			var coldOutletIndex = coldInletIndex == 0 ? 1 : 0;

			int coldInletSizeID;
			int coldOutletSizeID;

			// Under ASME the raw nominal size ids are passed through the size table, and an
			// unknown id becomes 0. Under any other standard the ids from NozzleSizes are used
			// directly. Both reads take the Inlet size of their side.
			if (hxCalcResult.RunInput.EngineeringStandard.Standard == EngineeringStandards.ASME) 
			{
				dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldInletIndex].Inlet.nominalSizeId, out coldInletSizeID);
				dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldOutletIndex].Inlet.nominalSizeId, out coldOutletSizeID);
			}
			else
			{
				coldInletSizeID = hxCalcResult.NozzleSizes[coldInletIndex].Inlet.nominalSizeId;
				coldOutletSizeID = hxCalcResult.NozzleSizes[coldOutletIndex].Inlet.nominalSizeId;
			}

			
			// If any dimension row has pn at or below the cold outlet size and pp equal to 'S',
			// the first row with pd equal to pn is taken; otherwise the first row with pd equal to
			// twice pn. A null result makes the array construction below throw, which lands in the
			// general catch.
			var nominalConnections = 
				DimensionSet.DimensionSets.Where(i => i.pn <= coldOutletSizeID && i.pp == 'S').Any() ? 
					DimensionSet.DimensionSets.Where(i => i.pd == i.pn).FirstOrDefault() : 
					DimensionSet.DimensionSets.Where(i => i.pd == i.pn * 2).FirstOrDefault();

			// Same choice as above, but the test row must have pp equal to 'L'. The selected row
			// supplies flangeRating and flangeValues.
			var flangeOption = 
				DimensionSet.DimensionSets.Where(i => i.pn <= coldOutletSizeID && i.pp == 'L').Any() ? 
					DimensionSet.DimensionSets.Where(i => i.pd == i.pn).FirstOrDefault() : 
					DimensionSet.DimensionSets.Where(i => i.pd == i.pn * 2).FirstOrDefault();

			// Same choice with no pp filter, so any row with pn at or below the cold outlet size
			// selects the pd equal to pn row. This row feeds the neck check, which uses the carbon
			// steel factor.
			var flangeSShortLongNeckOption = 
				DimensionSet.DimensionSets.Where(i => i.pn <= coldOutletSizeID).Any() ? 
					DimensionSet.DimensionSets.Where(i => i.pd == i.pn).FirstOrDefault() : 
					DimensionSet.DimensionSets.Where(i => i.pd == i.pn * 2).FirstOrDefault();

			// Factor passed with each stress into GetModelPressureIndex when the pressure indexes
			// are picked.
			double designFactor = 0.875;

			// Value3 to Value9 of each selected dimension row form a seven-entry array, and
			// GetModelPressureIndex picks an index against that array.
			double[] nominalConnectionValues = new double[] 
			{
				nominalConnections.Value3, nominalConnections.Value4, nominalConnections.Value5, nominalConnections.Value6,
				nominalConnections.Value7, nominalConnections.Value8, nominalConnections.Value9
			};
			double[] flangeValues = new double[] 
			{
				flangeOption.Value3, flangeOption.Value4, flangeOption.Value5, flangeOption.Value6,
				flangeOption.Value7, flangeOption.Value8, flangeOption.Value9
			};
			double[] neckValues = new double[] 
			{
				flangeSShortLongNeckOption.Value3, flangeSShortLongNeckOption.Value4, flangeSShortLongNeckOption.Value5, flangeSShortLongNeckOption.Value6,
				flangeSShortLongNeckOption.Value7, flangeSShortLongNeckOption.Value8, flangeSShortLongNeckOption.Value9
			};

			// The shell material depends only on the first frame material code. Any of the four
			// stainless codes gives 316L, while an empty list or any other code gives carbon
			// steel. The Count check runs first so FirstOrDefault is never read on an empty list.
			MetalMatlCodes shellMaterial;

			if (hxCalcResult.RunInput.FrameMatlCode.Count != 0 &&
				(hxCalcResult.RunInput.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316_SS || 
				hxCalcResult.RunInput.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m316L_SS ||
				hxCalcResult.RunInput.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304L_SS ||
				hxCalcResult.RunInput.FrameMatlCode.FirstOrDefault().Code == MetalMatlCodes.m304_SS))
			{
				shellMaterial = MetalMatlCodes.m316L_SS;
			}
			else
			{
				shellMaterial = MetalMatlCodes.Carbon_Steel;
			}

			bool shellCarbonSteel = shellMaterial == MetalMatlCodes.Carbon_Steel;

			// Temperature factor at the maximum side temperature in Fahrenheit for the chosen
			// shell material; the third argument is true in every call here.
			double shellYieldStrength = AreaCalculator2.GetDesignTemperatureFactor(hxCalcResult.RunInput.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), shellCarbonSteel, true);
			AreaCalculator2.GetDesignTemperatureFactor(hxCalcResult.RunInput.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), shellCarbonSteel, true);
			// Same factor with the carbon steel flag false; it is used only for the neck stress
			// below.
			double carbonSteelYieldStrength = AreaCalculator2.GetDesignTemperatureFactor(hxCalcResult.RunInput.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), false, true);

			// Value2 of each selected dimension row is the rating passed to ComputeDesignPressure
			// for that component.
			double nominalConnectionRating = nominalConnections.Value2;
			double flangeRating = flangeOption.Value2;
			double neckRating = flangeSShortLongNeckOption.Value2;
			// Passed as the last argument of each ComputeDesignPressure call.
			int ratingFactor = 1;

			// Filled by reference in the GetModelPressureIndex calls below; each starts at 0.
			int nominalConnectionIndex = 0;
			int flangeIndex = 0;
			int neckIndex = 0;

			// Design pressure from the run pressure in psig, the max temperature in Fahrenheit,
			// the connection rating and the shell factor.
			double nominalConnectionStress = AreaCalculator2.ComputeDesignPressure(hxCalcResult.RunInput.wlv.Convert(PressureType.PoundPerSquareInchGauge), 
				hxCalcResult.RunInput.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), nominalConnectionRating, shellYieldStrength, ratingFactor);
			AreaCalculator2.ComputeDesignPressure(hxCalcResult.RunInput.wlv.Convert(PressureType.PoundPerSquareInchGauge), 
				hxCalcResult.RunInput.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), flangeRating, shellYieldStrength, ratingFactor);
			// The neck design pressure uses the neck rating with the factor computed just above
			// for the false flag.
			double neckStress = AreaCalculator2.ComputeDesignPressure(hxCalcResult.RunInput.wlv.Convert(PressureType.PoundPerSquareInchGauge), 
				hxCalcResult.RunInput.MaxSideTemperature.Convert(TemperatureType.Fahrenheit), neckRating, carbonSteelYieldStrength, ratingFactor);

			// Each call writes its index through ref. The flange index uses the nominal connection
			// stress with the flange values array.
			AreaCalculator2.GetModelPressureIndex(nominalConnectionStress, designFactor, nominalConnectionValues, ref nominalConnectionIndex);
			AreaCalculator2.GetModelPressureIndex(nominalConnectionStress, designFactor, flangeValues, ref flangeIndex);
			AreaCalculator2.GetModelPressureIndex(neckStress, designFactor, neckValues, ref neckIndex);

			// Set from the nominal connection index: an index above 40 gives 4, and any other
			// index, 40 included, gives 2.
			int ratingColdChannel = 0;
			if (nominalConnectionIndex > 40)
			{
				ratingColdChannel = 4; 
			}
			else
			{
				ratingColdChannel = 2;
			}

			// Computes plate counts for the model and layout. The plate total is the inlet side
			// count plus the other channel count; for example, 14 and 16 give 30 plates.
			NozzleLayout.PlateCounts plateCounts = NozzleLayout.SetPlateOutput(hxCalcResult.ModelComb, input.wlr,
				noOfPasses, noOfChannels, channelNames, modelControl.SubstituteThetaCode, hasDoubleInlet, hasDoubleOutlet, 
				nozzleLocations, productionLocation);
			output.NoOfPlates = plateCounts.InletSideCount + plateCounts.OtherChannelCount;
			output.PlateThickness = hxCalcResult.PlateThickness;

			// The plate part must match the computed plate total and the rated thickness in
			// millimetres exactly. If no row matches, modularPlate is null and the next
			// dereference throws into the general catch.
			ModularPlate modularPlate = spwDetails.ModularPlates.Where(i =>
					i.NoOfPlates == output.NoOfPlates
					&& i.PlateThickness.ThicknessMM == hxCalcResult.PlateThickness
					).ToList().FirstOrDefault();

			output.ModularPlate = modularPlate;
			// The plate is the first entry in the priced parts list; its plateDiameterId keys most
			// later lookups.
			partNumDescList.Add((new List<string> { modularPlate.partNo, modularPlate.Description }));
			output.PlateMatl = modularPlate.MetalMatlCode;

			// Picks supermax models whose width range holds the unit width: wsc is tested when wko
			// is 0, wsd otherwise. The range includes its minimum and excludes its maximum, so a
			// width of 500 fits a 400 to 500 row only if it is below 500.
			List<ModularSuperMaxModels> modularSupermaxModel = spwDetails.ModularSuperMaxModels.Where(i =>
					input.wld.wko == 0 ? i.widthAcrossMin <= input.wld.wsc && i.widthAcrossMax > input.wld.wsc :
										 i.widthAcrossMin <= input.wld.wsd && i.widthAcrossMax > input.wld.wsd)
					.ToList();

			output.ModularSuperMaxModel = modularSupermaxModel.FirstOrDefault();

			// Pressure band from the run pressure in bar gauge: up to 16 gives P, up to 25 gives
			// S, up to 40 gives X and up to 63 gives Y. For 20 barg the first test fails and the
			// second gives S. Above 63 the value stays 0. The hot inlet rating code can overwrite
			// this later.
			PressureClassCodes modularPressureClassCode = 0;
			if (hxCalcResult.RunInput.wlv <= new Pressure(PressureType.BarGauge, 16d))
			{ 
				modularPressureClassCode = PressureClassCodes.P; 
			}
			else if (hxCalcResult.RunInput.wlv <= new Pressure(PressureType.BarGauge, 25d)) 
			{ 
				modularPressureClassCode = PressureClassCodes.S; 
			}
			else if (hxCalcResult.RunInput.wlv <= new Pressure(PressureType.BarGauge, 40d)) 
			{ 
				modularPressureClassCode = PressureClassCodes.X; 
			}
			else if (hxCalcResult.RunInput.wlv <= new Pressure(PressureType.BarGauge, 63d)) 
			{ 
				modularPressureClassCode = PressureClassCodes.Y; 
			}
			
			// At the Vanersborg location only rows marked for all locations are kept; elsewhere
			// rows must match the location id. First() below throws on an empty list.
			List<PressureClassCode> modularPressureClassCodeList = spwDetails.PressureClassCodes.Where(i =>
				productionLocation.Location == ProductionLocations.Vanersborg ?
				i.Location == ProductionLocations.All
				: i.Location.productionLocationId == productionLocation.productionLocationId
				).ToList();

			string setPressureType = "";

			// For families other than DPW, when the nominal model's text before the first '-' is
			// not "Z", the pressure type is the first character of side 0's first channel name. In
			// all other cases it comes from the string table.
			if ((FamilyCodes)hxCalcResult.ModelComb.Model.FamilyCode != FamilyCodes.DPW
				&& !hxCalcResult.ModelComb.nominalModel.Split('-').First().Trim().Equals("Z"))
			{ 
				setPressureType = engineAnswer.Side[0].ChannelName[0].First().ToString();
				setPressureType = setPressureType.Substring(0, 1);
			}
			else 
			{
				setPressureType = StringTable.tne(24921);
			}

			var pressureClassCodeId = modularPressureClassCodeList.First().codeId;

			// Among shell length map rows whose SerialNo equals the plate total, the one with the
			// fewest plates is taken. For example, with a total of 30 and rows giving 32 and 36,
			// 32 wins. If no row matches, First() throws.
			ModularShellLengthPlateMap modularShellLengthPlateMap = spwDetails.ModularShellLengthPlateMap
				.Where(i => i.SerialNo == output.NoOfPlates)
				.ToList()
				.OrderBy(i => i.numOfPlates).First();

			// From here on, NoOfPlates holds the mapped count, so the SerialNo lookups for covers,
			// clamping plates, end covers, brackets and lugs, and every platesPerSP ratio, use it.
			output.NoOfPlates = modularShellLengthPlateMap.numOfPlates;

			// The shell is the first row built for the mapped plate count; its material, thickness
			// and length key many later lookups.
			ModularShell modularShell = spwDetails.ModularShell
				.Where(i => i.numOfPlates == modularShellLengthPlateMap.numOfPlates)
				.ToList().FirstOrDefault();

			output.ModularShell = modularShell;
			var modularList = new List<string> { modularShell.partNo, modularShell.description };
			partNumDescList.Add(modularList);

			// Closing rows for the plate count, sorted by pass bit mask. Cover one takes the
			// highest mask and cover two the lowest. With a single row, both covers are the same
			// part and it is listed twice.
			modularCoreClosing[] modularCoreClosingArray = spwDetails.modularCoreClosing
				.Where(i => i.SerialNo == output.NoOfPlates)
				.OrderBy(i => i.numOfPassesBitMask).ToArray();

			output.modularCoreCoverOne = modularCoreClosingArray.Last();
			modularList = new List<string> { output.modularCoreCoverOne.partNo, output.modularCoreCoverOne.description };
			partNumDescList.Add(modularList);

			modularList = new List<string>();
			output.modularCoreCoverTwo = modularCoreClosingArray.First();
			modularList.Add(output.modularCoreCoverTwo.partNo);
			modularList.Add(output.modularCoreCoverTwo.description);
			partNumDescList.Add(modularList);

			// The same query again; the clamping plates take the picks in reverse order, so plate
			// one is the lowest mask and plate two the highest.
			modularCoreClosing[] modularClampingPlate = spwDetails.modularCoreClosing
				.Where(i => i.SerialNo == output.NoOfPlates)
				.OrderBy(i => i.numOfPassesBitMask).ToArray();

			output.modularClampingPlateOne = modularClampingPlate.First();
			modularList = new List<string>();
			modularList.Add(output.modularClampingPlateOne.partNo);
			modularList.Add(output.modularClampingPlateOne.description);
			partNumDescList.Add(modularList);

			output.modularClampingPlateTwo = modularClampingPlate.Last();
			modularList = new List<string>();
			modularList.Add(output.modularClampingPlateTwo.partNo);
			modularList.Add(output.modularClampingPlateTwo.description);
			partNumDescList.Add(modularList);

			// Takes the first baffle shroud row in the table; no filter is applied, and an empty
			// table makes First() throw.
			ModularBaffleShroud ModularBaffleShroud = spwDetails.ModularBaffleShrouds
				.Select(mbf => mbf).ToList().First();

			output.ModularBaffleShroud = ModularBaffleShroud;

			modularList = new List<string>();
			modularList.Add(output.ModularBaffleShroud.partNo);
			modularList.Add(output.ModularBaffleShroud.description);
			partNumDescList.Add(modularList);

			// Dead man plate matched on plate diameter, shell material, side 0 pass count and the
			// run's channel scheme. If no row matches, the partNo read below throws.
			List<ModularDeadManPlate> modularDeadManPlate = spwDetails.ModularDeadManPlate.Where(i =>
				i.PlateDiameter.plateDiameterId == modularPlate.plateDiameterId
				&& i.MetalMatlCode.Materialid == modularShell.ShellMaterial.codeId
				&& i.NoOfPasses == noOfChannels[0][0]
				&& i.ChannelScheme.ChannelSchemeId == hxCalcResult.RunInput.ChannelScheme.channelSchemeId).ToList();

			output.ModularDeadManPlate = modularDeadManPlate.FirstOrDefault();

			modularList = new List<string>();
			modularList.Add(output.ModularDeadManPlate.partNo);
			modularList.Add(output.ModularDeadManPlate.description);
			partNumDescList.Add(modularList);

			// Engineering standard id 5 is matched as 15 when the end covers are looked up.
			int engineeringStandardId = Convert.ToInt32(hxCalcResult.RunInput.EngineeringStandard.engineeringStandardId);
			if (engineeringStandardId == 5) 
			{
				engineeringStandardId = 15; 
			}

			EngineeringStandards avaliableEngineeringStandard = 
				(hxCalcResult.RunInput.EngineeringStandard.Standard == EngineeringStandards.PED ? 
				EngineeringStandards.EN13445 : hxCalcResult.RunInput.EngineeringStandard.Standard);

			// End covers must match plate count, nominal plate size, press width, shell material,
			// rating code 1, the standard id and location. They are sorted by port diameter; cover
			// one takes the largest and cover two the smallest.
			ModularEndCover[] modularEndCoverArray = spwDetails.ModularEndCover
				.Where(i => i.SerialNo == output.NoOfPlates 
				&& i.PlateDiameter.plateDiameterId == modularShellLengthPlateMap.NominalPlateSize.nominalSizeId 
				&& i.Width == modularShellLengthPlateMap.NominalPlateSize.pressWidthAccrossPlate 
				&& i.MaterialsCode.Materialid == modularShell.ShellMaterial.codeId
				&& i.RatingCode == 1
				&& i.EngineeringStandard.engineeringStandardId == engineeringStandardId
				&& (productionLocation.Location == ProductionLocations.Vanersborg ? 
				i.Location == ProductionLocations.All
                : i.Location.productionLocationId == productionLocation.productionLocationId)
				).ToList()
				.OrderBy(i => i.platePortDiameterId)
				.ToArray();

			output.ModularEndCoverOne = modularEndCoverArray.Last();
			modularList = new List<string>();
			modularList.Add(output.ModularEndCoverOne.partNo);
			modularList.Add(output.ModularEndCoverOne.description);
			partNumDescList.Add(modularList);


			output.ModularEndCoverTwo = modularEndCoverArray.First();
			modularList = new List<string>();
			modularList.Add(output.ModularEndCoverTwo.partNo);
			modularList.Add(output.ModularEndCoverTwo.description);
			partNumDescList.Add(modularList);


			// Flow control is matched on side 0 pass count, plate diameter and shell material, and
			// it is listed as a part only at WichitaFalls. First() below throws when nothing
			// matches, at every location.
			List<ModularFlowControl> ModularFlowControlList = spwDetails.ModularFlowControl
				.Where(i => i.NoOfPasses == noOfChannels[0][0]
				&& i.PlateDiameter.plateDiameterId == modularPlate.plateDiameterId
				&& i.MaterialsCode.Materialid == modularShell.ShellMaterial.codeId
				)
				.ToList();

			output.ModularFlowControl = ModularFlowControlList.FirstOrDefault();

			if (productionLocation.Location == ProductionLocations.WichitaFalls)
			{
				modularList = new List<string>();
				modularList.Add(output.ModularFlowControl.partNo);
				modularList.Add(output.ModularFlowControl.description);
				partNumDescList.Add(modularList);
			}

			string modularFlowControl = ModularFlowControlList.First().partNo;

			// Each of the four diverter lookups below adds its part only at Vanersborg and only
			// when a row matches. Its production location field must equal the location id
			// exactly.
			List<ModularFlowDiverterlower> ModularFlowDiverterlowerList = spwDetails.ModularFlowDiverterlower
				.Where(i => i.PlateDiameter.plateDiameterId == modularPlate.plateDiameterId
				&& i.NumOfPasses == noOfChannels[0][0]
				&& i.MetalMatlCode.Materialid == modularShell.ShellMaterial.codeId
				&& i.productionLocationBitMask == productionLocation.productionLocationId
				)
				.ToList();

			if (productionLocation.Location == ProductionLocations.Vanersborg && ModularFlowDiverterlowerList.Count != 0)
			{
				modularList = new List<string>();
				modularList.Add(ModularFlowDiverterlowerList.FirstOrDefault().partNo);
				modularList.Add(ModularFlowDiverterlowerList.FirstOrDefault().description);
				partNumDescList.Add(modularList);
			}

			output.ModularFlowDiverterlower = ModularFlowDiverterlowerList.FirstOrDefault();

			List<ModularFlowDiverterUpper> ModularFlowDiverterUpperList = spwDetails.ModularFlowDiverterUpper
				.Where(i => i.PlateDiameter.plateDiameterId == modularPlate.plateDiameterId
				&& i.NumOfPasses == noOfChannels[0][0]
				&& i.MetalMatlCode.Materialid == modularShell.ShellMaterial.codeId
				&& i.productionLocationBitMask == productionLocation.productionLocationId
				)
				.ToList();

			if (productionLocation.Location == ProductionLocations.Vanersborg && ModularFlowDiverterUpperList.Count != 0)
			{
				modularList = new List<string>();
				modularList.Add(ModularFlowDiverterUpperList.FirstOrDefault().partNo);
				modularList.Add(ModularFlowDiverterUpperList.FirstOrDefault().description);
				partNumDescList.Add(modularList);
			}

			output.ModularFlowDiverterUpper = ModularFlowDiverterUpperList.FirstOrDefault();

			// The single and symmetrical diverters are keyed by the plate's press width across the
			// plate instead of its diameter id.
			List<ModularFlowDiverterSingle> ModularFlowDiverterSingleList = spwDetails.ModularFlowDiverterSingle
				.Where(i => i.widthAccrossPlate == modularPlate.PlateSize.pressWidthAccrossPlate
				&& i.NumOfPasses == noOfChannels[0][0]
				&& i.MetalMatlCode.Materialid == modularShell.ShellMaterial.codeId
				&& i.productionLocationBitMask == productionLocation.productionLocationId
				)
				.ToList();

			if (productionLocation.Location == ProductionLocations.Vanersborg && ModularFlowDiverterSingleList.Count != 0)
			{
				modularList = new List<string>();
				modularList.Add(ModularFlowDiverterSingleList.FirstOrDefault().partNo);
				modularList.Add(ModularFlowDiverterSingleList.FirstOrDefault().description);
				partNumDescList.Add(modularList);
			}

			output.ModularFlowDiverterSingle = ModularFlowDiverterSingleList.FirstOrDefault();

			List<ModularFlowDiverterSymetrical> ModularFlowDiverterSymetricalList = spwDetails.ModularFlowDiverterSymetrical
				.Where(i => i.widthAccrossPlate == modularPlate.PlateSize.pressWidthAccrossPlate
				&& i.NumOfPasses == noOfChannels[0][0]
				&& i.MetalMatlCode.Materialid == modularShell.ShellMaterial.codeId
				&& i.productionLocationBitMask == productionLocation.productionLocationId
				)
				.ToList();

			if (productionLocation.Location == ProductionLocations.Vanersborg && ModularFlowDiverterSymetricalList.Count != 0)
			{
				modularList = new List<string>();
				modularList.Add(ModularFlowDiverterSymetricalList.FirstOrDefault().partNo);
				modularList.Add(ModularFlowDiverterSymetricalList.FirstOrDefault().description);
				partNumDescList.Add(modularList);
			}

			output.ModularFlowDiverterSymetrical = ModularFlowDiverterSymetricalList.FirstOrDefault();

			// Both branches look up the leg bracket by plate count and add the same part twice,
			// once per bracket.
			if (modularShell.ShellMaterial.codeId == 2)
			{
				var modularLegBracketList = spwDetails.modularLegBracket
				.Where(i => i.SerialNo == output.NoOfPlates)
				.ToList();

				output.modularLegBracket = modularLegBracketList.FirstOrDefault();

				for (int i = 0; i < 2; i++)
				{
					modularList = new List<string>();
					modularList.Add(output.modularLegBracket.partNo);
					modularList.Add(output.modularLegBracket.description);
					partNumDescList.Add(modularList);
				}

			}
			else
			{
				var modularLegBracketList = spwDetails.modularLegBracket
				.Where(i => i.SerialNo == output.NoOfPlates)
				.ToList();

				output.modularLegBracket = modularLegBracketList.FirstOrDefault();

				for (int i = 0; i < 2; i++)
				{
					modularList = new List<string>();
					modularList.Add(output.modularLegBracket.partNo);
					modularList.Add(output.modularLegBracket.description);
					partNumDescList.Add(modularList);
				}
			}

			ModularLug modularLug1 = new ModularLug();

			// For models 17, 30, 40 and 55 the lug is matched on the cold outlet size and the
			// lowest part number is taken. For all other models it is matched on the cold inlet
			// size and the highest part number is taken. In both cases the sizes are those set
			// near the start, before the nozzle step.
			if (hxCalcResult.ModelComb.Model.model == 17 || hxCalcResult.ModelComb.Model.model == 30
				|| hxCalcResult.ModelComb.Model.model == 40 || hxCalcResult.ModelComb.Model.model == 55)
			{
				var modularLugTmp = spwDetails.ModularLug.Where(i => 
					i.SerialNo == output.NoOfPlates 
					&& i.PlateDiameter.plateDiameterId == modularPlate.plateDiameterId 
					&& i.NozzleSizePlate.nominalSizeId == coldOutletSizeID)
				.OrderBy(i => i.partNo).ToList();

				var modularLug = modularLugTmp.First();
				modularLug1 = modularLug;
			}
			else
			{
				var modularLug = spwDetails.ModularLug.Where(i => 
					i.SerialNo == output.NoOfPlates 
					&& i.PlateDiameter.plateDiameterId == modularPlate.plateDiameterId 
					&& i.NozzleSizePlate.nominalSizeId == coldInletSizeID)
				.OrderBy(i => i.partNo).ToList();

				modularLug1 = modularLug.Last();
			}

			output.ModularLug = modularLug1;

			// The chosen lug is listed twice, so it is priced and weighed twice.
			for (int j = 0; j < 2; j++)
			{
				var list2 = new List<string>();
				list2.Add(output.ModularLug.partNo);
				list2.Add(output.ModularLug.description);
				partNumDescList.Add(list2);

			}

			// The tie rod assembly is matched on plate diameter, side 1 row count, plate thickness
			// and plate material. It is listed as a part only at WichitaFalls.
			List<ModularTieRodAssy> ModularTieRodAssyList = spwDetails.ModularTieRodAssy.Where(i =>
			i.PlateDiameter.plateDiameterId == modularPlate.plateDiameterId
			&& i.NoOfRows == noOfChannels[1][0]
			&& i.PlateThickness.ThicknessMM == hxCalcResult.PlateThickness
			&& i.MetalMatlCode.Materialid == modularPlate.MetalMatlCode.Materialid
			).ToList();

			output.ModularTieRodAssy = ModularTieRodAssyList.FirstOrDefault();

			if (productionLocation.Location == ProductionLocations.WichitaFalls)
			{
				modularList = new List<string>();
				modularList.Add(output.ModularTieRodAssy.partNo);
				modularList.Add(output.ModularTieRodAssy.description);
				partNumDescList.Add(modularList);
			}

			// The rod and washer are read only when an assembly was found. They are taken through
			// the assembly's rod and washer ids and are listed as parts only at Vanersborg.
			if (output.ModularTieRodAssy != null)
			{
				
				var ModularTieRodMatlCode = ModularTieRodAssyList.FirstOrDefault().modularTieRodId;

				var ModularTieRodList = spwDetails.ModularTieRod.Where(i =>
				i.modularTieRodId == ModularTieRodMatlCode).ToList();

				output.ModularTieRod = ModularTieRodList.FirstOrDefault();

				int ModularTieRodWasherMatlCode = ModularTieRodAssyList.First().modularTieRodWasherId;

				List<ModularTieRodWasher> ModularTieRodWasherList = spwDetails.ModularTieRodWasher
					.Where(i => i.modularTieRodWasherId == ModularTieRodWasherMatlCode)
					.ToList();

				if (productionLocation.Location == ProductionLocations.Vanersborg)
				{
					if (ModularTieRodList.Count != 0)
					{
						modularList = new List<string>();
						modularList.Add(ModularTieRodList.FirstOrDefault().partNo);
						modularList.Add(ModularTieRodList.FirstOrDefault().description);
						partNumDescList.Add(modularList);
					}
					if (ModularTieRodWasherList.Count != 0)
					{
						modularList = new List<string>();
						modularList.Add(ModularTieRodWasherList.FirstOrDefault().partNo);
						modularList.Add(ModularTieRodWasherList.FirstOrDefault().description);
						partNumDescList.Add(modularList);
					}
				}

				output.ModularTieRodWasher = ModularTieRodWasherList.FirstOrDefault();
			}

			// All unit supports for the plate diameter, shell thickness and shell material. The
			// last character of each part number's final '-' segment sorts them: '1' fills slot
			// one and '2' fills slot two, and a later row overwrites an earlier one.
			List<ModularUnitSupport> ModularUnitSupportList = spwDetails.ModularUnitSupport
				.Where(i => i.plateDiameterId == modularPlate.plateDiameterId
				&& i.shellThicknessId == modularShell.ShellThickness.modularShellThicknessId
				&& i.shellMaterialBitMask == modularShell.ShellMaterial.codeId)
				.ToList();

			ModularUnitSupport modularUnitSupport1 = new ModularUnitSupport();
			ModularUnitSupport modularUnitSupport2 = new ModularUnitSupport();

			foreach (ModularUnitSupport i in ModularUnitSupportList)
			{
				var character = i.partNo.Split('-').Last().ToCharArray().Last();
				if (character.Equals('1'))
				{
					modularUnitSupport1 = i;
				}
				else if (character.Equals('2'))
				{
					modularUnitSupport2 = i;
				}
			}

			// A shell longer than 510 mm takes support one, and any other shell takes support two.
			// A slot with no matching row stays a new empty object.
			if (modularShell.ShellLength.length > (new Length(LengthType.MilliMeter, 510d)))
			{
				output.ModularUnitSupport = modularUnitSupport1;
			}
			else
			{
				output.ModularUnitSupport = modularUnitSupport2;
			}

			modularList = new List<string>();
			modularList.Add(output.ModularUnitSupport.partNo);
			modularList.Add(output.ModularUnitSupport.description);
			// Unit supports go to the adder list rather than the weighed parts list.
			mappedPartNums.Add(modularList);

			output.ModularUnitSupportList = new List<ModularUnitSupport>();
			output.ModularUnitSupportList.Add(output.ModularUnitSupport);

			// A cross member is added only with support one. Both sides are set back 80 mm for
			// models 17, 30 and 40 and 105 mm for all others. For a 600 mm shell on model 17 the
			// spacing is 600 − 2 × 80 = 440 mm, and a cross member must match that spacing
			// exactly.
			if (output.ModularUnitSupport != null && output.ModularUnitSupport == modularUnitSupport1)
			{
				Length flangeShellBackSetback = new Length();
				if (hxCalcResult.ModelComb.Model.model == 17 || hxCalcResult.ModelComb.Model.model == 30 || hxCalcResult.ModelComb.Model.model == 40)
				{
					flangeShellBackSetback = new Length(LengthType.MilliMeter, 80d);
				}
				else
				{
					flangeShellBackSetback = new Length(LengthType.MilliMeter, 105d);
				}

				Length xUnitSuppotDistApart = new Length(LengthType.MilliMeter, 
					modularShell.ShellLength.length.Convert(LengthType.MilliMeter) -
					2d * flangeShellBackSetback.Convert(LengthType.MilliMeter));

				var modularUnitSupportCrossMemberList = 
					spwDetails.ModularUnitSupportCrossMember.Where(i =>
					 i.plateDiameterId == modularPlate.plateDiameterId
					 && i.UnitSupportDistApart == xUnitSuppotDistApart)
				.ToList();

				var modularUnitSupportCrossMember = modularUnitSupportCrossMemberList.Where(i =>
					i.plateDiameterId == modularPlate.plateDiameterId).FirstOrDefault();

				modularList = new List<string>();
				modularList.Add(modularUnitSupportCrossMember.partNo);
				modularList.Add(modularUnitSupportCrossMember.description);
				mappedPartNums.Add(modularList);

				output.ModularUnitSupportList.Add(modularUnitSupportCrossMember);


				output.ModularUnitSupportCrossMember = modularUnitSupportCrossMemberList.FirstOrDefault();
			}

			// Brace chosen by exact equality with the shell's length object.
			List<ModularUnitSupportBrace> modularUnitSupportBrace = spwDetails.ModularUnitSupportBrace
				.Where(i => i.LengthDist == output.ModularShell.ShellLength).ToList();
			output.ModularUnitSupportBrace = modularUnitSupportBrace.FirstOrDefault();

			List<ModularBypassPrevention> modularBypassPrevention = spwDetails.ModularBypassPrevention
				.Where(i => i.plateDiameterId == modularPlate.plateDiameterId).ToList();
			output.ModularBypassPrevention = modularBypassPrevention.FirstOrDefault();

			modularList = new List<string>();
			modularList.Add(output.ModularBypassPrevention.partNo);
			modularList.Add(output.ModularBypassPrevention.description);
			partNumDescList.Add(modularList);

			IEnumerable<ModularComb> modularComb = spwDetails.ModularComb
				.Where(i => i.plateDiameterId == modularPlate.plateDiameterId);
			output.ModularComb = modularComb.FirstOrDefault();

			List<ModularRope> modularRope = spwDetails.ModularRope
				.Where(i => i.plateDiameterId == modularPlate.plateDiameterId).ToList();
			output.ModularRope = modularRope.FirstOrDefault();

			// True for a side whose first channel name ends in the same character tested for
			// coldInletIndex. The same array is passed to the layout step as isCouPlate.
			bool[] doesChannelSplitAtCenterLine = new bool[2];
			doesChannelSplitAtCenterLine[0] = channelNames[0][0].EndsWith(Convert.ToChar(66).ToString());
			doesChannelSplitAtCenterLine[1] = channelNames[1][0].EndsWith(Convert.ToChar(66).ToString());

			bool[] isCouPlate = doesChannelSplitAtCenterLine;
			bool[] goThroughNozzleFlowList = new bool[2];

			input.ynj();

			Fluids.Fluid hotFluid = input.SideInputs[input.wlr].Fluid;

			// Only the hot side entry (index wlr) is computed; the other entry stays false. It is
			// true when the inlet and outlet mass vapour fractions differ and neither value is
			// open.
			goThroughNozzleFlowList[input.wlr] = engineAnswer.Side[input.wlr].InletVaporQuality.Convert(VaporFractionType.Mass, hotFluid)
				  != engineAnswer.Side[input.wlr].OutletVaporQuality.Convert(VaporFractionType.Mass, hotFluid) &&
					 (!engineAnswer.Side[input.wlr].OutletVaporQuality.IsValueOpen && !engineAnswer.Side[input.wlr].InletVaporQuality.IsValueOpen);

			// Replaces the nozzleLocations argument with a layout computed from the pass totals of
			// the two sides, and GetNozzles builds the nozzles from this layout.
			nozzleLocations = NozzleLayout.ComputeNozzleLocations(input.wlp, isCouPlate, goThroughNozzleFlowList,
				noOfPasses[input.wlr].Sum(), noOfPasses[input.wls].Sum(), input.wkx);

			List<NozzleInfo> nozzles = GetNozzles(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, nozzleLocations, channelNames);

			output.Nozzles.AddRange(nozzles);

			// Takes the first nozzle in the south group as the hot inlet and the first in the
			// middle group as the cold inlet. If either is missing, the reads below throw into the
			// general catch.
			NozzleInfo hotInlet = nozzles.Where(IsNozzleInSouthGroup).FirstOrDefault();
            NozzleInfo coldInlet = nozzles.Where(IsNozzleInMiddleGroup).FirstOrDefault();

            // The size ids are reset from those nozzles: the outlet id comes from the hot inlet
            // and the inlet id from the cold inlet. Under ASME the block below sets them back to
            // table values from NozzleSizes.
            coldOutletSizeID = hotInlet.NominalSize.nominalSizeId;
			coldInletSizeID = coldInlet.NominalSize.nominalSizeId;


			if (hxCalcResult.RunInput.EngineeringStandard.Standard == EngineeringStandards.ASME)
			{
				dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldInletIndex].Inlet.nominalSizeId, out coldInletSizeID);
				dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldOutletIndex].Inlet.nominalSizeId, out coldOutletSizeID);
			}
			
			// Update nominal ratings
			if ((RatingCodes)hotInlet.RatingCode == RatingCodes.ENFlangePN16) 
			{ 
				modularPressureClassCode = PressureClassCodes.P; 
			}
			if ((RatingCodes)hotInlet.RatingCode == RatingCodes.ENFlangePN25) 
			{ 
				modularPressureClassCode = PressureClassCodes.S; 
			}
			if ((RatingCodes)hotInlet.RatingCode == RatingCodes.ENFlangePN40) 
			{ 
				modularPressureClassCode = PressureClassCodes.X;
			}
			if ((RatingCodes)hotInlet.RatingCode == RatingCodes.ENFlangePN63) 
			{
				modularPressureClassCode = PressureClassCodes.Y;
			}					

			PressureClassCodes pressureClassPlateNozzles = 0;
			PressureClassCodes pressureClassShellNozzles = 0;

			pressureClassPlateNozzles = modularPressureClassCode;
			pressureClassShellNozzles = modularPressureClassCode;

			// Plate Nozzle Rating
			NozzleRating PlateNozzleRating = model.ModelFlanges.Where(n => n.NozzleFlow == Common.NozzleFlow.HotInlet).Select(n => n.Flange.NozzleRating).FirstOrDefault();

			// Shell Nozzle Rating
			NozzleRating ShellNozzleRating = model.ModelFlanges.Where(n => n.NozzleFlow == Common.NozzleFlow.ColdInlet).Select(n => n.Flange.NozzleRating).FirstOrDefault();

			// Keeps the pressure class rows whose RatingCode appears among the hot inlet (then
			// cold inlet) flange rating ids of the model.
			List<PressureClassCode> hotPressureClassCodeList = spwDetails.PressureClassCodes.Where(i => model.ModelFlanges.Where(n => n.NozzleFlow == Common.NozzleFlow.HotInlet).Select(n => n.Flange.NozzleRating.ratingId).Contains(i.RatingCode)).ToList();
			List<PressureClassCode> coldPressureClassCodeList = spwDetails.PressureClassCodes.Where(i => model.ModelFlanges.Where(n => n.NozzleFlow == Common.NozzleFlow.ColdInlet).Select(n => n.Flange.NozzleRating.ratingId).Contains(i.RatingCode)).ToList();

			
			// End connections are matched on nozzle material and size id. The plate connection
			// uses the hot inlet material with the outlet size, and the shell connection uses the
			// cold inlet material with the inlet size. Either may be null, and the nozzle loop
			// checks for that.
			ModularEndConnection modularPlateConnection = spwDetails.ModularEndConnection.Where(i =>
				i.MetalMatlCode.Materialid == hotInlet.MatlCode.Materialid
				&& i.NominalSize.nominalSizeId == (coldOutletSizeID))
				.ToList().FirstOrDefault();

			ModularEndConnection modularShellConnection = spwDetails.ModularEndConnection.Where(i =>
				i.MetalMatlCode.Materialid == coldInlet.MatlCode.Materialid
				&& i.NominalSize.nominalSizeId == (coldInletSizeID))
				.ToList().FirstOrDefault();

			// The fitting type defaults to PEP and is replaced by the first inlet nozzle type of
			// the cold outlet side (plate) or the cold inlet side (shell) when that side has one.
			ConnectionCodes plateFittingType = ConnectionCodes.PEP; 
			ConnectionCodes shellFittingType = ConnectionCodes.PEP;


            if (input.SideInputs[coldOutletIndex].NozzleTypeInlet.Count > 0)
			{
				plateFittingType = input.SideInputs[coldOutletIndex].NozzleTypeInlet.First().Code;
			}
            if (input.SideInputs[coldInletIndex].NozzleTypeInlet.Count > 0)
			{
				shellFittingType = input.SideInputs[coldInletIndex].NozzleTypeInlet.First().Code;
			}

			var ConnectionCodeNominal = spwDetails.ConnectionCodes
					.Where(i => i.Code == ConnectionCodes.NOM)
					.FirstOrDefault();

			var ConnectionCodeDBL = spwDetails.ConnectionCodes
					.Where(i => i.Code == ConnectionCodes.DBL)
					.FirstOrDefault();

			ModularFittings angledFixedNipple = new ModularFittings();
			// A nipple is sought only for RFSO or RFWN fittings: an NPT fitting matching the hot
			// inlet's pipe size and schedule. When none exists, ServiceUnavailableException is
			// thrown, and its catch block throws a new one with the same message key. For any
			// other fitting type the nipple is null.
			if (plateFittingType == ConnectionCodes.RFSO || plateFittingType == ConnectionCodes.RFWN)
			{
				angledFixedNipple = spwDetails.ModularFittings.Where(i =>
				i.PipeDiameterSize.pipeSizeId == hotInlet.Offset.PipeSize.pipeSizeId
				&& i.PipeThicknessSchedule.pipeThicknessScheduleId == hotInlet.Offset.ThicknessSchedule.thicknessScheduleId
				&& i.ConnectionCode.Code == ConnectionCodes.NPT
				)
				.ToList().FirstOrDefault();

				if (angledFixedNipple == null)
				{
					throw new ServiceUnavailableException(StringTable.tne(88650));
				}
			}
			else
			{
				angledFixedNipple = null;
			}
			// Kept as the plate-side nipple; sequences 330 and 820 are priced only when it is not
			// null.
			ModularFittings angleFixedNippleSM = angledFixedNipple;

			var butWeldFitting = spwDetails.ModularFittings
				.Where(i => i.ConnectionCode.Code == ConnectionCodes.Butwld
				&& i.PipeDiameterSize.pipeSizeId == hotInlet.Offset.PipeSize.pipeSizeId
				&& i.PipeThicknessSchedule.pipeThicknessScheduleId == hotInlet.Offset.ThicknessSchedule.thicknessScheduleId
				).ToList().FirstOrDefault();

			// Reducers are butt weld fittings for the hot inlet pipe whose smaller size id is one
			// above the outlet size id; for outlet id 42 that is 43. Distinct removes repeated
			// entries, and each reducer is priced into the adders at the end.
			var butWeldReduces = spwDetails.ModularFittings
				.Where(i => i.ConnectionCode.Code == ConnectionCodes.Butwld
				&& i.PipeDiameterSize.pipeSizeId == hotInlet.Offset.PipeSize.pipeSizeId
				&& i.PipeThicknessSchedule.pipeThicknessScheduleId == hotInlet.Offset.ThicknessSchedule.thicknessScheduleId
				&& i.PipeDiameterSizeSmaller.pipeSizeId == (coldOutletSizeID + 1)
				).Distinct().ToList();

			if (butWeldReduces != null)
			{
				output.plateReducerList = butWeldReduces;
			}

			ModularFittings angledFixedNippleSh = new ModularFittings();
			// Shell-side counterpart keyed on the cold inlet pipe. It throws the same service
			// exception when no NPT fitting matches.
			if (shellFittingType == ConnectionCodes.RFSO || shellFittingType == ConnectionCodes.RFWN)
			{
				angledFixedNippleSh = spwDetails.ModularFittings.Where(i =>
				i.PipeDiameterSize.pipeSizeId == coldInlet.Offset.PipeSize.pipeSizeId
				&& i.PipeThicknessSchedule.pipeThicknessScheduleId == coldInlet.Offset.ThicknessSchedule.thicknessScheduleId
				&& i.ConnectionCode.Code == ConnectionCodes.NPT
				)
				.ToList().FirstOrDefault();

				if (angledFixedNippleSh == null)
				{
					throw new ServiceUnavailableException(StringTable.tne(88650));
				}
			}
			else
			{
				angledFixedNippleSh = null;
			}

            ModularFittings angleFixedNippleSh = angledFixedNippleSh;

			var butWeldFittingSh = spwDetails.ModularFittings
				.Where(i => i.ConnectionCode.Code == ConnectionCodes.Butwld
				&& i.PipeDiameterSize.pipeSizeId == coldInlet.Offset.PipeSize.pipeSizeId
				&& i.PipeThicknessSchedule.pipeThicknessScheduleId == coldInlet.Offset.ThicknessSchedule.thicknessScheduleId
				).ToList().FirstOrDefault();

			var butWeldReducesSh = spwDetails.ModularFittings
				.Where(i => i.ConnectionCode.Code == ConnectionCodes.Butwld
				&& i.PipeDiameterSize.pipeSizeId == coldInlet.Offset.PipeSize.pipeSizeId
				&& i.PipeThicknessSchedule.pipeThicknessScheduleId == coldInlet.Offset.ThicknessSchedule.thicknessScheduleId
				&& i.PipeDiameterSizeSmaller.pipeSizeId == (coldInletSizeID + 1)
				).Distinct().ToList();

			if (butWeldReducesSh != null)
			{
				output.ShellReducerList = butWeldReducesSh;
			}

			// The pad must match the cold inlet pipe size and schedule and the pad thickness of
			// the cold outlet side. It may be null, in which case no nozzle gets a pad.
			var reinforcementPad = spwDetails.ModularReinforcementPad
				.Where(i => i.PipelineSize.pipeSizeId == coldInlet.Offset.PipeSize.pipeSizeId
				&& i.ThicknessSchedule.thicknessScheduleId == coldInlet.Offset.ThicknessSchedule.thicknessScheduleId
				&& i.rePadThickness == (double)(hxCalcResult.NozzleSizes[coldOutletIndex].PadThickness.thickness)).ToList().FirstOrDefault();

			// Cold nozzles take plate-side parts when the cold side index wls equals
			// coldOutletIndex, and hot nozzles do so when wlr equals it; all others take
			// shell-side parts. Each nozzle adds its own copy of the part pairs, so two nozzles on
			// one side list the same parts twice.
			foreach (NozzleInfo nozzle in output.Nozzles)
			{
				if (nozzle.Flow == Common.NozzleFlow.ColdInlet || nozzle.Flow == Common.NozzleFlow.ColdOutlet)
				{
					if (input.wls == coldOutletIndex)
					{
						nozzle.ConnectionCode = ConnectionCodeNominal;

						if (modularPlateConnection != null)
						{
							nozzle.EndConnectionPartNo = modularPlateConnection.partNo;
							partNumDescList.Add(new List<string> { modularPlateConnection.partNo, modularPlateConnection.description });
							nozzle.MatlCode = modularPlateConnection.MetalMatlCode;
						}

						if (angledFixedNipple != null)
						{
							nozzle.FlangePartNo = angledFixedNipple.partNo;
							partNumDescList.Add(new List<string> { angledFixedNipple.partNo, angledFixedNipple.description });
						}

						if (butWeldFitting != null)
						{
							nozzle.ElbowPartNo = butWeldFitting.partNo;
							mappedPartNums.Add(new List<string> { butWeldFitting.partNo, butWeldFitting.description + "- Butweld Reducer" });
						}
					}
					else
					{
						nozzle.ConnectionCode = ConnectionCodeDBL;

						if (modularShellConnection != null)
						{
							nozzle.EndConnectionPartNo = modularShellConnection.partNo;
							partNumDescList.Add(new List<string> { modularShellConnection.partNo, modularShellConnection.description });
							nozzle.MatlCode = modularShellConnection.MetalMatlCode;
						}

						if (angleFixedNippleSh != null)
						{
							nozzle.FlangePartNo = angleFixedNippleSh.partNo;
							partNumDescList.Add(new List<string> { angleFixedNippleSh.partNo, angleFixedNippleSh.description });
						}

						if (reinforcementPad != null)
						{
							nozzle.ReinforcementPadPartNo = reinforcementPad.partNo;
							partNumDescList.Add(new List<string> { reinforcementPad.partNo, reinforcementPad.description });
						}

						if (butWeldFittingSh != null)
						{
							nozzle.ElbowPartNo = butWeldFittingSh.partNo;
							mappedPartNums.Add(new List<string> { butWeldFittingSh.partNo, butWeldFittingSh.description + "- Butweld Reducer" });
						}
					}
					
				}
				else if (nozzle.Flow == Common.NozzleFlow.HotInlet || nozzle.Flow == Common.NozzleFlow.HotOutlet)
				{
					if (input.wlr == coldOutletIndex)
					{
						nozzle.ConnectionCode = ConnectionCodeNominal;

						if (modularPlateConnection != null)
						{
							nozzle.EndConnectionPartNo = modularPlateConnection.partNo;
							partNumDescList.Add(new List<string> { modularPlateConnection.partNo, modularPlateConnection.description });
							nozzle.MatlCode = modularPlateConnection.MetalMatlCode;
						}

						if (angledFixedNipple != null)
						{
							nozzle.FlangePartNo = angledFixedNipple.partNo;
							partNumDescList.Add(new List<string> { angledFixedNipple.partNo, angledFixedNipple.description });
						}

						if (butWeldFitting != null)
						{
							nozzle.ElbowPartNo = butWeldFitting.partNo;
							mappedPartNums.Add(new List<string> { butWeldFitting.partNo, butWeldFitting.description + "- Butweld Reducer" });
						}
					}
					else
					{
						nozzle.ConnectionCode = ConnectionCodeDBL;

						if (modularShellConnection != null)
						{
							nozzle.EndConnectionPartNo = modularShellConnection.partNo;
							partNumDescList.Add(new List<string> { modularShellConnection.partNo, modularShellConnection.description });
							nozzle.MatlCode = modularShellConnection.MetalMatlCode;
						}

						if (angleFixedNippleSh != null)
						{
							nozzle.FlangePartNo = angleFixedNippleSh.partNo;
							partNumDescList.Add(new List<string> { angleFixedNippleSh.partNo, angleFixedNippleSh.description });
						}

						if (reinforcementPad != null)
						{
							nozzle.ReinforcementPadPartNo = reinforcementPad.partNo;
							partNumDescList.Add(new List<string> { reinforcementPad.partNo, reinforcementPad.description });
						}

						if (butWeldFittingSh != null)
						{
							nozzle.ElbowPartNo = butWeldFittingSh.partNo;
							mappedPartNums.Add(new List<string> { butWeldFittingSh.partNo, butWeldFittingSh.description + "- Butweld Reducer" });
						}
					}
				}
			}

			// Inside diameter is the plate diameter plus twice the annular spacing. Outside adds
			// twice the shell thickness as well. For example, a 500 mm plate with 10 mm spacing
			// and 8 mm wall gives 520 mm inside and 536 mm outside.
			output.ModularShell.InsideDiameter = 
				new Length(LengthType.MilliMeter, 
				output.ModularShell.PlateDiameter.diameter.Convert(LengthType.MilliMeter) 
				+ 2d * output.ModularShell.annularSpacing);
			
			output.ModularShell.OutsideDiameter =	
				new Length(LengthType.MilliMeter,
				output.ModularShell.PlateDiameter.diameter.Convert(LengthType.MilliMeter) + 2d * 
				(output.ModularShell.annularSpacing 
				+ output.ModularShell.ShellThickness.thickness.Convert(LengthType.MilliMeter)));

			// The cost dictionaries are keyed by the computed price, with the source row as value,
			// and are handed to the breakdown at the end.
			var modularSPWLaborCosts = new Dictionary<Pricing2, ModularSPWLaborTime>();
			var modularSPWMaterialCosts = new Dictionary<Pricing2, ModularSPWMaterialCost>();
			var mappedPartNumbs = new Dictionary<Pricing2, string>();
			var OSPCosts = new Dictionary<Pricing2, MapicsOSPCost>();

			Pricing2 pcbCost = new Pricing2();
			Pricing2 opsCost = new Pricing2();

			// The labour loop walks each distinct sequence number defined for the plate diameter,
			// and each sequence picks its labour row by its own key set.
			IEnumerable<int> sequenceNums = spwDetails.ModularSPWLaborTime.Where(i => i.plateDiameterId == modularPlate.plateDiameterId).Select(lt => lt.sequence).Distinct();

			Pricing2 labourCost = new Pricing2();

			// Get list of labourcosts
			var labourCostList = spwDetails.ModularSPWLaborTime.Where(i => i.plateDiameterId == output.ModularPlate.plateDiameterId).ToList();
			// Labour rows and rates are copied into arrays so the nested loops can scan them by
			// index.
			var LabourCostArr = new ModularSPWLaborTime[labourCostList.Count()];
			int labourCostIndex = 0;

			double divisor = 0;

			// The divisor is set on every rate and cost row before it is turned into a price. At
			// Vanersborg, wqk 39 or 40 gives (ElapsedSeconds − 1) / ElapsedSeconds, for example
			// 0.75 when it is 4; other wqk values read a setting. WichitaFalls uses a setting and
			// falls back to 1 / ElapsedSeconds when the setting is not positive. Pune and Beijing
			// use 1 / ElapsedSeconds directly. Any of these that falls back to 1 / ElapsedSeconds
			// uses another setting instead when ElapsedSeconds is 1 or less. Other locations leave
			// 0.
			if (productionLocation.Location == ProductionLocations.Vanersborg)
			{
				if (input.wld.wqk == 39 
					|| input.wld.wqk == 40)
				{
					divisor = (ElapsedSeconds - 1d) / ElapsedSeconds;
				}
				else
				{
					divisor = SettingExtensions.GetDouble(spwDetails.Settings, StringTable.tne(88691));
				}
			}
			else if (productionLocation.Location == ProductionLocations.WichitaFalls)
			{
				divisor = SettingExtensions.GetDouble(spwDetails.Settings, StringTable.tne(88715));
				if (divisor <= 0)
				{
                    divisor = 1d / ElapsedSeconds;
					if (ElapsedSeconds <= 1)
					{
						divisor = SettingExtensions.GetDouble(spwDetails.Settings, StringTable.tne(88743));
					}
				}
			}
			else if (productionLocation.Location == ProductionLocations.Pune)
			{	
				divisor = 1d / ElapsedSeconds;
				if (ElapsedSeconds <= 1)
				{
					divisor = SettingExtensions.GetDouble(spwDetails.Settings, StringTable.tne(88767));
				}
			}
			else if (productionLocation.Location == ProductionLocations.Beijing)
			{
				divisor = 1d / ElapsedSeconds;
				if (ElapsedSeconds <= 1)
				{
					divisor = SettingExtensions.GetDouble(spwDetails.Settings, StringTable.tne(88791));
				}
			}

			foreach (ModularSPWLaborTime lb in labourCostList)
			{
				LabourCostArr[labourCostIndex] = lb;
				labourCostIndex++;
			}

			List<MapicsLaborRate> mapicsLaborRateList =
					spwDetails.MapicsLaborRate.Where(i => i.productionLocationBitMask == productionLocation.productionLocationId).ToList();
			var MapicsLaborRateArr = new MapicsLaborRate[mapicsLaborRateList.Count()];
			int mapicsLaborRateIndex = 0;

			foreach (MapicsLaborRate mlr in mapicsLaborRateList)
			{
				MapicsLaborRateArr[mapicsLaborRateIndex] = mlr;
				mapicsLaborRateIndex++;
			}

			foreach (int i in sequenceNums)
			{
				// Sequence 890 is dropped for 316L shells, so it is priced only for carbon steel
				// shells.
				if (i == 890 && shellMaterial == MetalMatlCodes.m316L_SS)  continue;

				Pricing2 labourCost1 = new Pricing2();

				// Sequences 200 and 700 add one labour entry per nozzle at location M1 to M4. The
				// row is matched on plate diameter, cold inlet fitting size and sequence. Under
				// ASME the size ids are first set back to table values.
				if (i == 200 || i == 700)
				{
					if (hxCalcResult.RunInput.EngineeringStandard.Standard == EngineeringStandards.ASME)
					{
						dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldInletIndex].Inlet.nominalSizeId, out coldInletSizeID);
						dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldOutletIndex].Inlet.nominalSizeId, out coldOutletSizeID);
					}

					foreach (NozzleInfo nozzle in output.Nozzles)
					{
						if (nozzle.Location == Common.NozzleLocation.M1
							|| nozzle.Location == Common.NozzleLocation.M2
							|| nozzle.Location == Common.NozzleLocation.M3
							|| nozzle.Location == Common.NozzleLocation.M4)
						{
							// A row is matched by a linear scan, and the rate by the row's work
							// center. When nothing matches, the new empty objects stay in place,
							// so a zero id signals that no match was found.
							ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
							for (int idx = 0; idx < LabourCostArr.Length; idx++)
							{
								ModularSPWLaborTime x = LabourCostArr[idx];
								if (x.plateDiameterId == modularPlate.plateDiameterId
									&& x.fittingSizeId == coldInletSizeID
									&& x.sequence == i)
								{
									labourTime = LabourCostArr[idx];
									break;
								}
							}

							MapicsLaborRate mapicsRate = new MapicsLaborRate();
							for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
							{
								MapicsLaborRate x = MapicsLaborRateArr[idx];
								if (x.workCenter == labourTime.workCenter)
								{
									mapicsRate = MapicsLaborRateArr[idx];
									break;
								}
							}

							// With no rate or labour row, a zero-cost entry is still recorded
							// under the first description found for this plate diameter and
							// sequence, so the breakdown lists the step.
							if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
							{
								string tmpdescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
									.Select(lt => lt.description).Distinct().FirstOrDefault();

								labourTime.description = tmpdescription;
								labourTime.sequence = i;

								labourCost1 = 1d * Pricing2.Zero;
								labourCost += labourCost1;
								modularSPWLaborCosts.Add(labourCost1, labourTime);
							}
							else
							{
								mapicsRate.divisor = divisor;
								// Cost is (run time + setup time) multiplied by the rate converted
								// to a price. The divisor is set on the rate before that
								// conversion.
								labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
								labourCost += labourCost1;
								modularSPWLaborCosts.Add(labourCost1, labourTime);
							}
						}
					}
				}
				else if (i == 420 || i == 900)
				{
					ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
					for (int idx = 0; idx < LabourCostArr.Length; idx++)
					{
						ModularSPWLaborTime x = LabourCostArr[idx];
						if (x.plateDiameterId == modularPlate.plateDiameterId
							&& x.sequence == i)
						{
							labourTime = LabourCostArr[idx];
							break;
						}
					}

					MapicsLaborRate mapicsRate = new MapicsLaborRate();
					for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
					{
						MapicsLaborRate x = MapicsLaborRateArr[idx];
						if (x.workCenter == labourTime.workCenter)
						{
							mapicsRate = MapicsLaborRateArr[idx];
							break;
						}
					}

					// Sequences 420 and 900 are not added to labour. Their cost is kept in
					// opsCost, and adder parts whose number starts with "SP" add it to their own
					// cost later, so this loop must run before the adders are priced.
					opsCost = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
				}
				else if (i == 210 || i == 290 || i == 710 || i == 780)
				{
					ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
					for (int idx = 0; idx < LabourCostArr.Length; idx++)
					{
						ModularSPWLaborTime x = LabourCostArr[idx];
						if (x.plateDiameterId == modularPlate.plateDiameterId
							&& x.materialId == modularShell.ShellMaterial.codeId
							&& x.sequence == i)
						{
							labourTime = LabourCostArr[idx];
							break;
						}
					}

					MapicsLaborRate mapicsRate = new MapicsLaborRate();
					for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
					{
						MapicsLaborRate x = MapicsLaborRateArr[idx];
						if (x.workCenter == labourTime.workCenter)
						{
							mapicsRate = MapicsLaborRateArr[idx];
							break;
						}
					}

					if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
					{
						var tmpdescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
							.Select(lt => lt.description).Distinct().FirstOrDefault();

						labourTime.description = tmpdescription;
						labourTime.sequence = i;

						labourCost1 = 1d * Pricing2.Zero;
						labourCost += labourCost1;
						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}
					else
					{
						mapicsRate.divisor = divisor;
						labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
						labourCost += labourCost1;
						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}

				}
				else if (i == 320 || i == 810)
				{
					// Sequences 320 and 810 are priced only when a shell-side nipple exists. They
					// add one entry per M1 to M4 nozzle, matched also on the nipple's thickness
					// schedule and the shell material.
					if (angleFixedNippleSh != null)
					{
						foreach (NozzleInfo nozzle in output.Nozzles)
						{
							if (nozzle.Location == Common.NozzleLocation.M1
								|| nozzle.Location == Common.NozzleLocation.M2
								|| nozzle.Location == Common.NozzleLocation.M3
								|| nozzle.Location == Common.NozzleLocation.M4)
							{
								ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
								for (int idx = 0; idx < LabourCostArr.Length; idx++)
								{
									ModularSPWLaborTime x = LabourCostArr[idx];
									if (x.plateDiameterId == modularPlate.plateDiameterId
										&& x.fittingSizeId == coldInletSizeID
										&& x.thicknessId == angleFixedNippleSh.pipeThicknessScheduleId
										&& x.materialId == modularShell.ShellMaterial.codeId
										&& x.sequence == i)
									{
										labourTime = LabourCostArr[idx];
										break;
									}
								}

								MapicsLaborRate mapicsRate = new MapicsLaborRate();
								for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
								{
									MapicsLaborRate x = MapicsLaborRateArr[idx];
									if (x.workCenter == labourTime.workCenter)
									{
										mapicsRate = MapicsLaborRateArr[idx];
										break;
									}
								}

								if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
								{
									string tmpdescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
										.Select(lt => lt.description).Distinct().FirstOrDefault();

									labourTime.description = tmpdescription;
									labourTime.sequence = i;

									labourCost1 = 1d * Pricing2.Zero;
									labourCost += labourCost1;
									modularSPWLaborCosts.Add(labourCost1, labourTime);
								}
								else
								{
									mapicsRate.divisor = divisor;
									labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
									labourCost += labourCost1;
									modularSPWLaborCosts.Add(labourCost1, labourTime);
								}
							}
						}
					}
				}
				else if (i == 220 || i == 720)
				{
					// Sequences 220 and 720 add one entry per M1 to M4 nozzle, matched on fitting
					// size, shell material and shell thickness.
					if (hxCalcResult.RunInput.EngineeringStandard.Standard == EngineeringStandards.ASME)
					{
						dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldInletIndex].Inlet.nominalSizeId, out coldInletSizeID);
						dictionary.TryGetValue(hxCalcResult.NozzleSizes[coldOutletIndex].Inlet.nominalSizeId, out coldOutletSizeID);
					}

					foreach (NozzleInfo nozzle in output.Nozzles)
					{
						if (nozzle.Location == Common.NozzleLocation.M1
							|| nozzle.Location == Common.NozzleLocation.M2
							|| nozzle.Location == Common.NozzleLocation.M3
							|| nozzle.Location == Common.NozzleLocation.M4)
						{
							ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
							for (int idx = 0; idx < LabourCostArr.Length; idx++)
							{
								ModularSPWLaborTime x = LabourCostArr[idx];
								if (x.plateDiameterId == modularPlate.plateDiameterId
									&& x.fittingSizeId == coldInletSizeID
									&& x.materialId == modularShell.ShellMaterial.codeId
									&& x.thicknessId == modularShell.ShellThickness.modularShellThicknessId
									&& x.sequence == i)
								{
									labourTime = LabourCostArr[idx];

									break;
								}
							}

							MapicsLaborRate mapicsRate = new MapicsLaborRate();
							for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
							{
								MapicsLaborRate x = MapicsLaborRateArr[idx];
								if (x.workCenter == labourTime.workCenter)
								{
									mapicsRate = MapicsLaborRateArr[idx];

									break;
								}
							}

							if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
							{
								string tmpdescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
									.Select(lt => lt.description).Distinct().FirstOrDefault();

								labourTime.description = tmpdescription;
								labourTime.sequence = i;

								labourCost1 = 1d * Pricing2.Zero;
								labourCost += labourCost1;
								modularSPWLaborCosts.Add(labourCost1, labourTime);
							}
							else
							{
								mapicsRate.divisor = divisor;
								labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
								labourCost += labourCost1;
								modularSPWLaborCosts.Add(labourCost1, labourTime);
							}

						}

					}
				}
				else if (i == 270 || i == 260 || i == 770 || i == 760)
				{
					// Sequences 260, 270, 760 and 770 add one entry, matched on shell material and
					// thickness.
					ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
					for (int idx = 0; idx < LabourCostArr.Length; idx++)
					{
						ModularSPWLaborTime x = LabourCostArr[idx];
						if (x.plateDiameterId == modularPlate.plateDiameterId
							&& x.materialId == modularShell.ShellMaterial.codeId
							&& x.thicknessId == modularShell.ShellThickness.modularShellThicknessId
							&& x.sequence == i)
						{
							labourTime = LabourCostArr[idx];
							break;
						}
					}

					MapicsLaborRate mapicsRate = new MapicsLaborRate();
					for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
					{
						MapicsLaborRate x = MapicsLaborRateArr[idx];
						if (x.workCenter == labourTime.workCenter)
						{
							mapicsRate = MapicsLaborRateArr[idx];
							break;
						}
					}

					if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
					{
						var tmpdescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
							.Select(lt => lt.description).Distinct().FirstOrDefault();

						labourTime.description = tmpdescription;
						labourTime.sequence = i;

						labourCost1 = 1d * Pricing2.Zero;
						labourCost += labourCost1;
						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}
					else
					{
						mapicsRate.divisor = divisor;
						labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
						labourCost += labourCost1;
						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}
				}
				else if (i == 125 || i == 610)
				{
					// Sequences 125 and 610 are matched on plate thickness. Run time scales with
					// the plate-count ratio plus one: with 24 mapped plates and 12 per plate part
					// the multiplier is 2 + 1 = 3, and setup is counted once.
					ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
					for (int idx = 0; idx < LabourCostArr.Length; idx++)
					{
						ModularSPWLaborTime x = LabourCostArr[idx];
						if (x.plateDiameterId == modularPlate.plateDiameterId
							&& x.thicknessId == modularPlate.plateThicknessId
							&& x.sequence == i)
						{
							labourTime = LabourCostArr[idx];
							break;
						}
					}

					MapicsLaborRate mapicsRate = new MapicsLaborRate();
					
					for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
					{
						MapicsLaborRate x = MapicsLaborRateArr[idx];
						if (x.workCenter == labourTime.workCenter)
						{
							mapicsRate = MapicsLaborRateArr[idx];
							break;
						}
					}

					if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
					{
						var tmpdescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
							.Select(lt => lt.description).Distinct().FirstOrDefault();

						labourTime.description = tmpdescription;
						labourTime.sequence = i;

						labourCost1 = 1d * Pricing2.Zero;
						labourCost += labourCost1;
						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}
					else
					{
						mapicsRate.divisor = divisor;
						labourCost1 = (labourTime.setUpTime + labourTime.runTime * (output.NoOfPlates / modularPlate.NoOfPlates + 1)) * (Pricing2)(CostDetail)mapicsRate;
						labourCost += labourCost1;
						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}
				}
				else if (i == 230 || i == 730)
				{
					// Sequences 230 and 730 add one entry per nozzle that received a reinforcement
					// pad, matched on the pad's shell thickness id.
					foreach (NozzleInfo nozzle in output.Nozzles)
					{
						if (nozzle.ReinforcementPadPartNo != null)
						{
							ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
							for (int idx = 0; idx < LabourCostArr.Length; idx++)
							{
								ModularSPWLaborTime x = LabourCostArr[idx];
								if (x.plateDiameterId == modularPlate.plateDiameterId
									&& x.fittingSizeId == coldInletSizeID
									&& x.materialId == modularShell.ShellMaterial.codeId
									&& x.thicknessId == reinforcementPad.shellThicknessId
									&& x.sequence == i)
								{
									labourTime = LabourCostArr[idx];
									break;
								}
							}

							MapicsLaborRate mapicsRate = new MapicsLaborRate();
							for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
							{
								MapicsLaborRate x = MapicsLaborRateArr[idx];
								if (x.workCenter == labourTime.workCenter)
								{
									mapicsRate = MapicsLaborRateArr[idx];
									break;
								}
							}

							if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
							{
								string tmpdescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
									.Select(lt => lt.description).Distinct().FirstOrDefault();

								labourTime.description = tmpdescription;
								labourTime.sequence = i;

								labourCost1 = 1d * Pricing2.Zero;
								labourCost += labourCost1;
								modularSPWLaborCosts.Add(labourCost1, labourTime);
							}
							else
							{
								mapicsRate.divisor = divisor;
								labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
								labourCost += labourCost1;
								modularSPWLaborCosts.Add(labourCost1, labourTime);
								
							}
						}
					}
				}
				else
				{
					// All other sequences are matched on plate diameter alone. A missing row or
					// rate still records a zero entry.
					ModularSPWLaborTime labourTime = new ModularSPWLaborTime();
					for (int idx = 0; idx < LabourCostArr.Length; idx++)
					{
						ModularSPWLaborTime x = LabourCostArr[idx];
						if (x.plateDiameterId == modularPlate.plateDiameterId
							&& x.sequence == i)
						{
							labourTime = LabourCostArr[idx];
							break;
						}
					}

					MapicsLaborRate mapicsRate = new MapicsLaborRate();
					for (int idx = 0; idx < MapicsLaborRateArr.Length; idx++)
					{
						MapicsLaborRate x = MapicsLaborRateArr[idx];
						if (x.workCenter == labourTime.workCenter)
						{
							mapicsRate = MapicsLaborRateArr[idx];
							break;
						}
					}

					if (mapicsRate == null || mapicsRate.MapicsLaborRateId == 0 || labourTime == null || labourTime.SPWLaborTimeId == 0)
					{						
						string tmpDescription = spwDetails.ModularSPWLaborTime.Where(lt => lt.plateDiameterId == modularPlate.plateDiameterId && lt.sequence == i)
							.Select(lt => lt.description).Distinct().FirstOrDefault();

						labourTime.description = tmpDescription;
						labourTime.sequence = i;

						labourCost1 = 1d * Pricing2.Zero;
						labourCost += labourCost1;
						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}
					else if (!(i == 330 || i == 820) || angleFixedNippleSM != null)
					{
						mapicsRate.divisor = divisor;
						if (i == 670 || i == 690 || i == 155 || i == 165)
						{
							labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (output.NoOfPlates / modularPlate.NoOfPlates) * (Pricing2)(CostDetail)mapicsRate;
							labourCost += labourCost1;
						}
						else if (i == 800 || i == 310)
						{
							labourCost1 = (labourTime.runTime + labourTime.setUpTime) * 2d * (Pricing2)(CostDetail)mapicsRate;
							labourCost += labourCost1;
						}
						else
						{
							labourCost1 = (labourTime.runTime + labourTime.setUpTime) * (Pricing2)(CostDetail)mapicsRate;
							labourCost += labourCost1;
						}

						modularSPWLaborCosts.Add(labourCost1, labourTime);
					}
				}
			}

			// Get description and OSP cost from the database
			var OSPCostList = spwDetails.MapicsOSPCost.Where(i => i.productionLocationBitMask == productionLocation.productionLocationId).ToList();
			var OSPCostArr = new MapicsOSPCost[OSPCostList.Count()];
			int OSPCostIndex = 0;
			// ismore7Ton stays 0, so only rows for units not over seven metric tons match.
			int isLongShellLengthBitMask = 0;
			int ismore7Ton = 0;

			// The long-shell flag is set when the shell length in millimetres exceeds the limit
			// for its plate diameter id. For example, diameter 3 with a 900 mm shell exceeds 840,
			// so the flag is 1. Ids 6 and other unlisted ids never set it.
			if (modularShell.ShellLength.LengthMM > 285 && modularPlate.plateDiameterId == 1)
			{
				isLongShellLengthBitMask = 1;
			}
			if (modularShell.ShellLength.LengthMM > 533 && modularPlate.plateDiameterId == 2)
			{
				isLongShellLengthBitMask = 1;
			}
			if (modularShell.ShellLength.LengthMM > 840 && modularPlate.plateDiameterId == 3)
			{
				isLongShellLengthBitMask = 1;
			}
			if (modularShell.ShellLength.LengthMM > 755 && modularPlate.plateDiameterId == 4)
			{
				isLongShellLengthBitMask = 1;
			}
			if (modularShell.ShellLength.LengthMM > 881 && modularPlate.plateDiameterId == 5)
			{
				isLongShellLengthBitMask = 1;
			}
			if (modularShell.ShellLength.LengthMM > 930 && modularPlate.plateDiameterId == 7)
			{
				isLongShellLengthBitMask = 1;
			}

			foreach (MapicsOSPCost mlr in OSPCostList)
			{
				OSPCostArr[OSPCostIndex] = mlr;
				OSPCostIndex++;
			}

			IEnumerable<int> operationNumbers = spwDetails.MapicsOSPCost.Where(i => i.productionLocationBitMask == productionLocation.productionLocationId)
				.Select(lt => lt.operationNo).Distinct();
			// Outside operations run once per distinct operation number at the location. Operation
			// 902 applies only to carbon steel shells and matches the long-shell flag; 903 applies
			// only to other shell materials. 1080, 1105 and 1106 are skipped. 3080 takes the first
			// row with that number regardless of diameter.
			foreach (int i in operationNumbers)
			{
				var mapicsOSPCost = new MapicsOSPCost();

				if (i == 902)
				{
					if (modularShell.ShellMaterial.Code != MetalMatlCodes.Carbon_Steel) continue;

					for (int j = 0; j < OSPCostArr.Length; j++)
					{
						if (OSPCostArr[j].plateDiameterId == modularPlate.plateDiameterId
									&& OSPCostArr[j].isLongShellLength == isLongShellLengthBitMask
									&& OSPCostArr[j].isOver7MetricTon == ismore7Ton
									&& OSPCostArr[j].operationNo == i)
						{
							mapicsOSPCost = OSPCostArr[j];
							break;
						}
					}

				}
				else if (i == 903)
				{
					if (modularShell.ShellMaterial.Code == MetalMatlCodes.Carbon_Steel) continue;

					for (int j = 0; j < OSPCostArr.Length; j++)
					{
						if (OSPCostArr[j].plateDiameterId == modularPlate.plateDiameterId
							&& OSPCostArr[j].isOver7MetricTon == ismore7Ton
							&& OSPCostArr[j].operationNo == i)
						{
							mapicsOSPCost = OSPCostArr[j];
							break;
						}
					}
				}
				else if (i == 1106 || i == 1105 || i == 1080)
				{
					continue;
				}
				if (i == 3080) 
				{
					for (int j = 0; j < OSPCostArr.Length; j++) 
					{
						if (OSPCostArr[j].operationNo == 3080) 
						{
							mapicsOSPCost = OSPCostArr[j]; 
							break;
						} 
					}
				}

				// The lookup starts from a new object, so for an operation whose branch finds no
				// row the else path adds that object's price. Every priced operation is added into
				// labourCost.
				if (mapicsOSPCost == null)
				{
					OSPCosts.Add(new Pricing2(), mapicsOSPCost);
				}
				else
				{
					mapicsOSPCost.divisor = divisor;
					labourCost = ((Pricing2)mapicsOSPCost) + labourCost;
					OSPCosts.Add(((Pricing2)mapicsOSPCost), mapicsOSPCost);
				}
			}

			List<List<string>> partNumDescList2 = new List<List<string>>();

			var modularSPWMaterialCostList = spwDetails.ModularSPWMaterialCost
				.Where(i => i.productionLocationBitMask == productionLocation.productionLocationId).ToList();

			var ModularSPWMaterialCostListArr = new ModularSPWMaterialCost[modularSPWMaterialCostList.Count()];

			int idx1 = 0;

			// Material cost rows are copied to an array. The inner location test repeats the query
			// filter, so every row is kept.
			foreach (ModularSPWMaterialCost lb in modularSPWMaterialCostList)
			{
				if (lb.productionLocationBitMask == productionLocation.productionLocationId)
				{
					ModularSPWMaterialCostListArr[idx1] = lb;
					idx1++;
				}
			}

			foreach (List<string> i in partNumDescList)
			{

				// Part numbers are trimmed and compared ordinally, so case and spacing inside the
				// number must match the cost row exactly.
				var partNum = i[0].Trim();

				ModularSPWMaterialCost materialCost1 = new ModularSPWMaterialCost();
				for (int j = 0; j < ModularSPWMaterialCostListArr.Length; j++)
				{
					if (String.CompareOrdinal(ModularSPWMaterialCostListArr[j].partNo, partNum) == 0)
					{
						materialCost1 = ModularSPWMaterialCostListArr[j];
						break;
					}

				}

				// Weight of the part's first ModularWeight row, or 0 when there is none; it is
				// scaled below before it is added to totalWeight.
				double costPerQuantity = spwDetails.ModularWeight.Where(w => w.partNo == partNum)
					.Select(w => w.weight).ToList()
					.FirstOrDefault();

				// Ratio of the mapped plate count to the plates per plate part. For example, 24
				// and 12 give 2; it scales "100-" and "SPH" parts.
				var platesPerSP = output.NoOfPlates / modularPlate.NoOfPlates;
				
		
				// Weight scaling by part number prefix: "100-" and "SPH" scale by the plate ratio,
				// "000110" by the value from the nominal model, and "40" by 4 for plate diameters
				// 2 and 3 and by 2 for all others.
				if (partNum.StartsWith("100-") || partNum.StartsWith("SPH"))
				{
					costPerQuantity *= platesPerSP;
				}
				else if (partNum.StartsWith("000110"))
				{
					costPerQuantity *= nwn(hxCalcResult.ModelComb.nominalModel);
				}
				else if (partNum.StartsWith("40"))
				{
					if (modularPlate.plateDiameterId == 2 || modularPlate.plateDiameterId == 3)
					{
						costPerQuantity *= 4;
					}
					else
					{
						costPerQuantity *= 2;
					}
				}

				totalWeight += costPerQuantity;

				// A part with no cost row keeps the new object's zero id, so it goes to the extra
				// rows list instead of being priced.
				if (materialCost1.ModularSPWMaterialCostId == 0)
				{
					partNumDescList2.Add(i);
				}
				else
				{
					materialCost1.divisor = divisor;
					// Part "040100" is priced per metre of shell, twice. For example, a 0.6 m
					// shell multiplies the row price by 1.2.
					if (String.CompareOrdinal(partNum, "040100") == 0)
					{
						pcbCost = (Pricing2)materialCost1 *
							modularShell.ShellLength.length.Convert(LengthType.Meter) *
							2d + pcbCost;
						materialCost1.Description = i[1];
						modularSPWMaterialCosts.Add((Pricing2)materialCost1 *
							modularShell.ShellLength.length.Convert(LengthType.Meter) *
							2d, materialCost1);

					}
					else if (partNum.StartsWith("100-"))
					{
						pcbCost = (Pricing2)materialCost1 * (double)platesPerSP + pcbCost;

						materialCost1.Description = i[1];
						modularSPWMaterialCosts.Add((Pricing2)materialCost1 * (double)platesPerSP, materialCost1);

					}
					else if (partNum.StartsWith("000110"))
					{
						// "000110" parts use the nominal model multiplier only at Vanersborg and
						// count once elsewhere. "40" parts use 4 for diameters 2 and 3 at
						// Vanersborg and 2 in every other case.
						if (productionLocation.Location == ProductionLocations.Vanersborg)
						{
							pcbCost = (Pricing2)materialCost1 * (double)nwn(hxCalcResult.ModelComb.nominalModel) + pcbCost;
							materialCost1.Description = i[1];
							modularSPWMaterialCosts.Add((Pricing2)materialCost1 * (double)nwn(hxCalcResult.ModelComb.nominalModel), materialCost1);
						}
						else
						{
							pcbCost = (Pricing2)materialCost1 + pcbCost;
							materialCost1.Description = i[1];
							modularSPWMaterialCosts.Add((Pricing2)materialCost1, materialCost1);
						}
					}
					else if (partNum.StartsWith("40"))
					{
						if (productionLocation.Location == ProductionLocations.Vanersborg)
						{
							if (modularPlate.plateDiameterId == 2 || modularPlate.plateDiameterId == 3)
							{
								pcbCost = (Pricing2)materialCost1 * 4d + pcbCost;
								materialCost1.Description = i[1];
								modularSPWMaterialCosts.Add((Pricing2)materialCost1 * 4d, materialCost1);
							}
							else
							{
								pcbCost = (Pricing2)materialCost1 * 2d + pcbCost;
								materialCost1.Description = i[1];
								modularSPWMaterialCosts.Add((Pricing2)materialCost1 * 2d, materialCost1);
							}
						}
						else
						{
							pcbCost = (Pricing2)materialCost1 * 2d + pcbCost;
							materialCost1.Description = i[1];
							modularSPWMaterialCosts.Add((Pricing2)materialCost1 * 2d, materialCost1);
						}
					}
					else if (partNum.StartsWith("SPH"))
					{
						pcbCost = (Pricing2)materialCost1 * (double)platesPerSP + pcbCost;
						materialCost1.Description = i[1];
						modularSPWMaterialCosts.Add((Pricing2)materialCost1 * (double)platesPerSP, materialCost1);
					}
					else
					{
						pcbCost = (Pricing2)materialCost1 + pcbCost;
						materialCost1.Description = i[1];
						modularSPWMaterialCosts.Add((Pricing2)materialCost1, materialCost1);
					}
				}

			}

			foreach (List<string> kvp in partNumDescList2)
			{
				pcbCost = Pricing2.Zero + pcbCost;
			}
			List<List<string>> ExcludingList = new List<List<string>>();

			// Each adder part takes fields copied from its cost row. Rows with zero cost are put
			// on ExcludingList, and the scan carries on to later rows. An "SP" part adds the
			// opsCost from the labour loop, converted to the row's currency.
			foreach (List<string> kvp in mappedPartNums)
			{
				var partNum = kvp[0].Trim();
				ModularSPWMaterialCost materialCost1 = new ModularSPWMaterialCost();
				for (int j = 0; j < ModularSPWMaterialCostListArr.Length; j++)
				{
					if (String.CompareOrdinal(ModularSPWMaterialCostListArr[j].partNo, partNum) == 0)
					{
						if(ModularSPWMaterialCostListArr[j].cost==0)
						{
							ExcludingList.Add(kvp);
							continue;
						}

						materialCost1.cost = ModularSPWMaterialCostListArr[j].cost;
						materialCost1.costTypeId = ModularSPWMaterialCostListArr[j].costTypeId;
						materialCost1.currencyId = ModularSPWMaterialCostListArr[j].currencyId;
						materialCost1.effectiveDate = ModularSPWMaterialCostListArr[j].effectiveDate;
						materialCost1.ModularSPWMaterialCostId = ModularSPWMaterialCostListArr[j].ModularSPWMaterialCostId;
						materialCost1.partNo = ModularSPWMaterialCostListArr[j].partNo;
						materialCost1.productionLocationBitMask = ModularSPWMaterialCostListArr[j].productionLocationBitMask;
						materialCost1.divisor = divisor;
						if (partNum.StartsWith("SP"))
						{
							materialCost1.cost =
								opsCost.Cost.Convert(ModularSPWMaterialCostListArr[j].Currency)
								+ ModularSPWMaterialCostListArr[j].cost;
						}
						break;
					}
				}
				materialCost1.divisor = divisor;
				materialCost1.Description = kvp[1].Trim();
				// An adder whose cost is still zero after the scan, including one with no row at
				// all, is excluded; every other adder is stored by price with its description.
				if (materialCost1.cost == 0)
				{
					ExcludingList.Add(kvp);
				}
				else
				{
					mappedPartNumbs.Add((Pricing2)materialCost1, materialCost1.Description);
				}
			}

			// Each reducer is priced from the first cost row with the same part number, or from a
			// new empty row when there is none.
			foreach (ModularFittings mf in butWeldReduces)
			{
				var partNum = mf.partNo.Trim();
				ModularSPWMaterialCost materialCost = new ModularSPWMaterialCost();
				for (int j = 0; j < ModularSPWMaterialCostListArr.Length; j++)
				{
					if (string.CompareOrdinal(ModularSPWMaterialCostListArr[j].partNo, partNum) == 0)
					{
						materialCost = ModularSPWMaterialCostListArr[j];
						break;
					}
				}
				materialCost.divisor = divisor;
				materialCost.Description = mf.description;

				if (materialCost != null)
				{
					mappedPartNumbs.Add((Pricing2)materialCost, materialCost.Description);
				}
				 
			}

			foreach (ModularFittings mf1 in butWeldReducesSh)
			{
				var partNum = mf1.partNo.Trim();
				ModularSPWMaterialCost materialCost = new ModularSPWMaterialCost();
				for (int j = 0; j < ModularSPWMaterialCostListArr.Length; j++)
				{
					if (string.CompareOrdinal(ModularSPWMaterialCostListArr[j].partNo, partNum) == 0)
					{
						materialCost = ModularSPWMaterialCostListArr[j];
						break;
					}
				}
				materialCost.divisor = divisor;
				materialCost.Description = mf1.description;
				if (materialCost != null)
				{
					mappedPartNumbs.Add((Pricing2)materialCost, materialCost.Description);
				}
			}

			Pricing2 eqSurr = new Pricing2();

			// An ASME unit built at Vanersborg adds a fixed surcharge in US dollars by plate
			// diameter: 3600 for ids 1 and 2, 4065 for ids 3 to 5, and 5400 for ids 6 and 7. Any
			// other id keeps 1.
			if (hxCalcResult.RunInput.EngineeringStandard.Standard == EngineeringStandards.ASME 
				&& productionLocation.Location == ProductionLocations.Vanersborg)
			{
                Currency USD = spwDetails.Currencies.Where(c => c.description == "United States Dollars").FirstOrDefault();
				Money standard = new Money(USD, 1d);
				if (modularPlate.plateDiameterId == 1 || modularPlate.plateDiameterId == 2)
				{
					standard = new Money(USD, 3600d);
				}
				if (modularPlate.plateDiameterId == 3 || modularPlate.plateDiameterId == 4 || modularPlate.plateDiameterId == 5)
				{
					standard = new Money(USD, 4065d);
				}
				if (modularPlate.plateDiameterId == 6 || modularPlate.plateDiameterId == 7)
				{
					standard = new Money(USD, 5400d);
				}
				eqSurr = new Pricing2(standard, standard);
				breakdown.SpoolPieceCost = eqSurr;
			}
			// Unit price is material plus labour, with outside operations already folded into
			// labour, plus any surcharge. The total price multiplies the unit price by the unit
			// count.
			output.PricePerUnit = pcbCost + labourCost;
			output.PricePerUnit += eqSurr;
			output.TotalPrice = output.PricePerUnit * engineAnswer.TotalUnits;
			breakdown.modularSPWMaterialCosts = modularSPWMaterialCosts;
			breakdown.modularSPWLaborCosts = modularSPWLaborCosts;
			// PipeCost takes the material total, ElbowCost the labour and outside-operation total,
			// and ReducerCost the unit price.
			breakdown.PipeCost = pcbCost;
			breakdown.ElbowCost = labourCost;
			breakdown.ReducerCost = output.PricePerUnit;
			breakdown.ExtraCostRows = partNumDescList2;
			breakdown.OSPCosts = OSPCosts;
			output.MaterialAdderCosts = mappedPartNumbs;
			output.WeightPerUnit = new Mass(MassType.KiloGrams, totalWeight);
			// Sets the cold inlet side's wcf from the finished model, the nominal model and the
			// cold outlet side's wcf, so the model must be complete before this call.
			engineAnswer.Side[coldInletIndex].wcf = nwn(output, hxCalcResult.ModelComb.nominalModel, engineAnswer.Side[coldOutletIndex].wcf);
		}
		catch (ServiceUnavailableException)
		{
			// Nipple lookups that find nothing throw this exception type, and it is thrown again
			// here with the same message key.
			throw new ServiceUnavailableException(StringTable.tne(88650));
		}
		catch (Exception ex)
		{
			// Any other exception is reported under a fixed subject and replaced by an application
			// exception, so the caller never sees the original type.
			ErrorReporter.ReportExceptionWithSubject(ex, StringTable.tne(88835));
			throw new BaseAppException(ErrorSeverity.Error, StringTable.tne(88371));
		}

		return output;
	}
}
