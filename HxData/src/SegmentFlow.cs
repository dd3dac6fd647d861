/*
 * Computes the pressure drop and two velocities at the inlet and outlet ends of one side of a heat
 * exchanger, returning them as an InOut pair. Each Solve method is a separate correlation: it
 * reads tube counts, passes and areas for the given side from the HeatExchanger, gets velocities
 * from ComputeVelocity, and builds a pressure in pascals that it stores in kilopascals. The
 * laminar solver calls ComputeFrictionCoefficients and ComputeLossPressure, which relies on the
 * Newton loop in IterateFrictionFactor. The balanced solver and SolveSegmentPair start from
 * ComputeNozzleSegment. No state is kept between calls, and each call builds new SegmentFlow
 * objects.
 */
using System;
using System.Linq;
using System.Text;
using Measurements;
using Common;

/// <summary>
/// Each solver returns the inlet side first and the outlet side second, with PressureDrop in
/// kilopascals; InletVelocity comes from the pair area (the nozzle's, AreaPairs), and OutletVelocity
/// from the port area (Geometry.PortAreas, the locals' "nozzle") or the bundle's, or is a default
/// Velocity.
/// </summary>
internal sealed class SegmentFlow
{
    /// <summary>
    /// Only the solvers in this class can set these, through object initializers or by assignment
    /// after ComputeNozzleSegment.
    /// </summary>
    public Pressure PressureDrop { get; private set; }
    public Velocity InletVelocity { get; private set; }
    public Velocity OutletVelocity { get; private set; }

    /// <summary>
    /// The loss factor grows with the turn factor and shrinks as pressDrop grows against the
    /// dynamic head, and each end's drop scales with passes times that factor. pressDrop affects
    /// the result only through lossFactor.
    /// </summary>
    internal static InOut<SegmentFlow> SolvePressureSegment(HeatExchanger hx, MassFlow flow, int side, Pressure pressDrop, Density rhoIn, Density rhoOut)
    {
        // The pass count is the sum of this side's two tube counts and is used as a multiplier, so
        // zero tubes gives zero drop.
        int passes = hx.TubeCounts[side][0] + hx.TubeCounts[side][1];
        // Exactly one pass uses 1.1, and any other count, zero included, uses 1.7.
        double turnFactor = passes == 1 ? 1.1 : 1.7;

        // Mass velocities here use the port areas with no nozzle count, unlike the velocities
        // below.
        double inMassVelocity = flow.Convert(MassFlowType.KiloGramsPerSec) / hx.Geometry.PortAreas.Inlet.Convert(AreaType.MeterSqrd);
        double outMassVelocity = flow.Convert(MassFlowType.KiloGramsPerSec) / hx.Geometry.PortAreas.Outlet.Convert(AreaType.MeterSqrd);
        double avMassVelocity = (inMassVelocity + outMassVelocity) / 2d;

        // A true flag means two nozzles share the flow, so ComputeVelocity divides by twice the
        // area. For example, 0.1 m/s becomes 0.05 m/s.
        int inCount = hx.InletOutletFlags[side].Inlet ? 2 : 1;
        Velocity nozzleIn = ComputeVelocity(flow, rhoIn, hx.Geometry.PortAreas.Inlet, inCount);
        Velocity pairIn = ComputeVelocity(flow, rhoIn, hx.AreaPairs[side].Inlet, inCount);

        int outCount = hx.InletOutletFlags[side].Outlet ? 2 : 1;
        Velocity nozzleOut = ComputeVelocity(flow, rhoOut, hx.Geometry.PortAreas.Outlet, outCount);
        Velocity pairOut = ComputeVelocity(flow, rhoOut, hx.AreaPairs[side].Outlet, outCount);

        // The head is the averaged mass velocity term divided by 2 and by the mean of the two
        // densities in kg/m3.
        double head = FloatComparer.Power(avMassVelocity) / 2d / ((rhoIn.Convert(DensityType.KG_MT3) + rhoOut.Convert(DensityType.KG_MT3)) / 2d);
        // When pressDrop is large compared with the head, the last two terms nearly cancel, and
        // lossFactor falls toward 1.1.
        double lossFactor = 1.1 + Math.Sqrt(FloatComparer.Power(turnFactor * head) + FloatComparer.Power(pressDrop.Convert(PressureType.PascalsAbsolute))) / head - pressDrop.Convert(PressureType.PascalsAbsolute) / head;

        // Each end uses its own mass velocity and density, and the result is halved once more
        // after the head division.
        Pressure inPress = new Pressure(PressureType.PascalsAbsolute, passes * lossFactor * FloatComparer.Power(inMassVelocity) / 2d / rhoIn.Convert(DensityType.KG_MT3) / 2d);
        Pressure outPress = new Pressure(PressureType.PascalsAbsolute, passes * lossFactor * FloatComparer.Power(outMassVelocity) / 2d / rhoOut.Convert(DensityType.KG_MT3) / 2d);

        // InletVelocity holds the pair (nozzle) velocity and OutletVelocity the port velocity, not
        // flow direction.
        SegmentFlow inSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, inPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairIn,
            OutletVelocity = nozzleIn
        };

        SegmentFlow outSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, outPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairOut,
            OutletVelocity = nozzleOut
        };

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// This solver starts from the ComputeNozzleSegment drops, which are in pascals with a 1.35
    /// coefficient. It rescales them against pressDrop when needed, then converts them to
    /// kilopascals and multiplies them by the pass count.
    /// </summary>
    internal static InOut<SegmentFlow> SolveBalancedSegment(HeatExchanger hx, MassFlow flow, int side, Pressure pressDrop, Density rhoIn, Density rhoOut)
    {
        SegmentFlow inSide, outSide;

        ComputeNozzleSegment(flow, hx.Geometry.PortAreas.Inlet, hx.AreaPairs[side].Inlet, rhoIn, hx.InletOutletFlags[side].Inlet, out inSide);
        ComputeNozzleSegment(flow, hx.Geometry.PortAreas.Outlet, hx.AreaPairs[side].Outlet, rhoOut, hx.InletOutletFlags[side].Outlet, out outSide);

        int passes = hx.TubeCounts[side][0] + hx.TubeCounts[side][1];
        // The test below is true whenever (passes - 1) times the summed drops plus pressDrop is
        // positive, so one pass with zero pressDrop skips the rescaling.
        Pressure target = (inSide.PressureDrop + outSide.PressureDrop) * passes + pressDrop;

        if (inSide.PressureDrop + outSide.PressureDrop < target)
        {
            // Each loop computes scale from the factor of the step before, and the loop ends as
            // soon as factor stops falling by more than 0.01 %.
            double factor = 1d, previous, scale;
            do
            {
                // scale is 0.7 when factor is 1 and rises slowly as factor drops below 1.
                scale = 0.7 * FloatComparer.Power(factor, -0.1);
                Pressure limit = pressDrop + scale * (inSide.PressureDrop + outSide.PressureDrop);
                previous = factor;

                // For example, with pressDrop zero the limit is 0.7 times the summed drops. The
                // test then fails on the first pass, factor stays 1, and both drops end up scaled
                // by 0.7.
                if (inSide.PressureDrop + outSide.PressureDrop < limit)
                {
                    // The exponent is 1/1.9.
                    factor = FloatComparer.Power(1d - (inSide.PressureDrop + outSide.PressureDrop) / limit, 0.5263157894736842);
                }
                else
                {
                    // Keeping factor unchanged makes previous/factor - 1 equal zero, which ends
                    // the loop.
                    factor = previous;
                }
            } while (previous / factor - 1d > 0.0001);

            // The scale applied is the one computed in the last loop pass.
            inSide.PressureDrop = inSide.PressureDrop * scale;
            outSide.PressureDrop = outSide.PressureDrop * scale;
        }

        // The drops are still in pascals here, so they are converted before the pass count
        // multiplies them.
        inSide.PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, inSide.PressureDrop.Convert(PressureType.KilopascalsAbsolute)) * passes;
        outSide.PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, outSide.PressureDrop.Convert(PressureType.KilopascalsAbsolute)) * passes;

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// The drop follows an empirical power law in volumetric flow, with Geometry.Velocity as its
    /// coefficient and a pass count that also depends on both sides' TubePasses.
    /// </summary>
    internal static InOut<SegmentFlow> SolveVelocitySegment(HeatExchanger hx, MassFlow flow, int side, Density rhoIn, Density rhoOut)
    {
        int inCount = hx.InletOutletFlags[side].Inlet ? 2 : 1;
        Velocity pairIn = ComputeVelocity(flow, rhoIn, hx.AreaPairs[side].Inlet, inCount);
        Velocity nozzleIn = ComputeVelocity(flow, rhoIn, hx.Geometry.PortAreas.Inlet, inCount);

        int outCount = hx.InletOutletFlags[side].Outlet ? 2 : 1;
        Velocity pairOut = ComputeVelocity(flow, rhoOut, hx.AreaPairs[side].Outlet, outCount);
        Velocity nozzleOut = ComputeVelocity(flow, rhoOut, hx.Geometry.PortAreas.Outlet, outCount);

        int passes = hx.TubeCounts[side][0] + hx.TubeCounts[side][1];
        // The pass count for this side is multiplied by one plus all four TubePasses entries
        // across both sides. For example, 2 passes with entries 1, 1, 2, 0 gives 2 × 5 = 10.
        int totalPasses = passes * (hx.TubePasses[0][0] + hx.TubePasses[0][1] + hx.TubePasses[1][0] + hx.TubePasses[1][1] + 1);

        // flow/rho*3600 is the volumetric flow in m3/h, raised to 1.424. The density is divided by
        // 1000, totalPasses by 100, and the product is halved.
        Pressure inPress = new Pressure(PressureType.PascalsAbsolute, hx.Geometry.Velocity * FloatComparer.Power(flow.Convert(MassFlowType.KiloGramsPerSec) / rhoIn.Convert(DensityType.KG_MT3) * 3600d, 1.424) * rhoIn.Convert(DensityType.KG_MT3) / 1000d * totalPasses / 100d * 98066.499999 / 2d);
        Pressure outPress = new Pressure(PressureType.PascalsAbsolute, hx.Geometry.Velocity * FloatComparer.Power(flow.Convert(MassFlowType.KiloGramsPerSec) / rhoOut.Convert(DensityType.KG_MT3) * 3600d, 1.424) * rhoOut.Convert(DensityType.KG_MT3) / 1000d * totalPasses / 100d * 98066.499999 / 2d);

        SegmentFlow inSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, inPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairIn,
            OutletVelocity = nozzleIn
        };

        SegmentFlow outSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, outPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairOut,
            OutletVelocity = nozzleOut
        };

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// This is the same form as SolveVelocitySegment but with a 1.9 flow exponent, density and
    /// viscosity exponents, and the plain pass count. Water-like values of 1000 kg/m3 and 1 mPa·s
    /// make both property terms equal 1.
    /// </summary>
    public static InOut<SegmentFlow> SolveViscousSegment(HeatExchanger hx, MassFlow flow, int side, Density rhoIn, Viscosity muIn, Density rhoOut, Viscosity muOut)
    {
        int inCount = hx.InletOutletFlags[side].Inlet ? 2 : 1;
        Velocity pairIn = ComputeVelocity(flow, rhoIn, hx.AreaPairs[side].Inlet, inCount);
        Velocity nozzleIn = ComputeVelocity(flow, rhoIn, hx.Geometry.PortAreas.Inlet, inCount);

        int outCount = hx.InletOutletFlags[side].Outlet ? 2 : 1;
        Velocity pairOut = ComputeVelocity(flow, rhoOut, hx.AreaPairs[side].Outlet, outCount);
        Velocity nozzleOut = ComputeVelocity(flow, rhoOut, hx.Geometry.PortAreas.Outlet, outCount);

        int passes = hx.TubeCounts[side][0] + hx.TubeCounts[side][1];

        // Viscosity is turned from Pa·s into mPa·s before the 0.1 exponent.
        Pressure inPress = new Pressure(PressureType.PascalsAbsolute, hx.Geometry.Velocity * FloatComparer.Power(flow.Convert(MassFlowType.KiloGramsPerSec) / rhoIn.Convert(DensityType.KG_MT3) * 3600d, 1.9) * FloatComparer.Power(rhoIn.Convert(DensityType.KG_MT3) / 1000d, 0.9) * FloatComparer.Power(muIn.Convert(ViscosityType.PAS) * 1000d, 0.1) * passes * 98066.499999 / 2d);
        Pressure outPress = new Pressure(PressureType.PascalsAbsolute, hx.Geometry.Velocity * FloatComparer.Power(flow.Convert(MassFlowType.KiloGramsPerSec) / rhoOut.Convert(DensityType.KG_MT3) * 3600d, 1.9) * FloatComparer.Power(rhoOut.Convert(DensityType.KG_MT3) / 1000d, 0.9) * FloatComparer.Power(muOut.Convert(ViscosityType.PAS) * 1000d, 0.1) * passes * 98066.499999 / 2d);

        SegmentFlow inSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, inPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairIn,
            OutletVelocity = nozzleIn
        };

        SegmentFlow outSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, outPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairOut,
            OutletVelocity = nozzleOut
        };

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// The drop combines a nozzle loss, whose coefficient depends on the area ratio and the
    /// segment's channel name, with a turn loss per extra pass. OutletVelocity is left as a default
    /// Velocity.
    /// </summary>
    public static InOut<SegmentFlow> SolveDensitySegment(HeatExchanger hx, MassFlow flow, int side, Density rhoIn, Density rhoOut)
    {
        int inCount = hx.InletOutletFlags[side].Inlet ? 2 : 1;
        Velocity pairIn = ComputeVelocity(flow, rhoIn, hx.AreaPairs[side].Inlet, inCount);

        int outCount = hx.InletOutletFlags[side].Outlet ? 2 : 1;
        int passes = hx.TubeCounts[side][0] + hx.TubeCounts[side][1];
        Velocity pairOut = ComputeVelocity(flow, rhoOut, hx.AreaPairs[side].Outlet, outCount);

        // The cross-section length is (radius + wall) times (2 × passes × this side's first
        // TubePasses entry + 1). For example, 2 passes and 3 entries gives 13 pitches.
        Length crossLength = (hx.Geometry.Radius + hx.Geometry.WallThickness) * (passes * hx.TubePasses[side][0] * 2 + 1);
        Area crossArea = hx.Segments[side][0].ChamberWidth * crossLength;
        // The smaller of the two pair areas is compared against the chamber cross-section.
        double areaRatio = Math.Min(hx.AreaPairs[side].Inlet.Convert(AreaType.MeterSqrd), hx.AreaPairs[side].Outlet.Convert(AreaType.MeterSqrd)) / crossArea.Convert(AreaType.MeterSqrd);

        double expansion, contraction;
        // An area ratio of 1 or more means no expansion or contraction loss is added.
        if (areaRatio < 1d)
        {
            expansion = FloatComparer.Power(1d - areaRatio);
            contraction = 0.5 * FloatComparer.Power(1d - areaRatio, 0.75);
        }
        else
        {
            expansion = 0d;
            contraction = 0d;
        }

        // ChannelName must have at least two characters. An 'I' in its second place picks
        // Geometry.Velocity as the base coefficient and doubles nothing, while any other letter
        // uses Geometry.Temperature and doubles the turn velocity.
        bool innerSegment = hx.Segments[side][0].ChannelName[1] == 'I';
        double lossCoefficient = innerSegment
            ? hx.Geometry.Velocity + expansion + contraction
            : hx.Geometry.Temperature + expansion + contraction;

        // The factor 2 and the 2 × radius cancel, giving flow / (TubePasses entry × width × mean
        // density × radius).
        double crossVelocity = 2d * flow.Convert(MassFlowType.KiloGramsPerSec) / hx.TubePasses[side][0] / hx.Geometry.Width.Convert(LengthType.Meter) / ((rhoIn + rhoOut).Convert(DensityType.KG_MT3) / 2d) / (hx.Geometry.Radius.Convert(LengthType.Meter) * 2d);
        double turnVelocity = innerSegment ? crossVelocity : crossVelocity * 2d;

        // The first term is the nozzle loss at the pair velocity. The second adds 1.4 turn losses
        // for each pass beyond the first, and the whole is halved.
        Pressure inPress = new Pressure(PressureType.PascalsAbsolute, 0.5 * (lossCoefficient * rhoIn.Convert(DensityType.KG_MT3) * (FloatComparer.Power(pairIn.Convert(VelocityType.MeterPerSec)) / 2d) + (passes - 1) * 1.4 * (rhoIn.Convert(DensityType.KG_MT3) * FloatComparer.Power(turnVelocity) / 2d)));
        Pressure outPress = new Pressure(PressureType.PascalsAbsolute, 0.5 * (lossCoefficient * rhoOut.Convert(DensityType.KG_MT3) * (FloatComparer.Power(pairOut.Convert(VelocityType.MeterPerSec)) / 2d) + (passes - 1) * 1.4 * (rhoOut.Convert(DensityType.KG_MT3) * FloatComparer.Power(turnVelocity) / 2d)));

        SegmentFlow inSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, inPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairIn,
            OutletVelocity = new Velocity()
        };

        SegmentFlow outSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, outPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairOut,
            OutletVelocity = new Velocity()
        };

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// The drop is a nozzle head times a coefficient from AreaCoefficientFor, plus one cross-flow
    /// head per extra pass, all halved.
    /// </summary>
    internal static InOut<SegmentFlow> SolveOutletSegment(HeatExchanger hx, MassFlow flow, int side, Density rhoIn, Density rhoOut)
    {
        int inCount = hx.InletOutletFlags[side].Inlet ? 2 : 1;
        Velocity pairIn = ComputeVelocity(flow, rhoIn, hx.AreaPairs[side].Inlet, inCount);

        int outCount = hx.InletOutletFlags[side].Outlet ? 2 : 1;
        Velocity pairOut = ComputeVelocity(flow, rhoOut, hx.AreaPairs[side].Outlet, outCount);

        int passes = hx.TubeCounts[side][0] + hx.TubeCounts[side][1];
        // Dividing by the tube-count-weighted mean of TubePasses is done in double after an
        // integer sum. For example, counts 2 and 1 with passes 3 and 6 give (6 + 6) / 3 = 4.
        double crossMassFlux = flow.Convert(MassFlowType.KiloGramsPerSec) / ((double)(hx.TubePasses[side][0] * hx.TubeCounts[side][0] + hx.TubePasses[side][1] * hx.TubeCounts[side][1]) / (hx.TubeCounts[side][0] + hx.TubeCounts[side][1])) / (hx.Geometry.Width.Convert(LengthType.Meter) * hx.Geometry.Radius.Convert(LengthType.Meter));
        // The mass flux uses the pair area times the nozzle count, matching ComputeVelocity.
        double inMassFlux = flow.Convert(MassFlowType.KiloGramsPerSec) / (hx.AreaPairs[side].Inlet.Convert(AreaType.MeterSqrd) * inCount);
        double outMassFlux = flow.Convert(MassFlowType.KiloGramsPerSec) / (hx.AreaPairs[side].Outlet.Convert(AreaType.MeterSqrd) * outCount);

        double inHead = FloatComparer.Power(inMassFlux) / (2d * rhoIn.Convert(DensityType.KG_MT3));
        double outHead = FloatComparer.Power(outMassFlux) / (2d * rhoOut.Convert(DensityType.KG_MT3));
        double crossHeadIn = FloatComparer.Power(crossMassFlux) / (2d * rhoIn.Convert(DensityType.KG_MT3));
        double crossHeadOut = FloatComparer.Power(crossMassFlux) / (2d * rhoOut.Convert(DensityType.KG_MT3));

        // Each end picks its coefficient from its own pair area, so the two ends can differ.
        Pressure inPress = new Pressure(PressureType.PascalsAbsolute, (AreaCoefficientFor(hx.Geometry.FlowRegime, hx.AreaPairs[side].Inlet) * inHead + (passes - 1) * crossHeadIn) / 2d);
        Pressure outPress = new Pressure(PressureType.PascalsAbsolute, (AreaCoefficientFor(hx.Geometry.FlowRegime, hx.AreaPairs[side].Outlet) * outHead + (passes - 1) * crossHeadOut) / 2d);

        SegmentFlow inSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, inPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairIn,
            OutletVelocity = new Velocity()
        };

        SegmentFlow outSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, outPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairOut,
            OutletVelocity = new Velocity()
        };

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// The drop combines a bundle loss, which applies only when the path length passes a threshold,
    /// with a doubled nozzle loss at each end. Both use ComputeLossPressure.
    /// </summary>
    internal static InOut<SegmentFlow> SolveLaminarSegment(HeatExchanger hx, MassFlow flow, int side, Pressure pressDrop, Density rhoIn, Viscosity muIn, Density rhoOut, Viscosity muOut)
    {
        // This step is added once for each tube beyond the larger tube count on this side.
        double tubeStep = 0.00357124;
        double hydraulicDiam, flowArea, friction;
        double bundleIn, bundleOut, nozzleIn, nozzleOut;

        // Sums the tube layout of both sides, whichever side is asked for, plus a step per extra
        // tube on this side and twice the cover plate thickness.
        double pathLength = (hx.Geometry.WallThickness.Convert(LengthType.Meter) + hx.Geometry.Radius.Convert(LengthType.Meter)) * (hx.TubePasses[0][0] * hx.TubeCounts[0][0] + hx.TubePasses[0][1] * hx.TubeCounts[0][1])
            + (hx.Geometry.WallThickness.Convert(LengthType.Meter) + hx.Geometry.Radius.Convert(LengthType.Meter)) * (hx.TubePasses[1][0] * hx.TubeCounts[1][0] + hx.TubePasses[1][1] * hx.TubeCounts[1][1])
            + (Math.Max(hx.TubeCounts[side][0], hx.TubeCounts[side][1]) - 1) * tubeStep
            + 2d * hx.CoverPlateThickness.Convert(LengthType.Meter);

        // The hydraulic diameter and flow area come from a fixed table keyed by corner angle
        // thickness or the half-pipe flag.
        ComputeFrictionCoefficients(hx, out hydraulicDiam, out flowArea);

        int inCount = hx.InletOutletFlags[side].Inlet ? 2 : 1;
        Velocity pairIn = ComputeVelocity(flow, rhoIn, hx.AreaPairs[side].Inlet, inCount);
        Velocity bundleInVelocity = ComputeVelocity(flow, rhoIn, new Area(AreaType.MeterSqrd, flowArea), inCount);

        int outCount = hx.InletOutletFlags[side].Outlet ? 2 : 1;
        Velocity pairOut = ComputeVelocity(flow, rhoOut, hx.AreaPairs[side].Outlet, outCount);
        Velocity bundleOutVelocity = ComputeVelocity(flow, rhoOut, new Area(AreaType.MeterSqrd, flowArea), outCount);

        // This is the diameter of a circle with the pair area. For example, an area of π × 0.025²
        // m2 gives 0.05 m.
        double nozzleDiamIn = 2d * Math.Sqrt(hx.AreaPairs[side].Inlet.Convert(AreaType.MeterSqrd) / Math.PI);
        double nozzleDiamOut = 2d * Math.Sqrt(hx.AreaPairs[side].Outlet.Convert(AreaType.MeterSqrd) / Math.PI);

        // Paths of 0.049022 m or less add no bundle loss.
        if (pathLength > 0.049022)
        {
            double reIn = rhoIn.Convert(DensityType.KG_MT3) * hydraulicDiam * bundleInVelocity.Convert(VelocityType.MeterPerSec) / muIn.Convert(ViscosityType.PAS);
            double reOut = rhoOut.Convert(DensityType.KG_MT3) * hydraulicDiam * bundleOutVelocity.Convert(VelocityType.MeterPerSec) / muOut.Convert(ViscosityType.PAS);
            double lengthIn = pathLength - nozzleDiamIn;
            double lengthOut = pathLength - nozzleDiamOut;
            // The turn count is 21.6 × pathLength / nozzle diameter, clamped to the range 1.8 to
            // 10. For example, 0.1 m over 0.05 m gives 43.2, which becomes 10.
            double turnsIn = Math.Max(Math.Min(1.8 * (pathLength * 12d) / nozzleDiamIn, 10d), 1.8);
            double turnsOut = Math.Max(Math.Min(1.8 * (pathLength * 12d) / nozzleDiamOut, 10d), 1.8);

            // The friction output is overwritten by each call and never read afterward. A failed
            // iteration yields the 9.9999999e+07 value, which is then scaled below.
            ComputeLossPressure(lengthIn, hydraulicDiam, turnsIn, 4.572e-05, rhoIn, bundleInVelocity, reIn, out friction, out bundleIn);
            ComputeLossPressure(lengthOut, hydraulicDiam, turnsOut, 4.572e-05, rhoOut, bundleOutVelocity, reOut, out friction, out bundleOut);
            bundleIn *= 0.073;
            bundleOut *= 0.073;
        }
        else
        {
            bundleIn = 0d;
            bundleOut = 0d;
        }

        // Nozzles wider than 0.0381 m use a 0.1143 m length, and others use 0.0508 m.
        double nozzleLengthIn = nozzleDiamIn > 0.0381 ? 0.1143 : 0.0508;
        double nozzleLengthOut = nozzleDiamOut > 0.0381 ? 0.1143 : 0.0508;
        double reNozzleIn = rhoIn.Convert(DensityType.KG_MT3) * nozzleDiamIn * pairIn.Convert(VelocityType.MeterPerSec) / muIn.Convert(ViscosityType.PAS);
        double reNozzleOut = rhoOut.Convert(DensityType.KG_MT3) * nozzleDiamOut * pairOut.Convert(VelocityType.MeterPerSec) / muOut.Convert(ViscosityType.PAS);

        // The nozzle loss uses the pair velocity, the nozzle diameter as the length scale, and a
        // fitting loss of 0.45.
        ComputeLossPressure(nozzleLengthIn, nozzleDiamIn, 0.45, 4.572e-05, rhoIn, pairIn, reNozzleIn, out friction, out nozzleIn);
        ComputeLossPressure(nozzleLengthOut, nozzleDiamOut, 0.45, 4.572e-05, rhoOut, pairOut, reNozzleOut, out friction, out nozzleOut);
        nozzleIn *= 2d;
        nozzleOut *= 2d;

        // The bundle and nozzle losses are added, then halved.
        Pressure inPress = new Pressure(PressureType.PascalsAbsolute, (bundleIn + nozzleIn) / 2d);
        Pressure outPress = new Pressure(PressureType.PascalsAbsolute, (bundleOut + nozzleOut) / 2d);

        SegmentFlow inSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, inPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairIn,
            OutletVelocity = bundleInVelocity
        };

        SegmentFlow outSide = new SegmentFlow
        {
            PressureDrop = new Pressure(PressureType.KilopascalsAbsolute, outPress.Convert(PressureType.KilopascalsAbsolute)),
            InletVelocity = pairOut,
            OutletVelocity = bundleOutVelocity
        };

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// Only the ComputeNozzleSegment results are returned here, with an empty Area() passed as the
    /// nozzle area. The velocity and drop of that path therefore come from ComputeVelocity on that
    /// Area, and no pass count or pressDrop is applied.
    /// </summary>
    internal static InOut<SegmentFlow> SolveSegmentPair(HeatExchanger hx, MassFlow flow, int side, Pressure pressDrop, Density rhoIn, Viscosity muIn, Density rhoOut, Viscosity muOut)
    {
        SegmentFlow inSide, outSide;
        Area noArea = new Area();

        ComputeNozzleSegment(flow, noArea, hx.AreaPairs[side].Inlet, rhoIn, hx.InletOutletFlags[side].Inlet, out inSide);
        ComputeNozzleSegment(flow, noArea, hx.AreaPairs[side].Outlet, rhoOut, hx.InletOutletFlags[side].Outlet, out outSide);

        return new InOut<SegmentFlow>(inSide, outSide);
    }

    /// <summary>
    /// The velocity is flow / (rho × count × area) in m/s. For example, 2 kg/s at 1000 kg/m3
    /// through 0.01 m2 with count 2 gives 0.1 m/s.
    /// </summary>
    public static Velocity ComputeVelocity(MassFlow flow, Density rho, Area area, int count)
    {
        // The raw Value is checked, not the converted area, and a zero area returns a default
        // Velocity instead of dividing.
        if (area.Value != 0d)
        {
            return new Velocity(VelocityType.MeterPerSec, flow.Convert(MassFlowType.KiloGramsPerSec) / rho.Convert(DensityType.KG_MT3) / (count * area.Convert(AreaType.MeterSqrd)));
        }
        return new Velocity();
    }

    /// <summary>
    /// Only the Nozzle regime depends on the area, and every other regime gets 4.7.
    /// </summary>
    public static double AreaCoefficientFor(FlowRegime regime, Area area)
    {
        if (regime == FlowRegime.Nozzle)
        {
            return AreaThreshold(area);
        }
        return DefaultCoefficient();
    }

    /// <summary>
    /// The bands are checked from smallest to largest: below the 2.1 in threshold gives 3.2, below
    /// the 3 in threshold gives 4, and otherwise 7.8.
    /// </summary>
    public static double AreaThreshold(Area area)
    {
        if (area < Area.CalculateArea(new Length(LengthType.Inch, 2.1)))
        {
            return 3.2;
        }

        if (area < Area.CalculateArea(new Length(LengthType.Inch, 3d)))
        {
            return 4d;
        }

        return 7.8;
    }

    public static double DefaultCoefficient()
    {
        return 4.7;
    }

    /// <summary>
    /// The outputs are a hydraulic diameter in meters and a flow area in square meters, read by
    /// SolveLaminarSegment.
    /// </summary>
    internal static void ComputeFrictionCoefficients(HeatExchanger hx, out double diameter, out double area)
    {
        // A half-pipe corner angle overrides CornerAngleThickness with the thickest fallback values.
        if (hx.IsHalfPipe)
        {
            diameter = 0.032075628;
            area = 0.001082320416;
            return;
        }

        // Bounds are checked in rising order, so the first one at or above CornerAngleThickness wins.
        if (hx.CornerAngleThickness.Convert(LengthType.Meter) <= Math.Round(0.00357124, 8))
        {
            diameter = 0.0211762848;
            area = 0.000675353075098;
            return;
        }

        if (hx.CornerAngleThickness.Convert(LengthType.Meter) <= Math.Round(0.0047625, 8))
        {
            diameter = 0.0205645512;
            area = 0.0006241923;
            return;
        }

        if (hx.CornerAngleThickness.Convert(LengthType.Meter) <= Math.Round(0.00635, 8))
        {
            diameter = 0.0175192944;
            area = 0.000513289296;
            return;
        }

        // Thicknesses above 0.00635 m fall through to the same pair as the half-pipe case.
        diameter = 0.032075628;
        area = 0.001082320416;
    }

    /// <summary>
    /// The loss is computed from the velocity term, the density, and 2 × (friction × length /
    /// diameter + fittingLoss / 4), with friction taken from IterateFrictionFactor.
    /// </summary>
    internal static void ComputeLossPressure(double length, double diameter, double fittingLoss, double roughness, Density rho, Velocity velocity, double reynolds, out double friction, out double loss)
    {
        bool failed = IterateFrictionFactor(reynolds, roughness, diameter, out friction);

        loss = FloatComparer.Power(velocity.Convert(VelocityType.MeterPerSec)) * rho.Convert(DensityType.KG_MT3) * 2d * (friction * length / diameter + fittingLoss / 4d);

        // A failed friction iteration or a loss of zero or below is replaced by 9.9999999e+07.
        if (failed || loss <= 0d)
        {
            loss = 9.9999999e+07;
        }
    }

    /// <summary>
    /// The method returns true only when the Newton loop runs out of iterations, leaving friction
    /// at 0. Very low and very high Reynolds numbers skip the loop.
    /// </summary>
    internal static bool IterateFrictionFactor(double reynolds, double roughness, double diameter, out double friction)
    {
        friction = 0d;

        // Below Re = 30 a laminar-style inverse law is used. For example, Re = 20 gives 0.1306.
        if (reynolds < 30d)
        {
            friction = 2.61225 / reynolds;
            return false;
        }

        // At or above Re = 1.9e6 the friction factor is fixed at 0.0044.
        if (reynolds >= 1.9e+06)
        {
            friction = 0.0044;
            return false;
        }

        double tolerance = 0.001;
        int iteration = 0;
        // The start value, which depends only on the diameter-to-roughness ratio, is both the
        // initial guess for root and the constant part of the residual.
        double start = 1.73718 * Math.Log(diameter / roughness) + 2.28;
        double root = start;
        double error;

        do
        {
            iteration++;
            // Here root stands for 1/√friction, and the method solves root = start - 1.73718 ×
            // ln(1 + 4.67 × D / (ε × Re) × root).
            double term = 4.67 * diameter / (roughness * reynolds) * root + 1d;
            double residual = start - root - 1.73718 * Math.Log(term);
            // This equals minus the residual's derivative, so adding residual/derivative is a
            // Newton step. The loop stops once the relative step falls below 0.001.
            double derivative = (-1d / term + 1d) * 1.73718 / root + 1d;
            double step = residual / derivative;
            root += step;
            error = Math.Abs(step / root);
        } while (iteration < 32001 && error >= tolerance);

        // Reaching 32001 iterations counts as failure, and ComputeLossPressure then substitutes
        // its large loss.
        if (iteration >= 32001)
        {
            return true;
        }

        // Friction is 1/root², so for example root = 10 gives 0.01.
        friction = 1d / (root * root);
        return false;
    }

    /// <summary>
    /// OutletVelocity uses the nozzle area and InletVelocity the pair area, both split over one or
    /// two nozzles. The drop is left in pascals for callers to convert.
    /// </summary>
    private static void ComputeNozzleSegment(MassFlow flow, Area nozzleArea, Area pairArea, Density rho, bool twoNozzles, out SegmentFlow segment)
    {
        int count = twoNozzles ? 2 : 1;

        segment = new SegmentFlow();
        segment.OutletVelocity = ComputeVelocity(flow, rho, nozzleArea, count);
        segment.InletVelocity = ComputeVelocity(flow, rho, pairArea, count);
        // The drop comes from the nozzle (OutletVelocity) term with a 1.35 coefficient and an
        // overall factor of 0.25 × density.
        segment.PressureDrop = new Pressure(PressureType.PascalsAbsolute, 0.5 * rho.Convert(DensityType.KG_MT3) * 1.35 * FloatComparer.Power(segment.OutletVelocity.Convert(VelocityType.MeterPerSec)) / 2d);
    }
}
