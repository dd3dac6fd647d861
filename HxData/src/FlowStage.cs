/*
 * Estimates pressure drops and flow velocities for one stream of a heat exchanger model, returning
 * a Common.InOut pair of FlowStage results for the inlet side and the outlet side. Each Compute or
 * Solve method takes the model a, the mass flow b, the stream index c and inlet and outlet fluid
 * properties, and applies its own correlation. The methods share CalculateVelocity, which divides
 * flow by density and by area times a multiplier of 1 or 2 taken from StreamStates. Most results
 * are built in pascals and stored re-expressed in kilopascals. The friction and port-loss helpers
 * at the end feed ComputeFullStagePressure, SolveIterativeStage and ComputeStageSequence.
 */
using System;

/// <summary>
/// Result holder whose values can be set only by this class's static methods, because every setter
/// is private; SolveIterativeStage also rescales StaticPressure after ComputePortLoss has built the
/// object.
/// </summary>
internal sealed class FlowStage
{
	private Measurements.Pressure staticPressure;

	private Measurements.Velocity inletVelocity;

	private Measurements.Velocity outletVelocity;

	public Measurements.Pressure StaticPressure
	{
		get
		{
			return this.staticPressure;
		}
		private set
		{
			this.staticPressure = value;
		}
	}

	public Measurements.Velocity InletVelocity
	{
		get
		{
			return this.inletVelocity;
		}
		private set
		{
			this.inletVelocity = value;
		}
	}

	public Measurements.Velocity OutletVelocity
	{
		get
		{
			return this.outletVelocity;
		}
		private set
		{
			this.outletVelocity = value;
		}
	}

	/// <summary>
	/// Port correlation driven by mass flux through the geometry's port areas, with a factor of 1.1
	/// for a single total pass and 1.7 otherwise. The pressure d enters only through num4, which is
	/// shared by both sides. Each side is then scaled by its own port flux and density, and by the
	/// pass count.
	/// </summary>
	internal static Common.InOut<FlowStage> ComputeStagePressures(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Pressure d, Measurements.Density e, Measurements.Density f)
	{
		// Total pass count for stream c; later terms in this file multiply by it, or by it minus
		// one.
		int num5 = a.Counts[c][0] + a.Counts[c][1];
		double num6;
		if (num5 == 1)
		{
			num6 = 1.1;
		}
		else
		{
			num6 = 1.7;
		}
		// Mass flux through each port; dividing by zero port area gives infinity or NaN, since
		// these are plain doubles.
		double num = b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / a.Geometry.PortAreas.Inlet.Convert(Measurements.AreaType.MeterSqrd);
		double num2 = b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / a.Geometry.PortAreas.Outlet.Convert(Measurements.AreaType.MeterSqrd);
		double num3 = (num + num2) / 2.0;
		Measurements.Velocity velocity;
		// The branch picks the same multiplier as the ternary on the next line: 2 when the stream
		// state flag is set, otherwise 1.
		if (a.StreamStates[c].Inlet)
		{
			velocity = FlowStage.CalculateVelocity(b, e, a.AreaPairs[c].Inlet, 2);
		}
		else
		{
			velocity = FlowStage.CalculateVelocity(b, e, a.AreaPairs[c].Inlet, 1);
		}
		Measurements.Velocity velocity2 = FlowStage.CalculateVelocity(b, e, a.Geometry.PortAreas.Inlet, (a.StreamStates[c].Inlet ? 2 : 1));
		Measurements.Velocity velocity3;
		if (a.StreamStates[c].Outlet)
		{
			velocity3 = FlowStage.CalculateVelocity(b, f, a.AreaPairs[c].Outlet, 2);
		}
		else
		{
			velocity3 = FlowStage.CalculateVelocity(b, f, a.AreaPairs[c].Outlet, 1);
		}
		Measurements.Velocity velocity4 = FlowStage.CalculateVelocity(b, f, a.Geometry.PortAreas.Outlet, (a.StreamStates[c].Outlet ? 2 : 1));
		// Uses the mean of the inlet and outlet densities, so both sides share num7.
		double num7 = MathHelper.IsNearlyBelowOrEqual(num3) / 2.0 / ((e.Convert(Measurements.DensityType.KG_MT3) + f.Convert(Measurements.DensityType.KG_MT3)) / 2.0);
		double num4 = 1.1 + Math.Sqrt(MathHelper.IsNearlyBelowOrEqual(num6 * num7) + MathHelper.IsNearlyBelowOrEqual(d.Convert(Measurements.PressureType.PascalsAbsolute))) / num7 - d.Convert(Measurements.PressureType.PascalsAbsolute) / num7;
		Measurements.Pressure pressure = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, (double)num5 * num4 * MathHelper.IsNearlyBelowOrEqual(num) / 2.0 / e.Convert(Measurements.DensityType.KG_MT3) / 2.0);
		Measurements.Pressure pressure2 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, (double)num5 * num4 * MathHelper.IsNearlyBelowOrEqual(num2) / 2.0 / f.Convert(Measurements.DensityType.KG_MT3) / 2.0);
		FlowStage stage = new FlowStage();
		// The inlet stage keeps the velocity at the stream's own port area as InletVelocity and
		// the velocity at the geometry port area as OutletVelocity.
		stage.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure.Convert(Measurements.PressureType.KilopascalsAbsolute));
		stage.InletVelocity = velocity;
		stage.OutletVelocity = velocity2;
		FlowStage stage2 = new FlowStage();
		stage2.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure2.Convert(Measurements.PressureType.KilopascalsAbsolute));
		stage2.InletVelocity = velocity3;
		stage2.OutletVelocity = velocity4;
		return new Common.InOut<FlowStage>(stage, stage2);
	}

	/// <summary>
	/// Port loss for both sides, reduced by a factor found iteratively when the summed loss is
	/// below the pass-scaled loss plus d. The final values are multiplied by the pass count.
	/// </summary>
	internal static Common.InOut<FlowStage> SolveIterativeStage(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Pressure d, Measurements.Density e, Measurements.Density f)
	{
		FlowStage result;
		FlowStage result2;
		// Geometry port areas feed OutletVelocity and the pressure, while the stream's area pair
		// only sets InletVelocity; see ComputePortLoss.
		FlowStage.ComputePortLoss(b, a.Geometry.PortAreas.Inlet, a.AreaPairs[c].Inlet, e, a.StreamStates[c].Inlet, out result);
		FlowStage.ComputePortLoss(b, a.Geometry.PortAreas.Outlet, a.AreaPairs[c].Outlet, f, a.StreamStates[c].Outlet, out result2);
		int num = a.Counts[c][0] + a.Counts[c][1];
		Measurements.Pressure pressure = (result.StaticPressure + result2.StaticPressure) * (double)num;
		Measurements.Pressure pressure2 = pressure + d;
		// The summed Pressure values are compared through the Measurements.Pressure operators, and
		// dividing one Pressure by another below yields a plain double.
		if ((result.StaticPressure + result2.StaticPressure) < pressure2)
		{
			double val = 1.0;
			double val2;
			double previous;
			// The iteration starts at val = 1.0. Each pass derives val2 from val, rebuilds
			// pressure3 = d + val2 × summed loss and computes a new val. It repeats only while
			// previous / val − 1 exceeds 0.0001, which means while val is still falling by more
			// than 0.01 percent.
			do
			{
				val2 = 0.7 * MathHelper.IsNearlyBelowOrEqual(val, -0.1);
				Measurements.Pressure pressure3 = d + val2 * (result.StaticPressure + result2.StaticPressure);
				previous = val;
				if ((result.StaticPressure + result2.StaticPressure) < pressure3)
				{
					val = MathHelper.IsNearlyBelowOrEqual(1.0 - (result.StaticPressure + result2.StaticPressure) / pressure3, 0.5263157894736842);
				}
				else
				{
					// Keeping val equal to previous makes the loop test zero, so the loop ends at
					// once when the loss is no longer below pressure3.
					val = previous;
				}
			}
			while (previous / val - 1.0 > 0.0001);
			// val2 from the last pass of the loop scales both sides.
			result.StaticPressure = result.StaticPressure * val2;
			result2.StaticPressure = result2.StaticPressure * val2;
		}
		// Re-expresses the pascal value built by ComputePortLoss in kilopascals, then multiplies
		// by the pass count. This runs whether or not the loop above ran.
		result.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, result.StaticPressure.Convert(Measurements.PressureType.KilopascalsAbsolute)) * (double)num;
		result2.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, result2.StaticPressure.Convert(Measurements.PressureType.KilopascalsAbsolute)) * (double)num;
		return new Common.InOut<FlowStage>(result, result2);
	}

	/// <summary>
	/// Volumetric loss correlation. Flow per hour, that is mass flow over density times 3600, goes
	/// through MathHelper.IsNearlyBelowOrEqual with 1.424. The result is scaled by LossCoefficient,
	/// by density / 1000 and by a weighted pass term.
	/// </summary>
	internal static Common.InOut<FlowStage> ComputeVelocityStages(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Density d, Measurements.Density e)
	{
		bool in_ = a.StreamStates[c].Inlet;
		int num;
		if (!in_)
		{
			num = 1;
		}
		else
		{
			num = 2;
		}
		Measurements.Velocity velocity = FlowStage.CalculateVelocity(b, d, a.AreaPairs[c].Inlet, num);
		Measurements.Velocity velocity2 = FlowStage.CalculateVelocity(b, d, a.Geometry.PortAreas.Inlet, num);
		int num2 = (a.StreamStates[c].Outlet ? 2 : 1);
		Measurements.Velocity velocity3 = FlowStage.CalculateVelocity(b, e, a.AreaPairs[c].Outlet, num2);
		Measurements.Velocity velocity4 = FlowStage.CalculateVelocity(b, e, a.Geometry.PortAreas.Outlet, num2);
		int num3 = a.Counts[c][0] + a.Counts[c][1];
		// Sums all four Weights entries of streams 0 and 1 whatever c is, adds 1 and multiplies by
		// the pass count. For example, 2 passes and weights 1, 2, 3 and 4 give 2 × 11 = 22.
		int num4 = num3 * (a.Weights[0][0] + a.Weights[0][1] + a.Weights[1][0] + a.Weights[1][1] + 1);
		Measurements.Pressure pressure = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, a.Geometry.LossCoefficient * MathHelper.IsNearlyBelowOrEqual(b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / d.Convert(Measurements.DensityType.KG_MT3) * 3600.0, 1.424) * d.Convert(Measurements.DensityType.KG_MT3) / 1000.0 * (double)num4 / 100.0 * 98066.499999 / 2.0);
		Measurements.Pressure pressure2 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, a.Geometry.LossCoefficient * MathHelper.IsNearlyBelowOrEqual(b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / e.Convert(Measurements.DensityType.KG_MT3) * 3600.0, 1.424) * e.Convert(Measurements.DensityType.KG_MT3) / 1000.0 * (double)num4 / 100.0 * 98066.499999 / 2.0);
		FlowStage stage = new FlowStage();
		stage.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure.Convert(Measurements.PressureType.KilopascalsAbsolute));
		stage.InletVelocity = velocity;
		stage.OutletVelocity = velocity2;
		return new Common.InOut<FlowStage>(stage, new FlowStage
		{
			StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure2.Convert(Measurements.PressureType.KilopascalsAbsolute)),
			InletVelocity = velocity3,
			OutletVelocity = velocity4
		});
	}

	/// <summary>
	/// Same shape as ComputeVelocityStages, but uses exponents 1.9 on flow per hour, 0.9 on density
	/// / 1000 and 0.1 on viscosity × 1000. It scales by the plain pass count instead of the
	/// weighted term.
	/// </summary>
	public static Common.InOut<FlowStage> ComputeViscousStages(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Density d, Measurements.Viscosity e, Measurements.Density f, Measurements.Viscosity g)
	{
		bool in_ = a.StreamStates[c].Inlet;
		int num;
		if (!in_)
		{
			num = 1;
		}
		else
		{
			num = 2;
		}
		Measurements.Velocity velocity = FlowStage.CalculateVelocity(b, d, a.AreaPairs[c].Inlet, num);
		Measurements.Velocity velocity2 = FlowStage.CalculateVelocity(b, d, a.Geometry.PortAreas.Inlet, num);
		int num2 = (a.StreamStates[c].Outlet ? 2 : 1);
		Measurements.Velocity velocity3 = FlowStage.CalculateVelocity(b, f, a.AreaPairs[c].Outlet, num2);
		Measurements.Velocity velocity4 = FlowStage.CalculateVelocity(b, f, a.Geometry.PortAreas.Outlet, num2);
		int num3 = a.Counts[c][0] + a.Counts[c][1];
		Measurements.Pressure pressure = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, a.Geometry.LossCoefficient * MathHelper.IsNearlyBelowOrEqual(b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / d.Convert(Measurements.DensityType.KG_MT3) * 3600.0, 1.9) * MathHelper.IsNearlyBelowOrEqual(d.Convert(Measurements.DensityType.KG_MT3) / 1000.0, 0.9) * MathHelper.IsNearlyBelowOrEqual(e.Convert(Measurements.ViscosityType.PAS) * 1000.0, 0.1) * (double)num3 * 98066.499999 / 2.0);
		Measurements.Pressure pressure2 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, a.Geometry.LossCoefficient * MathHelper.IsNearlyBelowOrEqual(b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / f.Convert(Measurements.DensityType.KG_MT3) * 3600.0, 1.9) * MathHelper.IsNearlyBelowOrEqual(f.Convert(Measurements.DensityType.KG_MT3) / 1000.0, 0.9) * MathHelper.IsNearlyBelowOrEqual(g.Convert(Measurements.ViscosityType.PAS) * 1000.0, 0.1) * (double)num3 * 98066.499999 / 2.0);
		FlowStage result = new FlowStage();
		result.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure.Convert(Measurements.PressureType.KilopascalsAbsolute));
		result.InletVelocity = velocity;
		result.OutletVelocity = velocity2;
		FlowStage result2 = new FlowStage();
		result2.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure2.Convert(Measurements.PressureType.KilopascalsAbsolute));
		result2.InletVelocity = velocity3;
		result2.OutletVelocity = velocity4;
		return new Common.InOut<FlowStage>(result, result2);
	}

	/// <summary>
	/// Combines a port term with a channel term. The channel term grows with the passes beyond the
	/// first, so with a single pass only the port term remains. Cells[c][0].Code[1] selects both
	/// the loss coefficient and whether the channel flux is doubled, and Code needs at least two
	/// characters.
	/// </summary>
	public static Common.InOut<FlowStage> ComputeInletOutletPressures(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Density d, Measurements.Density e)
	{
		bool in_ = a.StreamStates[c].Inlet;
		int num;
		if (!in_)
		{
			num = 1;
		}
		else
		{
			num = 2;
		}
		Measurements.Velocity velocity = FlowStage.CalculateVelocity(b, d, a.AreaPairs[c].Inlet, num);
		int num2 = (a.StreamStates[c].Outlet ? 2 : 1);
		int num3 = a.Counts[c][0] + a.Counts[c][1];
		Measurements.Velocity velocity2 = FlowStage.CalculateVelocity(b, e, a.AreaPairs[c].Outlet, num2);
		// Spacing (Gap + Thickness) times passes × Weights[c][0] × 2 + 1. Multiplied by the first
		// cell's Width, it gives the reference area compared with the smaller port area.
		Measurements.Length left = (a.Geometry.Gap + a.Geometry.Thickness) * (double)(num3 * a.Weights[c][0] * 2 + 1);
		Measurements.Area area = a.Cells[c][0].Width * left;
		double num4;
		double num5;
		// The extra terms num4 and num5 apply only when the smaller port area is below the
		// reference area; a ratio of 1 or more sets both to zero.
		if (Math.Min(a.AreaPairs[c].Inlet.Convert(Measurements.AreaType.MeterSqrd), a.AreaPairs[c].Outlet.Convert(Measurements.AreaType.MeterSqrd)) / area.Convert(Measurements.AreaType.MeterSqrd) < 1.0)
		{
			num4 = MathHelper.IsNearlyBelowOrEqual(1.0 - Math.Min(a.AreaPairs[c].Inlet.Convert(Measurements.AreaType.MeterSqrd), a.AreaPairs[c].Outlet.Convert(Measurements.AreaType.MeterSqrd)) / area.Convert(Measurements.AreaType.MeterSqrd));
			num5 = 0.5 * MathHelper.IsNearlyBelowOrEqual(1.0 - Math.Min(a.AreaPairs[c].Inlet.Convert(Measurements.AreaType.MeterSqrd), a.AreaPairs[c].Outlet.Convert(Measurements.AreaType.MeterSqrd)) / area.Convert(Measurements.AreaType.MeterSqrd), 0.75);
		}
		else
		{
			num4 = 0.0;
			num5 = 0.0;
		}
		double num6;
		if (a.Cells[c][0].Code[1] == 'I')
		{
			num6 = a.Geometry.LossCoefficient + num4 + num5;
		}
		else
		{
			num6 = a.Geometry.AlternateLossCoefficient + num4 + num5;
		}
		// Channel flux uses mass flow split over Weights[c][0] channels of ChannelWidth and twice
		// the Gap, and the mean of d and e as density. A zero weight makes it infinite.
		double num7 = 2.0 * b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / (double)a.Weights[c][0] / a.Geometry.ChannelWidth.Convert(Measurements.LengthType.Meter) / ((d + e).Convert(Measurements.DensityType.KG_MT3) / 2.0) / (a.Geometry.Gap.Convert(Measurements.LengthType.Meter) * 2.0);
		Measurements.Pressure pressure3;
		Measurements.Pressure pressure4;
		if (a.Cells[c][0].Code[1] == 'I')
		{
			pressure3 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, 0.5 * (num6 * d.Convert(Measurements.DensityType.KG_MT3) * (MathHelper.IsNearlyBelowOrEqual(velocity.Convert(Measurements.VelocityType.MeterPerSec)) / 2.0) + (a.Counts[c][0] + a.Counts[c][1] - 1) * 1.4 * (d.Convert(Measurements.DensityType.KG_MT3) * MathHelper.IsNearlyBelowOrEqual(num7) / 2.0)));
			pressure4 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, 0.5 * (num6 * e.Convert(Measurements.DensityType.KG_MT3) * (MathHelper.IsNearlyBelowOrEqual(velocity2.Convert(Measurements.VelocityType.MeterPerSec)) / 2.0) + (a.Counts[c][0] + a.Counts[c][1] - 1) * 1.4 * (e.Convert(Measurements.DensityType.KG_MT3) * MathHelper.IsNearlyBelowOrEqual(num7) / 2.0)));
		}
		else
		{
			pressure3 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, 0.5 * (num6 * d.Convert(Measurements.DensityType.KG_MT3) * (MathHelper.IsNearlyBelowOrEqual(velocity.Convert(Measurements.VelocityType.MeterPerSec)) / 2.0) + (a.Counts[c][0] + a.Counts[c][1] - 1) * 1.4 * (d.Convert(Measurements.DensityType.KG_MT3) * MathHelper.IsNearlyBelowOrEqual(num7 * 2.0) / 2.0)));
			pressure4 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, 0.5 * (num6 * e.Convert(Measurements.DensityType.KG_MT3) * (MathHelper.IsNearlyBelowOrEqual(velocity2.Convert(Measurements.VelocityType.MeterPerSec)) / 2.0) + (a.Counts[c][0] + a.Counts[c][1] - 1) * 1.4 * (e.Convert(Measurements.DensityType.KG_MT3) * MathHelper.IsNearlyBelowOrEqual(num7 * 2.0) / 2.0)));
		}
		FlowStage stage = new FlowStage();
		stage.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure3.Convert(Measurements.PressureType.KilopascalsAbsolute));
		stage.InletVelocity = velocity;
		// These correlations give no second velocity, so OutletVelocity holds a
		// default-constructed Velocity.
		stage.OutletVelocity = new Measurements.Velocity();
		return new Common.InOut<FlowStage>(stage, new FlowStage
		{
			StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure4.Convert(Measurements.PressureType.KilopascalsAbsolute)),
			InletVelocity = velocity2,
			OutletVelocity = new Measurements.Velocity()
		});
	}

	/// <summary>
	/// Sums two terms. The first is a port term from GetDischargeCoefficient, the geometry's
	/// LossKind and the flux through each port area divided by its multiplier. The second is a
	/// channel term from the mean channel flux, counted for each pass beyond the first.
	/// </summary>
	internal static Common.InOut<FlowStage> ComputeOutletPressures(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Density d, Measurements.Density e)
	{
		bool in_ = a.StreamStates[c].Inlet;
		int num;
		if (!in_)
		{
			num = 1;
		}
		else
		{
			num = 2;
		}
		Measurements.Velocity velocity = FlowStage.CalculateVelocity(b, d, a.AreaPairs[c].Inlet, num);
		int num2 = (a.StreamStates[c].Outlet ? 2 : 1);
		Measurements.Velocity velocity2 = FlowStage.CalculateVelocity(b, e, a.AreaPairs[c].Outlet, num2);
		// The weighted sum is taken as a double, so the mean channel count keeps its fraction:
		// weights 3 and 4 with one pass each give (3 + 4) / 2 = 3.5. A zero pass total gives NaN.
		double num3 = b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / ((double)(a.Weights[c][0] * a.Counts[c][0] + a.Weights[c][1] * a.Counts[c][1]) / (a.Counts[c][0] + a.Counts[c][1])) / (a.Geometry.ChannelWidth.Convert(Measurements.LengthType.Meter) * a.Geometry.Gap.Convert(Measurements.LengthType.Meter));
		// Dividing by area times multiplier gives the flux per branch, so a flagged port with
		// multiplier 2 carries half the flux.
		double num4 = b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / (a.AreaPairs[c].Inlet.Convert(Measurements.AreaType.MeterSqrd) * (double)num);
		double num5 = b.Convert(Measurements.MassFlowType.KiloGramsPerSec) / (a.AreaPairs[c].Outlet.Convert(Measurements.AreaType.MeterSqrd) * (double)num2);
		double num6 = MathHelper.IsNearlyBelowOrEqual(num4) / (2.0 * d.Convert(Measurements.DensityType.KG_MT3));
		double num7 = MathHelper.IsNearlyBelowOrEqual(num5) / (2.0 * e.Convert(Measurements.DensityType.KG_MT3));
		double num8 = MathHelper.IsNearlyBelowOrEqual(num3) / (2.0 * d.Convert(Measurements.DensityType.KG_MT3));
		double num9 = MathHelper.IsNearlyBelowOrEqual(num3) / (2.0 * e.Convert(Measurements.DensityType.KG_MT3));
		// Each side divides its own fluxes by its own density, taking d on the inlet side and e on
		// the outlet side.
		Measurements.Pressure pressure = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, (FlowStage.GetDischargeCoefficient(a.Geometry.LossKind, a.AreaPairs[c].Inlet) * num6 + (a.Counts[c][0] + a.Counts[c][1] - 1) * num8) / 2.0);
		Measurements.Pressure pressure2 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, (FlowStage.GetDischargeCoefficient(a.Geometry.LossKind, a.AreaPairs[c].Outlet) * num7 + (a.Counts[c][0] + a.Counts[c][1] - 1) * num9) / 2.0);
		FlowStage stage = new FlowStage();
		stage.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure.Convert(Measurements.PressureType.KilopascalsAbsolute));
		stage.InletVelocity = velocity;
		stage.OutletVelocity = new Measurements.Velocity();
		return new Common.InOut<FlowStage>(stage, new FlowStage
		{
			StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure2.Convert(Measurements.PressureType.KilopascalsAbsolute)),
			InletVelocity = velocity2,
			OutletVelocity = new Measurements.Velocity()
		});
	}

	/// <summary>
	/// Friction-based loss in two parts. The first is a channel part, used only when the overall
	/// length num exceeds 0.049022 and scaled by 0.073. The second is a port part over a fixed
	/// short length, doubled. The two parts are averaged. GetReferenceCoefficients supplies m and
	/// the reference area used for the channel velocity.
	/// </summary>
	internal static Common.InOut<FlowStage> ComputeFullStagePressure(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Pressure d, Measurements.Density e, Measurements.Viscosity f, Measurements.Density g, Measurements.Viscosity i)
	{
		// Length from the weighted passes of both streams at Thickness + Gap each, plus 0.00357124
		// for each pass beyond the first of the larger pass count of stream c, plus twice Width.
		double num = (a.Geometry.Thickness.Convert(Measurements.LengthType.Meter) + a.Geometry.Gap.Convert(Measurements.LengthType.Meter)) * (double)(a.Weights[0][0] * a.Counts[0][0] + a.Weights[0][1] * a.Counts[0][1]) + (a.Geometry.Thickness.Convert(Measurements.LengthType.Meter) + a.Geometry.Gap.Convert(Measurements.LengthType.Meter)) * (double)(a.Weights[1][0] * a.Counts[1][0] + a.Weights[1][1] * a.Counts[1][1]) + (double)(Math.Max(a.Counts[c][0], a.Counts[c][1]) - 1) * 0.00357124 + 2.0 * a.Width.Convert(Measurements.LengthType.Meter);
		double m;
		double area;
		FlowStage.GetReferenceCoefficients(a, out m, out area);
		int num1 = (a.StreamStates[c].Inlet ? 2 : 1);
		Measurements.Velocity velocity2 = FlowStage.CalculateVelocity(b, e, a.AreaPairs[c].Inlet, num1);
		Measurements.Velocity velocity3 = FlowStage.CalculateVelocity(b, e, new Measurements.Area(Measurements.AreaType.MeterSqrd, area), num1);
		int num12 = (a.StreamStates[c].Outlet ? 2 : 1);
		Measurements.Velocity velocity4 = FlowStage.CalculateVelocity(b, g, a.AreaPairs[c].Outlet, num12);
		Measurements.Velocity velocity5 = FlowStage.CalculateVelocity(b, g, new Measurements.Area(Measurements.AreaType.MeterSqrd, area), num12);
		// Diameter of a circle with the port's area, 2·√(A/π); an area of 0.00203 m² gives about
		// 0.0508 m.
		double num13 = 2.0 * Math.Sqrt(a.AreaPairs[c].Inlet.Convert(Measurements.AreaType.MeterSqrd) / Math.PI);
		double num14 = 2.0 * Math.Sqrt(a.AreaPairs[c].Outlet.Convert(Measurements.AreaType.MeterSqrd) / Math.PI);
		double ignored;
		double num17;
		double num18;
		if (num > 0.049022)
		{
			// Density × length × velocity / viscosity, the Reynolds-number form, with m as the
			// length; a zero viscosity makes it infinite.
			double num15 = e.Convert(Measurements.DensityType.KG_MT3) * m * velocity3.Convert(Measurements.VelocityType.MeterPerSec) / f.Convert(Measurements.ViscosityType.PAS);
			double num16 = g.Convert(Measurements.DensityType.KG_MT3) * m * velocity5.Convert(Measurements.VelocityType.MeterPerSec) / i.Convert(Measurements.ViscosityType.PAS);
			double length = num - num13;
			double length2 = num - num14;
			// The second coefficient is 1.8 × 12 × num / diameter clamped to 1.8 to 10. For
			// example, num 0.1 m and diameter 0.05 m give 43.2, which is clamped to 10.
			double a2 = Math.Max(Math.Min(1.8 * (num * 12.0) / num13, 10.0), 1.8);
			double a3 = Math.Max(Math.Min(1.8 * (num * 12.0) / num14, 10.0), 1.8);
			FlowStage.ComputeStagePressureLoss(length, m, a2, 4.572E-05, e, velocity3, num15, out ignored, out num17);
			FlowStage.ComputeStagePressureLoss(length2, m, a3, 4.572E-05, g, velocity5, num16, out ignored, out num18);
			num17 *= 0.073;
			num18 *= 0.073;
		}
		else
		{
			num17 = 0.0;
			num18 = 0.0;
		}
		double num19;
		// Port length is 0.1143 m for port diameters above 0.0381 m, otherwise 0.0508 m.
		if (num13 > 0.0381)
		{
			num19 = 0.1143;
		}
		else
		{
			num19 = 0.0508;
		}
		double num20;
		if (num14 > 0.0381)
		{
			num20 = 0.1143;
		}
		else
		{
			num20 = 0.0508;
		}
		double num21 = e.Convert(Measurements.DensityType.KG_MT3) * num13 * velocity2.Convert(Measurements.VelocityType.MeterPerSec) / f.Convert(Measurements.ViscosityType.PAS);
		double num22 = g.Convert(Measurements.DensityType.KG_MT3) * num14 * velocity4.Convert(Measurements.VelocityType.MeterPerSec) / i.Convert(Measurements.ViscosityType.PAS);
		double num3;
		double num4;
		double num2;
		FlowStage.ComputeStagePressureLoss(num19, num13, 0.45, 4.572E-05, e, velocity2, num21, out num3, out num4);
		// The friction factor output num3 is written by both calls and never read; only the loss
		// outputs are used.
		FlowStage.ComputeStagePressureLoss(num20, num14, 0.45, 4.572E-05, g, velocity4, num22, out num3, out num2);
		num4 *= 2.0;
		num2 *= 2.0;
		// A failed or non-positive loss comes back as 99999999 and is still scaled and added here.
		Measurements.Pressure pressure = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, (num17 + num4) / 2.0);
		Measurements.Pressure pressure2 = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, (num18 + num2) / 2.0);
		FlowStage stage = new FlowStage();
		stage.StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure.Convert(Measurements.PressureType.KilopascalsAbsolute));
		stage.InletVelocity = velocity2;
		stage.OutletVelocity = velocity3;
		return new Common.InOut<FlowStage>(stage, new FlowStage
		{
			StaticPressure = new Measurements.Pressure(Measurements.PressureType.KilopascalsAbsolute, pressure2.Convert(Measurements.PressureType.KilopascalsAbsolute)),
			InletVelocity = velocity4,
			OutletVelocity = velocity5
		});
	}

	/// <summary>
	/// Port loss on both sides with a default-constructed Area as the port area. OutletVelocity and
	/// StaticPressure therefore depend on that Area's Value, and CalculateVelocity returns a
	/// default Velocity when Value is 0. The pressure is left in pascals, unlike the other methods.
	/// </summary>
	internal static Common.InOut<FlowStage> ComputeStageSequence(HeatExchangerModel3 a, Measurements.MassFlow b, int c, Measurements.Pressure d, Measurements.Density e, Measurements.Viscosity f, Measurements.Density g, Measurements.Viscosity i)
	{
		FlowStage result;
		FlowStage result2;
		Measurements.Area area = new Measurements.Area();
		FlowStage.ComputePortLoss(b, area, a.AreaPairs[c].Inlet, e, a.StreamStates[c].Inlet, out result);
		FlowStage.ComputePortLoss(b, area, a.AreaPairs[c].Outlet, g, a.StreamStates[c].Outlet, out result2);
		return new Common.InOut<FlowStage>(result, result2);
	}

	/// <summary>
	/// Velocity = mass flow / (density × d × area); d is the 1 or 2 multiplier. For example, 2
	/// kg/s, 1000 kg/m³, 0.01 m² and d = 2 give 2 / 1000 / 0.02 = 0.1 m/s. A zero area Value
	/// returns a default Velocity instead of dividing, while zero density is not checked.
	/// </summary>
	public static Measurements.Velocity CalculateVelocity(Measurements.MassFlow a, Measurements.Density b, Measurements.Area c, int d)
	{
		if (c.Value != 0.0)
		{
			return new Measurements.Velocity(Measurements.VelocityType.MeterPerSec, a.Convert(Measurements.MassFlowType.KiloGramsPerSec) / b.Convert(Measurements.DensityType.KG_MT3) / ((double)d * c.Convert(Measurements.AreaType.MeterSqrd)));
		}
		return new Measurements.Velocity();
	}

	/// <summary>
	/// Only CoefficientKind.AreaDependent looks at the area; every other kind gets the fixed 4.7.
	/// </summary>
	public static double GetDischargeCoefficient(CoefficientKind a, Measurements.Area b)
	{
		if (a == CoefficientKind.AreaDependent)
		{
			return FlowStage.GetAreaCoefficient(b);
		}
		return FlowStage.GetDefaultCoefficient();
	}

	/// <summary>
	/// Strict comparisons against the areas that Measurements.Area.CalculateArea gives for 2.1 and
	/// 3.0 inches. Below the first the result is 3.2, below the second 4.0, and otherwise 7.8, so
	/// an area exactly on a threshold falls into the higher bracket.
	/// </summary>
	public static double GetAreaCoefficient(Measurements.Area a)
	{
		if (a < Measurements.Area.CalculateArea(new Measurements.Length(Measurements.LengthType.Inch, 2.1)))
		{
			return 3.2;
		}
		if (a < Measurements.Area.CalculateArea(new Measurements.Length(Measurements.LengthType.Inch, 3.0)))
		{
			return 4.0;
		}
		return 7.8;
	}

	public static double GetDefaultCoefficient()
	{
		return 4.7;
	}

	/// <summary>
	/// Chooses a fixed pair (b, c) for ComputeFullStagePressure, used there as a length and a flow
	/// area. Legacy models and heights above 0.00635 m share the same pair; lower heights pick from
	/// three inclusive brackets. Rounding to 8 decimals leaves these thresholds unchanged.
	/// </summary>
	internal static void GetReferenceCoefficients(HeatExchangerModel3 a, out double b, out double c)
	{
		if (a.IsLegacy)
		{
			b = 0.032075628;
			c = 0.001082320416;
			return;
		}
		if (a.Height.Convert(Measurements.LengthType.Meter) <= Math.Round(0.00357124, 8))
		{
			b = 0.0211762848;
			c = 0.000675353075098;
			return;
		}
		if (a.Height.Convert(Measurements.LengthType.Meter) <= Math.Round(0.0047625, 8))
		{
			b = 0.0205645512;
			c = 0.0006241923;
			return;
		}
		if (a.Height.Convert(Measurements.LengthType.Meter) <= Math.Round(0.00635, 8))
		{
			b = 0.0175192944;
			c = 0.000513289296;
			return;
		}
		b = 0.032075628;
		c = 0.001082320416;
	}

	/// <summary>
	/// Loss = IsNearlyBelowOrEqual(velocity) × density × 2 × (friction factor × a / b + c / 4). The
	/// friction factor i comes from TryComputeReynoldsFactor with g, d and b. When that call
	/// reports failure, i stays 0, and any failed or non-positive loss is replaced by 99999999.
	/// </summary>
	internal static void ComputeStagePressureLoss(double a, double b, double c, double d, Measurements.Density e, Measurements.Velocity f, double g, out double i, out double l)
	{
		bool failed = FlowStage.TryComputeReynoldsFactor(g, d, b, out i);
		l = MathHelper.IsNearlyBelowOrEqual(f.Convert(Measurements.VelocityType.MeterPerSec)) * e.Convert(Measurements.DensityType.KG_MT3) * 2.0 * (i * a / b + c / 4.0);
		if (failed || l <= 0.0)
		{
			l = 99999999.0;
		}
	}

	/// <summary>
	/// Returns true only when the iteration hits its cap, and then leaves d at 0. Below 30 the
	/// factor is 2.61225 / a, so a = 10 gives 0.261225 and a = 0 gives positive infinity. From
	/// 1,900,000 upward it is fixed at 0.0044.
	/// </summary>
	internal static bool TryComputeReynoldsFactor(double a, double b, double c, out double d)
	{
		d = 0.0;
		if (a < 30.0)
		{
			d = 2.61225 / a;
			return false;
		}
		if (a >= 1900000.0)
		{
			d = 0.0044;
			return false;
		}
		double tolerance = 0.001;
		int iterations = 0;
		// Starting value 1.73718·ln(c / b) + 2.28; the loop then solves value = start −
		// 1.73718·ln(1 + 4.67·c / (b·a)·value).
		double start = 1.73718 * Math.Log(c / b) + 2.28;
		double value = start;
		double error;
		do
		{
			iterations++;
			double num = 4.67 * c / (b * a) * value + 1.0;
			double num2 = start - value - 1.73718 * Math.Log(num);
			// num3 equals the negated derivative of num2 with respect to value, so value += num2 /
			// num3 is a Newton step. The loop stops once the relative step falls below 0.001.
			double num3 = (-1.0 / num + 1.0) * 1.73718 / value + 1.0;
			double step = num2 / num3;
			value += step;
			error = Math.Abs(step / value);
		}
		while (iterations < 32001 && error >= tolerance);
		if (iterations >= 32001)
		{
			return true;
		}
		// The result is 1 / value², so a converged value of 10 gives a factor of 0.01.
		d = 1.0 / (value * value);
		return false;
	}

	/// <summary>
	/// Builds a stage for one port. OutletVelocity uses area b and InletVelocity uses area c, both
	/// with multiplier 2 when e is true. StaticPressure = 0.5 × density × 1.35 ×
	/// IsNearlyBelowOrEqual(OutletVelocity) / 2 in pascals, so only area b affects the pressure.
	/// </summary>
	private static void ComputePortLoss(Measurements.MassFlow a, Measurements.Area b, Measurements.Area c, Measurements.Density d, bool e, out FlowStage f)
	{
		int num;
		if (!e)
		{
			num = 1;
		}
		else
		{
			num = 2;
		}
		f = new FlowStage();
		f.OutletVelocity = FlowStage.CalculateVelocity(a, d, b, num);
		f.InletVelocity = FlowStage.CalculateVelocity(a, d, c, num);
		f.StaticPressure = new Measurements.Pressure(Measurements.PressureType.PascalsAbsolute, 0.5 * d.Convert(Measurements.DensityType.KG_MT3) * 1.35 * MathHelper.IsNearlyBelowOrEqual(f.OutletVelocity.Convert(Measurements.VelocityType.MeterPerSec)) / 2.0);
	}
}
