/*
 * Computes pressure changes for one side of a heat exchanger model. Most methods build a
 * two-element array with one value per channel and combine it through
 * HeatExchangerModel3.ComputePressure. ComputeSegmentPressure is the entry point: it finds a wall
 * viscosity, then either uses the tertiary channel result directly or takes the section path. The
 * section path adds a channel pressure, a mixture term between inlet and outlet, and an elevation
 * term. The void-fraction, mixture-density, velocity and normalisation helpers are shared by these
 * paths and use no stored state.
 */
using System;
using System.Text;
using Common;
using EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing;
using Measurements;

internal static class PressureCalculator
{
	/// <summary>
	/// The wall viscosity is always computed, even when sectionOnly takes the other path. An
	/// isothermal fluid takes it at the stream's outlet vapor fraction; any other fluid takes it at
	/// the vapor quality the fluid reports for this temperature. segment, limits, interval and
	/// direction are used only when sectionOnly is true.
	/// </summary>
	internal static Pressure ComputeSegmentPressure(HeatExchangerModel3 model, HeatExchangerModel exchanger, int side, StreamProperties stream, Temperature temperature, int segment, bool sectionOnly, int[] limits, TemperatureInterval interval, Common.UpDown direction)
	{
		double[] corrections;
		Pressure[] pressures;
		Viscosity wallViscosity;
		if (exchanger.Fluids[side].IsIsoThermal) {
			wallViscosity = exchanger.Fluids[side].GetViscosity(temperature, stream.OutletVaporFraction).Tertiary;
		} else {
			wallViscosity = exchanger.Fluids[side].GetViscosity(temperature, exchanger.Fluids[side].GetVaporQuality(temperature)).Tertiary;
		}
		if (sectionOnly) {
			return PressureCalculator.ComputeSectionPressure(model, exchanger, side, stream, segment, wallViscosity, limits, interval, direction);
		}
		ChannelFlowResult result = stream.Composition.Tertiary;
		corrections = ChannelFlowResult.ViscosityCorrections(stream.Viscosity.Tertiary, wallViscosity, result);
		pressures = PressureCalculator.ComputeOutletPressures(result, stream.Density.Tertiary, corrections);
		return HeatExchangerModel3.ComputePressure(model, side, pressures);
	}

	/// <summary>
	/// Returns a drop in pascals, worked as rho·v²/2 · (4·f·Spacing/(2·Depth)·correction + 5), with
	/// f taken from the channel-0 Reynolds number of the tertiary result. segment and interval are
	/// not read.
	/// </summary>
	internal static Pressure ComputeFrictionPressure(HeatExchangerModel3 model, HeatExchangerModel exchanger, int side, StreamProperties stream, Temperature temperature, int segment, TemperatureInterval interval)
	{
		// The count is the reciprocal of length times width, truncated to an int. For example, 0.5
		// m by 0.2 m gives 1/0.1 = 10.
		int count = (int)(1d / (model.Lengths[side].Convert(LengthType.Meter) * model.Widths[side].Convert(LengthType.Meter)));
		Velocity velocity = PressureCalculator.ComputeFlowVelocity(model, exchanger, stream.Density.Tertiary, side);
		double friction = 33.3448 * Math.Pow(stream.Composition.Tertiary.ReynoldsNumbers[0], -1.082253) + 0.008;
		ValueSet<Viscosity> wallViscosity = exchanger.Fluids[side].GetViscosity(temperature, exchanger.Fluids[side].GetVaporQuality(temperature));
		// The correction is the bulk-to-wall viscosity ratio raised to -0.17, so a wall viscosity
		// above the bulk value gives a factor above 1.
		double correction = Math.Pow(stream.Viscosity.Tertiary.Convert(ViscosityType.KG_MTS) / wallViscosity.Tertiary.Convert(ViscosityType.KG_MTS), -0.17);
		// The depth threshold is inclusive at 10 mm. For example, a depth of 8 mm, a height of 20
		// mm and a count of 10 add 10·20·3/1548000 ≈ 3.9e-4 to f. Deeper channels use the full
		// depth over twice that divisor.
		if (model.Depths[side] <= new Length(LengthType.MilliMeter, 10d))
		{
			friction += count * model.Heights[side].Convert(LengthType.MilliMeter) * (model.Depths[side].Convert(LengthType.MilliMeter) - 5d) / 1548000;
		}
		else
		{
			friction += count * model.Heights[side].Convert(LengthType.MilliMeter) * model.Depths[side].Convert(LengthType.MilliMeter) / 3096000;
		}
		double drop = stream.Density.Tertiary.Convert(DensityType.KG_MT3) * Math.Pow(velocity.Convert(VelocityType.MeterPerSec), 2d) / 2d * (4d * friction * model.Geometry.Spacing.Convert(LengthType.Meter) / (2d * model.Depths[side].Convert(LengthType.Meter)) * correction + 5d);
		return new Pressure(PressureType.PascalsAbsolute, drop);
	}

	/// <summary>
	/// Each channel value is its pressure drop times its viscosity correction, divided by the
	/// density in kg/m³, and is returned in kilopascals. Both arrays need at least two entries.
	/// </summary>
	internal static Pressure[] ComputeOutletPressures(ChannelFlowResult result, Density density, double[] corrections)
	{
		Pressure[] pressures = new Pressure[2];
		pressures[0] = new Pressure(PressureType.KilopascalsAbsolute, result.PressureDrops[0] * corrections[0] / density.Convert(DensityType.KG_MT3));
		pressures[1] = new Pressure(PressureType.KilopascalsAbsolute, result.PressureDrops[1] * corrections[1] / density.Convert(DensityType.KG_MT3));
		return pressures;
	}

	/// <summary>
	/// The section pressure is the sum of three parts. The first is the channel pressure from
	/// ComputeTotalPressure. The second is the mixture term from ComputeMixturePressures, combined
	/// per channel. The third is the signed elevation term from ComputeElevationPressure.
	/// </summary>
	internal static Pressure ComputeSectionPressure(HeatExchangerModel3 model, HeatExchangerModel exchanger, int side, StreamProperties stream, int segment, Viscosity wallViscosity, int[] limits, TemperatureInterval interval, Common.UpDown direction)
	{
		Pressure total = PressureCalculator.ComputeTotalPressure(model, exchanger, side, segment, stream, wallViscosity, limits, interval);
		ChannelFlowResult result = stream.Composition.Tertiary;
		Pressure acceleration = HeatExchangerModel3.ComputePressure(model, side, PressureCalculator.ComputeMixturePressures(stream.DensityRange, stream.InletVaporFraction, exchanger.Fluids[side], result.MassFluxes));
		Pressure elevation = PressureCalculator.ComputeElevationPressure(model.Geometry, exchanger.SideSwapped[side], exchanger.Fluids[side], stream.Density, stream.OutletVaporFraction, direction);
		return total + acceleration + elevation;
	}

	/// <summary>
	/// When SideSwapped is set for this side, the method returns at once with the tertiary outlet
	/// pressures, so limits and segment play no part. Otherwise each channel takes either the
	/// primary phase pressure or the secondary outlet pressure.
	/// </summary>
	internal static Pressure ComputeTotalPressure(HeatExchangerModel3 model, HeatExchangerModel exchanger, int side, int segment, StreamProperties stream, Viscosity wallViscosity, int[] limits, TemperatureInterval interval)
	{
		Pressure total = new Pressure(PressureType.PascalsAbsolute, 0d);
		Pressure[] pressures = new Pressure[2];
		pressures[0] = new Pressure(PressureType.PascalsAbsolute, 0d);
		pressures[1] = new Pressure(PressureType.PascalsAbsolute, 0d);
		if (exchanger.SideSwapped[side])
		{
			ChannelFlowResult result = stream.Composition.Tertiary;
			double[] corrections = ChannelFlowResult.ViscosityCorrections(stream.Viscosity.Tertiary, wallViscosity, result);
			total = HeatExchangerModel3.ComputePressure(model, side, PressureCalculator.ComputeOutletPressures(result, stream.Density.Tertiary, corrections));
			return total;
		}
		Pressure[] phasePressures = PressureCalculator.ComputePhasePressures(model, exchanger, side, stream, wallViscosity, interval);
		ChannelFlowResult secondResult = stream.Composition.Secondary;
		double[] secondCorrections = ChannelFlowResult.ViscosityCorrections(stream.Viscosity.Secondary, wallViscosity, secondResult);
		Pressure[] secondPressures = PressureCalculator.ComputeOutletPressures(secondResult, stream.Density.Secondary, secondCorrections);
		for (int j = 0; j < 2; j++) {
			// A channel whose weight is not positive keeps its zero starting value.
			if (model.Weights[side][j] > 0) {
				// With limits[j] = 5, segments 4 and up take the secondary pressure and lower
				// segments take the phase pressure. A limit of 0 or less always selects the phase
				// pressure.
				if (limits[j] >= 1 && segment >= limits[j] - 1) {
					pressures[j] = secondPressures[j].Clone();
				} else {
					pressures[j] = phasePressures[j].Clone();
				}
			}
		}
		total = HeatExchangerModel3.ComputePressure(model, side, pressures);
		return total;
	}

	/// <summary>
	/// Only the primary channel result is used. A channel whose Reynolds number is exactly zero
	/// keeps a base drop of 0, so every later factor leaves it at 0.
	/// </summary>
	internal static Pressure[] ComputePhasePressures(HeatExchangerModel3 model, HeatExchangerModel exchanger, int side, StreamProperties stream, Viscosity wallViscosity, TemperatureInterval interval)
	{
		double[] drops = new double[2];
		int[] rows = new int[2];
		int[] columns = new int[2];
		ChannelFlowResult result = stream.Composition.Primary;
		double[] corrections = ChannelFlowResult.ViscosityCorrections(stream.Viscosity.Primary, wallViscosity, result);
		double[] fluxes = result.MassFluxes;
		// The test is strict, so an outlet vapor fraction of exactly 0 or exactly 1 uses the
		// per-cell lookup below instead of the table.
		if (stream.OutletVaporFraction.Value > 0d && stream.OutletVaporFraction.Value < 1d)
		{
			if (result.ReynoldsNumbers[0] != 0d)
			{
				// ComputeTableValue also fills rows and columns. columns is later passed to the
				// two-phase multiplier.
				drops[0] = ChannelFlowResult.ComputeTableValue(model, side, 0, result.ReynoldsNumbers[0], interval, stream.OutletVaporFraction, exchanger.Fluids[0], stream.Density, stream.Viscosity, fluxes[0], out rows[0], out columns[0], false);
			}
			if (result.ReynoldsNumbers[1] != 0d)
			{
				drops[1] = ChannelFlowResult.ComputeTableValue(model, side, 1, result.ReynoldsNumbers[1], interval, stream.OutletVaporFraction, exchanger.Fluids[1], stream.Density, stream.Viscosity, fluxes[1], out rows[1], out columns[1], false);
			}
		}
		else
		{
			if (result.ReynoldsNumbers[0] != 0d)
			{
				// On this branch columns is never set and stays 0 when the multiplier is computed.
				drops[0] = ChannelFlowResult.LookupChannelValue(result.ReynoldsNumbers[0], model.Cells[side][0]);
			}
			if (result.ReynoldsNumbers[1] != 0d)
			{
				drops[1] = ChannelFlowResult.LookupChannelValue(result.ReynoldsNumbers[1], model.Cells[side][1]);
			}
		}
		if (result.ReynoldsNumbers[0] != 0d)
		{
			drops[0] *= MathHelper.IsNearlyBelowOrEqual(result.MassFlows[0].Convert(MassFlowType.KiloGramsPerSec)) * corrections[0];
		}
		if (result.ReynoldsNumbers[1] != 0d)
		{
			drops[1] *= MathHelper.IsNearlyBelowOrEqual(result.MassFlows[1].Convert(MassFlowType.KiloGramsPerSec)) * corrections[1];
		}
		double[] multipliers = new double[2];
		multipliers[0] = HeatCoefficientCalculator.CalculateTwoPhaseMultiplier(stream.OutletVaporFraction, exchanger.Fluids[0], stream.Density, stream.Viscosity, fluxes[0], model.Cells[side][0], model.Geometry, columns[0]);
		multipliers[1] = HeatCoefficientCalculator.CalculateTwoPhaseMultiplier(stream.OutletVaporFraction, exchanger.Fluids[1], stream.Density, stream.Viscosity, fluxes[1], model.Cells[side][1], model.Geometry, columns[1]);
		// Both channels divide by the primary density of the stream and return the result in
		// kilopascals.
		drops[0] *= MathHelper.IsNearlyBelowOrEqual(1d - stream.OutletVaporFraction.Convert(VaporFractionType.Mass, exchanger.Fluids[0])) * multipliers[0] / stream.Density.Primary.Convert(DensityType.KG_MT3);
		drops[1] *= MathHelper.IsNearlyBelowOrEqual(1d - stream.OutletVaporFraction.Convert(VaporFractionType.Mass, exchanger.Fluids[1])) * multipliers[1] / stream.Density.Primary.Convert(DensityType.KG_MT3);
		Pressure[] pressures = new Pressure[2];
		pressures[0] = new Pressure(PressureType.KilopascalsAbsolute, drops[0]);
		pressures[1] = new Pressure(PressureType.KilopascalsAbsolute, drops[1]);
		return pressures;
	}

	/// <summary>
	/// The factor is the outlet value minus the inlet value of (1−x)/(ρ_primary·liquid fraction) +
	/// x/(ρ_secondary·void fraction), where x is the mass quality. Each channel multiplies this
	/// shared factor by its own mass flux, and the result is returned in pascals.
	/// </summary>
	internal static Pressure[] ComputeMixturePressures(Common.InOut<ValueSet<Density>> densities, Common.InOut<VaporFraction> vaporFractions, IFluid fluid, double[] massFluxes) {
		double outletQuality = vaporFractions.Outlet.Convert(VaporFractionType.Mass, fluid);
		double inletQuality = vaporFractions.Inlet.Convert(VaporFractionType.Mass, fluid);
		// The clamps in ComputeVoidFraction keep both the void fraction and the liquid fraction at
		// no less than 1e-6 at the quality ends. This keeps these denominators away from zero,
		// provided the densities are nonzero.
		double factor = MathHelper.IsNearlyBelowOrEqual(1d - outletQuality) / (densities.Outlet.Primary.Convert(DensityType.KG_MT3) * ComputeLiquidFraction(vaporFractions.Outlet, densities.Outlet, fluid))
			+ MathHelper.IsNearlyBelowOrEqual(outletQuality) / (densities.Outlet.Secondary.Convert(DensityType.KG_MT3) * (1d - ComputeLiquidFraction(vaporFractions.Outlet, densities.Outlet, fluid)))
			- MathHelper.IsNearlyBelowOrEqual(1d - inletQuality) / (densities.Inlet.Primary.Convert(DensityType.KG_MT3) * ComputeLiquidFraction(vaporFractions.Inlet, densities.Inlet, fluid))
			- MathHelper.IsNearlyBelowOrEqual(inletQuality) / (densities.Inlet.Secondary.Convert(DensityType.KG_MT3) * (1d - ComputeLiquidFraction(vaporFractions.Inlet, densities.Inlet, fluid)));
		Pressure[] pressures = new Pressure[2];
		pressures[0] = new Pressure(PressureType.PascalsAbsolute, MathHelper.IsNearlyBelowOrEqual(massFluxes[0]) * factor);
		pressures[1] = new Pressure(PressureType.PascalsAbsolute, MathHelper.IsNearlyBelowOrEqual(massFluxes[1]) * factor);
		return pressures;
	}

	/// <summary>
	/// The pressure is density × MathHelper.Gravity × Spacing, with the sign set by direction.
	/// Level gives zero. NotSet gives -1 when active is true and +1 when it is false.
	/// </summary>
	internal static Pressure ComputeElevationPressure(ShellGeometry geometry, bool active, IFluid fluid, ValueSet<Density> densities, VaporFraction vaporFraction, Common.UpDown direction) {
		double sign = 1d;
		switch (direction) {
		case UpDown.Up:
			sign = 1d;
			break;
		case UpDown.Down:
			sign = -1d;
			break;
		case UpDown.Level:
			sign = 0d;
			break;
		case UpDown.NotSet:
			sign = active ? -1d : 1d;
			break;
		}
		// When active is true the tertiary density is used directly. Otherwise a density blended
		// by void fraction is used.
		Density density = active ? densities.Tertiary : ComputeMixtureDensity(vaporFraction, densities, fluid);
		return new Pressure(PressureType.PascalsAbsolute, density.Convert(DensityType.KG_MT3) * MathHelper.Gravity * geometry.Spacing.Convert(LengthType.Meter)) * sign;
	}

	/// <summary>
	/// The primary density is weighted by the liquid fraction and the secondary density by the void
	/// fraction. For example, a void fraction of 0.83 gives 0.17·Primary + 0.83·Secondary.
	/// </summary>
	internal static Density ComputeMixtureDensity(VaporFraction vaporFraction, ValueSet<Density> densities, IFluid fluid) {
		double voidFraction = ComputeVoidFraction(vaporFraction, densities, fluid);
		return densities.Primary * (1d - voidFraction) + densities.Secondary * voidFraction;
	}

	/// <summary>
	/// The mass quality is clamped to 0.999999 at 1 or above, and to 1e-06 at 1e-06 or below.
	/// Otherwise the formula applies. For example, a quality of 0.5 and a density ratio of 10 give
	/// a liquid ratio of 1 and a square-root term of √(10.4/1.4) ≈ 2.726. The result is 1/(1 + 0.04
	/// + 0.6·0.1·2.726) ≈ 1/1.2035 ≈ 0.831.
	/// </summary>
	internal static double ComputeVoidFraction(VaporFraction vaporFraction, ValueSet<Density> densities, IFluid fluid) {
		double coefficient = 0.4;
		double quality = vaporFraction.Convert(VaporFractionType.Mass, fluid);
		if (quality >= 1d) {
			return 0.999999;
		}
		if (quality <= 1e-06) {
			return 1e-06;
		}
		double ratio = densities.Primary / densities.Secondary;
		double liquidRatio = (1d - quality) / quality;
		return 1d / (1d + coefficient * liquidRatio / ratio + (1d - coefficient) * liquidRatio / ratio * Math.Sqrt((ratio + coefficient * liquidRatio) / (1d + coefficient * liquidRatio)));
	}

	/// <summary>
	/// This is the complement of ComputeVoidFraction, so it inherits the same clamped ends.
	/// </summary>
	internal static double ComputeLiquidFraction(VaporFraction vaporFraction, ValueSet<Density> densities, IFluid fluid) {
		return 1d - ComputeVoidFraction(vaporFraction, densities, fluid);
	}

	/// <summary>
	/// A deferred model converts the side's mass flow to a volume flow and divides it by the
	/// channel area. Any other model computes velocity as mass flow over
	/// channels·Width·density·Radius, in metres per second.
	/// </summary>
	internal static Velocity ComputeFlowVelocity(HeatExchangerModel3 model, HeatExchangerModel exchanger, Density density, int side) {
		if (model.IsDeferred) {
			VolumeFlow volumeFlow = Flow.ConvertToVolumeFlow(exchanger.StreamMassFlows[side], density);
			return ComputeVelocityFromVolumeFlow(side, volumeFlow, model);
		}
		int channels;
		// Every method but Normal carries flow in both channel weights. Normal uses channel 0 only.
		if (model.CalcMethod != HxData.Model.CalcMethods.Normal) {
			channels = model.Weights[side][0] + model.Weights[side][1];
		}
		else {
			channels = model.Weights[side][0];
		}
		return new Velocity(VelocityType.MeterPerSec, exchanger.StreamMassFlows[side].Convert(MassFlowType.KiloGramsPerSec) / (channels * model.Geometry.Width.Convert(LengthType.Meter) * density.Convert(DensityType.KG_MT3) * model.Geometry.Radius.Convert(LengthType.Meter)));
	}

	/// <summary>
	/// The flow area is Width times this side's depth. The resulting velocity is then divided by
	/// Multiplicity / 2.
	/// </summary>
	internal static Velocity ComputeVelocityFromVolumeFlow(int side, VolumeFlow volumeFlow, HeatExchangerModel3 model) {
		return new Velocity(VelocityType.MeterPerSec, volumeFlow.Convert(VolumeFlowType.CubicMetersPerSec) / (model.Geometry.Width * model.Depths[side]).Convert(AreaType.MeterSqrd)) / (model.Multiplicity / 2);
	}

	/// <summary>
	/// The pressure in kilopascals is scaled by
	/// Radius/(2·Spacing·(Counts[side][0]+Counts[side][1])·Scale). For example, 10 kPa with a
	/// Radius of 0.1 m, a Spacing of 0.5 m, counts of 3 and 2 and a Scale of 1 gives
	/// 10·0.1/(2·0.5·5) = 0.2 kPa.
	/// </summary>
	internal static Pressure ComputeNormalizedPressure(Pressure pressure, HeatExchangerModel3 model, int side) {
		return new Pressure(PressureType.KilopascalsAbsolute, pressure.Convert(PressureType.KilopascalsAbsolute) * model.Geometry.Radius.Convert(LengthType.Meter) / (2d * model.Geometry.Spacing.Convert(LengthType.Meter) * (model.Counts[side][0] + model.Counts[side][1]) * model.Scale));
	}
}
