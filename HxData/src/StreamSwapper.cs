/*
 * Rates an exchanger that has a multiplier as a chain of single units solved one after another.
 * Calculate gives each unit a cloned model with its share of the duty and its known end states,
 * then runs ExchangerCalculator on it. SwapEnds passes the solved ends on to the next unit. The
 * per-unit answers are then combined into one ExchangerResult, summing some quantities and copying
 * others from the first unit.
 */
using System;
using System.Collections.Generic;
using Common;
using Measurements;

internal static class StreamSwapper
{
    /// <summary>
    /// Keeps the end the next unit shares with this one and leaves the other as a new default for
    /// that unit to solve. With fromOutlet the solved outlet becomes the next inlet; otherwise the
    /// solved inlet becomes the next outlet.
    /// </summary>
    private static void SwapEnds(bool fromOutlet, ref InOut<Temperature> temperatures, ref InOut<VaporFraction> vaporFractions)
    {
        Temperature temp;
        VaporFraction vf;
        if (fromOutlet)
        {
            temp = temperatures.Outlet;
            vf = vaporFractions.Outlet;
        }
        else
        {
            temp = temperatures.Inlet;
            vf = vaporFractions.Inlet;
        }
        if (fromOutlet)
        {
            temperatures = new InOut<Temperature>(temp, new Temperature());
            vaporFractions = new InOut<VaporFraction>(vf, new VaporFraction());
        }
        else
        {
            temperatures = new InOut<Temperature>(new Temperature(), temp);
            vaporFractions = new InOut<VaporFraction>(new VaporFraction(), vf);
        }
    }
    /// <summary>
    /// Reads duty from a unit's input model, not from its calculated result.
    /// </summary>
    private static HeatUnit GetDuty(Answer answer)
    {
        return answer.Input.Duty;
    }

    /// <summary>
    /// Rates a multiplied exchanger as its units in series, each carrying an equal share of the
    /// duty. A side that runs along the chain enters each unit where it left the one before; in
    /// counter-current flow the other side runs back, so it leaves each unit where it entered the
    /// one before, starting from the model's outlet. Required areas, pressure drops and duties add
    /// up over the units.
    /// </summary>
    internal static Calculation Calculate(HeatExchanger exchanger, HeatExchangerModel model, Func<bool> isCancelled)
    {
        // Every unit is rated on this one single-unit copy.
        HeatExchanger unitExchanger = exchanger.Clone();
        unitExchanger.Multiplier = 1;
        // Example: 300 kW over a multiplier of 3 gives 100 kW per unit.
        HeatUnit unitDuty = model.Duty / exchanger.Multiplier;
        // Side 0 always runs along the chain; side 1 does too unless the flow is counter-current.
        bool[] alongChain = { true, model.FlowDirection != FlowDirectionFluid.CounterCurrent };
        InOut<Temperature>[] temperatures = new InOut<Temperature>[2];
        InOut<VaporFraction>[] vaporFractions = new InOut<VaporFraction>[2];
        for (int side = 0; side < 2; side++)
        {
            // The first unit knows a side's inlet when it runs along the chain, else its outlet.
            temperatures[side] = alongChain[side]
                ? new InOut<Temperature>(model.TemperatureStates[side].Inlet, new Temperature())
                : new InOut<Temperature>(new Temperature(), model.TemperatureStates[side].Outlet);
            vaporFractions[side] = alongChain[side]
                ? new InOut<VaporFraction>(model.VaporQualities[side].Inlet, new VaporFraction())
                : new InOut<VaporFraction>(new VaporFraction(), model.VaporQualities[side].Outlet);
        }

        List<Answer> answers = new List<Answer>();
        for (int index = 0; index < exchanger.Multiplier; index++)
        {
            HeatExchangerModel unitModel = model.Clone();
            // Clones the arrays so the unit model does not share the working arrays that are
            // overwritten below.
            unitModel.TemperatureStates = (InOut<Temperature>[])temperatures.Clone();
            unitModel.VaporQualities = (InOut<VaporFraction>[])vaporFractions.Clone();
            // unitModel is passed by ref, so the ends read back after the calculation come from
            // whatever model PrepareUnit leaves there.
            ExchangerSegment2.PrepareUnit(ref unitModel, unitDuty);
            Answer answer = new Answer();
            answer.Input = unitModel;
            answer.Output = unitExchanger;
            answer.Config = ExchangerCalculator.CalculateFromHeatUnits(ExchangerSegment2.BuildHeatUnits(unitModel, true), unitExchanger, unitModel, isCancelled, null);
            answers.Add(answer);
            for (int side = 0; side < 2; side++)
            {
                // Takes the unit's solved states; SwapEnds then keeps only the end the next unit
                // shares.
                temperatures[side] = unitModel.TemperatureStates[side];
                vaporFractions[side] = unitModel.VaporQualities[side];
                SwapEnds(alongChain[side], ref temperatures[side], ref vaporFractions[side]);
            }
        }

        ExchangerResult result = new ExchangerResult();
        // Each unit's Config must be an ExchangerResult for this cast to succeed.
        result.Area = Measurement.Sum<Answer, Area>(answers, a => ((ExchangerResult)a.Config).Area);
        result.Duty = Measurement.Sum<Answer, HeatUnit>(answers, GetDuty);
        // End states for the whole chain come from the original model, not from the last unit.
        result.Temperatures = model.TemperatureStates;
        result.VaporQualities = model.VaporQualities;
        // Each unit's mean difference counts by its share of the duty.
        result.MeanTemperatureDifference = Measurement.Sum<Answer, TemperatureInterval>(answers, a => a.Config.MeanTemperatureDifference * (GetDuty(a) / result.Duty));
        // Film coefficients, velocities and similar values are taken from the first unit only.
        Calculation first = answers[0].Config;
        result.Effectiveness = first.Effectiveness;
        result.FlowFactor = first.FlowFactor;
        result.FilmCoefficients = first.FilmCoefficients;
        result.HeatTransferFactors = first.HeatTransferFactors;
        result.ReynoldsNumbers = first.ReynoldsNumbers;
        result.Viscosities = first.Viscosities;
        result.WallTemperatures = first.WallTemperatures;
        result.ChannelVelocities = first.ChannelVelocities;
        result.InletVelocities = first.InletVelocities;
        result.OutletVelocities = first.OutletVelocities;
        result.NozzleVelocities = first.NozzleVelocities;
        result.PortVelocities = first.PortVelocities;
        result.PortPressureDrops = first.PortPressureDrops;
        result.NozzlePressureDrops = first.NozzlePressureDrops;
        // Fresh arrays, so the sums do not write into the first unit's arrays.
        result.ChannelPressureDrops = new Pressure[2];
        result.PressureDrops = new Pressure[2];
        for (int side = 0; side < 2; side++)
        {
            result.ChannelPressureDrops[side] = Measurement.Sum<Answer, Pressure>(answers, a => a.Config.ChannelPressureDrops[side]);
            result.PressureDrops[side] = Measurement.Sum<Answer, Pressure>(answers, a => a.Config.PressureDrops[side]);
        }
        // Coefficients are set from the original multiplied exchanger and model.
        ExchangerCalculator.SetCoefficients(result, exchanger, model);
        return result;
    }
}
