/*
 * Builds heat exchanger calculation results and related per-stream and per-channel values.
 * CreateCalculation picks a solver from the model's flow arrangement, scale and overflow flag, and
 * for direct arrangements catches validation and heat-imbalance failures so it can fall back to a
 * default solve. BuildResult combines a log-mean temperature difference, an LMTD snapshot and a
 * pressure profile into one ProcessStream. CreateFlowResult dispatches per-channel flow-stage work
 * on the deferred flag and geometry kind, while ComputeWeightedPressure sums area-weighted segment
 * pressures for one channel.
 */
using System;
using System.Collections.Generic;
using Common;
using Measurements;
using HxData.Model;

public static partial class CalculationFactory
{
    ///--------------------
    /// Overall Calculation
    ///--------------------
    internal static Calculation CreateCalculation(HeatExchangerModel3 aPSInput, HeatExchangerModel aModel,
        Func<bool> aIHxProgress, bool aDecouple = false, UpDown[] aEpciOps = null, bool setProgressBarAll = true)
    {
        // Non-direct arrangements take the arranged path, and so do direct ones with a scale of at
        // most 1 and no overflow; that path is the only one that uses aEpciOps. Everything past
        // this point is a direct arrangement with a scale above 1 or the overflow flag set.
        if (aModel.Arrangement != FlowArrangement.Direct || (aPSInput.Scale <= 1 && !aPSInput.HasOverflow))
        {
            return CreateArrangedCalculation(ArrangementBuilder.Build(aModel, true), aPSInput, aModel, aIHxProgress, aEpciOps);
        }

        try
        {
            // A scale above 1 goes to the inlet/outlet helper, so reaching the next return means
            // only the overflow flag brought control here.
            if (aPSInput.Scale > 1)
            {
                return InletOutletHelper.CreateCalculation(aPSInput, aModel, aIHxProgress);
            }
            return SingleStageSolver.Solve(aPSInput, aModel, aIHxProgress, true);
        }
        catch (ChainedValidationException)
        {
            // Each of the five handlers rethrows when decoupled or when setProgressBarAll is
            // false; otherwise the exception is swallowed and control drops to the default solver
            // below.
            if (aDecouple || !setProgressBarAll)
                throw;
        }
        catch (HeatImbalanceTertiaryException)
        {
            if (aDecouple || !setProgressBarAll)
                throw;
        }
        catch (SeverityException)
        {
            if (aDecouple || !setProgressBarAll)
                throw;
        }
        catch (HeatImbalanceSecondaryException)
        {
            if (aDecouple || !setProgressBarAll)
                throw;
        }
        catch (HeatImbalanceException)
        {
            if (aDecouple || !setProgressBarAll)
                throw;
        }

        // fall back to the default solver
        HeatExchangerSolver.SolveResult lResult = HeatExchangerSolver.SolveDefault(aPSInput, aModel, aIHxProgress,
            aModel.TemperatureInOuts[(int)aModel.PrimarySide].Outlet);
        // Channel data is filled first because the overall coefficient reads it, and the copy
        // ratio in turn reads the overall coefficient, so these three steps must keep this order.
        lResult.Solution.ChannelData = ExchangerCell.SumLayerIntervals(aModel, null);
        // The primary heat unit is divided by the section index before the overall coefficient is
        // formed over the total area.
        lResult.Solution.OverallCoefficient = ExchangerCell.OverallCoefficient(aModel.PrimaryHeatUnit / (double)aPSInput.SectionIndex,
            lResult.Solution.ChannelData, aPSInput.TotalArea);
        lResult.Solution.CoefficientCopy = CopyHelper.HXRatio(lResult.Solution.OverallCoefficient, lResult.Solution.ReferenceCoefficient);
        return lResult.Solution;
    }

    internal static ProcessStream BuildResult(ExchangerSpecification aSpec, int aSequence)
    {
        HeatExchangerModel lModel = (HeatExchangerModel)aSpec.Header;
        // The temperature difference is taken as co-current, from the inlet and outlet
        // temperatures of sides 0 and 1.
        TemperatureInterval lLmtd = ExchangerCell.LogMeanTemperatureDifference(FlowDirectionFluid.CoCurrent,
            lModel.TemperatureInOuts[0].Inlet, lModel.TemperatureInOuts[0].Outlet,
            lModel.TemperatureInOuts[1].Inlet, lModel.TemperatureInOuts[1].Outlet);
        CoefficientTable.SetCoefficients(aSpec.Header.UseTableCoefficients);

        // The overall coefficient is the heat load in BTU over area times sequence times LMTD;
        // e.g. 100000 BTU, 50 ft², sequence 2 and 20 °F give 100000 / 2000 = 50.
        HeatCoefficient lOverall = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF,
            lModel.PrimaryHeatUnit.Convert(HeatUnitType.BTU) /
            (aSpec.Geometry.Area.Convert(AreaType.FootSqrd) * aSequence * lLmtd.Convert(TemperatureIntervalType.Fahrenheit)));
        ProcessSnapshot lSnapshot = LmtdCalculator.Calculate(aSpec, aSequence);
        // Unless table coefficients or the full coefficient are requested, the snapshot's film
        // coefficient is halved before it is stored on the stream.
        if (!aSpec.Header.UseTableCoefficients && !aSpec.Header.FullCoefficient)
        {
            lSnapshot.Coefficient = lSnapshot.Coefficient / 2d;
        }

        // Velocities and pressure drop start as default values and stay that way when the first
        // fluid is flagged as steam, because no pressure profile is built in that case.
        Velocity lSuction = new Velocity();
        Velocity lDischarge = new Velocity();
        Velocity lMain = new Velocity();
        Velocity lAverage = new Velocity();
        Pressure lPressureDrop = new Pressure();
        if (!lModel.Fluids[0].IsFluidHackSteam)
        {
            PressureProfile lProfile = PressureProfile.BuildPressureProfile(aSpec, aSpec.Geometry.IncludeElevation);
            lSuction = lProfile.SuctionVelocity;
            lDischarge = lProfile.DischargeVelocity;
            lMain = lProfile.MainVelocity;
            lAverage = lProfile.AverageVelocity;
            lPressureDrop = lProfile.TotalPressureDrop;
        }

        ProcessStream lStream = new ProcessStream();
        lStream.MaxVelocity = lAverage;
        lStream.InletVelocity = lSuction;
        lStream.MassFlowRate = lModel.MassFlows[0];
        lStream.MeanVelocity = lMain;
        lStream.HeatLoad = lModel.PrimaryHeatUnit;
        lStream.InletHeat = aSpec.Header.InletHeat;
        lStream.OutletHeat = aSpec.Header.OutletHeat;
        lStream.OutletVelocity = lDischarge;
        lStream.ContactArea = aSpec.Geometry.Area;
        // Flow area scales the geometry area by the sequence count, while contact area keeps the
        // single area.
        lStream.FlowArea = aSpec.Geometry.Area * (double)aSequence;
        lStream.CoefficientSeries = lSnapshot.CoefficientPair;
        lStream.Fractions = lSnapshot.RatioPair;
        lStream.WallTemperatures = lSnapshot.InletTemperatures;
        lStream.BulkTemperatures = lSnapshot.OutletTemperatures;
        lStream.Viscosities = lSnapshot.OutletViscosities;
        lStream.FilmCoefficient = lSnapshot.Coefficient;
        lStream.OverallCoefficient = lOverall;
        lStream.OperatingPressure = lPressureDrop;
        lStream.TemperatureDelta = lLmtd;
        lStream.Sequence = aSequence;
        lStream.TubeLength = aSpec.Geometry.TubeLength;
        lStream.ShellLength = aSpec.Geometry.ShellLength;
        lStream.HoldupVolume = aSpec.Material.HoldupVolume;
        lStream.SurfaceArea = aSpec.Material.SurfaceArea;
        return lStream;
    }

    // sums the segment pressures of one channel, each weighted by its share of the area
    private static Pressure ComputeWeightedPressure(int aChannel, HeatExchangerModel3 aPSInput, HeatExchangerModel aModel,
        Area aArea, ProcessSegment aSegment, ChannelInputs aInputs, TemperatureInterval aInterval, UpDown aUpDown)
    {
        // The sum starts at zero kilopascals absolute so it carries that unit, and the loop stops
        // before the last entry of aInputs.Segments.
        Pressure lTotal = new Pressure(PressureType.KilopascalsAbsolute, 0d);
        for (int lIndx = 0; lIndx < aInputs.Segments.Count - 1; lIndx++)
        {
            // Each pressure is weighted by its area share; e.g. areas 30 and 70 of 100 with
            // pressures 10 and 20 give 3 + 14 = 17.
            double lRatio = aSegment.Areas[lIndx] / aArea;
            Pressure lPressure;
            // Deferred inputs use the friction pressure, which does not take the active flags,
            // index grid or flow direction that the segment pressure needs.
            if (aPSInput.IsDeferred)
            {
                lPressure = PressureCalculator.ComputeFrictionPressure(aPSInput, aModel, aChannel,
                    aSegment.SampleLists[lIndx][aChannel], aSegment.TemperaturePairs[lIndx][aChannel], lIndx, aInterval);
            }
            else
            {
                lPressure = PressureCalculator.ComputeSegmentPressure(aPSInput, aModel, aChannel,
                    aSegment.SampleLists[lIndx][aChannel], aSegment.TemperaturePairs[lIndx][aChannel], lIndx,
                    aInputs.ActiveFlags[aChannel], aSegment.IndexGrid[aChannel], aInterval, aUpDown);
            }
            lPressure = lPressure * lRatio;
            lTotal = lTotal + lPressure;
        }
        return lTotal;
    }

    internal static InOut<FlowStage> CreateFlowResult(int aChannel, HeatExchangerModel3 aPSInput, MassFlow aMassFlow,
        Pressure aPressure, Density aDensityIn, Density aDensityOut, Viscosity aViscosityIn, Viscosity aViscosityOut)
    {
        // Deferred inputs bypass the geometry kind and always take the stage sequence, which uses
        // both densities and both viscosities.
        if (aPSInput.IsDeferred)
        {
            return FlowStage.ComputeStageSequence(aPSInput, aMassFlow, aChannel, aPressure, aDensityIn, aViscosityIn, aDensityOut, aViscosityOut);
        }

        switch (aPSInput.Geometry.Kind)
        {
            case CoefficientKind.StagePressure:
                return FlowStage.ComputeStagePressures(aPSInput, aMassFlow, aChannel, aPressure, aDensityIn, aDensityOut);
            case CoefficientKind.IterativeStage:
                return FlowStage.SolveIterativeStage(aPSInput, aMassFlow, aChannel, aPressure, aDensityIn, aDensityOut);
            case CoefficientKind.VelocityOnly:
                return FlowStage.ComputeVelocityStages(aPSInput, aMassFlow, aChannel, aDensityIn, aDensityOut);
            case CoefficientKind.Viscous:
                return FlowStage.ComputeViscousStages(aPSInput, aMassFlow, aChannel, aDensityIn, aViscosityIn, aDensityOut, aViscosityOut);
            case CoefficientKind.InletOutlet:
                return FlowStage.ComputeInletOutletPressures(aPSInput, aMassFlow, aChannel, aDensityIn, aDensityOut);
            case CoefficientKind.ZonedOutlet:
            case CoefficientKind.ZonedOutletAlternate:
                // Zoned kinds use outlet pressures when the channel's zone is enabled or the
                // family code is CPW, and otherwise fall back to the same iterative stage solve as
                // IterativeStage.
                if (aPSInput.ZoneEnabled[aChannel] || aPSInput.FamilyCode == FamilyCodes.CPW)
                {
                    return FlowStage.ComputeOutletPressures(aPSInput, aMassFlow, aChannel, aDensityIn, aDensityOut);
                }
                return FlowStage.SolveIterativeStage(aPSInput, aMassFlow, aChannel, aPressure, aDensityIn, aDensityOut);
            case CoefficientKind.FullStage:
                return FlowStage.ComputeFullStagePressure(aPSInput, aMassFlow, aChannel, aPressure, aDensityIn, aViscosityIn, aDensityOut, aViscosityOut);
            default:
                // Any kind not listed above is rejected with an exception instead of yielding a
                // result.
                throw new ArgumentOutOfRangeException("aPSInput", "unrecognised coefficient kind");
        }
    }
}
