/*
 * Computes a heat duty and a nine-point temperature profile for a two-stream exchanger whose A and
 * B stream temperatures are given. The Curve and Calculate arguments choose which stream is
 * solved. Both methods turn the Curve side into an index into two-element arrays and derive a log
 * mean temperature difference, which sets the temperature used for fluid property lookups. The
 * sensible method gets duty from a volume, density, specific heat and temperature change spread
 * over a time span. The two-phase method gets it from a mass, then lets
 * HeatExchangerBalance.UpdatePhaseState adjust each side in turn, the other side first. Results
 * leave only through the ref Energy and ref TemperatureProfile arguments.
 */
using System;
using System.Text;
using Common;
using Measurements;
using HeatXfr;
using Equipment;
using HxUtil;
using Fluids;
using HeatBalance.Exceptions;

/// <summary>
/// The class has no fields; each call works only on its arguments and writes its results into the
/// ref parameters.
/// </summary>
public static class HeatExchangerCalculator
{
    public static void CalculateSensibleExchange(
        IFluid AFluid,
        IFluid BFluid,
        Temperature AInTemp,
        Temperature AOutTemp,
        Temperature BInTemp,
        Temperature BOutTemp,
        IFlow AFlow,
        IFlow BFlow,
        HeatExchangerSide Calculate,
        HeatExchangerSide Curve,
        Time time,
        Volume FlowArea,
        ref Energy Q,
        ref TemperatureProfile CalculatorInfo)
    {
        // Curve is cast directly to an index into the two-element inoutTemps array, so the Shell
        // and Tube values must be 0 and 1; OtherSide is the remaining index.
        int CurveSide = (int)Curve;
        int OtherSide = (int)(Curve == HeatExchangerSide.Shell ? HeatExchangerSide.Tube : HeatExchangerSide.Shell);

        IFluid CalcFluid = (Curve == HeatExchangerSide.Shell ? AFluid.Clone() : BFluid.Clone());
        IFluid CurveFluid = (Curve == HeatExchangerSide.Shell ? BFluid.Clone() : AFluid.Clone());

        IFlow CalcSideFlow = (Curve == HeatExchangerSide.Shell ? AFlow : BFlow);
        IFlow CurveSideFlow = (Curve == HeatExchangerSide.Shell ? BFlow : AFlow);

        InOut<Temperature>[] inoutTemps = new InOut<Temperature>[2] { new InOut<Temperature>(AInTemp, AOutTemp), new InOut<Temperature>(BInTemp, BOutTemp) };

        // An open inlet becomes 0 °C and an open outlet falls back to its inlet, so a side whose
        // outlet is not given has zero temperature change.
        Temperature ATempIn = (!inoutTemps[CurveSide].Inlet.IsValueOpen ? inoutTemps[CurveSide].Inlet.Clone() : new Temperature(TemperatureType.Celsius, 0));
        Temperature ATempOut = (!inoutTemps[CurveSide].Outlet.IsValueOpen ? inoutTemps[CurveSide].Outlet.Clone() : ATempIn.Clone());

        Temperature BTempIn = (!inoutTemps[OtherSide].Inlet.IsValueOpen ? inoutTemps[OtherSide].Inlet.Clone() : new Temperature(TemperatureType.Celsius, 0));
        Temperature BTempOut = (!inoutTemps[OtherSide].Outlet.IsValueOpen ? inoutTemps[OtherSide].Outlet.Clone() : BTempIn.Clone());

        // With only two sides, Point6 and Point7 always get the inlet and outlet of the side named
        // by Calculate, and Point8 and Point9 get the other side.
        CalculatorInfo.Point6 = (Curve == Calculate ? ATempIn.Clone() : BTempIn.Clone());
        CalculatorInfo.Point7 = (Curve == Calculate ? ATempOut.Clone() : BTempOut.Clone());
        CalculatorInfo.Point8 = (Curve == Calculate ? BTempIn.Clone() : ATempIn.Clone());
        CalculatorInfo.Point9 = (Curve == Calculate ? BTempOut.Clone() : ATempOut.Clone());

        Temperature CInTemp, COutTemp, CurveInTemp, CurveOutTemp;
        // In both branches the C temperatures belong to the Calculate side and the Curve
        // temperatures to the other one.
        if (Curve == Calculate)
        {
            CInTemp = ATempIn;
            COutTemp = ATempOut;
            CurveInTemp = BTempIn;
            CurveOutTemp = BTempOut;
        }
        else
        {
            CInTemp = BTempIn;
            COutTemp = BTempOut;
            CurveInTemp = ATempIn;
            CurveOutTemp = ATempOut;
        }

        Time ThisTime = time.Clone();

        bool keepWorks = true;
        VaporFraction newVaporFraction = new VaporFraction();

        // log mean temperature difference
        TemperatureInterval DeltaT1 = CInTemp - CurveInTemp;
        // DeltaT1 keeps its sign while DeltaT2 is always positive, and DeltaT2 always uses the
        // Curve-index outlet against the other inlet, whatever Calculate is. Example: DeltaT1 40
        // and DeltaT2 20 give LMTD = 20 / ln 2 ≈ 28.85 °C.
        TemperatureInterval DeltaT2 = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs((ATempOut - BTempIn).Convert(TemperatureIntervalType.Celsius)));
        TemperatureInterval LMTD = (DeltaT1 - DeltaT2) / Math.Log(DeltaT1.Convert(TemperatureIntervalType.Celsius) / DeltaT2.Convert(TemperatureIntervalType.Celsius));

        // The property temperature is offset from the other-index inlet, upward when Curve equals
        // Calculate and downward otherwise.
        Temperature LMTDTemp = (Curve == Calculate ? BTempIn + LMTD : BTempIn - LMTD);

        double flowVolume = FlowArea.Convert(VolumeType.CubicMeters);
        double calcDensity = CalcFluid.GetDensity(LMTDTemp, newVaporFraction).value.Convert(DensityType.KG_MT3);
        double calcSpcHeat = CalcFluid.GetSpecificHeat(LMTDTemp, newVaporFraction).value.Convert(SpecificHeatType.KJ_KGC);
        double calcDeltaT = Math.Abs((ATempIn - ATempOut).Convert(TemperatureIntervalType.Celsius));
        double seconds = ThisTime.Convert(TimeType.Second);

        // Units give kJ/s, which is kW. Example: 0.5 m³ × 1000 kg/m³ × 4.18 kJ/kg°C × 10 °C over
        // 3600 s ≈ 5.81 kW. Here calcDeltaT comes from the Curve-index inlet and outlet.
        HeatUnit heatRate = new HeatUnit(HeatUnitType.KiloWatts, flowVolume * calcDensity * calcSpcHeat * calcDeltaT / seconds);

        // The side flow is turned into kg/s using the density at LMTDTemp, the same density used
        // for heatRate.
        MassFlow calcMassFlow = new MassFlow(
            MassFlowType.KiloGramsPerSec,
            CalcSideFlow.Convert(MassFlowType.KiloGramsPerSec, CalcFluid.GetDensity(LMTDTemp, newVaporFraction).value));

        double calcTempIn = LMTDTemp.Convert(TemperatureType.Celsius);
        double heatKW = heatRate.Convert(HeatUnitType.KiloWatts);
        double calcMass = calcMassFlow.Convert(MassFlowType.KiloGramsPerSec);

        // With 5.81 kW, 0.5 kg/s and 4.18 kJ/kg°C, the step is 5.81 / 2.09 ≈ 2.78 °C. It is a drop
        // from LMTDTemp when Curve equals Calculate and a rise otherwise.
        double calcTempOut = (Curve == Calculate
            ? calcTempIn - heatKW / (calcMass * calcSpcHeat)
            : calcTempIn + heatKW / (calcMass * calcSpcHeat));

        double tempSpan = Math.Abs(calcTempIn - calcTempOut);

        // If the result crosses the other-index inlet, the outlet is pinned to the Curve-index
        // outlet and the inlet is moved so the span computed above is kept.
        if (Curve != Calculate && calcTempOut > BTempIn.Convert(TemperatureType.Celsius))
        {
            calcTempOut = ATempOut.Convert(TemperatureType.Celsius);
            calcTempIn = calcTempOut - tempSpan;
        }
        else if (Curve == Calculate && calcTempOut < BTempIn.Convert(TemperatureType.Celsius))
        {
            calcTempOut = ATempOut.Convert(TemperatureType.Celsius);
            calcTempIn = calcTempOut + tempSpan;
        }

        // Both branches average the other-index inlet and outlet, and Point4 below is that same
        // inlet in either case.
        Temperature MCOMean = (Curve == Calculate
            ? (CurveInTemp + CurveOutTemp) / 2d
            : (CInTemp + COutTemp) / 2d);

        CalculatorInfo.Point4 = (Curve == Calculate ? CurveInTemp.Clone() : CInTemp.Clone());

        MassFlow massFlow = new MassFlow(
            MassFlowType.KiloGramsPerSec,
            CurveSideFlow.Convert(MassFlowType.KiloGramsPerSec, CurveFluid.GetDensity(MCOMean, newVaporFraction).value));

        // The direct cast assumes CurveFluid is a Fluid; any other IFluid makes the cast null and
        // the property access throws.
        if ((CurveFluid as Fluid).IsFluidHackSteam)
        {
            CalculatorInfo.Point5 = CalculatorInfo.Point4.Clone(); // steam is based off of Delta TLM
        }
        else
        {
            // Each pass feeds Point5 back in as the outlet and stops once they agree within 0.0001
            // °C, or at once when Point5 is NaN (equal temperature differences make the LMTD 0/0).
            do
            {
                // Nothing in the loop body changes Point4, massFlow or MCOMean. Only CurveOutTemp,
                // which is used only by the stop test, is replaced between passes.
                double CTempsIn = CalculatorInfo.Point4.Convert(TemperatureType.Celsius);
                double CMassFlow = massFlow.Convert(MassFlowType.KiloGramsPerSec);
                double CSpcHeat = CurveFluid.GetSpecificHeat(MCOMean, newVaporFraction).value.Convert(SpecificHeatType.KJ_KGC);

                CalculatorInfo.Point5 = (Curve == Calculate
                    ? new Temperature(TemperatureType.Celsius, CTempsIn + heatKW / (CMassFlow * CSpcHeat))
                    : new Temperature(TemperatureType.Celsius, CTempsIn - heatKW / (CMassFlow * CSpcHeat)));

                if (double.IsNaN(CalculatorInfo.Point5.Convert(TemperatureType.Celsius)) || Math.Abs(CurveOutTemp.Convert(TemperatureType.Celsius) - CalculatorInfo.Point5.Convert(TemperatureType.Celsius)) < 0.0001)
                {
                    keepWorks = false;
                }
                else
                {
                    CurveOutTemp = CalculatorInfo.Point5.Clone();
                }
            }
            while (keepWorks);
        }

        // kW × s gives kJ. Example: 5.81 kW over 3600 s ≈ 20,900 kJ.
        Q = new Energy(EnergyType.KJOU, heatRate.Convert(HeatUnitType.KiloWatts) * ThisTime.Convert(TimeType.Second));

        // Point2 and Point3 take the possibly shifted values from the crossing check. Point1 is
        // the other-index inlet object itself, not a clone.
        CalculatorInfo.Point2 = new Temperature(TemperatureType.Celsius, calcTempIn);
        CalculatorInfo.Point3 = new Temperature(TemperatureType.Celsius, calcTempOut);
        CalculatorInfo.Point1 = BTempIn;
    }

    public static void CalculateTwoPhaseExchange(
        IFluid AFluid,
        IFluid BFluid,
        Temperature AInTemp,
        Temperature AOutTemp,
        Temperature BInTemp,
        Temperature BOutTemp,
        Measurements.VaporFraction AInVaporFraction,
        Measurements.VaporFraction AOutVaporFraction,
        Measurements.VaporFraction BInVaporFraction,
        Measurements.VaporFraction BOutVaporFraction,
        IFlow MassFlow,
        HeatExchangerSide Calculate,
        HeatExchangerSide Curve,
        Time time,
        Volume FlowArea,
        Mass massRate,
        ref Energy Q,
        ref TemperatureProfile CalculatorInfo)
    {
        // fluids shares its indexing with inoutTemps and inoutVaporFractions, so the Curve index
        // selects matching fluid, temperatures and vapor fractions.
        IFluid[] fluids = new IFluid[] { AFluid, BFluid };

        InOut<Temperature>[] inoutTemps = new InOut<Temperature>[2] { new InOut<Temperature>(AInTemp, AOutTemp), new InOut<Temperature>(BInTemp, BOutTemp) };
        InOut<VaporFraction>[] inoutVaporFractions = new InOut<VaporFraction>[2] { new InOut<VaporFraction>(AInVaporFraction, AOutVaporFraction), new InOut<VaporFraction>(BInVaporFraction, BOutVaporFraction) };

        int Calc = (int)Curve;

        int OtherSide = (int)(Curve == HeatExchangerSide.Shell ? HeatExchangerSide.Tube : HeatExchangerSide.Shell);

        // With no mass given, it is taken as FlowArea × density at the Curve-index inlet
        // temperature and vapor fraction. Example: 0.1 m³ × 1000 kg/m³ = 100 kg.
        if (massRate == null)
        {
            massRate = new Mass(MassType.KiloGrams, FlowArea.Convert(VolumeType.CubicMeters) * fluids[Calc].GetDensity(inoutTemps[Calc].Inlet, inoutVaporFractions[Calc].Inlet).value.Convert(DensityType.KG_MT3));
        }

        // The flag is true only when a flow object is given and its value is not open. It is
        // passed by ref to both UpdatePhaseState calls.
        bool vaporFractionKeepingMe = MassFlow != null && !MassFlow.IsValueOpen;
        TemperatureInterval ATLMTD, BTLMTD, LMTD;

        // Both differences are taken against the other-index inlet and made positive. Equal values
        // make the LMTD 0/0.
        ATLMTD = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs((inoutTemps[Calc].Inlet - inoutTemps[OtherSide].Inlet).Convert(TemperatureIntervalType.Celsius)));
        BTLMTD = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs((inoutTemps[Calc].Outlet - inoutTemps[OtherSide].Inlet).Convert(TemperatureIntervalType.Celsius)));

        LMTD = (ATLMTD - BTLMTD) / Math.Log(ATLMTD / BTLMTD);

        Temperature C_Inlet = (Calculate == Curve
                             ? new Temperature(TemperatureType.Celsius, inoutTemps[OtherSide].Inlet.Convert(TemperatureType.Celsius) + LMTD.Convert(TemperatureIntervalType.Celsius))
                             : new Temperature(TemperatureType.Celsius, inoutTemps[OtherSide].Inlet.Convert(TemperatureType.Celsius) - LMTD.Convert(TemperatureIntervalType.Celsius)));

        // Example: 100 kg × 4.18 kJ/kgK × 10 °C = 4180 kJ. The specific heat is read at C_Inlet
        // with the vapor quality the fluid reports there.
        Q = new Energy(EnergyType.KJOU,
            massRate.Convert(MassType.KiloGrams) *
            fluids[Calc].GetSpecificHeat(C_Inlet, fluids[Calc].GetVaporQuality(C_Inlet)).value.Convert(SpecificHeatType.KJ_KGK) *
            Math.Abs((inoutTemps[Calc].Inlet - inoutTemps[Calc].Outlet).Convert(TemperatureIntervalType.Celsius)));

        // Spreading the duty over the time span gives a rate. Example: 4180 kJ over 3600 s ≈ 1.16
        // kW.
        HeatUnit qMult = new HeatUnit(HeatUnitType.KiloWatts, Q.Convert(EnergyType.KJOU) / time.Convert(TimeType.Second));

        // Each k flag marks a value that is given and not open, so that UpdatePhaseState can tell
        // fixed values from ones it may set.
        VaporFraction keepVFIn = inoutVaporFractions[OtherSide].Inlet;
        bool kVFIn = keepVFIn != null && !keepVFIn.IsValueOpen;

        Temperature keepTIn = inoutTemps[OtherSide].Inlet ?? inoutTemps[OtherSide].Inlet;
        bool kTIn = keepTIn != null && !keepTIn.IsValueOpen;

        VaporFraction keepVFOut = inoutVaporFractions[OtherSide].Outlet;
        bool kVFOut = keepVFOut != null && !keepVFOut.IsValueOpen;

        Temperature keepTOut = inoutTemps[OtherSide].Outlet ?? inoutTemps[OtherSide].Outlet;
        bool kTOut = keepTOut != null && !keepTOut.IsValueOpen;

        // The other side is updated first, with the direction flag true when Calculate differs
        // from Curve. MassFlow is passed by ref, so the second call sees any change this one
        // makes.
        HeatExchangerBalance.UpdatePhaseState(
            fluids[OtherSide],
            Calculate != Curve,
            qMult,
            ref keepVFIn,
            ref keepVFOut,
            ref MassFlow,
            ref keepTIn,
            ref keepTOut,
            ref kVFIn,
            ref kVFOut,
            ref vaporFractionKeepingMe,
            ref kTIn,
            ref kTOut);

        // The solved side starts with a new outlet Temperature, and C_Inlet is passed as its
        // inlet, so UpdatePhaseState may replace C_Inlet before the profile is filled.
        Temperature keepTOutThis = new Temperature();
        bool kTOutThis = keepTOutThis != null && !keepTOutThis.IsValueOpen;
        bool kTInThis = C_Inlet != null && !C_Inlet.IsValueOpen;

        VaporFraction keepVFInThis = inoutVaporFractions[Calc].Inlet;
        bool kVFInThis = keepVFInThis != null && !keepVFInThis.IsValueOpen;

        VaporFraction keepVFOutThis = inoutVaporFractions[Calc].Outlet;
        bool kVFOutThis = keepVFOutThis != null && !keepVFOutThis.IsValueOpen;

        HeatExchangerBalance.UpdatePhaseState(
            fluids[Calc],
            Calculate == Curve,
            qMult,
            ref keepVFInThis,
            ref keepVFOutThis,
            ref MassFlow,
            ref C_Inlet,
            ref keepTOutThis,
            ref kVFInThis,
            ref kVFOutThis,
            ref vaporFractionKeepingMe,
            ref kTInThis,
            ref kTOutThis);

        // The other side's entry is replaced with the temperatures UpdatePhaseState returned. That
        // is why the span below and Points 1, 4–9 use the updated values.
        inoutTemps[OtherSide] = new InOut<Temperature>(keepTIn, keepTOut);

        TemperatureInterval CTempLMTD = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs(inoutTemps[OtherSide].Inlet.Convert(TemperatureType.Celsius) - inoutTemps[OtherSide].Outlet.Convert(TemperatureType.Celsius)));

        CalculatorInfo.Point2 = C_Inlet.Clone();
        // Point3 is C_Inlet moved by the other side's span: down when Curve equals Calculate and
        // up otherwise.
        CalculatorInfo.Point3 = Calculate == Curve ? C_Inlet - CTempLMTD : C_Inlet + CTempLMTD;
        CalculatorInfo.Point4 = inoutTemps[OtherSide].Inlet.Clone();
        CalculatorInfo.Point5 = inoutTemps[OtherSide].Outlet.Clone();
        CalculatorInfo.Point1 = inoutTemps[OtherSide].Inlet.Clone();

        // These use fixed indexes 0 and 1, so they stay in A then B order whichever side was
        // solved.
        CalculatorInfo.Point6 = inoutTemps[0].Inlet.Clone();
        CalculatorInfo.Point7 = inoutTemps[0].Outlet.Clone();
        CalculatorInfo.Point8 = inoutTemps[1].Inlet.Clone();
        CalculatorInfo.Point9 = inoutTemps[1].Outlet.Clone();
    }
}

/// <summary>
/// The struct is a value type, so the methods take it by ref so that the caller sees the points
/// they assign. Points stay null until a method sets them.
/// </summary>
public struct TemperatureProfile
{
    public Temperature Point1 { get; set; }
    public Temperature Point2 { get; set; }
    public Temperature Point3 { get; set; }
    public Temperature Point4 { get; set; }
    public Temperature Point5 { get; set; }
    public Temperature Point6 { get; set; }
    public Temperature Point7 { get; set; }
    public Temperature Point8 { get; set; }
    public Temperature Point9 { get; set; }
}

/// <summary>
/// Carries a HeatBalanceExceptionReason with the message, so a handler can branch on Reason instead
/// of the text.
/// </summary>
public class HeatBalanceException : System.Exception
{
    public HeatBalanceExceptionReason Reason { get; set; }

    public HeatBalanceException(string v, HeatBalanceExceptionReason r) : base(v)
    {
        this.Reason = r;
    }
}
