using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Measurements;

public static partial class ExchangerCalculator
{
  /// <summary>
  /// Rates the exchanger over its heat units: each unit's cells are solved for the area they need
  /// (ExchangerCell.BuildExchanger), and the sums give the required area, the coefficients, the
  /// channel, port and nozzle pressure drops and the velocities. The duty is split across shell
  /// passes, as in CalculateExchanger's fallback. upDowns, when given, sets each side's flow
  /// direction for the pressure drops; otherwise the exchanger's own Steps do.
  /// </summary>
  internal static ExchangerResult CalculateFromHeatUnits(List<ProcessState> states, HeatExchanger exchanger, HeatExchangerModel model, Func<bool> isCancelled, UpDown[] upDowns)
  {
    List<ExchangerResult> units = new List<ExchangerResult>();
    foreach (ProcessState state in states)
    {
      ExchangerResult unit = ExchangerCell.BuildExchanger(exchanger, model, state.Input.HeatUnit / exchanger.NoOfParallelUnits, state.ActiveFlags, state.Passes, isCancelled);
      unit.Area = Measurement.Sum<Area>(unit.SegmentAreas);
      unit.Temperatures = state.Input.InOutStreams.Select(s => new InOut<Temperature>(s.Inlet.StreamTemperature, s.Outlet.StreamTemperature)).ToArray();
      unit.VaporQualities = state.Input.InOutStreams.Select(s => new InOut<VaporFraction>(s.Inlet.StreamVaporFraction, s.Outlet.StreamVaporFraction)).ToArray();
      unit.MeanTemperatureDifference = ExchangerCell.LogMeanTemperatureDifference(model.FlowDirection, unit.Temperatures[0].Inlet, unit.Temperatures[0].Outlet, unit.Temperatures[1].Inlet, unit.Temperatures[1].Outlet);
      units.Add(unit);
    }

    ExchangerResult result = new ExchangerResult();
    result.Area = Measurement.Sum<ExchangerResult, Area>(units, unit => unit.Area);
    result.Duty = model.Duty;
    result.Temperatures = model.TemperatureStates;
    result.VaporQualities = model.VaporQualities;
    result.MeanTemperatureDifference = ExchangerCell.SumLayerIntervals(model, states);
    double lmtdFactor;
    bool lmtdFailed;
    exchanger.TryComputeLmtd(model.Arrangement, model.TemperatureStates, out lmtdFactor, out lmtdFailed);
    result.Effectiveness = lmtdFailed ? 1d : lmtdFactor;
    result.FlowFactor = exchanger.ComputeCorrection();

    double totalArea = result.Area.Convert(AreaType.MeterSqrd);
    result.FilmCoefficients = new HeatCoefficient[2];
    result.HeatTransferFactors = new double[2];
    result.ReynoldsNumbers = new double[2];
    result.Viscosities = new Viscosity[2];
    result.WallTemperatures = new Temperature[2];
    result.ChannelVelocities = new Velocity[2];
    result.ChannelPressureDrops = new Pressure[2];
    result.NozzlePressureDrops = new Pressure[2];
    result.PressureDrops = new Pressure[2];
    result.PortPressureDrops = new InOut<Pressure>[2];
    result.InletVelocities = new Velocity[2];
    result.OutletVelocities = new Velocity[2];
    result.NozzleVelocities = new InOut<Velocity>[2];
    result.PortVelocities = new InOut<Velocity>[2];
    for (int side = 0; side < 2; side++)
    {
      // Cell values are weighted by the share of the required area each cell needs.
      double film = 0d, factor = 0d, reynolds = 0d, viscosity = 0d;
      Velocity velocity = new Velocity(VelocityType.MeterPerSec, 0d);
      Pressure channel = new Pressure(PressureType.KilopascalsAbsolute, 0d);
      foreach (ExchangerResult unit in units)
      {
        for (int cell = 0; cell < unit.SegmentAreas.Count; cell++)
        {
          double share = unit.SegmentAreas[cell].Convert(AreaType.MeterSqrd) / totalArea;
          film += share * unit.SideCoefficients[cell][side].Convert(HeatCoefficientType.WATTS_M2K);
          factor += share * unit.Factors[cell][side];
          reynolds += share * unit.Exponents[cell][side];
          viscosity += share * unit.CellViscosities[cell][side].Convert(ViscosityType.CPS);
          if (unit.CellVelocities[cell][side] > velocity)
            velocity = unit.CellVelocities[cell][side];
        }
        ProcessState state = states[units.IndexOf(unit)];
        UpDown direction = upDowns != null ? upDowns[side] : exchanger.Steps[side];
        channel = channel + SumSegmentPressures(side, exchanger, model, result.Area, unit, state, unit.MeanTemperatureDifference, direction);
      }
      result.FilmCoefficients[side] = new HeatCoefficient(HeatCoefficientType.WATTS_M2K, film);
      result.HeatTransferFactors[side] = factor;
      result.ReynoldsNumbers[side] = reynolds;
      result.Viscosities[side] = new Viscosity(ViscosityType.CPS, viscosity);
      result.ChannelVelocities[side] = velocity;
      result.ChannelPressureDrops[side] = channel;
      // Each side reports its highest wall temperature over the units, or the lowest when swapped.
      IEnumerable<Temperature> walls = units.Select(unit => unit.OutletTemperatures[side]);
      result.WallTemperatures[side] = model.SideSwapped[side] ? walls.Min() : walls.Max();

      // Port and nozzle losses at each end, from the fluid's state there: SegmentFlow's
      // InletVelocity is the nozzle's (AreaPairs), its OutletVelocity the port's.
      Fluids.Fluid fluid = model.Fluids[side];
      InOut<Temperature> ends = model.TemperatureStates[side];
      InOut<VaporFraction> qualities = model.VaporQualities[side];
      Density inletDensity = fluid.GetDensity(ends.Inlet, qualities.Inlet).Tertiary;
      Density outletDensity = fluid.GetDensity(ends.Outlet, qualities.Outlet).Tertiary;
      InOut<SegmentFlow> flows = SelectPressureDrop(side, exchanger, model.StreamMassFlows[side], channel, inletDensity, outletDensity,
        fluid.GetViscosity(ends.Inlet, qualities.Inlet).Tertiary, fluid.GetViscosity(ends.Outlet, qualities.Outlet).Tertiary);
      result.PortPressureDrops[side] = new InOut<Pressure>(flows.Inlet.PressureDrop, flows.Outlet.PressureDrop);
      result.NozzlePressureDrops[side] = flows.Inlet.PressureDrop + flows.Outlet.PressureDrop;
      result.PressureDrops[side] = channel + result.NozzlePressureDrops[side];
      result.PortVelocities[side] = new InOut<Velocity>(flows.Inlet.OutletVelocity, flows.Outlet.OutletVelocity);
      result.NozzleVelocities[side] = new InOut<Velocity>(flows.Inlet.InletVelocity, flows.Outlet.InletVelocity);
      // The channel velocities at the side's inlet and outlet, whose highest the rating reports.
      result.InletVelocities[side] = PressureDropCalculator.ComputeMixtureVelocity(exchanger, model, inletDensity, side);
      result.OutletVelocities[side] = PressureDropCalculator.ComputeMixtureVelocity(exchanger, model, outletDensity, side);
    }
    SetCoefficients(result, exchanger, model);
    return result;
  } // CalculateFromHeatUnits

  /// <summary>
  /// The coefficients of a rated exchanger from its required area (result.Area) and mean
  /// temperature difference: the service coefficient the cells reach, the clean one without the
  /// fouling, the one the exchanger's own area requires, and the margin between them in percent.
  /// </summary>
  internal static void SetCoefficients(ExchangerResult result, HeatExchanger exchanger, HeatExchangerModel model)
  {
    HeatUnit duty = model.Duty / exchanger.NoOfParallelUnits;
    result.DesignCoefficient = ExchangerCell.OverallCoefficient(duty, result.MeanTemperatureDifference, result.Area);
    result.ServiceCoefficient = result.DesignCoefficient;
    double fouling = model.Resistances[0].Convert(HxResistanceType.M2K_WATTS) + model.Resistances[1].Convert(HxResistanceType.M2K_WATTS);
    result.CleanCoefficient = new HeatCoefficient(HeatCoefficientType.WATTS_M2K, 1d / (1d / result.DesignCoefficient.Convert(HeatCoefficientType.WATTS_M2K) - fouling));
    result.OverallCoefficient = ExchangerCell.OverallCoefficient(duty, result.MeanTemperatureDifference, exchanger.HeatTransferArea);
    result.RequiredCoefficient = result.OverallCoefficient;
    result.CoefficientMargin = CopyHelper.HXRatio(result.OverallCoefficient, result.DesignCoefficient);
  }
} // class ExchangerCalculator
