/*
 * Rates heat exchangers and builds their sizing data. CalculateExchanger picks a rating path by
 * flow arrangement and multiplier, and it can fall back to an older solver.
 * CalculateHeatCoefficient assembles a sizing result from the stage temperatures, a segment solve
 * and a pressure profile. The two pressure helpers weight segment drops by area and pick a flow
 * solver by regime.
 */
using System;
using Common;
using Measurements;

public static partial class ExchangerCalculator
{
  /// <summary>
  /// upDowns reaches only the heat-unit path. When a crossflow solver throws one of the five caught
  /// exception types, setting throwOnFailure to true or allowFallback to false rethrows it;
  /// otherwise the fallback below runs. Exception types that are not caught propagate.
  /// </summary>
  internal static Calculation CalculateExchanger(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> isCancelled, bool throwOnFailure = false, UpDown[] upDowns = null, bool allowFallback = true)
  {
    if (model.Arrangement != FlowArrangement.Crossflow)
    {
      return CalculateFromHeatUnits(ExchangerSegment2.BuildHeatUnits(model, true), exchanger, model, isCancelled, upDowns);
    }
    // Crossflow with a multiplier of at most one and no degenerate flag is rated like
    // non-crossflow. A multiplier above one goes to the stream swapper even when the exchanger is
    // degenerate, so only degenerate exchangers with a multiplier of at most one reach
    // HeatExchangerSolver2.
    if (exchanger.Multiplier <= 1 && !exchanger.IsDegenerate)
    {
      return CalculateFromHeatUnits(ExchangerSegment2.BuildHeatUnits(model, true), exchanger, model, isCancelled, upDowns);
    }
    try
    {
      if (exchanger.Multiplier > 1)
      {
        return StreamSwapper.Calculate(exchanger, model, isCancelled);
      }
      return HeatExchangerSolver2.Solve(exchanger, model, isCancelled, true);
    }
    catch (CalculationException)
    {
      if (throwOnFailure || !allowFallback)
        throw;
    }
    catch (HeatImbalanceReportedException)
    {
      if (throwOnFailure || !allowFallback)
        throw;
    }
    catch (ConvergenceException)
    {
      if (throwOnFailure || !allowFallback)
        throw;
    }
    catch (HeatImbalanceDetectedException)
    {
      if (throwOnFailure || !allowFallback)
        throw;
    }
    catch (HeatImbalanceException)
    {
      if (throwOnFailure || !allowFallback)
        throw;
    }

    // The fallback solver starts from the hot stream's outlet in the model, found by using HotSide
    // as an index into the temperature states.
    Temperature hotOutlet = model.TemperatureStates[(int)model.HotSide].Outlet;
    HeatExchangerSolver.SolverResult result = HeatExchangerSolver.Solve(exchanger, model, isCancelled, hotOutlet);
    // The fallback's mean temperature difference is replaced by the model's summed layer
    // intervals. The overall coefficient is then the duty per parallel unit over that difference
    // and the transfer area, and the margin compares it with the design coefficient, so these
    // three steps must keep this order.
    result.Solution.MeanTemperatureDifference = ExchangerCell.SumLayerIntervals(model, null);
    result.Solution.OverallCoefficient = ExchangerCell.OverallCoefficient(model.Duty / exchanger.NoOfParallelUnits, result.Solution.MeanTemperatureDifference, exchanger.HeatTransferArea);
    result.Solution.CoefficientMargin = CopyHelper.HXRatio(result.Solution.OverallCoefficient, result.Solution.DesignCoefficient);
    return result.Solution;
  } // CalculateExchanger

  internal static SizingResult CalculateHeatCoefficient(RunSettings settings, int unitCount)
  {
    HeatExchangerModel model = settings.Stage;
    HeatCoefficient outerCoefficient;
    HeatCoefficientData coefficientData;
    // The co-current log-mean formula is used whatever the real flow direction, pairing stream 0
    // with stream 1. The result is stored as TemperatureRise and divides the outer coefficient.
    TemperatureInterval temperatureRise = ExchangerCell.LogMeanTemperatureDifference(FlowDirectionFluid.CoCurrent, model.TemperatureStates[0].Inlet, model.TemperatureStates[0].Outlet, model.TemperatureStates[1].Inlet, model.TemperatureStates[1].Outlet);
    CoefficientTable.SetCoefficients(settings.Stage.IsDoubleSided);
    // The outer coefficient is the duty in BTU over the total inlet area in square feet times the
    // difference in °F. For example, a 100,000 BTU duty, 50 ft² per unit, 2 units and 20 °F give
    // 100000 / (50 × 2 × 20) = 50.
    outerCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, model.Duty.Convert(HeatUnitType.BTU) / (settings.Measurement.InletArea.Convert(AreaType.FootSqrd) * unitCount * temperatureRise.Convert(TemperatureIntervalType.Fahrenheit)));
    coefficientData = ExchangerCell.SolveSegment(settings, unitCount);
    // The inner coefficient is halved only when the stage is neither double-sided nor balanced, so
    // 800 becomes 400.
    if (!settings.Stage.IsDoubleSided && !settings.Stage.IsBalanced)
    {
      coefficientData.InnerCoefficient = coefficientData.InnerCoefficient / 2d;
    }

    Velocity referenceVelocity = new Velocity();
    Velocity secondaryVelocity = new Velocity();
    Velocity primaryVelocity = new Velocity();
    Velocity meanVelocity = new Velocity();
    Pressure totalPressureDrop = new Pressure();
    // When fluid 0 has the steam flag, no pressure profile is built, and the velocities and
    // pressure drop keep their default-constructed values.
    if (!model.Fluids[0].IsFluidHackSteam)
    {
      PressureProfile flowResult = PressureProfile.BuildPressureProfile(settings, settings.Measurement.IncludeNozzles);
      referenceVelocity = flowResult.SuctionVelocity;
      secondaryVelocity = flowResult.DischargeVelocity;
      primaryVelocity = flowResult.MainVelocity;
      meanVelocity = flowResult.AverageVelocity;
      totalPressureDrop = flowResult.TotalPressureDrop;
    }

    SizingResult result = new SizingResult();
    // Velocities map by position, not by name: average to TargetVelocity, suction to
    // FluidVelocity, main to MinVelocity and discharge to MaxVelocity. The total pressure drop
    // goes to InletPressure, and MaximumArea is per unit while RequiredArea is scaled by
    // unitCount.
    result.TargetVelocity = meanVelocity;
    result.FluidVelocity = referenceVelocity;
    result.RequiredMassFlow = model.StreamMassFlows[0];
    result.MinVelocity = primaryVelocity;
    result.HeatLoad = model.Duty;
    result.HeatDuty = settings.Stage.ExchangeDuty;
    result.HeatAllowance = settings.Stage.ShellDuty;
    result.MaxVelocity = secondaryVelocity;
    result.MaximumArea = settings.Measurement.InletArea;
    result.RequiredArea = settings.Measurement.InletArea * unitCount;
    result.HeatCoefficients = coefficientData.HeatCoefficients;
    result.Ratios = coefficientData.Ratios;
    result.Temperatures = coefficientData.Temperatures;
    result.ReferenceTemperatures = coefficientData.ReferenceTemperatures;
    result.Viscosities = coefficientData.Viscosities;
    result.InnerCoefficient = coefficientData.InnerCoefficient;
    result.OuterCoefficient = outerCoefficient;
    result.InletPressure = totalPressureDrop;
    result.TemperatureRise = temperatureRise;
    result.UnitCount = unitCount;
    result.PipeLength = settings.Measurement.PipeLength;
    result.NominalLength = settings.Measurement.NominalLength;
    result.TotalVolume = settings.Output.Volume;
    result.CoreArea = settings.Output.WallArea;
    return result;
  } // CalculateHeatCoefficient

  /// <summary>
  /// Adds up one side's segment drops, each scaled by that segment's share of the area. The loop
  /// stops one short of the pass count, so one pass or none gives zero kPa absolute.
  /// </summary>
  private static Pressure SumSegmentPressures(int side, HeatExchanger exchanger, HeatExchangerModel model, Area area, ExchangerResult exchangerResult, ProcessState state, TemperatureInterval interval, UpDown upDown)
  {
    Pressure total = new Pressure(PressureType.KilopascalsAbsolute, 0d);
    for (int segment = 0; segment < state.Passes.Count - 1; segment++)
    {
      double areaRatio = exchangerResult.SegmentAreas[segment] / area;
      Pressure segmentPressure;
      if (!exchanger.IsSpiral)
      {
        segmentPressure = PressureDropCalculator.ComputeSegmentPressure(exchanger, model, side, exchangerResult.Cells[segment][side], exchangerResult.CellTemperatures[segment][side], segment, state.ActiveFlags[side], exchangerResult.PassOrders[side], interval, upDown);
      }
      else
      {
        // Spiral exchangers use friction only, without active flags, pass order or flow
        // direction.
        segmentPressure = PressureDropCalculator.ComputeFrictionPressure(exchanger, model, side, exchangerResult.Cells[segment][side], exchangerResult.CellTemperatures[segment][side], segment, interval);
      }
      // A segment area of 2 within an area of 8 gives a ratio of 0.25, so a 40 kPa segment drop
      // adds 10 kPa.
      segmentPressure = segmentPressure * areaRatio;
      total = total + segmentPressure;
    }
    return total;
  } // SumSegmentPressures

  internal static InOut<SegmentFlow> SelectPressureDrop(int side, HeatExchanger exchanger, MassFlow massFlow, Pressure pressure, Density inletDensity, Density outletDensity, Viscosity inletViscosity, Viscosity outletViscosity)
  {
    // Spiral exchangers always use the paired solver, whatever their flow regime.
    if (exchanger.IsSpiral)
    {
      return SegmentFlow.SolveSegmentPair(exchanger, massFlow, side, pressure, inletDensity, inletViscosity, outletDensity, outletViscosity);
    }
    switch (exchanger.Geometry.FlowRegime)
    {
      case FlowRegime.Pressure:
        return SegmentFlow.SolvePressureSegment(exchanger, massFlow, side, pressure, inletDensity, outletDensity);
      case FlowRegime.Balanced:
        return SegmentFlow.SolveBalancedSegment(exchanger, massFlow, side, pressure, inletDensity, outletDensity);
      case FlowRegime.Velocity:
        // The velocity, density and outlet solvers take no pressure, and only the viscous, laminar
        // and spiral paths take viscosities.
        return SegmentFlow.SolveVelocitySegment(exchanger, massFlow, side, inletDensity, outletDensity);
      case FlowRegime.Viscous:
        return SegmentFlow.SolveViscousSegment(exchanger, massFlow, side, inletDensity, inletViscosity, outletDensity, outletViscosity);
      case FlowRegime.Density:
        return SegmentFlow.SolveDensitySegment(exchanger, massFlow, side, inletDensity, outletDensity);
      case FlowRegime.Outlet:
      case FlowRegime.OutletBypass:
        // Outlet regimes use the outlet solver only for a portless side or the CPW family.
        // Otherwise they fall back to the balanced solver.
        if (exchanger.IsPortless[side] || exchanger.FamilyCode == HxData.Model.FamilyCodes.CPW)
        {
          return SegmentFlow.SolveOutletSegment(exchanger, massFlow, side, inletDensity, outletDensity);
        }
        return SegmentFlow.SolveBalancedSegment(exchanger, massFlow, side, pressure, inletDensity, outletDensity);
      case FlowRegime.Laminar:
        return SegmentFlow.SolveLaminarSegment(exchanger, massFlow, side, pressure, inletDensity, inletViscosity, outletDensity, outletViscosity);
      default:
        // An unlisted regime throws, so each new FlowRegime value needs its own case.
        throw new InvalidOperationException();
    }
  } // SelectPressureDrop
} // class ExchangerCalculator
