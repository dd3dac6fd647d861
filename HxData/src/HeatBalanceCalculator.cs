/*
 * Solves single-stream heat balances for a heat exchanger: it finds an outlet temperature from a
 * heat duty, a mass flow from a duty and two temperatures, or a duty from a flow and two
 * temperatures. Each method reads vapor quality, specific heat and, when it needs one, density
 * from the fluid at the mean stream temperature. Steam flagged by IsFluidHackSteam is handled as a
 * per-pound heat value with no temperature difference.
 */
using System;
using Fluids;
using Measurements;


using HeatBalance.Exceptions;

public static class HeatBalanceCalculator
{
    public static Temperature CalculateOutletTemperature(IFluid fluid, Temperature tempolds, HeatUnit heat, IFlow flow, bool isHotFinal, bool isFluidHot, VaporFraction a_vaporFraction = null)
    {
        Temperature savedtemp;
        MassFlow massflow;
        int num;
        IHeat specificHeat;
        Temperature tempolds2;
        int attempts;

        num = 1;
        if (a_vaporFraction == null)
        {
            a_vaporFraction = fluid.GetVaporQuality(tempolds);
        }

        // The sign is -1 when isHotFinal and isFluidHot differ, and +1 when they agree.
        if ((isHotFinal && !isFluidHot) || (!isHotFinal && isFluidHot))
        {
            num = -1;
        }

        specificHeat = fluid.GetSpecificHeat(tempolds, a_vaporFraction).Tertiary;

        // Density is read lazily, so it is only used when Flow.ConvertToMassFlow needs it to turn
        // a volume flow into mass.
        Func<Density> density_1 = delegate()
            {
                return fluid.GetDensity(tempolds, a_vaporFraction).Tertiary;
            };
        tempolds2 = tempolds.Clone();
        attempts = 0;

        while (true)
        {
            Temperature averageTemp;
            VaporFraction vaporFraction;

            savedtemp = tempolds2.Clone();
            // Mass flow is recomputed on every pass because density changes with the mean
            // temperature.
            massflow = Flow.ConvertToMassFlow(flow, density_1);

            // With an inlet of 20 °C, 100 kW, 2 kg/s and 4.18 kJ/kg°C, the outlet is 20 + 100 / (2
            // × 4.18) ≈ 31.96 °C.
            tempolds2 = new Temperature(
                TemperatureType.Celsius,
                tempolds.Convert(TemperatureType.Celsius) + num * (heat.Convert(HeatUnitType.KiloWatts) / (massflow.Convert(MassFlowType.KiloGramsPerSec) * specificHeat.Convert(SpecificHeatType.KJ_KGC))));

            tempolds2 = Fluid.SetTemperatureInRange(fluid as Fluid, tempolds2);

            // Fluid properties for the next pass are taken at the inlet–outlet mean, which makes
            // this a fixed-point iteration.
            averageTemp = (tempolds + tempolds2) / 2;

            vaporFraction = fluid.GetVaporQuality(averageTemp);
            specificHeat = fluid.GetSpecificHeat(averageTemp, vaporFraction).Tertiary;
            density_1 = delegate()
                {
                    return fluid.GetDensity(averageTemp, vaporFraction).Tertiary;
                };

            attempts++;

            // After 100 passes the latest estimate is returned even if it has not converged.
            if (attempts >= 100)
            {
                return tempolds2;
            }

            // The loop converges once successive outlet estimates differ by at most 0.01 °F.
            if (Math.Abs(savedtemp.Convert(TemperatureType.Fahrenheit) - tempolds2.Convert(TemperatureType.Fahrenheit)) <= 0.01)
            {
                return tempolds2;
            }
        }
    }

    public static IFlow CalculateMassFlow(IFluid fluid, HeatUnit HEAT, Temperature tempbref, Temperature tempolds)
    {
        VaporFraction vaporFraction;
        IHeat specificHeat;
        Temperature average = (tempbref + tempolds) / 2;

        vaporFraction = fluid.GetVaporQuality(average);
        specificHeat = fluid.GetSpecificHeat(average, vaporFraction).Tertiary;

        if ((fluid as Fluid).IsFluidHackSteam)
        {
            // For steam, the value is converted as latent heat, so the flow is the duty divided by
            // BTU per pound.
            return new MassFlow(MassFlowType.PoundsPerHour, HEAT.Convert(HeatUnitType.BTU) / specificHeat.Convert(LatentHeatType.BT_LB));
        }
        else
        {
            // The flow is the duty divided by specific heat times the absolute temperature rise in
            // °F.
            return
                new MassFlow(
                    MassFlowType.PoundsPerHour,
                    HEAT.Convert(HeatUnitType.BTU) / (specificHeat.Convert(SpecificHeatType.BT_LBF) * (Math.Abs(tempolds.Convert(TemperatureType.Fahrenheit) - tempbref.Convert(TemperatureType.Fahrenheit))))
                );
        }
    }

    public static HeatUnit CalculateHeatDuty(IFluid fluid, IFlow flow, Temperature temp1, Temperature temp2)
    {
        MassFlow massFlow;
        Temperature averagetemp = new Temperature(TemperatureType.Celsius, ((temp1.Convert(TemperatureType.Celsius) + temp2.Convert(TemperatureType.Celsius)) / 2));
        VaporFraction vaporFraction = fluid.GetVaporQuality(averagetemp);
        IHeat specificHeat = fluid.GetSpecificHeat(averagetemp, vaporFraction).Tertiary;

        if (fluid.IsFluidHackSteam)
        {
            if (flow is VolumeFlow)
            {
                throw new HeatBalanceException(Messages.HotInvalidFlowRate, HeatBalanceExceptionReason.HotInvalidFlowRate);
            }
            // For steam, the duty is the flow in lb/h times the heat value, with no temperature
            // term.
            return new HeatUnit(HeatUnitType.BTU, flow.Convert(MassFlowType.PoundsPerHour) * specificHeat.Convert(SpecificHeatType.BT_LBF));
        }
        massFlow = flow as MassFlow;
        if (massFlow == null)
        {
            massFlow = Flow.ConvertToMassFlow(flow, (() => fluid.GetDensity(averagetemp, vaporFraction).Tertiary));
        }
        // For example, 1000 lb/h × 1 BTU/lb°F × 50 °F gives 50,000 BTU.
        return new HeatUnit(HeatUnitType.BTU, massFlow.Convert(MassFlowType.PoundsPerHour) * specificHeat.Convert(SpecificHeatType.BT_LBF) * (Math.Abs(temp2.Convert(TemperatureType.Fahrenheit) - temp1.Convert(TemperatureType.Fahrenheit))));
    }
}
