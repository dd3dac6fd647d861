using System;
using System.Linq;
using System.Text;
using HeatBalance.Exceptions;
using Fluids;
using Measurements;

/// <summary>
/// Provides static HeatBalance algorithms.
/// </summary>
public static class HeatBalanceSolver {
  static HeatBalanceSolver() {
    CachedAssemblyResolver.RegisterResolver();
  }

  #region SolveOutletTemperature methods
  /// <summary>
  /// Gets the hot temperature to match mass flows.
  /// </summary>
  /// <param name="fluid">The fluid.</param>
  /// <param name="t0">The intial temperature.</param>
  /// <param name="r">The heat rate.</param>
  /// <param name="eta">The flow rate.</param>
  /// <param name="heatGaining">True if the hot fluid is gaining BTUs.</param>
  /// <param name="heatRemoving">if set to <c>true</c> [heat removing].</param>
  /// <param name="vf">The vapor fraction.</param>
  /// <returns></returns>
  public static Temperature SolveOutletTemperature(IFluid fluid, Temperature t0, HeatUnit r, IFlow eta, bool heatGaining, bool heatRemoving, VaporFraction vf = null) {
    // Vary t2 until the temperatures converge
    double mod = 1.0;
    // Outlet falls when exactly one of heatGaining and heatRemoving is true; when both or neither
    // are set it rises.
    if ((heatGaining && !heatRemoving) || (!heatGaining && heatRemoving))
      mod = -1.0;
    if (vf == null)
      vf = fluid.GetVaporQuality(t0);
    Temperature t2_old;
    var m1 = new Func<Density>(() => fluid.GetDensity(t0, vf).Tertiary);
    var Cp = fluid.GetSpecificHeat(t0, vf).Tertiary;
    var t2 = t0.Clone();
    // Limit the number of iterations so the loop always ends.
    for (int Cnt = 0; Cnt < 100; Cnt++) {
      t2_old = t2.Clone();
      var t1 = Measurements.Flow.ConvertToMassFlow(eta, m1);
      // Energy balance in °C, kW, kg/s, kJ/kg°C: t2 = t0 ± r/(m·Cp). For example, 10 kW at 0.5
      // kg/s with Cp 4 gives a 5 °C change.
      t2 = new Measurements.Temperature(Measurements.TemperatureType.Celsius, (t0.Convert(Measurements.TemperatureType.Celsius) + (mod * (r.Convert(Measurements.HeatUnitType.KiloWatts) / (t1.Convert(Measurements.MassFlowType.KiloGramsPerSec) * Cp.Convert(Measurements.SpecificHeatType.KJ_KGC))))));
      t2 = Fluid.SetTemperatureInRange(fluid as Fluid, t2);
      // Properties for the next pass are taken at the mean of inlet and current outlet, not at the
      // inlet alone.
      Temperature t3 = (t0 + t2) / 2.0;
      Measurements.VaporFraction vf2 = fluid.GetVaporQuality(t3);
      Cp = fluid.GetSpecificHeat(t3, vf2).Tertiary;
      m1 = new Func<Density>(() => fluid.GetDensity(t3, vf2).Tertiary);
      // Converges when the outlet moves 0.01 °F or less; otherwise the estimate from the 100th
      // pass is returned.
      if (Math.Abs(t2_old.Convert(TemperatureType.Fahrenheit) - t2.Convert(TemperatureType.Fahrenheit)) <= 0.01)
        break;
    }
    return t2;
  }
  #endregion

  #region ComputeRequiredFlow methods
  /// <summary>
  /// Gets the mass flow.
  /// </summary>
  /// <param name="fluid">The fluid.</param>
  /// <param name="rate">The rate.</param>
  /// <param name="t0">The initial temperature.</param>
  /// <param name="t2">The final temperature.</param>
  /// <returns></returns>
  public static IFlow ComputeRequiredFlow(IFluid fluid, HeatUnit rate, Temperature t0, Temperature t2) {
    // convert heat to mass

    Temperature t = (t0 + t2) / 2.0;

    var vf = fluid.GetVaporQuality(t);
    var Cp = (fluid.GetSpecificHeat(t, vf)).Tertiary;
    // Inside the IsFluidHackSteam case Cp is read as latent heat, so flow is heat divided by
    // BTU/lb with no temperature difference. Outside it, equal temperatures make the divisor zero.
    if ((fluid as Fluid).IsFluidHackSteam)
      return new MassFlow(MassFlowType.PoundsPerHour, rate.Convert(HeatUnitType.BTU) / Cp.Convert(LatentHeatType.BT_LB));
    else
      return new MassFlow(MassFlowType.PoundsPerHour, rate.Convert(HeatUnitType.BTU) / (Cp.Convert(SpecificHeatType.BT_LBF) * Math.Abs(t2.Convert(TemperatureType.Fahrenheit) - t0.Convert(TemperatureType.Fahrenheit))));
  }
  #endregion

  #region ComputeHeatDuty methods
  /// <summary>
  /// Gets the rate from mass flow.
  /// </summary>
  /// <param name="fluid">The fluid.</param>
  /// <param name="eta">The eta.</param>
  /// <param name="t0">The t0.</param>
  /// <param name="t2">The t2.</param>
  /// <returns></returns>
  public static HeatUnit ComputeHeatDuty(IFluid fluid, IFlow eta, Temperature t0, Temperature t2) {
    var t = new Temperature(TemperatureType.Celsius, (t0.Convert(TemperatureType.Celsius) + t2.Convert(TemperatureType.Celsius)) / 2.0);
    var vf = fluid.GetVaporQuality(t);
    var Cp = fluid.GetSpecificHeat(t, vf).Tertiary;
    // Latent-heat duty has no density step, so only a mass flow is accepted.
    if (fluid.IsFluidHackSteam) {
      if (eta is VolumeFlow) {
        throw new HeatBalanceException("Volume not allowed here", HeatBalanceExceptionReason.HotInvalidFlowRate);
      }
      return new HeatUnit(HeatUnitType.BTU, eta.Convert(MassFlowType.PoundsPerHour) * Cp.Convert(SpecificHeatType.BT_LBF));
    }
    // A volume flow is converted with density at the mean temperature.
    var mFlow = eta as Measurements.MassFlow ?? Measurements.Flow.ConvertToMassFlow(eta, () => fluid.GetDensity(t, vf).Tertiary);
    return new Measurements.HeatUnit(Measurements.HeatUnitType.BTU, mFlow.Convert(Measurements.MassFlowType.PoundsPerHour) * Cp.Convert(SpecificHeatType.BT_LBF) * Math.Abs(t2.Convert(TemperatureType.Fahrenheit) - t0.Convert(TemperatureType.Fahrenheit)));
  }
  #endregion
}
