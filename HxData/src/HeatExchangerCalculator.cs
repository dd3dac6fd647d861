/*
 * Estimates the heat a heat exchanger transfers over a time period and the resulting temperatures,
 * returning the energy in Q and the temperatures in a HeatExchangerTemperatures passed by ref.
 * Both methods pick the side to compute from sideToCalc and form a log-mean temperature
 * difference. They then offset a bulk temperature from the other side's inlet by it and take
 * energy as mass times specific heat times the calculated side's temperature change.
 * CalculateHeatTransfer then solves the other side's outlet from the heat rate and its mass flow.
 * CalculateVaporHeatTransfer instead hands the heat rate to HeatExchangerBalance.UpdatePhaseState,
 * once for each side, to resolve phase, temperature and flow unknowns.
 */
using System;
using System.Text;

using Fluids;
using Measurements;
using HeatBalance.Exceptions;
using Common;

/// <summary>
///  Process calculations
/// </summary>
public static class HeatExchangerCalculator
{
	
	#region Methods

	/// <summary>
	/// Single-phase variant: energy comes from a fixed volume rather than a mass, and the other
	/// side's outlet is solved directly from the resulting heat rate.
	/// </summary>
	public static void CalculateHeatTransfer(IFluid hotFluid, IFluid coldFluid,
		Temperature th1, Temperature th2,
		Temperature tc1, Temperature tc2,
		IFlow hotFlow, IFlow coldFlow,
		HeatExchangerSide unknownSide, HeatExchangerSide sideToCalc,
		Time time, Volume volume,
		ref Energy Q, ref HeatExchangerTemperatures results) 
	{
		// Despite their names, hotIndex selects the calculated side and coldIndex the other; a
		// cast of 0 makes the hot arguments the calculated side.
		int hotIndex = (int)sideToCalc;
		int coldIndex = (hotIndex == 0) ? 1 : 0;

		IFluid calcFluid = (hotIndex == 0) ? hotFluid.Clone() : coldFluid.Clone();
		IFluid otherFluid = (hotIndex == 0) ? coldFluid.Clone() : hotFluid.Clone();
		IFlow calcFlow = (hotIndex == 0) ? hotFlow : coldFlow;
		IFlow otherFlow = (hotIndex == 0) ? coldFlow : hotFlow;

		InOut<Temperature>[] temperatures =  new InOut<Temperature>[]{ new InOut<Temperature>(th1, th2), new InOut<Temperature>(tc1, tc2) };

		// An open inlet becomes 0 °C and an open outlet copies its inlet, so an unknown outlet
		// gives that side zero temperature change and zero heat rate.
		Temperature calcInlet = !temperatures[hotIndex].Inlet.IsValueOpen ? temperatures[hotIndex].Inlet.Clone() : new Temperature(TemperatureType.Celsius, 0d);
		Temperature calcOutlet = !temperatures[hotIndex].Outlet.IsValueOpen ? temperatures[hotIndex].Outlet.Clone() : calcInlet.Clone();
		Temperature otherInlet = !temperatures[coldIndex].Inlet.IsValueOpen ? temperatures[coldIndex].Inlet.Clone() : new Temperature(TemperatureType.Celsius, 0d);
		Temperature otherOutlet = !temperatures[coldIndex].Outlet.IsValueOpen ? temperatures[coldIndex].Outlet.Clone() : otherInlet.Clone();

		// These slots record the inputs after defaulting: calculated values fill the hot-side
		// slots when the calculated side is the unknown side, otherwise the cold-side slots.
		results.HotSideInletTemperature = (sideToCalc == unknownSide) ? calcInlet.Clone() : otherInlet.Clone();
		results.HotSideOutletTemperature = (sideToCalc == unknownSide) ? calcOutlet.Clone() : otherOutlet.Clone();
		results.ColdSideInletTemperature = (sideToCalc == unknownSide) ? otherInlet.Clone() : calcInlet.Clone();
		results.ColdSideOutletTemperature = (sideToCalc == unknownSide) ? otherOutlet.Clone() : calcOutlet.Clone();

		Temperature hotIn, hotOut, coldIn, coldOut;
		if (sideToCalc == unknownSide)
		{
			hotIn = calcInlet;
			hotOut = calcOutlet;
			coldIn = otherInlet;
			coldOut = otherOutlet;
		}
		else
		{
			hotIn = otherInlet;
			hotOut = otherOutlet;
			coldIn = calcInlet;
			coldOut = calcOutlet;
		}
		Time period = time.Clone();

		bool keepSearching = true;
		VaporFraction vaporFraction = new VaporFraction();

		// dtInlet is signed (hot minus cold) while dtOutlet is absolute. For dtInlet 50 and
		// dtOutlet 20 the LMTD is 30 / ln 2.5 ≈ 32.74 °C. Equal differences give 0/0, which is
		// NaN.
		TemperatureInterval dtInlet = hotIn - coldIn;
		TemperatureInterval dtOutlet = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs((calcOutlet - otherInlet).Convert(TemperatureIntervalType.Celsius)));
		TemperatureInterval lmtd = (dtInlet - dtOutlet) / Math.Log(dtInlet.Convert(TemperatureIntervalType.Celsius) / dtOutlet.Convert(TemperatureIntervalType.Celsius));

		// With the other inlet at 20 °C and an LMTD of 32.74, this bulk temperature is 52.74 °C
		// when the calculated side is unknown and −12.74 °C otherwise. The calculated fluid's
		// properties are read at it, using a default vapor fraction.
		Temperature TBulkCold = 
			(sideToCalc == unknownSide) ?
			otherInlet + lmtd :
			otherInlet - lmtd;

		double volumeInM3 = volume.Convert(VolumeType.CubicMeters);
		double density = calcFluid.GetDensity(TBulkCold, vaporFraction).Tertiary.Convert(DensityType.KG_MT3);
		double specificHeat = calcFluid.GetSpecificHeat(TBulkCold, vaporFraction).Tertiary.Convert(SpecificHeatType.KJ_KGC);
		double temperatureChange = Math.Abs((calcInlet - calcOutlet).Convert(TemperatureIntervalType.Celsius));
		double seconds = period.Convert(TimeType.Second);
		// For example, 0.1 m³ at 1000 kg/m³ and 4.18 kJ/kg°C changing 10 °C over 3600 s gives 4180
		// kJ ÷ 3600 ≈ 1.16 kW.
		HeatUnit heatRate = new HeatUnit(HeatUnitType.KiloWatts, volumeInM3 * density * specificHeat * temperatureChange / seconds);
		MassFlow massFlow = new MassFlow(MassFlowType.KiloGramsPerSec, calcFlow.Convert(MassFlowType.KiloGramsPerSec, calcFluid.GetDensity(TBulkCold, vaporFraction).Tertiary, null));

		double bulkTemperature = TBulkCold.Convert(TemperatureType.Celsius);
		double powerInKW = heatRate.Convert(HeatUnitType.KiloWatts);
		double massFlowRate = massFlow.Convert(MassFlowType.KiloGramsPerSec);

		// Steps from the bulk temperature by the change that heat rate causes in the calculated
		// mass flow: down when the calculated side is unknown, up otherwise.
		double calculatedTemperature = (sideToCalc == unknownSide) ?
			bulkTemperature - powerInKW / (massFlowRate * specificHeat) :
			bulkTemperature + powerInKW / (massFlowRate * specificHeat);

		double temperatureSpan = Math.Abs(bulkTemperature - calculatedTemperature);
		// If the step crosses the other inlet, the result becomes the calculated outlet and the
		// bulk temperature keeps the same span from it, on the side matching the step direction.
		if ((sideToCalc != unknownSide) && (calculatedTemperature > otherInlet.Convert(TemperatureType.Celsius)))
		{
			calculatedTemperature = calcOutlet.Convert(TemperatureType.Celsius);
			bulkTemperature = calculatedTemperature - temperatureSpan;
		}
		else if ((sideToCalc == unknownSide) && (calculatedTemperature < otherInlet.Convert(TemperatureType.Celsius)))
		{
			calculatedTemperature = calcOutlet.Convert(TemperatureType.Celsius);
			bulkTemperature = calculatedTemperature + temperatureSpan;
		}

		// This is the mean of the pair the hot/cold mapping put on the other side; the other
		// fluid's density and specific heat are read at it.
		Temperature meanTemperature = (sideToCalc == unknownSide) ?
			(coldIn + coldOut) / 2d :
			(hotIn + hotOut) / 2d;

		// Either branch yields otherInlet, so ColdInlet/ColdOutlet always describe the other side.
		results.ColdInletTemperature = (sideToCalc == unknownSide) ? coldIn.Clone() : hotIn.Clone();
		MassFlow otherMassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, otherFlow.Convert(MassFlowType.KiloGramsPerSec, otherFluid.GetDensity(meanTemperature, vaporFraction).Tertiary, null));

		// The other fluid is read as a Fluid here; when it is flagged IsFluidHackSteam, its outlet
		// equals its inlet and no heat-rate step is applied.
		if (((object)otherFluid as Fluid).IsFluidHackSteam)
			results.ColdOutletTemperature = results.ColdInletTemperature.Clone();
		else
		{
			// Nothing in the outlet formula changes between passes, so the second pass reproduces
			// the first and ends the loop. The other side's flow and specific heat must be
			// non-zero for the outlet to be finite; a NaN outlet (equal temperature differences
			// make the LMTD 0/0) ends the loop at once.
			do
			{
				double inletTemperature = results.ColdInletTemperature.Convert(TemperatureType.Celsius);
				double otherFlowRate = otherMassFlow.Convert(MassFlowType.KiloGramsPerSec);
				double otherSpecificHeat = otherFluid.GetSpecificHeat(meanTemperature, vaporFraction).Tertiary.Convert(SpecificHeatType.KJ_KGC);

				// The other side moves opposite to the calculated side: up by heat rate ÷ (mass
				// flow × specific heat) when the calculated side is unknown, down otherwise.
				results.ColdOutletTemperature = (sideToCalc == unknownSide) ?
					new Temperature(TemperatureType.Celsius, inletTemperature + powerInKW / (otherFlowRate * otherSpecificHeat)) :
					new Temperature(TemperatureType.Celsius, inletTemperature - powerInKW / (otherFlowRate * otherSpecificHeat));

				// Check to see if the answer has converged.
				if (double.IsNaN(results.ColdOutletTemperature.Convert(TemperatureType.Celsius)) || Math.Abs((coldOut.Convert(TemperatureType.Celsius)) - results.ColdOutletTemperature.Convert(TemperatureType.Celsius)) < 0.0001)
					keepSearching = false;
				else
					// Update bulk temperature of known flow, re-iterate.
					coldOut = results.ColdOutletTemperature.Clone();
			} while (keepSearching);
		}

		// Heat rate times the same period returns volume × density × specific heat × temperature
		// change, 4180 kJ in the example above.
		Q = new Energy(EnergyType.KJOU, heatRate.Convert(HeatUnitType.KiloWatts) * period.Convert(TimeType.Second));

		// Store the results.
		results.HotOutletTemperature = new Temperature(TemperatureType.Celsius, bulkTemperature);
		// HotOutlet and Pinch take the values after any crossing adjustment; HotInletTemperature
		// stores otherInlet itself, not a clone.
		results.PinchTemperature = new Temperature(TemperatureType.Celsius, calculatedTemperature);
		results.HotInletTemperature = otherInlet;
	}

	public static void CalculateVaporHeatTransfer(IFluid hotFluid, IFluid coldFluid,
		Temperature th1, Temperature th2,
		Temperature tc1, Temperature tc2,
		VaporFraction Xh1, VaporFraction Xh2,
		VaporFraction Xc1, VaporFraction Xc2,
		IFlow unknownFlow, HeatExchangerSide unknownSide,
		HeatExchangerSide sideToCalc, Time time,
		Volume volume, Mass mass, ref Energy Q, ref HeatExchangerTemperatures results)
	{
		IFluid[] fluids = new IFluid[] {hotFluid, coldFluid};

		InOut<Temperature>[] temperatures = new InOut<Temperature>[] { new InOut<Temperature>(th1, th2), new InOut<Temperature>(tc1, tc2) };
		InOut<VaporFraction>[] vaporFractions = new InOut<VaporFraction>[] { new InOut<VaporFraction>(Xh1, Xh2), new InOut<VaporFraction>(Xc1, Xc2) };
		
		int hotIndex = (int)sideToCalc;
		int coldIndex = (hotIndex == 0) ? 1 : 0;

		// Without a mass, mass is volume times the calculated fluid's density at its own inlet
		// temperature and vapor fraction.
		if (mass == null)
			mass = new Mass(
				MassType.KiloGrams,
				(volume.Convert(VolumeType.CubicMeters) * fluids[hotIndex].GetDensity(temperatures[hotIndex].Inlet, vaporFractions[hotIndex].Inlet).Tertiary.Convert(DensityType.KG_MT3)));
		
		// calcFlow is true only when a flow is given and not open; it and unknownFlow go by ref
		// into both UpdatePhaseState calls, so the first call's changes reach the second.
		bool calcFlow = (unknownFlow != null && !unknownFlow.IsValueOpen);

		// Both differences here are absolute and taken against the other inlet, so 40 and 10 give
		// an LMTD of 30 / ln 4 ≈ 21.64 °C.
		TemperatureInterval dtInlet = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs((temperatures[hotIndex].Inlet - temperatures[coldIndex].Inlet).Convert(TemperatureIntervalType.Celsius)));
		TemperatureInterval dtOutlet = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs((temperatures[hotIndex].Outlet - temperatures[coldIndex].Inlet).Convert(TemperatureIntervalType.Celsius)));
		TemperatureInterval lmtd = ((dtInlet - dtOutlet) / Math.Log((dtInlet / dtOutlet)));
		
		Temperature TBulkCold = 
			(sideToCalc == unknownSide) ?
			new Temperature(TemperatureType.Celsius, temperatures[coldIndex].Inlet.Convert(TemperatureType.Celsius)  + lmtd.Convert(TemperatureIntervalType.Celsius)) :
			new Temperature(TemperatureType.Celsius, temperatures[coldIndex].Inlet.Convert(TemperatureType.Celsius)  - lmtd.Convert(TemperatureIntervalType.Celsius));
		
		// A kJ/kg·K specific heat times a Celsius interval is valid because the degrees match in
		// size. Specific heat is taken at the bulk temperature and the vapor quality the fluid
		// reports there.
		Q = new Energy(
				EnergyType.KJOU,
				mass.Convert(MassType.KiloGrams)  *
				fluids[hotIndex].GetSpecificHeat(TBulkCold, fluids[hotIndex].GetVaporQuality(TBulkCold)).Tertiary.Convert(SpecificHeatType.KJ_KGK)*
				Math.Abs((temperatures[hotIndex].Inlet - temperatures[hotIndex].Outlet).Convert(TemperatureIntervalType.Celsius))
			);

		HeatUnit heatRate = new HeatUnit(HeatUnitType.KiloWatts,
						Q.Convert(EnergyType.KJOU) / time.Convert(TimeType.Second));

		// Each flag is true when its value is present and not open, telling UpdatePhaseState which
		// other-side values are known.
		VaporFraction xIn = vaporFractions[coldIndex].Inlet;
		bool vaporIn = (xIn != null) && (xIn.IsValueOpen == false);
		Temperature tIn = temperatures[coldIndex].Inlet;
		bool temperatureIn = tIn != null && (tIn.IsValueOpen == false);
		VaporFraction xOut = vaporFractions[coldIndex].Outlet;
		bool vaporOut = (xOut != null) && (xOut.IsValueOpen == false);
		Temperature tOut = temperatures[coldIndex].Outlet;
		bool temperatureOut = tOut != null && (tOut.IsValueOpen == false);
		
		// The other side gets the negation of the flag passed for the calculated side below.
		HeatExchangerBalance.UpdatePhaseState(
			fluids[coldIndex],
			!(unknownSide == sideToCalc),
			heatRate,
			ref xIn,
			ref xOut,
			ref unknownFlow,
			ref tIn,
			ref tOut,
			ref vaporIn,
			ref vaporOut,
			ref calcFlow,
			ref temperatureIn,
			ref temperatureOut);

		// For the calculated side, the bulk temperature stands in for the inlet and a new
		// Temperature for the outlet, so TBulkCold may be rewritten before the results use it.
		Temperature ph2 = new Temperature();
		bool cht2 = (ph2 != null) && (ph2.IsValueOpen == false);
		bool cTb = TBulkCold != null && (TBulkCold.IsValueOpen == false);
		VaporFraction xhIn = vaporFractions[hotIndex].Inlet;
		bool vi = xhIn != null && (xhIn.IsValueOpen == false);
		VaporFraction xhOut = vaporFractions[hotIndex].Outlet;
		bool vo = xhOut != null && (xhOut.IsValueOpen == false);

		HeatExchangerBalance.UpdatePhaseState(
			fluids[hotIndex],
			unknownSide == sideToCalc,
			heatRate,
			ref xhIn,
			ref xhOut,
			ref unknownFlow,
			ref TBulkCold,
			ref ph2,
			ref vi,
			ref vo,
			ref calcFlow,
			ref cTb,
			ref cht2);

		// The other side's pair is rebuilt from the values UpdatePhaseState may have replaced.
		temperatures[coldIndex] = new InOut<Temperature>(tIn, tOut);
		TemperatureInterval coldRange = new TemperatureInterval(TemperatureIntervalType.Celsius, Math.Abs(temperatures[coldIndex].Inlet.Convert(TemperatureType.Celsius) - temperatures[coldIndex].Outlet.Convert(TemperatureType.Celsius)));

		// Store the results.
		results.HotOutletTemperature = TBulkCold.Clone();
		// With a 60 °C bulk temperature and a 15 °C range, this gives 45 °C when the calculated
		// side is unknown and 75 °C otherwise.
		results.PinchTemperature = (sideToCalc == unknownSide) ? TBulkCold - coldRange : TBulkCold + coldRange;
		results.ColdInletTemperature = temperatures[coldIndex].Inlet.Clone();
		results.ColdOutletTemperature = temperatures[coldIndex].Outlet.Clone();
		results.HotInletTemperature = temperatures[coldIndex].Inlet.Clone();
		// Slots 0 and 1 are fixed, so the other side's slots show its updated pair and the
		// calculated side's slots show its inputs.
		results.HotSideInletTemperature = temperatures[0].Inlet.Clone();
		results.HotSideOutletTemperature = temperatures[0].Outlet.Clone();
		results.ColdSideInletTemperature = temperatures[1].Inlet.Clone();
		results.ColdSideOutletTemperature = temperatures[1].Outlet.Clone();
	}

	#endregion Methods


}

/// <summary>
/// A mutable struct of nine Temperature results; callers must pass it by ref, as both calculator
/// methods take it, so writes reach them. A default instance has every property null.
/// </summary>
public struct HeatExchangerTemperatures
{
	public Temperature HotInletTemperature
	{
		get { return hotInletTemperature; }
		set { hotInletTemperature = value; }
	}
	private Temperature hotInletTemperature;

	public Temperature HotOutletTemperature
	{
		get { return hotOutletTemperature; }
		set { hotOutletTemperature = value; }
	}
	private Temperature hotOutletTemperature;

	public Temperature PinchTemperature
	{
		get { return pinchTemperature; }
		set { pinchTemperature = value; }
	}
	private Temperature pinchTemperature;

	public Temperature ColdInletTemperature
	{
		get { return coldInletTemperature; }
		set { coldInletTemperature = value; }
	}
	private Temperature coldInletTemperature;

	public Temperature ColdOutletTemperature
	{
		get { return coldOutletTemperature; }
		set { coldOutletTemperature = value; }
	}
	private Temperature coldOutletTemperature;

	public Temperature HotSideInletTemperature
	{
		get { return hotSideInletTemperature; }
		set { hotSideInletTemperature = value; }
	}
	private Temperature hotSideInletTemperature;

	public Temperature HotSideOutletTemperature
	{
		get { return hotSideOutletTemperature; }
		set { hotSideOutletTemperature = value; }
	}
	private Temperature hotSideOutletTemperature;

	public Temperature ColdSideInletTemperature
	{
		get { return coldSideInletTemperature; }
		set { coldSideInletTemperature = value; }
	}
	private Temperature coldSideInletTemperature;

	public Temperature ColdSideOutletTemperature
	{
		get { return coldSideOutletTemperature; }
		set { coldSideOutletTemperature = value; }
	}
	private Temperature coldSideOutletTemperature;

}
