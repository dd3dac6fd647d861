/*
 * Computes per-channel flow results for a pair of channel groups, indexed 0 and 1, and stores them
 * in four two-entry arrays: Reynolds numbers, mass flows, mass fluxes and pressure drops.
 * CalculateChannel takes one section's channel counts, cell tables, stream flow and factor from
 * the models and passes them to SolveChannelPair. SolveChannelPair either splits a shared stream
 * so both groups see nearly equal pressure drops, or treats each group on its own. Friction and
 * heat-transfer values come from stepwise power-law tables in ChannelModel, searched by
 * LookupChannelValue, InterpolateChannelValue and ComputeTableValue. Further static helpers give
 * Reynolds and Prandtl numbers and viscosity corrections.
 */
using System;
using System.Text;
using EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing;

using Measurements;

internal sealed class ChannelFlowResult
{
    private double[] reynoldsNumbers;
    private MassFlow[] massFlows;
    private double[] massFluxes;
    private double[] pressureDrops;

    public double[] ReynoldsNumbers {
        get => this.reynoldsNumbers;
        private set => this.reynoldsNumbers = value;
    }

    public MassFlow[] MassFlows {
        get => this.massFlows;
        private set => this.massFlows = value;
    }

    public double[] MassFluxes {
        get => this.massFluxes;
        private set => this.massFluxes = value;
    }

    public double[] PressureDrops {
        get => this.pressureDrops;
        private set => this.pressureDrops = value;
    }

    /// <summary>
    /// Each array starts with two slots, so results can be written by index without further
    /// allocation.
    /// </summary>
    public ChannelFlowResult()
    {
        this.ReynoldsNumbers = new double[2];
        this.MassFlows = new MassFlow[2];
        this.MassFluxes = new double[2];
        this.PressureDrops = new double[2];
    }

    /// <summary>
    /// Reads section i's channel counts from Weights, its cell tables and its stream mass flow, and
    /// passes the section's EffectiveFactor on as the scale applied to pressure drops.
    /// </summary>
    public static ChannelFlowResult CalculateChannel(HeatExchangerModel3 Data, HeatExchangerModel HxCalc, int i, Viscosity Mu, double SF = 1.0)
    {
        double num3;
        int[] nChan;
        IFlow totalFlow;
        ChannelModel[] arrays;
        num3 = Data.Sections[i].EffectiveFactor;
        nChan = Data.Weights[i];
        totalFlow = HxCalc.StreamMassFlows[i];
        arrays = Data.Cells[i];
        return ChannelFlowResult.SolveChannelPair(Data, nChan, totalFlow, arrays, Mu, num3);
    }

    /// <summary>
    /// Index 0 of every input and output array is the first group and index 1 the second, so nChan
    /// and chanCalcs need at least two entries.
    /// </summary>
    public static ChannelFlowResult SolveChannelPair(HeatExchangerModel3 Data, int[] nChan, IFlow totalFlow,
        ChannelModel[] chanCalcs, Viscosity mu, double SF = 1.0)
    {
        double[] reNum = new double[2];
        double[] dPs = new double[2];
        double[] chnFlow = new double[2];
        // By default each group gets the whole stream divided by its own channel count. A group
        // with zero channels gets 0 and is skipped below.
        chnFlow[0] = nChan[0] != 0 ? totalFlow.Convert(MassFlowType.KiloGramsPerSec) / nChan[0] : 0.0;
        chnFlow[1] = nChan[1] != 0 ? totalFlow.Convert(MassFlowType.KiloGramsPerSec) / nChan[1] : 0.0;
        // Reynolds numbers here are 2·flow/(perimeter·viscosity) in SI units. Each branch below
        // also inverts that relation to turn a Reynolds number back into a per-channel flow.
        double TDen = Data.Geometry.Perimeter.Convert(LengthType.Meter);
        double nuM3 = mu.Convert(ViscosityType.PAS);
        // With method 0 and both groups present, the groups share the stream and the split is
        // found by bisection so that their pressure drops match. Otherwise each group is solved on
        // its own.
        if (Data.CalcMethod == 0 && nChan[0] > 0 && nChan[1] > 0)
        {
            double hlf = totalFlow.Convert(MassFlowType.KiloGramsPerSec) / nChan[0];
            double cold = totalFlow.Convert(MassFlowType.KiloGramsPerSec) / nChan[1];
            // Bracket for the second group's Reynolds number: num7 is its value if that group took
            // the whole stream, and num8 = 0 if it took none. For example, 6 kg/s with counts 2
            // and 3 spans from 3 kg/s in each first-group channel down to 2 kg/s in each
            // second-group channel.
            double num7 = 2.0 * cold / (TDen * nuM3);
            double num8 = 0.0;
            double reHot, reCold, flowHot, flowCold, xFac, yField, num10;
            do
            {
                reCold = (num7 + num8) * 0.5;
                // Mass balance: this keeps nChan[0]·flowHot + nChan[1]·flowCold equal to the total
                // stream for every trial value of reCold.
                reHot = 2.0 * hlf / (TDen * nuM3) - reCold * nChan[1] / nChan[0];
                flowHot = reHot * nuM3 * TDen * 0.5;
                flowCold = reCold * nuM3 * TDen * 0.5;
                // Each group's pressure drop is its flow squared times the friction table value at
                // its Reynolds number.
                xFac = MathHelper.Pow(flowHot, 2) * LookupChannelValue(reHot, chanCalcs[0]);
                yField = MathHelper.Pow(flowCold, 2) * LookupChannelValue(reCold, chanCalcs[1]);
                // A larger second-group drop means that group has too much flow, so the upper
                // bound moves down; otherwise the lower bound moves up.
                if (yField > xFac)
                {
                    num7 = reCold;
                }
                else
                {
                    num8 = reCold;
                }
                num10 = Math.Abs((yField / xFac) - 1.0);
            }
            while (num10 >= 0.03);
            reNum[0] = reHot;
            reNum[1] = reCold;
            chnFlow[0] = flowHot;
            chnFlow[1] = flowCold;
            // SF scales only the stored drops after convergence, so it does not affect the flow
            // split.
            dPs[0] = xFac * SF;
            dPs[1] = yField * SF;
        }
        else
        {
            for (int j = 0; j < 2; j++)
            {
                if (nChan[j] > 0)
                {
                    reNum[j] = 2.0 * chnFlow[j] / (TDen * nuM3);
                    dPs[j] = MathHelper.Pow(chnFlow[j], 2) * LookupChannelValue(reNum[j], chanCalcs[j]) * SF;
                }
            }
        }
        ChannelFlowResult HxCalc = new ChannelFlowResult();
        HxCalc.MassFlows[0] = new MassFlow(MassFlowType.KiloGramsPerSec, chnFlow[0]);
        HxCalc.MassFlows[1] = new MassFlow(MassFlowType.KiloGramsPerSec, chnFlow[1]);
        // Mass flux is per-channel flow divided by the geometry's cross-section in m², and both
        // groups use the same area.
        HxCalc.MassFluxes[0] = chnFlow[0] / Data.Geometry.CrossSection.Convert(AreaType.MeterSqrd);
        HxCalc.MassFluxes[1] = chnFlow[1] / Data.Geometry.CrossSection.Convert(AreaType.MeterSqrd);
        HxCalc.PressureDrops[0] = dPs[0];
        HxCalc.PressureDrops[1] = dPs[1];
        HxCalc.ReynoldsNumbers[0] = reNum[0];
        HxCalc.ReynoldsNumbers[1] = reNum[1];
        return HxCalc;
    }

    /// <summary>
    /// Builds a single-stream result in which only index 0 carries the given flow and a Reynolds
    /// number based on HxCalc.Depths[Leg]. Index 1 gets an empty MassFlow and a zero Reynolds
    /// number, and fluxes and drops stay zero.
    /// </summary>
    public static ChannelFlowResult BuildChannelResult(int Leg, MassFlow SCO2Flow, HeatExchangerModel3 HxCalc, Density SCO2Dens, Viscosity Mu)
    {
        VolumeFlow SCO2VolFlow = Flow.ConvertToVolumeFlow(SCO2Flow, SCO2Dens);
        Velocity U = PressureCalculator.ComputeVelocityFromVolumeFlow(Leg, SCO2VolFlow, HxCalc);

        return new ChannelFlowResult()
        {
            MassFlows = new MassFlow[] { SCO2Flow, new MassFlow() },
            MassFluxes = new double[2],
            PressureDrops = new double[2],
            ReynoldsNumbers = new double[]
            {
                ChannelFlowResult.ReynoldsNumber(SCO2Dens, U, HxCalc.Depths[Leg], Mu),
                0.0
            }
        };
    }

    /// <summary>
    /// Computes ρ·U·2·D/μ with every quantity in foot-pound-second units, which keeps the result
    /// dimensionless. The factor 2 applies to the Diam value as passed.
    /// </summary>
    internal static double ReynoldsNumber(Density density, Velocity U, Length Diam, Viscosity Mu)
    {
        return density.Convert(DensityType.LB_FT3) * U.Convert(VelocityType.FeetPerSec) * 2.0 * Diam.Convert(LengthType.Foot) / Mu.Convert(ViscosityType.LB_FT_S);
    }

    /// <summary>
    /// Prandtl number cp·μ/k, with every quantity in SI units.
    /// </summary>
    internal static double PrandtlNumber(SpecificHeat CP, Viscosity Mu, ThermalConductivity k)
    {
        return CP.Convert(SpecificHeatType.J_KGK) * Mu.Convert(ViscosityType.KG_MTS) / k.Convert(ThermalConductivityType.W_MK);
    }

    /// <summary>
    /// Applies ViscosityCorrection to both Reynolds numbers held in BlCalc, using the same
    /// viscosity pair for each.
    /// </summary>
    public static double[] ViscosityCorrections(Viscosity TubeVisc, Viscosity ShellVisc, ChannelFlowResult BlCalc)
    {
        double[] numArray = new double[2];
        numArray[0] = ChannelFlowResult.ViscosityCorrection(TubeVisc, ShellVisc, BlCalc.ReynoldsNumbers[0]);
        numArray[1] = ChannelFlowResult.ViscosityCorrection(TubeVisc, ShellVisc, BlCalc.ReynoldsNumbers[1]);
        return numArray;
    }

    /// <summary>
    /// Works like the other overload but takes the two values directly. Only entries 0 and 1 of
    /// QDist are read.
    /// </summary>
    public static double[] ViscosityCorrections(Viscosity TubeVisc, Viscosity ShellVisc, double[] QDist)
    {
        double[] result;
        double[] numArray = new double[]
        {
            ChannelFlowResult.ViscosityCorrection(TubeVisc, ShellVisc, QDist[0]),
            ChannelFlowResult.ViscosityCorrection(TubeVisc, ShellVisc, QDist[1])
        };
        result = numArray;
        return result;
    }

    /// <summary>
    /// Returns (A3/A2) raised to 1.2/√(QDist+6); for example, QDist = 10 gives an exponent of 1.2/4
    /// = 0.3. Zero or negative QDist returns 0 rather than 1.
    /// </summary>
    public static double ViscosityCorrection(Viscosity A2, Viscosity A3, double QDist)
    {
        double num = A3 / A2;
        if (QDist > 0d)
        {
            return MathHelper.Pow(num, 1.2 / Math.Sqrt(QDist + 6.0));
        }
        else
        {
            return (0.0);
        }
    }

    /// <summary>
    /// Stepwise friction table. Starts at entry FpCount, so the table needs more than FpCount
    /// entries. Below that entry's Gradient it takes the first entry whose successor starts at or
    /// above G. Result is Coefficient·G^(-Position).
    /// </summary>
    internal static double LookupChannelValue(double G, ChannelModel Cal)
    {
        // Entry FpCount is the default and stays in use for any G at or above its Gradient. When G
        // is below it, the search finds a match at or before FpCount, so entries past FpCount are
        // never chosen.
        ChannelModel.ChannelCalc calc = Cal.ReverseCalcs[Cal.FpCount];
        if (G < calc.Gradient)
        {
            for (int h = 0; h < Cal.ReverseCalcs.Length - 1; h++)
            {
                if (G <= Cal.ReverseCalcs[h + 1].Gradient)
                {
                    calc = Cal.ReverseCalcs[h];
                    break;
                }
            }
        }
        // The exponent is negated, so a positive Position makes the value fall as G rises.
        return calc.Coefficient * MathHelper.Pow(G, -calc.Position);
    }

    /// <summary>
    /// Heat-transfer counterpart of LookupChannelValue: it runs the same search over ForwardCalcs
    /// starting at entry NuCount, but applies the exponent as given. The result is scaled by
    /// areaData's factor only when both optional arguments are supplied.
    /// </summary>
    internal static double InterpolateChannelValue(double G, ChannelModel Cal, TemperatureInterval tempUnitRangeAdj = null, LossFactors areaData = null)
    {
        ChannelModel.ChannelCalc channelCalc = Cal.ForwardCalcs[Cal.NuCount];
        if (G < channelCalc.Gradient)
        {
            for (int i = 0; i < Cal.ForwardCalcs.Length - 1; i++)
            {
                if (G <= Cal.ForwardCalcs[i + 1].Gradient)
                {
                    channelCalc = Cal.ForwardCalcs[i];
                    break;
                }
            }
        }
        double multiplier = 1d;
        if (tempUnitRangeAdj != null && areaData != null)
        {
            multiplier = areaData.ComputeFactor(tempUnitRangeAdj);
        }
        return channelCalc.Coefficient * MathHelper.Pow(G, channelCalc.Position) * multiplier;
    }

    internal static double ComputeTableValue(HeatExchangerModel3 Data, int section, int cell, double reynolds, TemperatureInterval tempRange,
        VaporFraction quality, IFluid fluid, ValueSet<Density> densities, ValueSet<Viscosity> viscosities, double flowValue,
        out int nusseltIndex, out int fpIndex, bool useNusselt = false)
    {
        // Discards the ratio output of the full overload.
        double ratio;
        return ChannelFlowResult.ComputeTableValue(Data, section, cell, reynolds, tempRange, quality, fluid, densities, viscosities, flowValue,
            out nusseltIndex, out fpIndex, out ratio, useNusselt);
    }

    internal static double ComputeTableValue(HeatExchangerModel3 Data, int section, int cell, double reynolds, TemperatureInterval tempRange,
        VaporFraction quality, IFluid fluid, ValueSet<Density> densities, ValueSet<Viscosity> viscosities, double flowValue,
        out int nusseltIndex, out int fpIndex, out double ratio, bool useNusselt = false)
    {
        // Searches friction entries t and Nusselt entries w downward from FpCount and NuCount. The
        // out indices report where the search stopped.
        ChannelModel channel = Data.Cells[section][cell];
        int t = 0;
        int w = 0;
        fpIndex = channel.FpCount;
        nusseltIndex = channel.NuCount;
        ratio = 0.0;
        // A zero Reynolds number returns at once, leaving the indices at FpCount and NuCount and
        // the ratio at 0.
        if (reynolds == 0.0)
        {
            return 0.0;
        }
        double crossValue = 0.0;
        for (t = channel.FpCount; t >= 1; t--)
        {
            // The two-phase multiplier depends on friction entry t, so it is recomputed once per
            // outer step before the Nusselt search.
            double coefficient = HeatCoefficientCalculator.CalculateTwoPhaseMultiplier(quality, fluid, densities, viscosities, flowValue, channel, Data.Geometry, t);
            for (w = channel.NuCount; w >= 1; w--)
            {
                ratio = HeatCoefficientCalculator.CalculateNusseltFactor(coefficient, channel, w, t);
                // crossValue = Re·ratio^1.5 is compared with each entry's threshold in CrNu. The
                // inner loop stops at the first w whose threshold it reaches; otherwise it records
                // w−1 and steps down.
                crossValue = reynolds * MathHelper.Pow(ratio, 1.5);
                if (crossValue >= channel.CrNu[w - 1])
                {
                    break;
                }
                nusseltIndex = w - 1;
            }
            // The outer test compares crossValue from the last inner evaluation with CrossFp[t−1].
            // If no threshold is reached, t ends at 0 and entry 0 is used.
            if (crossValue >= channel.CrossFp[t - 1])
            {
                break;
            }
            fpIndex = t - 1;
        }
        if (useNusselt)
        {
            double multiplier = 1.0;
            if (tempRange != null && Data.Sections[section] != null)
            {
                multiplier = Data.Sections[section].ComputeFactor(tempRange);
            }
            // The Nusselt result uses entry w as the last inner pass left it, with the exponent
            // applied as given and an optional section temperature factor.
            ChannelModel.ChannelCalc nusselt = channel.ForwardCalcs[w];
            return nusselt.Coefficient * MathHelper.Pow(reynolds, nusselt.Position) * multiplier;
        }
        // The friction result uses entry t with a negated exponent, as in LookupChannelValue.
        ChannelModel.ChannelCalc friction = channel.ReverseCalcs[t];
        return friction.Coefficient * MathHelper.Pow(reynolds, -friction.Position);
    }
}
