/*
 * Works out per-group channel flows, pressure drops and dimensionless numbers for a stream split
 * over two channel groups, which are index 0 and 1 in every array. CreateFromModel gathers the
 * stream's pass counts, flow and segment models and hands them to ComputeChannels. ComputeChannels
 * either splits the flow so both groups lose the same pressure, or rates each group on its own.
 * Each drop comes from a piecewise power law picked by InterpolateChannelValue;
 * ComputeChannelValue and CalculateSegmentValueDetailed read the forward and reverse tables the
 * same way. Reynolds, Prandtl and wall-viscosity helpers work on the resulting values.
 */
using System;
using Common;
using EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing;
using Measurements;

internal sealed class ChannelResult
{
    /// <summary>
    /// Sizes each array for the two groups; the factory methods replace them through object
    /// initializers.
    /// </summary>
    public ChannelResult()
    {
        Velocities = new double[2];
        MassFlows = new MassFlow[2];
        MassFluxes = new double[2];
        PressureDrops = new double[2];
    }

    public double[] Velocities { get; private set; }
    public MassFlow[] MassFlows { get; private set; }
    public double[] MassFluxes { get; private set; }
    public double[] PressureDrops { get; private set; }

    /// <summary>
    /// Collects the stream's pass counts, mass flow and segment models, then splits the flow
    /// between the groups. The drops are scaled by the nozzle's factor B, as ExchangerCell scales
    /// them, times the caller's factor.
    /// </summary>
    public static ChannelResult CreateFromModel(HeatExchanger exchanger, HeatExchangerModel model, int stream, Viscosity fluidViscosity, double factor = 1d)
    {
        // Holds the nozzle's factor B; the viscosity passed on is fluidViscosity.
        double viscosity = exchanger.Nozzles[stream].FactorB;
        int[] numShells = exchanger.TubePasses[stream];
        IFlow flow = model.StreamMassFlows[stream];
        ChannelModel[] hxlist = exchanger.Segments[stream];

        return ComputeChannels(exchanger, numShells, flow, hxlist, fluidViscosity, viscosity * factor);
    }

    public static ChannelResult ComputeChannels(HeatExchanger exchanger, int[] passes, IFlow flow, ChannelModel[] channels, Viscosity viscosity, double factor = 1.0)
    {
        var velocity = new double[2];
        var Flow = new double[2];
        double[] shellmassflux;

        // Flow per pass for each group; a group with zero passes gets 0 instead of a division by
        // zero. In the iterative branch these are replaced by the solved per-pass flows.
        shellmassflux = new[]
                            {
                                passes[0] != 0 ? flow.Convert(MassFlowType.KiloGramsPerSec)/passes[0] : 0d,
                                passes[1] == 0 ? 0 : flow.Convert(MassFlowType.KiloGramsPerSec)/passes[1]
                            };
        // ht (width in m) and eta (Pa·s) turn a per-pass flow m into 2·m/(ht·eta). That value is
        // stored in Velocities, and ComputeViscosityRatiosFromResult later reads it as a Reynolds
        // number.
        double ht = exchanger.Geometry.Width.Convert(LengthType.Meter);
        double eta = viscosity.Convert(ViscosityType.PAS);
        // Splits the flow so both groups' drops match, by bisection on group 1's value, and p0·m0
        // + p1·m1 always equals the total flow. visc starts at the value with all flow in group 1.
        // Example: with p0 = 2, p1 = 3 and 12 kg/s in total, m1 is bracketed by 0 and 4 kg/s. The
        // first try is m1 = 2 kg/s, which leaves m0 = (12 − 3·2)/2 = 3 kg/s.
        if (exchanger.CalcMethod != 0 && passes[0] > 0 && passes[1] > 0)
        {
            var massflux0 = flow.Convert(MassFlowType.KiloGramsPerSec)/passes[0];
            var massflux1 = flow.Convert(MassFlowType.KiloGramsPerSec)/passes[1];
            var visc = 2.0*massflux1/(ht*eta);
            double guess1;
            double guess = 0.0;
            do
            {
                guess1 = (visc + guess)*0.5;
                // True when the midpoint no longer lies strictly inside the bracket, so halving
                // can make no further progress.
                bool collapsed = !(guess1 > guess && guess1 < visc);
                var velocity0 = 2.0*massflux0/(ht*eta) - guess1*passes[1]/passes[0];
                var velocity01 = velocity0*eta*ht*0.5;
                var flux0 = Math.Pow(velocity01, 2)*InterpolateChannelValue(velocity0, channels[0]);
                var velocity11 = guess1*eta*ht*0.5;
                var flux1 = Math.Pow(velocity11, 2)*InterpolateChannelValue(guess1, channels[1]);
                // A larger drop in group 1 means it carries too much, so the upper bound comes
                // down; otherwise the lower bound goes up.
                if (flux1 > flux0)
                {
                    visc = guess1;
                }
                else
                {
                    guess = guess1;
                }
                // Stops once the two terms agree within 3% or the bracket can no longer shrink. This
                // break is the loop's only exit.
                var guesscheck = Math.Abs(flux1/flux0 - 1.0);
                if (guesscheck < 0.03 || collapsed)
                {
                    velocity[0] = velocity0;
                    velocity[1] = guess1;
                    // Replaces the first estimates with the solved per-pass flows, converting back
                    // from the 2·m/(ht·eta) value.
                    shellmassflux[0] = velocity01;
                    shellmassflux[1] = velocity11;
                    Flow[0] = flux0*factor;
                    Flow[1] = flux1*factor;
                    break;
                }
            } while (true);
        }
        else
        {
            // Rates each group on its own: a group with passes gets the whole flow divided by its
            // own pass count, and a group with none keeps zero velocity and drop.
            for (int i = 0; i < 2; i++)
            {
                if (passes[i] > 0)
                {
                    velocity[i] = 2.0*shellmassflux[i]/(ht*eta);
                    Flow[i] = Math.Pow(shellmassflux[i], 2)*InterpolateChannelValue(velocity[i], channels[i])*factor;
                }
            }
        }
        // Both mass fluxes divide the flow per pass by the same area, WettedArea.
        return new ChannelResult
                   {
                       Velocities = velocity,
                       MassFlows = new[] {new MassFlow(MassFlowType.KiloGramsPerSec, shellmassflux[0]), new MassFlow(MassFlowType.KiloGramsPerSec, shellmassflux[1])},
                       MassFluxes = new[] {shellmassflux[0]/exchanger.Geometry.WettedArea.Convert(AreaType.MeterSqrd), shellmassflux[1]/exchanger.Geometry.WettedArea.Convert(AreaType.MeterSqrd)},
                       PressureDrops = new[] {Flow[0], Flow[1]}
                   };
    }

    /// <summary>
    /// Fills only group 0. Its Velocities entry holds a Reynolds number built from the velocity
    /// that PressureDropCalculator derives from the volume flow. Drops and fluxes stay zero.
    /// </summary>
    public static ChannelResult CreateFromFlow(int stream, MassFlow massFlow, HeatExchanger exchanger, Density density, Viscosity viscosity)
    {
        VolumeFlow volumeFlow = Flow.ConvertToVolumeFlow(massFlow, density);
        Velocity velocity = PressureDropCalculator.ComputeFlowVelocity(stream, volumeFlow, exchanger);
        return new ChannelResult
                   {
                       Velocities = new[] {ComputeReynolds(density, velocity, exchanger.ChannelSpacings[stream], viscosity), 0},
                       MassFlows = new[] {massFlow, new MassFlow()},
                       PressureDrops = new double[2],
                       MassFluxes = new double[2]
                   };
    }

    /// <summary>
    /// Computes ρ·v·2L/μ in consistent imperial units, so the result is dimensionless, with twice
    /// the length as the characteristic dimension. Example: 62.4 lb/ft³, 1 ft/s, 0.01 ft and
    /// 0.000672 lb/(ft·s) give 62.4·1·0.02/0.000672 ≈ 1857.
    /// </summary>
    internal static double ComputeReynolds(Density density, Velocity velocity, Length length, Viscosity viscosity)
    {
        return density.Convert(DensityType.LB_FT3)*velocity.Convert(VelocityType.FeetPerSec)*2*length.Convert(LengthType.Foot)
               /viscosity.Convert(ViscosityType.LB_FT_S);
    }

    /// <summary>
    /// Computes cp·μ/k in SI units, which cancel to a dimensionless number.
    /// </summary>
    internal static double ComputePrandtl(SpecificHeat specificHeat, Viscosity viscosity, ThermalConductivity conductivity)
    {
        return specificHeat.Convert(SpecificHeatType.J_KGK)*viscosity.Convert(ViscosityType.KG_MTS)/
               conductivity.Convert(ThermalConductivityType.W_MK);
    }

    /// <summary>
    /// Applies the correction to both Velocities entries, which here are read as Reynolds numbers.
    /// </summary>
    public static double[] ComputeViscosityRatiosFromResult(Viscosity wallViscosity, Viscosity bulkViscosity, ChannelResult result)
    {
        return new[] {ComputeViscosityCorrection(wallViscosity, bulkViscosity, result.Velocities[0]), ComputeViscosityCorrection(wallViscosity, bulkViscosity, result.Velocities[1])};
    }

    public static double[] ComputeViscosityRatios(Viscosity wallViscosity, Viscosity bulkViscosity, double[] reynolds)
    {
        return new[] {ComputeViscosityCorrection(wallViscosity, bulkViscosity, reynolds[0]), ComputeViscosityCorrection(wallViscosity, bulkViscosity, reynolds[1])};
    }

    /// <summary>
    /// Returns (μbulk/μwall)^(1.2/√(Re+6)), so the exponent shrinks as Re grows. Example: Re = 10
    /// gives 1.2/4 = 0.3, so a ratio of 2 yields 2^0.3 ≈ 1.23. A Re of zero or below returns 0, not
    /// 1.
    /// </summary>
    public static double ComputeViscosityCorrection(Viscosity wallViscosity, Viscosity bulkViscosity, double reynolds)
    {
        double d = bulkViscosity/wallViscosity;
        if (reynolds > 0)
        {
            return Math.Pow(d, 1.2/Math.Sqrt(reynolds + 6));
        }
        return 0;
    }

    /// <summary>
    /// Picks one segment of a piecewise power law and returns Coefficient·value^(−Position). The
    /// default is the entry at FpCount. A value below that entry's Gradient takes the first entry i
    /// whose next breakpoint is at or above the value; a value matching none keeps the default.
    /// Example: with Gradients 0, 100, 1000 and FpCount 2, 500 takes entry 1, 50 takes entry 0 and
    /// 2000 keeps entry 2.
    /// </summary>
    internal static double InterpolateChannelValue(double value, ChannelModel channel)
    {
        ChannelModel.ChannelCalc calc = channel.ReverseCalcs[channel.FpCount];
        if (value < calc.Gradient)
        {
            int i;
            for (i = 0; i < channel.ReverseCalcs.Length - 1; i++)
            {
                if (value <= channel.ReverseCalcs[i + 1].Gradient)
                {
                    calc = channel.ReverseCalcs[i];
                    break;
                }
            }
        }
        return calc.Coefficient*Math.Pow(value, -calc.Position);
    }

    /// <summary>
    /// Runs the same segment search over ForwardCalcs, starting from NuCount, but with a positive
    /// exponent. The nozzle factor for the interval multiplies the result only when both interval
    /// and nozzles are given.
    /// </summary>
    internal static double ComputeChannelValue(double value, ChannelModel channel, TemperatureInterval interval=null, NozzleSet nozzles=null)
    {
        ChannelModel.ChannelCalc calc = channel.ForwardCalcs[channel.NuCount];
        if (value < calc.Gradient)
        {
            int i;
            for (i = 0; i < (channel.ForwardCalcs.Length - 1); i++)
            {
                if (value <= channel.ForwardCalcs[i + 1].Gradient)
                {
                    calc = channel.ForwardCalcs[i];
                    break;
                }
            }
        }
        double v = 1;
        if ((interval != null) &&(nozzles!=null))
        {
            v = nozzles.CombinedFactor(interval);
        }
        return (calc.Coefficient*Math.Pow(value, calc.Position)*v);
    }

    /// <summary>
    /// Wrapper that drops the last Nusselt factor reported by CalculateSegmentValueDetailed.
    /// </summary>
    internal static double CalculateSegmentValue(HeatExchanger exchanger, int stream, int segment, double value, TemperatureInterval interval, VaporFraction vaporFraction, IFluid properties,
                               ValueSet<Density> densities, ValueSet<Viscosity> viscosities, double factor, out int nuIndex, out int fpIndex, bool useForwardCalcs = false)
    {
        double Tw;
        return (CalculateSegmentValueDetailed(exchanger, stream, segment, value, interval, vaporFraction, properties, densities, viscosities, factor, out nuIndex, out fpIndex, out Tw, useForwardCalcs));
    }

    /// <summary>
    /// For each index u from FpCount down to 1, gets the two-phase multiplier, then walks n from
    /// NuCount down until value·factor^1.5 reaches CrNu[n−1]. The outer walk stops once that scaled
    /// value reaches CrossFp[u−1], and fpIndex always ends equal to u. The result then comes from
    /// ReverseCalcs[u], or from ForwardCalcs[n] when useForwardCalcs is set. Example: with FpCount
    /// 2 and a scaled value below CrossFp[1] but at or above CrossFp[0], fpIndex becomes 1 and
    /// ReverseCalcs[1] is used.
    /// </summary>
    internal static double CalculateSegmentValueDetailed(HeatExchanger exchanger, int stream, int segment, double value, TemperatureInterval interval, VaporFraction vaporFraction, IFluid properties,
                               ValueSet<Density> densities, ValueSet<Viscosity> viscosities, double factor, out int nuIndex, out int fpIndex, out double coefficient, bool useForwardCalcs = false)
    {
        fpIndex = exchanger.Segments[stream][segment].FpCount;
        nuIndex = exchanger.Segments[stream][segment].NuCount;
        coefficient = 0;
        // A zero value returns 0, with the indices left at their counts and the coefficient at 0.
        if (value == 0)
        {
            return 0;
        }
        double v = 0;
        int u = exchanger.Segments[stream][segment].FpCount;
        // n and v outlive the loops; if FpCount is 0 the walk never runs, so entry 0 of the chosen
        // table is read.
        int n = 0;
        for (; u >= 1; --u)
        {
            double v1 = HeatCoefficientCalculator.CalculateTwoPhaseMultiplier(vaporFraction, properties, densities, viscosities, factor, exchanger.Segments[stream][segment], exchanger.Geometry, u);
            n = exchanger.Segments[stream][segment].NuCount;
            for (; n >= 1; --n)
            {
                coefficient = HeatCoefficientCalculator.CalculateNusseltFactor(v1, exchanger.Segments[stream][segment], n, u);
                v = value*Math.Pow(coefficient, 3.0/2);
                if (v >= (exchanger.Segments[stream][segment].CrNu[n - 1]))
                {
                    break;
                }
                nuIndex = n - 1;
            }
            if (v >= (exchanger.Segments[stream][segment].CrossFp[u - 1]))
            {
                break;
            }
            fpIndex = u - 1;
        }
        if (!useForwardCalcs)
        {
            ChannelModel.ChannelCalc reverse = exchanger.Segments[stream][segment].ReverseCalcs[u];
            return reverse.Coefficient*Math.Pow(value, -reverse.Position);
        }
        double iF = 1;
        // The nozzle factor applies only when an interval is given and the stream has a nozzle.
        if ((interval != null) && (exchanger.Nozzles[stream] != null))
        {
            iF = exchanger.Nozzles[stream].CombinedFactor(interval);
        }
        ChannelModel.ChannelCalc calc = exchanger.Segments[stream][segment].ForwardCalcs[n];
        return calc.Coefficient*Math.Pow(value, calc.Position)*iF;
    }
}
