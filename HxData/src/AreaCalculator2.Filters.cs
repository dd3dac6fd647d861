/*
 * Supplies small predicate and selector objects that AreaCalculator2 passes to LINQ queries and
 * parallel loops: labor-time rows matched against a shared ModularContext and Sequence, labor
 * rates matched by work center, material costs matched by part number, and plates, gaskets, frames
 * and ratings filtered by production location. Each object carries public fields that its methods
 * read and never null-check, so every field a method uses must be assigned before the method runs
 * as a delegate. ProcessingContext and ParallelAverager run the per-case build of plate assemblies
 * in parallel. They gather recoverable failures into a concurrent bag and report progress as an
 * average utilization percent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Common;
using HxData.Model;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3> {
    private sealed partial class FilterState {
        /// <summary>
        /// Requires Context, its modularPlate and lt to be non-null. Matches only on plate
        /// diameter, nominal fitting size and Sequence, so rows of any material or thickness pass.
        /// </summary>
        public bool MatchesPlateFittingSequence(HxData.Model.ModularSPWLaborTime lt) {
            return lt.plateDiameterId == Context.modularPlate.plateDiameterId && lt.fittingSizeId == Context.nominalSizeId && lt.sequence == Sequence;
        }
        /// <summary>
        /// Like the plate-fitting match, but also requires the row's thickness id to equal the
        /// shell fitting's pipe thickness schedule id.
        /// </summary>
        public bool MatchesPlateFittingThicknessSequence(HxData.Model.ModularSPWLaborTime lt) {
            return lt.plateDiameterId == Context.modularPlate.plateDiameterId && lt.fittingSizeId == Context.nominalSizeId && lt.thicknessId == Context.modularShellFitting.pipeThicknessScheduleId && lt.sequence == Sequence;
        }
        /// <summary>
        /// The narrowest shell match: diameter, fitting size, shell material code, shell thickness
        /// id and sequence must all agree. The &amp;&amp; chain stops at the first mismatch.
        /// </summary>
        public bool MatchesShellFittingSequence(HxData.Model.ModularSPWLaborTime lt) {
            return lt.plateDiameterId == Context.modularPlate.plateDiameterId && lt.fittingSizeId == Context.nominalSizeId && lt.materialId == Context.modularShell.ShellMaterial.codeId && lt.thicknessId == Context.modularShell.ShellThickness.modularShellThicknessId && lt.sequence == Sequence;
        }
        /// <summary>
        /// Same as the shell-fitting match without the fitting-size test, so one row can serve
        /// every fitting size for that shell.
        /// </summary>
        public bool MatchesShellSequence(HxData.Model.ModularSPWLaborTime lt) {
            return lt.plateDiameterId == Context.modularPlate.plateDiameterId && lt.materialId == Context.modularShell.ShellMaterial.codeId && lt.thicknessId == Context.modularShell.ShellThickness.modularShellThicknessId && lt.sequence == Sequence;
        }
        /// <summary>
        /// The thickness compared here is the plate's own thickness id, not a shell or fitting
        /// thickness.
        /// </summary>
        public bool MatchesPlateThicknessSequence(HxData.Model.ModularSPWLaborTime lt) {
            return lt.plateDiameterId == Context.modularPlate.plateDiameterId && lt.thicknessId == Context.modularPlate.plateThicknessId && lt.sequence == Sequence;
        }
        /// <summary>
        /// Needs Context.modularReinforcementPad to be non-null once the earlier conditions hold,
        /// because &amp;&amp; only reaches that test after the diameter, fitting size and material
        /// all match.
        /// </summary>
        public bool MatchesReinforcementPadSequence(HxData.Model.ModularSPWLaborTime lt) {
            // The pad's thickness id is compared, together with the shell material.
            return lt.plateDiameterId == Context.modularPlate.plateDiameterId && lt.fittingSizeId == Context.nominalSizeId && lt.materialId == Context.modularShell.ShellMaterial.codeId && lt.thicknessId == Context.modularReinforcementPad.shellThicknessId && lt.sequence == Sequence;
        }
        /// <summary>
        /// The loosest match: any row with this plate diameter and sequence passes, whatever its
        /// fitting, material or thickness.
        /// </summary>
        public bool MatchesPlateSequence(HxData.Model.ModularSPWLaborTime lt) {
            return lt.plateDiameterId == Context.modularPlate.plateDiameterId && lt.sequence == Sequence;
        }
    }
    /// <summary>
    /// Selects labor rates that belong to the work center of one captured labor operation.
    /// </summary>
    private sealed class FirstWorkCenterRateFilter {
        public AreaCalculator2.FilterState Matcher;
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularSPWLaborTime laborOp;
        public FirstWorkCenterRateFilter() {
        }
        /// <summary>
        /// laborOp must be assigned before the delegate runs; a null laborOp throws
        /// NullReferenceException on the first rate tested.
        /// </summary>
        public bool MatchesWorkCenter(HxData.Model.ArternLaborRate alr) {
            return alr.workCenter == laborOp.workCenter;
        }
    }
    /// <summary>
    /// Same shape as the first work-center filter; only laborOp is read when matching.
    /// </summary>
    private sealed class SecondWorkCenterRateFilter {
        public AreaCalculator2.FilterState Matcher;
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularSPWLaborTime laborOp;
        public SecondWorkCenterRateFilter() {
        }
        /// <summary>
        /// Keeps rates whose workCenter equals laborOp.workCenter, compared with ==.
        /// </summary>
        public bool MatchesWorkCenter(HxData.Model.ArternLaborRate alr) {
            return alr.workCenter == laborOp.workCenter;
        }
    }
    /// <summary>
    /// Holds the labor operation whose work center selects labor rates.
    /// </summary>
    private sealed class ShellLaborContext {
        public AreaCalculator2.FilterState Matcher;
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularSPWLaborTime laborOp;
        public ShellLaborContext() {
        }
        /// <summary>
        /// Needs laborOp set; every rate is compared against the same workCenter value.
        /// </summary>
        public bool MatchesWorkCenter(HxData.Model.ArternLaborRate alr) {
            return alr.workCenter == laborOp.workCenter;
        }
    }
    /// <summary>
    /// Another work-center rate filter with the same fields and matching rule.
    /// </summary>
    private sealed class FourthWorkCenterRateFilter {
        public AreaCalculator2.FilterState Matcher;
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularSPWLaborTime laborOp;
        public FourthWorkCenterRateFilter() {
        }
        public bool MatchesWorkCenter(HxData.Model.ArternLaborRate alr) {
            return alr.workCenter == laborOp.workCenter;
        }
    }
    /// <summary>
    /// Work-center rate filter holding the labor operation for its match.
    /// </summary>
    private sealed class BracketLaborContext {
        public AreaCalculator2.FilterState Matcher;
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularSPWLaborTime laborOp;
        public BracketLaborContext() {
        }
        public bool MatchesWorkCenter(HxData.Model.ArternLaborRate alr) {
            return alr.workCenter == laborOp.workCenter;
        }
    }
    /// <summary>
    /// Work-center rate filter; laborOp decides which rates pass.
    /// </summary>
    private sealed class PadLaborContext {
        public AreaCalculator2.FilterState Matcher;
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularSPWLaborTime laborOp;
        public PadLaborContext() {
        }
        public bool MatchesWorkCenter(HxData.Model.ArternLaborRate alr) {
            return alr.workCenter == laborOp.workCenter;
        }
    }
    /// <summary>
    /// Work-center rate filter of the same form as the others.
    /// </summary>
    private sealed class FallbackLaborContext {
        public AreaCalculator2.FilterState Matcher;
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularSPWLaborTime laborOp;
        public FallbackLaborContext() {
        }
        public bool MatchesWorkCenter(HxData.Model.ArternLaborRate alr) {
            return alr.workCenter == laborOp.workCenter;
        }
    }
    /// <summary>
    /// Selects material-cost rows by the first entry of PartNumbers.
    /// </summary>
    private sealed class FirstPartNumberMatcher {
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public System.Collections.Generic.List<string> PartNumbers;
        public FirstPartNumberMatcher() {
        }
        /// <summary>
        /// Only PartNumbers[0] is used and only it is trimmed; mc.partNo is compared as stored,
        /// exactly and case-sensitively. With "AB12 " first, partNo "AB12" matches. An empty list
        /// throws ArgumentOutOfRangeException, and Trim runs again on every row.
        /// </summary>
        public bool MatchesPartNumber(HxData.Model.ModularSPWMaterialCost mc) {
            return mc.partNo == PartNumbers[0].Trim();
        }
    }
    /// <summary>
    /// Part-number filter with the same rule as the first one.
    /// </summary>
    private sealed class FlangeContext {
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public System.Collections.Generic.List<string> PartNumbers;
        public FlangeContext() {
        }
        /// <summary>
        /// The first list entry is trimmed and compared for exact equality; later entries are
        /// ignored.
        /// </summary>
        public bool MatchesPartNumber(HxData.Model.ModularSPWMaterialCost mc) {
            return mc.partNo == PartNumbers[0].Trim();
        }
    }
    /// <summary>
    /// Selects material-cost rows for one reducer fitting.
    /// </summary>
    private sealed class ReducerPartFilter {
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularFittings reducer;
        public ReducerPartFilter() {
        }
        /// <summary>
        /// Neither side is trimmed, so the part numbers must be identical strings; reducer must be
        /// non-null.
        /// </summary>
        public bool MatchesReducerPart(HxData.Model.ModularSPWMaterialCost mc) {
            return mc.partNo == reducer.partNo;
        }
    }
    /// <summary>
    /// Reducer part filter with the same matching rule.
    /// </summary>
    private sealed class ReducerContext {
        public AreaCalculator2.ModularContext Context;
        public AreaCalculator2.BuildContext Source;
        public HxData.Model.ModularFittings reducer;
        public ReducerContext() {
        }
        public bool MatchesReducerPart(HxData.Model.ModularSPWMaterialCost mc) {
            return mc.partNo == reducer.partNo;
        }
    }
    /// <summary>
    /// Wraps a result object so an exception can be tested against it by a bool predicate.
    /// </summary>
    private sealed class ErrorContext {
        public CalculationResult3 Context;
        public ErrorContext() {
        }
        /// <summary>
        /// The outcome rests wholly on HandleFailure's return value for this exception and the
        /// captured result.
        /// </summary>
        public bool MatchesContextError(System.Exception exception) {
            return AreaCalculator2.HandleFailure(exception, Context);
        }
    }
    /// <summary>
    /// Picks model plates usable at one production location with the calculator's selected plate
    /// thickness and material.
    /// </summary>
    private sealed class PlateLocationFilter {
        public PlateExchangerCalculator Context;
        public HxData.Model.ProductionLocation productionLocation;
        public PlateLocationFilter() {
        }
        /// <summary>
        /// All three tests must hold: location, thickness id and material code id.
        /// </summary>
        public bool MatchesPlateThicknessAndMaterial(HxData.Model.ModelPlate mp) {
            return mp.HasProductionLocation(productionLocation) && mp.plateThicknessId == Context.PlateThickness.plateThicknessId && mp.matlCodeId == Context.PlateMatlCode.codeId;
        }
    }
    /// <summary>
    /// Bundles the plate, end-cover, gasket and length predicates used while costing one calculator
    /// at one production location.
    /// </summary>
    private sealed class PlateCostFilter {
        public Measurements.Length MinimumLength;
        public PlateExchangerCalculator Context;
        public ExchangerSpecification Assembly;
        public HxData.Model.ProductionLocation productionLocation;
        public PlateCostFilter() {
        }
        /// <summary>
        /// Same as the location/thickness/material plate match.
        /// </summary>
        public bool MatchesPlateMaterialThickness(HxData.Model.ModelPlate mp) {
            return mp.HasProductionLocation(productionLocation) && mp.plateThicknessId == Context.PlateThickness.plateThicknessId && mp.matlCodeId == Context.PlateMatlCode.codeId;
        }
        /// <summary>
        /// Drops the material test, so plates of any material with the right thickness and location
        /// pass.
        /// </summary>
        public bool MatchesPlateThickness(HxData.Model.ModelPlate mp) {
            return mp.HasProductionLocation(productionLocation) && mp.plateThicknessId == Context.PlateThickness.plateThicknessId;
        }
        /// <summary>
        /// Asks for the spiral material base cost at the captured location, passing a null date.
        /// </summary>
        public HxData.Model.CostDetail GetPlateSpiralCost(HxData.Model.ModelPlate mp) {
            return mp.GetEffectiveCost(productionLocation, HxData.Model.CostTypes.SpiralMaterialBaseCost, default(System.Nullable<System.DateTime>), false);
        }
        /// <summary>
        /// The material is taken from the specification's end cover, not from the calculator's
        /// plate material.
        /// </summary>
        public bool MatchesEndCoverMaterial(HxData.Model.ModelPlate mp) {
            return mp.HasProductionLocation(productionLocation) && mp.plateThicknessId == Context.PlateThickness.plateThicknessId && mp.matlCodeId == Assembly.endCoverMaterial.codeId;
        }
        /// <summary>
        /// Gaskets are filtered by location only.
        /// </summary>
        public bool MatchesGasketLocation(HxData.Model.ModelGasket mg) {
            return mg.HasProductionLocation(productionLocation);
        }
        /// <summary>
        /// Returns each gasket's effective base cost at the location, with a null date.
        /// </summary>
        public HxData.Model.CostDetail GetGasketBaseCost(HxData.Model.ModelGasket mg) {
            return mg.GetEffectiveBaseCost(productionLocation, default(System.Nullable<System.DateTime>));
        }
        /// <summary>
        /// Both sides are converted to meters first, so mixed units compare correctly. For example,
        /// 1500 mm against a 1.2 m minimum gives 1.5 &gt;= 1.2, which is true. The bound is
        /// inclusive.
        /// </summary>
        public bool IsLengthAtLeast(Measurements.Length length) {
            return length.Convert(Measurements.LengthType.Meter) >= MinimumLength.Convert(Measurements.LengthType.Meter);
        }
    }
    /// <summary>
    /// Holds only the minimum length for an inclusive at-least test.
    /// </summary>
    private sealed class LengthComparer {
        public Measurements.Length MinimumLength;
        public LengthComparer() {
        }
        /// <summary>
        /// Compares in meters, so a length exactly equal to MinimumLength passes.
        /// </summary>
        public bool IsLengthAtLeast(Measurements.Length length) {
            return length.Convert(Measurements.LengthType.Meter) >= MinimumLength.Convert(Measurements.LengthType.Meter);
        }
    }
    /// <summary>
    /// Tells whether a flow direction appears on more than one nozzle of an output's design.
    /// </summary>
    private sealed class NozzleFlowCounter {
        public ModelOutput Assembly;
        public NozzleFlowCounter() {
        }
        /// <summary>
        /// Counts every nozzle whose Flow equals the argument, using a fresh matcher for each call.
        /// With nozzle flows A, A, B, flow A counts 2 and returns true, while B counts 1 and
        /// returns false.
        /// </summary>
        public bool CountsMultipleFlows(Common.NozzleFlow flow) {
            AreaCalculator2.NozzleFlowCounter.NozzleFlowMatch match = new AreaCalculator2.NozzleFlowCounter.NozzleFlowMatch();
            match.Owner = this;
            match.Flow = flow;
            return System.Linq.Enumerable.Count<Nozzle2>((System.Collections.Generic.IEnumerable<Nozzle2>)Assembly.Design.NozzleList, new System.Func<Nozzle2, bool>(match.MatchesFlow)) > 1;
        }
        /// <summary>
        /// Captures one flow value so it can be compared against each nozzle.
        /// </summary>
        internal sealed class NozzleFlowMatch {
            public AreaCalculator2.NozzleFlowCounter Owner;
            public Common.NozzleFlow Flow;
            public NozzleFlowMatch() {
            }
            public bool MatchesFlow(Nozzle2 nozzle) {
                return nozzle.Flow == Flow;
            }
        }
    }
    /// <summary>
    /// Finds a currency by the description held in the second array slot.
    /// </summary>
    private sealed class CurrencyFilter {
        public string[] CurrencyNames;
        public CurrencyFilter() {
        }
        /// <summary>
        /// Reads CurrencyNames[1], so the array needs at least two entries; the comparison is exact
        /// with no trimming.
        /// </summary>
        public bool MatchesCurrencyName(HxData.Model.Currency c) {
            return c.description == CurrencyNames[1];
        }
    }
    /// <summary>
    /// Shared state for one parallel run. Errors is a ConcurrentBag because several loop iterations
    /// add to it at the same time.
    /// </summary>
    private sealed class ProcessingContext {
        public System.Collections.Concurrent.ConcurrentBag<ValidationMessage> Errors;
        public AreaCalculator2 Calculator;
        public ExchangerSpecification Input;
        public Measurements.Area[] Areas;
        public ProcessingContext() {
        }
        /// <summary>
        /// Returns null instead of throwing when the model fails with NotConverged, InvalidInput,
        /// OutOfRange or a heat-balance error. Each such failure is recorded as a validation
        /// message tagged with the nominal model. Other CalculationException2 codes are rethrown
        /// with their stack kept by throw;, and other exception types are not caught. Callers must
        /// allow for a null output.
        /// </summary>
        public ModelOutput LoadSafely(PlateExchangerCalculator calculator) {
            ModelOutput output = null;
            try {
                output = AreaCalculator2.BuildResult(calculator, new System.Func<bool>(Calculator.IsCancelled));
            } catch (CalculationException2 calculationException) {
                if (calculationException.Code == ErrorCode.NotConverged || calculationException.Code == ErrorCode.InvalidInput || calculationException.Code == ErrorCode.OutOfRange) {
                    Errors.Add(new ValidationMessage(calculationException.Message, calculator.ModelComb.nominalModel));
                } else {
                    throw;
                }
            } catch (HeatBalanceException heatBalanceException) {
                Errors.Add(new ValidationMessage(heatBalanceException.Message, calculator.ModelComb.nominalModel));
            }
            return output;
        }
    }
    /// <summary>
    /// Runs the per-case build step and reports averaged progress with a partial result.
    /// </summary>
    private sealed class ParallelAverager {
        public AreaCalculator2.ProcessingContext Stage;
        public AreaCalculator2.InputProcessor Processor;
        /// <summary>
        /// Created the first time ProcessInputs needs it and then reused. If two threads both see
        /// null, both assign equivalent delegates, so the race does no harm.
        /// </summary>
        private static System.Func<PlateExchangerCalculator, double> PercentSelector;
        public ParallelAverager() {
        }
        /// <summary>
        /// The empty check also guards Average, which throws InvalidOperationException on an empty
        /// sequence. Progress is the mean of each item's ratio times 100: ratios 0.5 and 0.8 give
        /// 65. Convert.ToInt32 rounds half to even, so 62.5 reports 62.
        /// </summary>
        public void ProcessInputs() {
            if (Processor == null || Processor.Items.Count <= 0) {
                return;
            }
            System.Collections.Generic.IList<PlateExchangerCalculator> items = Processor.Items;
            if (PercentSelector == null) {
                PercentSelector = new System.Func<PlateExchangerCalculator, double>(AreaCalculator2.ParallelAverager.ComputeUtilizationPercent);
            }
            double average = System.Linq.Enumerable.Average<PlateExchangerCalculator>((System.Collections.Generic.IEnumerable<PlateExchangerCalculator>)items, PercentSelector);
            Stage.Calculator.ReportPartialResult(new CalculationResult3((System.Collections.Generic.IEnumerable<ModelOutput>)Processor.ProcessItems(false)), System.Convert.ToInt32(average));
        }
        /// <summary>
        /// Body of one parallel iteration over Input.Models by index. A stop request from
        /// BuildPlateAssemblies calls Stop, which ends all iterations. Cancellation calls Break,
        /// which lets lower indexes still finish. Only non-empty assembly lists are added to
        /// Processor.
        /// </summary>
        public void ProcessInputRange(int index, System.Threading.Tasks.ParallelLoopState loopState) {
            bool stop = default;
            System.Collections.Generic.List<PlateExchangerCalculator> calculators = default;
            CalculationCase calculationCase = Stage.Input.Models[index];
            calculators = Stage.Calculator.BuildPlateAssemblies(Stage.Input, calculationCase, Stage.Areas, Stage.Errors, out stop);
            if (stop) {
                loopState.Stop(); return;
            }
            if (Stage.Calculator.IsCancelled()) {
                loopState.Break();  return;
            }
            if (calculators.Count > 0) {
                Processor.AddItems((System.Collections.Generic.IEnumerable<PlateExchangerCalculator>)calculators);
            }
        }
        /// <summary>
        /// Turns the effective ratio into a percent, for example 0.73 into 73.
        /// </summary>
        private static double ComputeUtilizationPercent(PlateExchangerCalculator calculator) {
            return calculator.CalcOptions.GetEffectiveRatio() * 100d;
        }
    }
    /// <summary>
    /// Carries the chosen model combination, plate thickness and specification for the tightening
    /// and model-name lookups.
    /// </summary>
    private sealed class ConfigHolder {
        public HxData.Model.ModelComb modelComb;
        public HxData.Model.PlateThickness plateThickness;
        public ExchangerSpecification Context;
        public ConfigHolder() {
        }
        /// <summary>
        /// A tightening dimension must exist at the specification's production location and use the
        /// same plate thickness id.
        /// </summary>
        public bool MatchesTighteningThickness(HxData.Model.TighteningDimension t) {
            return t.HasProductionLocation(Context.ProductionLocation) && t.plateThicknessId == plateThickness.plateThicknessId;
        }
        /// <summary>
        /// Both names are trimmed, so padding differences are ignored; case still matters.
        /// </summary>
        public bool MatchesNominalModel(HxData.Model.ModularSuperMaxModels msmm) {
            return msmm.modelName.Trim() == modelComb.nominalModel.Trim();
        }
    }
    /// <summary>
    /// Matches shell-length maps against the first supermax model and the chosen plate thickness.
    /// </summary>
    private sealed class SupermaxClosure {
        public AreaCalculator2.ConfigHolder Filter;
        public System.Collections.Generic.IEnumerable<HxData.Model.ModularSuperMaxModels> modularSupermaxModel;
        public SupermaxClosure() {
        }
        /// <summary>
        /// First() enumerates modularSupermaxModel again for each map tested and throws
        /// InvalidOperationException if it is empty.
        /// </summary>
        public bool MatchesShellLengthMap(HxData.Model.ModularShellLengthPlateMap mslpm) {
            return System.Linq.Enumerable.First<HxData.Model.ModularSuperMaxModels>(modularSupermaxModel).plateDiameterId == mslpm.plateDiameterId && mslpm.plateThicknessId == Filter.plateThickness.plateThicknessId;
        }
    }
    /// <summary>
    /// Maps an element to the inlet size list of the second nozzle entry.
    /// </summary>
    private sealed class ChannelClosure2 {
        public AreaCalculator2.ConfigHolder Filter;
        public Common.InOut<System.Collections.Generic.List<HxData.Model.ScheduleNominalSize>>[] nozzlesToSize;
        public ChannelClosure2() {
        }
        /// <summary>
        /// Returns the same list whatever s1In is, so each input maps to all inlet sizes at index
        /// 1; nozzlesToSize needs at least two entries.
        /// </summary>
        public System.Collections.Generic.IEnumerable<HxData.Model.ScheduleNominalSize> SelectInletSizes(HxData.Model.ScheduleNominalSize s1In) {
            return nozzlesToSize[1].Inlet;
        }
    }
    /// <summary>
    /// Same mapping as the other inlet-size selector.
    /// </summary>
    private sealed class PlateClosure {
        public AreaCalculator2.ConfigHolder Filter;
        public Common.InOut<System.Collections.Generic.List<HxData.Model.ScheduleNominalSize>>[] nozzlesToSize;
        public PlateClosure() {
        }
        /// <summary>
        /// Ignores its argument and yields nozzlesToSize[1].Inlet for every element.
        /// </summary>
        public System.Collections.Generic.IEnumerable<HxData.Model.ScheduleNominalSize> SelectInletSizes(HxData.Model.ScheduleNominalSize s1In) {
            return nozzlesToSize[1].Inlet;
        }
    }
    /// <summary>
    /// Thickness thresholds in millimeters for filtering plate thicknesses.
    /// </summary>
    private sealed class ThicknessRangeFilter {
        public double MinThickness;
        public double MaxThickness;
        public ThicknessRangeFilter() {
        }
        /// <summary>
        /// Inclusive: a plate exactly at MinThickness passes.
        /// </summary>
        public bool IsAboveMinThickness(HxData.Model.PlateThickness t) {
            return t.Thickness.Convert(Measurements.LengthType.MilliMeter) >= MinThickness;
        }
        /// <summary>
        /// Also inclusive at MaxThickness, since it uses &gt;=.
        /// </summary>
        public bool IsAboveMaxThickness(HxData.Model.PlateThickness t) {
            return t.Thickness.Convert(Measurements.LengthType.MilliMeter) >= MaxThickness;
        }
        /// <summary>
        /// Uses the larger threshold. With Min 0.5 and Max 0.4, a thickness of 0.45 mm fails and
        /// 0.5 mm passes.
        /// </summary>
        public bool IsAboveEitherThreshold(HxData.Model.PlateThickness t) {
            return t.Thickness.Convert(Measurements.LengthType.MilliMeter) >= System.Math.Max(MinThickness, MaxThickness);
        }
    }
    /// <summary>
    /// Filters channel combinations against the specification's channel setting and flow diverter.
    /// </summary>
    private sealed class ChannelCombinationFilter {
        public ExchangerSpecification Context;
        public ChannelCombinationFilter() {
        }
        /// <summary>
        /// Compares the combination's chnlCombination field with the specification's value.
        /// </summary>
        public bool MatchesChannelCombination(HxData.Model.ChannelComb c) {
            return c.ChnlCombination.chnlCombination == Context.ChnlCombination;
        }
        /// <summary>
        /// Compares the chnlType field with the same specification value instead.
        /// </summary>
        public bool MatchesChannelType(HxData.Model.ChannelComb c) {
            return c.ChnlCombination.chnlType == Context.ChnlCombination;
        }
        /// <summary>
        /// All four cells of the 2×2 ChnlConstants must pass CheckFlowDiverter, and &amp;&amp;
        /// stops at the first failure. ChnlConstants must have at least two rows of two.
        /// </summary>
        public bool HasFlowDiverter(HxData.Model.ChannelComb c) {
            return AreaCalculator2.CheckFlowDiverter(c.ChnlConstants[0][0], Context.FlowDiverter) && AreaCalculator2.CheckFlowDiverter(c.ChnlConstants[0][1], Context.FlowDiverter) && AreaCalculator2.CheckFlowDiverter(c.ChnlConstants[1][0], Context.FlowDiverter) && AreaCalculator2.CheckFlowDiverter(c.ChnlConstants[1][1], Context.FlowDiverter);
        }
    }
    /// <summary>
    /// Plate lookup by location, thickness id and material code for one calculator.
    /// </summary>
    private sealed class MaxchangerContext {
        public PlateExchangerCalculator Context;
        public HxData.Model.ProductionLocation productionLocation;
        public MaxchangerContext() {
        }
        /// <summary>
        /// All three tests must pass for a plate to qualify.
        /// </summary>
        public bool MatchesPlateMaterial(HxData.Model.ModelPlate mp) {
            return mp.HasProductionLocation(productionLocation) && mp.plateThicknessId == Context.PlateThickness.plateThicknessId && mp.matlCodeId == Context.PlateMatlCode.codeId;
        }
    }
    /// <summary>
    /// Location-bound predicates used while assembling one calculator's construction data.
    /// </summary>
    private sealed class ConstructionContext {
        public Common.NozzleLocation[] NozzleLocations;
        public PlateExchangerCalculator Context;
        public HxData.Model.ProductionLocation productionLocation;
        public ConstructionContext() {
        }
        /// <summary>
        /// Compares thickness values rather than ids, so any dimension row with an equal thickness
        /// matches.
        /// </summary>
        public bool MatchesThicknessDimension(HxData.Model.TighteningDimension t) {
            return t.HasProductionLocation(productionLocation) && t.PlateThickness.thickness == Context.PlateThickness.thickness;
        }
        /// <summary>
        /// The location test applies to the nested OutputDefault, not to the model row itself.
        /// </summary>
        public bool MatchesOutputDefault(HxData.Model.ModelOutputDefault mod) {
            return mod.OutputDefault.HasProductionLocation(productionLocation);
        }
        public bool MatchesPlateMaterial(HxData.Model.ModelPlate mp) {
            return mp.HasProductionLocation(productionLocation) && mp.plateThicknessId == Context.PlateThickness.plateThicknessId && mp.matlCodeId == Context.PlateMatlCode.codeId;
        }
        /// <summary>
        /// Does a linear search of NozzleLocations for the nozzle's location.
        /// </summary>
        public bool ContainsNozzleLocation(Nozzle2 nozzle) {
            return System.Linq.Enumerable.Contains<Common.NozzleLocation>((System.Collections.Generic.IEnumerable<Common.NozzleLocation>)NozzleLocations, nozzle.Location);
        }
        /// <summary>
        /// Casts the gasket's effective base cost at the location to Pricing.
        /// </summary>
        public Pricing GetGasketBaseCost(HxData.Model.ModelGasket g) {
            return (Pricing)g.GetEffectiveBaseCost(productionLocation, default(System.Nullable<System.DateTime>));
        }
    }
    /// <summary>
    /// Filters rating-and-plate pairs for the specification and picks their base cost.
    /// </summary>
    private sealed class CostContext {
        public ExchangerSpecification Context;
        public HxData.Model.ProductionLocation productionLocation;
        public CostContext() {
        }
        /// <summary>
        /// Needs the rating's engineering standard, the location on both rating and plate, and the
        /// rating data point below the line for the specification's maximum side pressure and
        /// temperature, with their overrides.
        /// </summary>
        public bool IsBelowRatingLine(ValuePair<HxData.Model.PlateAssemblyRating, HxData.Model.ModelPlate> pair) {
            return pair.First.HasEngineeringStandard(Context.EngineeringStandard) && pair.First.HasProductionLocation(productionLocation) && pair.Second.HasProductionLocation(productionLocation) && pair.First.DataPoint.IsBelowLine(Context.MaxSidePressure, Context.MaxSideTemperature, Context.OverridePressure, Context.OverrideTemperature);
        }
        /// <summary>
        /// The cost comes from the plate, the Second item of the pair, not from the rating.
        /// </summary>
        public HxData.Model.CostDetail GetBaseCost(ValuePair<HxData.Model.PlateAssemblyRating, HxData.Model.ModelPlate> pair) {
            return pair.Second.GetEffectiveBaseCost(productionLocation, default(System.Nullable<System.DateTime>));
        }
    }
    /// <summary>
    /// Finds gaskets at a location made from one gasket material code.
    /// </summary>
    private sealed class GasketLookup {
        public HxData.Model.GasketMatlCode gasketMatlCodes;
        public HxData.Model.ProductionLocation productionLocation;
        public GasketLookup() {
        }
        /// <summary>
        /// Casts the gasket's MatlCode to the GasketMatlCodes enum before comparing it with Code.
        /// </summary>
        public bool MatchesGasketMaterial(HxData.Model.ModelGasket mg) {
            return mg.HasProductionLocation(productionLocation) && (HxData.Model.GasketMatlCodes)mg.MatlCode == gasketMatlCodes.Code;
        }
    }
    /// <summary>
    /// Selects frames usable for one model control, tightening dimension, location and engineering
    /// standard.
    /// </summary>
    private sealed class FrameMatcher {
        public HxData.Model.ModelControl modelControl;
        public HxData.Model.TighteningDimension tighteningDimension;
        public HxData.Model.ProductionLocation productionLocation;
        public HxData.Model.EngineeringStandard engineeringStandard;
        public FrameMatcher() {
        }
        /// <summary>
        /// A frame qualifies only if it is offered at the location, at least one of its ratings has
        /// both the location and the standard, and at least one of its assemblies holds more than
        /// zero plates. Each Any stops at its first match.
        /// </summary>
        public bool HasMatchingFrame(HxData.Model.ModelFrameLink m) {
            return m.Frame.HasProductionLocation(productionLocation) && System.Linq.Enumerable.Any<HxData.Model.FrameRating>((System.Collections.Generic.IEnumerable<HxData.Model.FrameRating>)m.Frame.FrameRatings, new System.Func<HxData.Model.FrameRating, bool>((HxData.Model.FrameRating fr) => {
                return fr.HasProductionLocation(productionLocation) && fr.HasEngineeringStandard(engineeringStandard);
            } )) && System.Linq.Enumerable.Any<HxData.Model.FrameAssy>((System.Collections.Generic.IEnumerable<HxData.Model.FrameAssy>)m.Frame.FrameAssies, new System.Func<HxData.Model.FrameAssy, bool>((HxData.Model.FrameAssy fa) => {
                return fa.GetMaxNoOfPlates(modelControl, tighteningDimension, productionLocation) > 0;
            } ));
        }
        /// <summary>
        /// Filters frame assemblies by location only.
        /// </summary>
        public bool MatchesLocation(HxData.Model.FrameAssy fa) {
            return fa.HasProductionLocation(productionLocation);
        }
        /// <summary>
        /// Returns the maximum plate count for the captured model control, tightening dimension and
        /// location; the frame test above treats 0 as unusable.
        /// </summary>
        public int GetMaxPlateCount(HxData.Model.FrameAssy fa) {
            return fa.GetMaxNoOfPlates(modelControl, tighteningDimension, productionLocation);
        }
    }
    public partial class ConfigurationHolder {
        private AreaCalculator2.EntryKind Config;
        private string Label;
        private int Limit;
    }
}
