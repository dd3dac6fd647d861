using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    /// <summary>
    /// The welded shell-and-plate construction (not modular), in the modular construction's order:
    /// plate count from the nozzle layout, shell material from the frame material, pressure class
    /// by the same pressure bands, shell length from the shell-length map, then nozzles and the
    /// shell, plate-pack, cover plate and nozzle prices. First throws when the model has no shell
    /// or plate for the choice, or no shell length holds the plates.
    /// </summary>
    private static CalcState GetSPWConstruction(PlateExchangerCalculator hxCalcResult, ExchangerCase engineAnswer, ExchangerSpecification input, Model model, ProductionLocation productionLocation, ModelControl modelControl,
        int[][] noOfPasses, int[][] noOfChannels, int[] totalNoOfChannels, String[][] channelNames, bool[] hasDoubleInlet, bool[] hasDoubleOutlet, Dictionary<NozzleFlow, NozzleLayout.NozzlePosition> nozzleLocations)
    {
        ShellConfiguration answer = new ShellConfiguration { ModelComb = hxCalcResult.ModelComb, IsRemoveable = input.IsRemovableCore, IsSpringLoaded = input.IsSpringLoaded,
            PlateMatl = hxCalcResult.PlateMatlCode, PlateThickness = hxCalcResult.PlateThickness };
        CostBreakdown2 breakDown = new CostBreakdown2();
        NozzleLayout.PlateCounts plateCounts = NozzleLayout.SetPlateOutput(hxCalcResult.ModelComb, input.HotSideIndex,
            noOfPasses, noOfChannels, channelNames, modelControl.SubstituteThetaCode, hasDoubleInlet, hasDoubleOutlet, nozzleLocations, productionLocation);
        answer.NoOfPlates = plateCounts.RtlPlates + plateCounts.OtherPlates;

        // As in the modular construction, a 316, 316L, 304L or 304 stainless frame gives a 316L
        // shell and anything else a carbon steel one.
        MetalMatlCodes frameCode = input.FrameMatlCode.Count != 0 ? input.FrameMatlCode.First().Code : MetalMatlCodes.Carbon_Steel;
        bool stainlessShell = frameCode == MetalMatlCodes.m316_SS || frameCode == MetalMatlCodes.m316L_SS || frameCode == MetalMatlCodes.m304L_SS || frameCode == MetalMatlCodes.m304_SS;
        ModelShell shell = model.ModelShells.Where(s => s.HasProductionLocation(productionLocation) && IsStainless316L(s.MatlCode) == stainlessShell).First();
        ModelPlate plate = model.ModelPlates.Where(p => p.MetalMatlCode == hxCalcResult.PlateMatlCode && p.PlateThickness == hxCalcResult.PlateThickness).First();

        // The modular construction's pressure bands, upper bounds included: up to 16, 25 and 40
        // barg, and above 40 the 65 bar adder.
        Pressure maxPressure = hxCalcResult.InputData.MaxSidePressure;
        CostTypes pressureClass = maxPressure <= new Pressure(PressureType.BarGauge, 16) ? CostTypes.ShellAdder16Bar
            : maxPressure <= new Pressure(PressureType.BarGauge, 25) ? CostTypes.ShellAdder25Bar
            : maxPressure <= new Pressure(PressureType.BarGauge, 40) ? CostTypes.ShellAdder40Bar : CostTypes.ShellAdder65Bar;
        PressureClassMapping mapping = model.PressureClassMappings.Where(m => m.IsActive && m.HasProductionLocation(productionLocation) && m.EngineeringStandard == input.EngineeringStandard
            && m.MatlCode == shell.MatlCode && m.IsEccentric == shell.IsEccentric && m.IsRemovableCore == input.IsRemovableCore && m.PressureClassAdderCostType == pressureClass).FirstOrDefault();

        // Shell length as the modular plate limit reads the shell-length map: DPW models take the
        // default-theta rows, the others the rest; the shortest shell that holds the plates.
        IEnumerable<ModularShellLengthPlateMap> maps = hxCalcResult.CalcContext.ModularShellLengthPlateMap.Where(m => m.modelName.Trim() == answer.ModelComb.nominalModel.Trim()
            && m.plateThicknessId == hxCalcResult.PlateThickness.plateThicknessId && m.numOfPlates >= answer.NoOfPlates);
        maps = model.FamilyCode.code == (Int32)FamilyCodes.DPW ? maps.Where(IsDefaultPlateTheta) : maps.Where(IsNonDefaultPlateTheta);
        Length shellLength = maps.OrderBy(GetPlateCount).Select(SelectPlateMap).First().ShellLength.length;
        answer.Shell = new ShellDimensions { Length = shellLength, MatlCode = shell.MatlCode, InsideDiameter = new Length(), Thickness = new Length() };

        // Both cover plates are of the frame material, as thick as the pressure class requires.
        ShellCoverPlate coverPlate = GetShellCoverPlate(model, productionLocation, shell.MatlCode, input.FrameMatlCode.FirstOrDefault());
        Length coverThickness = mapping != null ? mapping.LowerBoundPressureClassCoverPlateThickness : new Length();
        answer.LeftCoverPlate = new CoverPlateModel { MatlCode = coverPlate != null ? coverPlate.CoverPlateMatlCode : null, Thickness = coverThickness };
        answer.RightCoverPlate = new CoverPlateModel { MatlCode = answer.LeftCoverPlate.MatlCode, Thickness = coverThickness };

        answer.NozzleList.AddRange(GetNozzles(hxCalcResult, engineAnswer, input, model, productionLocation, modelControl, nozzleLocations, channelNames));
        List<Nozzle2> sideOneFourNozzles = answer.NozzleList.Where(IsSideOneOrFourAlt).OrderBy(GetNozzleLocation3).ToList();
        List<Nozzle2> sideTwoThreeNozzles = answer.NozzleList.Where(IsSideTwoOrThreeAlt).OrderBy(GetNozzleLocation4).ToList();
        if (sideOneFourNozzles.Count == 2 && sideOneFourNozzles.All(NeedsStaggerCheck))
            Nozzle2.SetIsExtended(hxCalcResult.CalcContext.FlangeInfos, sideOneFourNozzles[0], sideOneFourNozzles[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);
        if (sideTwoThreeNozzles.Count == 2 && sideTwoThreeNozzles.All(NeedsStaggerCheckAlt))
            Nozzle2.SetIsExtended(hxCalcResult.CalcContext.FlangeInfos, sideTwoThreeNozzles[0], sideTwoThreeNozzles[1], modelControl.StaggeredNozzleProjection, modelControl.HorizontalPortDistance);

        // Every pass beyond the first on each side takes the multipass adder once.
        int extraPasses = Math.Max(0, noOfPasses[0].Sum() - 1) + Math.Max(0, noOfPasses[1].Sum() - 1);
        answer.ShellPrice = GetShellPricingInfo(productionLocation, answer.ModelComb, shellLength, shell, mapping, input.IsSpringLoaded, input.IsRemovableCore, answer.NoOfPlates, extraPasses, breakDown, model, true);
        answer.PlateCost = GetLanvaroPlateCostInfo(productionLocation, answer.ModelComb, shell, shellLength, plate, answer.NoOfPlates, breakDown, true) * (double)answer.NoOfPlates;
        answer.NozzleCost = PricingExtensions.SumAmountsBy(answer.NozzleList, GetNozzlePrice);
        Pricing coverPlateCost = coverPlate != null ? (Pricing)coverPlate.GetEffectiveBaseCost(productionLocation, null) : new Pricing();
        answer.ConstructionMaterialCost = answer.ShellPrice + answer.PlateCost + answer.NozzleCost + 2.0 * coverPlateCost;
        answer.ClientCost = answer.ConstructionMaterialCost * (double)engineAnswer.TotalUnits;
        return answer;
    }
}
