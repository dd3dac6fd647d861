/*
 * Computes pressure drops for one side of a heat exchanger from a stream state that holds Primary,
 * Secondary and Tertiary channel results, densities and viscosities. ComputeSegmentPressure
 * chooses a viscosity and then takes one of two paths. The quick path scales the Tertiary channel
 * drops. The full path adds layered friction, an acceleration term and an elevation term. The
 * layered friction uses, for each of the two rows, either outlet drops from the Secondary result
 * or branch drops from the Primary result. A void-fraction model with coefficient 0.4 supplies the
 * mixture density for elevation and the liquid fraction for acceleration.
 */
using System;
using System.Text;
using EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing;
using Measurements;
using Common;

/// <summary>
/// 圧力損失の計算を行います。
/// </summary>
internal static class PressureDropCalculator
{
    #region 一般

    /// <summary>
    /// 圧力損失を計算します。
    /// </summary>
    /// <param name="exchanger">熱交換器</param>
    /// <param name="model">熱交換器モデル</param>
    /// <param name="side">流体側の番号</param>
    /// <param name="state">流体の状態量</param>
    /// <param name="temperature">粘度を求める温度</param>
    /// <param name="stage">ステージ番号</param>
    /// <param name="fullCalculation">摩擦・加速度・位置の圧力損失を計算する場合trueを指定します。</param>
    /// <param name="rows">各流路の列数</param>
    /// <param name="interval">温度区間</param>
    /// <param name="direction">流れの向き</param>
    internal static Pressure ComputeSegmentPressure(HeatExchanger exchanger, HeatExchangerModel model, int side, StreamState state, Temperature temperature, int stage, bool fullCalculation, int[] rows, TemperatureInterval interval, Common.UpDown direction)
    {
        // An isothermal fluid reads viscosity at the state's own vapor fraction. Any other fluid
        // reads it at the vapor quality the fluid reports for the given temperature. Only the
        // Tertiary component is kept.
        Viscosity viscosity; if (model.Fluids[side].IsIsoThermal)
            viscosity = model.Fluids[side].GetViscosity(temperature, state.VaporFraction).Tertiary;
        else
            viscosity = model.Fluids[side].GetViscosity(temperature, model.Fluids[side].GetVaporQuality(temperature)).Tertiary;
        // When fullCalculation is true, the method returns the sum of friction, acceleration and
        // elevation drops, and none of the steps below run.
        if (fullCalculation == true) return ComputeTotalPressure(exchanger, model, side, state, stage, viscosity, rows, interval, direction);

        // The quick path uses the Tertiary channel result. It matches the swapped-side branch of
        // ComputeLayeredPressure.
        ChannelResult sH = state.PhaseList.Tertiary;
        Pressure[] puBlank;
        double[] rhoR;

        // Ratios are built from the state's Tertiary viscosity and the viscosity chosen above, one
        // per row. ComputeOutletPressures reads indices 0 and 1 of them.
        rhoR = ChannelResult.ComputeViscosityRatiosFromResult(state.Viscosities.Tertiary, viscosity, sH);
        puBlank = ComputeOutletPressures(sH, state.Densities.Tertiary, rhoR);

        // The two per-row outlet drops are handed to HeatExchanger.GetPressureDrop, which yields
        // the side's single drop.
        return HeatExchanger.GetPressureDrop(exchanger, side, puBlank);
    }

    /// <summary>
    /// 摩擦による圧力損失を計算します。
    /// </summary>
    /// <returns>圧力損失[Pa]</returns>
    internal static Pressure ComputeFrictionPressure(HeatExchanger exchanger, HeatExchangerModel model, int side, StreamState state, Temperature temperature, int stage, TemperatureInterval interval)
    {
        double density, coefficient, viscosityRatio, pressureDrop;
        int count;

        // The product of the two stud pitches in metres is inverted and truncated, so 0.5 m × 0.8 m
        // gives 2.5 and then 2.
        count = (int)(1.0 / (exchanger.LengthStudPitches[side].Convert(LengthType.Meter) *
                              exchanger.WidthStudPitches[side].Convert(LengthType.Meter)));

        // The velocity is based on the Tertiary density, so it follows the spiral or pass-count
        // route of ComputeMixtureVelocity.
        Velocity vU = ComputeMixtureVelocity(exchanger, model, state.Densities.Tertiary, side);

        // The base friction factor depends only on the first Tertiary channel velocity. A velocity
        // of 1 gives 33.3448 + 0.008 = 33.3528. A velocity of 0 makes Math.Pow return infinity.
        coefficient = 33.3448 * Math.Pow(state.PhaseList.Tertiary.Velocities[0], -1.082253) + 0.008;

        // Unlike ComputeSegmentPressure, this always evaluates viscosity at the fluid's vapor
        // quality for the temperature, even for isothermal fluids.
        ValueSet<Viscosity> viscV = model.Fluids[side].GetViscosity(temperature, model.Fluids[side].GetVaporQuality(temperature));
        // The state's Tertiary viscosity is divided by the temperature-based one and raised to
        // −0.17. A ratio of 2 gives about 0.889.
        viscosityRatio = Math.Pow(state.Viscosities.Tertiary.Convert(ViscosityType.KG_MTS) / viscV.Tertiary.Convert(ViscosityType.KG_MTS), -0.17);

        // At exactly 10 mm both branches agree: (10 − 5)/1.548e6 equals 10/3.096e6, about 3.23e-6
        // per unit of count × stud diameter. Spacings under 5 mm make the added term negative.
        if (exchanger.ChannelSpacings[side] <= new Length(LengthType.MilliMeter, 10.0))
        {
            coefficient += count * exchanger.StudDiameter[side].Convert(LengthType.MilliMeter) *
                    (exchanger.ChannelSpacings[side].Convert(LengthType.MilliMeter) - 5.0) / 1.548e+006;
        }
        else
        {
            coefficient += count * exchanger.StudDiameter[side].Convert(LengthType.MilliMeter) *
                    exchanger.ChannelSpacings[side].Convert(LengthType.MilliMeter) / 3.096e+006;
        }

        density = state.Densities.Tertiary.Convert(DensityType.KG_MT3);
        // This is the dynamic pressure ρv²/2 times a friction term plus five velocity heads. For
        // example, 1000 kg/m3 at 1 m/s gives 500, and a bracket of 6 gives 3000 Pa.
        pressureDrop = density * Math.Pow(vU.Convert(VelocityType.MeterPerSec), 2.0) / 2.0 *
                       (4.0 * coefficient * exchanger.Geometry.Spacing.Convert(LengthType.Meter) /
                        (2.0 * exchanger.ChannelSpacings[side].Convert(LengthType.Meter)) * viscosityRatio + 5.0);

        return new Pressure(PressureType.PascalsAbsolute, pressureDrop);
    }

    /// <summary>
    /// 各流路の出口での圧力損失を計算します。
    /// </summary>
    /// <param name="sH">流路の計算結果</param>
    /// <param name="rh">密度[kg/m3]</param>
    /// <param name="rn">粘度比</param>
    internal static Pressure[] ComputeOutletPressures(ChannelResult sH, Density rh, double[] rn)
    {
        Pressure[] result;
        var ps = new Pressure[2];

        // Each row's drop is PressureDrops[i] × rn[i] divided by the density in kg/m3, labelled
        // kPa. For example, 2000 × 1.0 / 1000 gives 2 kPa. Only indices 0 and 1 are read, so both
        // arrays need at least two entries.
        ps[0] = new Pressure(PressureType.KilopascalsAbsolute, sH.PressureDrops[0] * rn[0] / rh.Convert(DensityType.KG_MT3));
        ps[1] = new Pressure(PressureType.KilopascalsAbsolute, sH.PressureDrops[1] * rn[1] / rh.Convert(DensityType.KG_MT3));
        result = ps;

        return result;
    }

    /// <summary>
    /// 各流路の圧力損失から、ステージでの圧力損失を計算します。
    /// </summary>
    internal static Pressure ComputeLayeredPressure(HeatExchanger exchanger, HeatExchangerModel model, int side, int stage, StreamState state, Viscosity viscosity, int[] rows, TemperatureInterval interval)
    {
        Pressure result;
        double[] rn;
        ChannelResult sH;
        Pressure[] branchPressures;
        Pressure[] outletPressures;
        Pressure[] puAllOut;

        // All values start at zero Pa, so a row with no tube passes contributes zero to
        // GetPressureDrop.
        result = new Pressure(PressureType.PascalsAbsolute, 0d);
        puAllOut = new Pressure[2];
        puAllOut[0] = new Pressure(PressureType.PascalsAbsolute, 0d);
        puAllOut[1] = new Pressure(PressureType.PascalsAbsolute, 0d);

        // A swapped side skips the per-row choice and returns the Tertiary-based drop, the same as
        // the quick path of ComputeSegmentPressure.
        if (model.SideSwapped[side])
        {
            sH = state.PhaseList.Tertiary;
            rn = ChannelResult.ComputeViscosityRatiosFromResult(state.Viscosities.Tertiary, viscosity, sH);
            result = HeatExchanger.GetPressureDrop(exchanger, side, ComputeOutletPressures(sH, state.Densities.Tertiary, rn));
            return result;
        }

        // Branch drops come from the Primary result. They are computed before the loop because any
        // row may need them.
        branchPressures = ComputeBranchPressures(exchanger, model, side, state, viscosity, interval);

        // Outlet drops use the Secondary result together with the Secondary viscosity and density.
        sH = state.PhaseList.Secondary;
        rn = ChannelResult.ComputeViscosityRatiosFromResult(state.Viscosities.Secondary, viscosity, sH);
        outletPressures = ComputeOutletPressures(sH, state.Densities.Secondary, rn);

        for (var row = 0; row <= 1; row++)
        {
            if (exchanger.TubePasses[side][row] > 0)
            {
                // A row takes the outlet drop from stage rows[row] − 1 onward. With rows[row] = 3,
                // stages 2 and higher use outletPressures and stages 0 and 1 use branchPressures.
                // A row count of 0 always takes the branch drop.
                if (rows[row] >= 1 && stage >= rows[row] - 1)
                    puAllOut[row] = outletPressures[row].Clone();
                else
                    puAllOut[row] = branchPressures[row].Clone();
            }
        }

        result = HeatExchanger.GetPressureDrop(exchanger, side, puAllOut);
        return result;
    }

    /// <summary>
    /// 摩擦、加速度、位置による圧力損失の合計を計算します。
    /// </summary>
    internal static Pressure ComputeTotalPressure(HeatExchanger exchanger, HeatExchangerModel model, int side, StreamState state, int stage, Viscosity viscosity, int[] rows, TemperatureInterval interval, Common.UpDown direction)
    {
        Pressure frictionLoss;
        Pressure accelerationLoss;
        Pressure elevationLoss;
        ChannelResult sH;

        // 摩擦による圧力損失
        frictionLoss = ComputeLayeredPressure(exchanger, model, side, stage, state, viscosity, rows, interval);

        // 加速度による圧力損失
        sH = state.PhaseList.Tertiary;
        // Acceleration comes from inlet and outlet densities and vapor fractions, weighted by the
        // Tertiary mass fluxes of each row.
        accelerationLoss = HeatExchanger.GetPressureDrop(exchanger, side, ComputeInletOutletPressures(state.DensityInOut, state.VaporFractionInOut, model.Fluids[side], sH.MassFluxes));

        // 位置による圧力損失
        elevationLoss = ComputeElevationPressure(exchanger.Geometry, model.SideSwapped[side], model.Fluids[side], state.Densities, state.VaporFraction, direction);

        // The three Pressure values are combined with the type's + operator, so each keeps its own
        // unit label until then.
        return frictionLoss + accelerationLoss + elevationLoss;
    }
    #endregion

    #region v3.0

    /// <summary>
    /// 各流路の圧力損失を計算します。
    /// </summary>
    internal static Pressure[] ComputeBranchPressures(HeatExchanger exchanger, HeatExchangerModel model, int side, StreamState state, Viscosity viscosity, TemperatureInterval interval)
    {
        Pressure[] result;
        double[] pressures = new double[2];
        int[] firstCounts = new int[2];
        int[] secondCounts = new int[2];
        double[] viscosityRatios;
        double[] massFluxes;
        double[] densities;
        ChannelResult sH;

        // Branch drops are based on the Primary channel result and Primary viscosity.
        sH = state.PhaseList.Primary;

        viscosityRatios = ChannelResult.ComputeViscosityRatiosFromResult(state.Viscosities.Primary, viscosity, sH);
        massFluxes = sH.MassFluxes;

        // Only a vapor fraction strictly between 0 and 1 uses CalculateSegmentValue, which also
        // fills the two count arrays. Otherwise the drop is interpolated from the side's segment
        // data for that row, and the counts stay 0.
        if (state.VaporFraction.Value > 0d && state.VaporFraction.Value < 1d)
        {
            // A row with zero velocity is skipped and its drop stays 0. The same test guards the
            // scaling below.
            if (sH.Velocities[0] != 0)
                pressures[0] = ChannelResult.CalculateSegmentValue(exchanger, side, 0, sH.Velocities[0], interval, state.VaporFraction, model.Fluids[0], state.Densities, state.Viscosities, massFluxes[0], out firstCounts[0], out secondCounts[0], false);
            if (sH.Velocities[1] != 0)
                pressures[1] = ChannelResult.CalculateSegmentValue(exchanger, side, 1, sH.Velocities[1], interval, state.VaporFraction, model.Fluids[1], state.Densities, state.Viscosities, massFluxes[1], out firstCounts[1], out secondCounts[1], false);
        }
        else
        {
            if (sH.Velocities[0] != 0)
                pressures[0] = ChannelResult.InterpolateChannelValue(sH.Velocities[0], exchanger.Segments[side][0]);
            if (sH.Velocities[1] != 0)
                pressures[1] = ChannelResult.InterpolateChannelValue(sH.Velocities[1], exchanger.Segments[side][1]);
        }

        // Each moving row is scaled by FloatComparer.Power of its mass flow in kg/s and by its
        // viscosity ratio.
        if (sH.Velocities[0] != 0)
            pressures[0] *= FloatComparer.Power(sH.MassFlows[0].Convert(MassFlowType.KiloGramsPerSec)) * viscosityRatios[0];
        if (sH.Velocities[1] != 0)
            pressures[1] *= FloatComparer.Power(sH.MassFlows[1].Convert(MassFlowType.KiloGramsPerSec)) * viscosityRatios[1];

        densities = new double[2];
        // The two-phase multiplier is computed for both rows whatever their velocity. It receives
        // secondCounts, which is 0 unless the two-phase branch set it.
        densities[0] = HeatCoefficientCalculator.CalculateTwoPhaseMultiplier(state.VaporFraction, model.Fluids[0], state.Densities, state.Viscosities, massFluxes[0], exchanger.Segments[side][0], exchanger.Geometry, secondCounts[0]);     // kg/m3
        densities[1] = HeatCoefficientCalculator.CalculateTwoPhaseMultiplier(state.VaporFraction, model.Fluids[1], state.Densities, state.Viscosities, massFluxes[1], exchanger.Segments[side][1], exchanger.Geometry, secondCounts[1]);     // kg/m3

        // The drop is further scaled by FloatComparer.Power of the liquid mass fraction (1 −
        // quality), then by the multiplier, then divided by the Primary density in kg/m3. A row
        // left at 0 stays 0 for finite factors.
        pressures[0] *= FloatComparer.Power(1.0d - state.VaporFraction.Convert(VaporFractionType.Mass, model.Fluids[0])) * densities[0] / state.Densities.Primary.Convert(DensityType.KG_MT3);        // kPa[abs]
        pressures[1] *= FloatComparer.Power(1.0d - state.VaporFraction.Convert(VaporFractionType.Mass, model.Fluids[1])) * densities[1] / state.Densities.Primary.Convert(DensityType.KG_MT3);        // kPa[abs]

        // 圧力
        result = new Pressure[2];
        result[0] = new Pressure(PressureType.KilopascalsAbsolute, pressures[0]);
        result[1] = new Pressure(PressureType.KilopascalsAbsolute, pressures[1]);

        return result;
    }

    #endregion

    #region v1.8追加

    /// <summary>
    /// The acceleration drop is the change in momentum flux from inlet to outlet. Each end
    /// contributes Power(1−x)/(ρPrimary·liquid fraction) + Power(x)/(ρSecondary·(1−liquid
    /// fraction)). The outlet sum minus the inlet sum is then multiplied by Power of each row's
    /// mass flux, in Pa. Equal inlet and outlet states give zero.
    /// </summary>
    internal static Pressure[] ComputeInletOutletPressures(Common.InOut<ValueSet<Density>> densities, Common.InOut<VaporFraction> vaporFractions, IFluid fluid, double[] massFluxes)
    {
        double inletQuality;
        double outletQuality;
        // Qualities are mass fractions converted with the fluid's properties, as
        // ComputeVoidFraction also expects.
        inletQuality = vaporFractions.Inlet.Convert(VaporFractionType.Mass, fluid);
        outletQuality = vaporFractions.Outlet.Convert(VaporFractionType.Mass, fluid);
        double momentum;
        momentum = FloatComparer.Power(1 - outletQuality) / (densities.Outlet.Primary.Convert(DensityType.KG_MT3) * ComputeLiquidFraction(vaporFractions.Outlet, densities.Outlet, fluid)) + FloatComparer.Power(outletQuality) / (densities.Outlet.Secondary.Convert(DensityType.KG_MT3) * (1 - ComputeLiquidFraction(vaporFractions.Outlet, densities.Outlet, fluid))) - (FloatComparer.Power(1 - inletQuality) / (densities.Inlet.Primary.Convert(DensityType.KG_MT3) * ComputeLiquidFraction(vaporFractions.Inlet, densities.Inlet, fluid)) + FloatComparer.Power(inletQuality) / (densities.Inlet.Secondary.Convert(DensityType.KG_MT3) * (1 - ComputeLiquidFraction(vaporFractions.Inlet, densities.Inlet, fluid))));
        Pressure[] result; result = new Pressure[2];
        // Both rows share the same momentum difference and differ only by their mass flux.
        result[0] = new Pressure(PressureType.PascalsAbsolute, FloatComparer.Power(massFluxes[0]) * momentum);
        result[1] = new Pressure(PressureType.PascalsAbsolute, FloatComparer.Power(massFluxes[1]) * momentum);
        return result;
    }

    /// <summary>
    /// The elevation drop is density × MathHelper.Gravity × geometry Spacing, signed by direction.
    /// For example, 800 kg/m3 over 0.5 m gives 400·g Pa, negated for Down and zero for Level.
    /// </summary>
    internal static Pressure ComputeElevationPressure(ShellGeometry geometry, bool swapped, IFluid fluid, ValueSet<Density> densities, VaporFraction vaporFraction, Common.UpDown direction)
    {
        bool asc; asc = swapped;
        double density;
        Pressure result; result = new Pressure(PressureType.PascalsAbsolute, 0);

        // The default of +1 applies to any direction value that the switch does not list.
        double sign; sign = 1.0;
        UpDown current; current = direction;
        switch (current)
        {
            case UpDown.Up:
                sign = 1.0;
                break;
            case UpDown.Down:
                sign = -1.0;
                break;
            case UpDown.Level:
                sign = 0.0;
                break;
            case UpDown.NotSet:
                // With no direction set, a swapped side counts as −1 and any other side as +1.
                sign = asc ? -1.0 : 1.0;
                break;
        }

        // A swapped side uses its Tertiary density. Otherwise the void-fraction mixture density of
        // Primary and Secondary is used.
        density = asc ? densities.Tertiary.Convert(DensityType.KG_MT3) : ComputeMixtureDensity(vaporFraction, densities, fluid).Convert(DensityType.KG_MT3);
        result = new Pressure(PressureType.PascalsAbsolute, density * MathHelper.Gravity * geometry.Spacing.Convert(LengthType.Meter)) * sign;
        return result;
    }

    /// <summary>
    /// 二相流中の蒸気容積率から、気液二相流混合密度を求める
    /// </summary>
    /// <param name="vaporFraction">蒸気率</param>
    /// <param name="densities">密度</param>
    /// <param name="fluid">流体物性</param>
    /// <returns>混合密度</returns>
    internal static Density ComputeMixtureDensity(VaporFraction vaporFraction, ValueSet<Density> densities, IFluid fluid)
    {
        Density result;

        double voidFraction; voidFraction = ComputeVoidFraction(vaporFraction, densities, fluid);
        // The result is a volume-weighted blend. Primary 1000 and Secondary 10 kg/m3 at a void of
        // 0.5 give 505 kg/m3.
        result = densities.Primary * (1 - voidFraction) + densities.Secondary * voidFraction;
        return result;
    }

    /// <summary>
    /// 二相流中の蒸気容積率の算出
    /// </summary>
    /// <param name="vaporFraction">蒸気率</param>
    /// <param name="densities">密度</param>
    /// <param name="fluid">流体物性</param>
    /// <returns>蒸気容積率</returns>
    internal static double ComputeVoidFraction(VaporFraction vaporFraction, ValueSet<Density> densities, IFluid fluid)
    {
        double coefficient;
        double ratio;
        coefficient = 0.4;
        double quality;

        quality = vaporFraction.Convert(VaporFractionType.Mass, fluid);
        // The clamps run before any division. A quality of 1 or more returns 0.999999. A quality
        // at or below 1e-6, including 0, returns 1e-6, so ratio never divides by zero.
        if (quality >= 1) return 0.999999;
        if (quality <= 1E-06) return 1E-06;
        // k is the Primary-to-Secondary density ratio and ratio is (1 − x)/x.
        double k; k = densities.Primary / densities.Secondary;
        ratio = (1 - quality) / quality;

        // For example, x = 0.5 gives ratio 1. With k = 100 this is 1 + 0.004 + 0.006·√(100.4/1.4)
        // ≈ 1.0548, so the void fraction is about 0.948.
        return 1 / (1 + coefficient * ratio / k + (1 - coefficient) * ratio / k * Math.Sqrt((k + coefficient * ratio) / (1 + coefficient * ratio)));
    }

    /// <summary>
    /// 二相流中の液相容積率の算出
    /// </summary>
    /// <param name="vaporFraction">蒸気率</param>
    /// <param name="densities">密度</param>
    /// <param name="fluid">流体物性</param>
    /// <returns>液相容積率</returns>
    internal static double ComputeLiquidFraction(VaporFraction vaporFraction, ValueSet<Density> densities, IFluid fluid)
    {
        // Because the void fraction is clamped to [1e-6, 0.999999] in its edge cases, this
        // complement stays away from zero as a divisor in ComputeInletOutletPressures.
        return 1 - ComputeVoidFraction(vaporFraction, densities, fluid);
    }

    /// <summary>
    /// 流入速度を求める
    /// </summary>
    /// <param name="exchanger">熱交換器</param>
    /// <param name="model">熱交換器モデル</param>
    /// <param name="density">密度</param>
    /// <param name="side">流体側の番号</param>
    /// <returns>流速</returns>
    internal static Velocity ComputeMixtureVelocity(HeatExchanger exchanger, HeatExchangerModel model, Density density, int side)
    {
        Measurements.VolumeFlow volumeFlow;
        // When IsSpiral is set, velocity comes from volume flow through ComputeFlowVelocity
        // instead of the pass count.
        if (exchanger.IsSpiral)
            volumeFlow = Measurements.Flow.ConvertToVolumeFlow(model.StreamMassFlows[side], density);
        else
        {
            int passCount;
            // Calculation method 0 counts only row 0's passes. Any other method adds both rows'
            // passes.
            if ((int)exchanger.CalcMethod == 0)
                passCount = exchanger.TubePasses[side][0];
            else
                passCount = exchanger.TubePasses[side][0] + exchanger.TubePasses[side][1];
            // Mass flow over passes × width × density × radius. For example, 2 kg/s over 4 × 0.5 m ×
            // 1000 kg/m3 × 0.002 m gives 0.5 m/s.
            return new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, model.StreamMassFlows[side].Convert(Measurements.MassFlowType.KiloGramsPerSec) / (passCount * exchanger.Geometry.Width.Convert(Measurements.LengthType.Meter) * density.Convert(Measurements.DensityType.KG_MT3) * exchanger.Geometry.Radius.Convert(Measurements.LengthType.Meter)));
        }
        return ComputeFlowVelocity(side, volumeFlow, exchanger);
    }

    internal static Velocity ComputeFlowVelocity(int side, Measurements.VolumeFlow flow, HeatExchanger exchanger)
    {
        double absFlow;
        absFlow = flow.Convert(VolumeFlowType.CubicMetersPerSec);
        double channelVelocity;
        // Volume flow is divided by the channel cross-section Width × ChannelSpacing. For example,
        // 0.01 m3/s over 1 m × 0.01 m gives 1 m/s.
        channelVelocity = absFlow / (exchanger.Geometry.Width * exchanger.ChannelSpacings[side]).Convert(Measurements.AreaType.MeterSqrd);
        double velocity;
        // NoOfCoils / 2 is integer division, so 5 coils divide by 2, not 2.5.
        velocity = channelVelocity / (exchanger.NoOfCoils / 2);
        return new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, velocity);
    }

    #endregion

    #region 生成ロジックで作られたメソッド（先頭行コメント名はメソッド名と同じにすること）

    /// <summary>
    /// For example, 10 kPa with a 1 m radius, 0.5 m spacing, 4 + 6 tubes and a multiplier of 1
    /// gives 10 / (2 × 0.5 × 10) = 1 kPa.
    /// </summary>
    internal static Pressure ComputeFrictionLoss(Pressure pressure, HeatExchanger exchanger, int side)
    {
        double twoholepressure;
        // Input and output are in kPa. The drop is divided by twice Spacing, the tube count of both
        // rows and Multiplier.
        twoholepressure = pressure.Convert(Measurements.PressureType.KilopascalsAbsolute) * exchanger.Geometry.Radius.Convert(Measurements.LengthType.Meter) / (2 * exchanger.Geometry.Spacing.Convert(Measurements.LengthType.Meter) * (exchanger.TubeCounts[side][0] + exchanger.TubeCounts[side][1]) * exchanger.Multiplier);
        return new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, twoholepressure);
    }

    #endregion //生成ロジックで作られたメソッド（先頭行コメント名はメソッド名と同じにすること）
}
