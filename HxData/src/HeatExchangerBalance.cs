using System;
using Measurements;
using HeatBalance.Exceptions;
using Common;

/// <summary>
/// Provides services to determine a heatbalance on a heat exchanger.
/// </summary>
public static class HeatExchangerBalance
{
	/// <summary>
	/// 3% fixed tolerance applied to heat balance results
	/// </summary>
	private const double HeatBalanceAcceptableResultVariation = 0.03;

	/// <summary>
	/// For checking purpose, the energy transfer shouldn't be less than certain value
	/// </summary>
	public static readonly HeatUnit ReferenceHeatUnit = new HeatUnit(HeatUnitType.BTU, 1.0); 

	/// <summary>
	/// Solves for the unknowns, with the other parameters set by the caller.
	/// </summary>
	/// <param name="sideOne">The fluid of side one.</param>
	/// <param name="sideTwo">The fluid of side two.</param>
	/// <param name="vaporFraction1">Side one's inlet vapor fraction.</param>
	/// <param name="vaporFraction2">Side one's outlet vapor fraction.</param>
	/// <param name="flow">Side one's flow rate.</param>
	/// <param name="temperature1">Side one's inlet temperature.</param>
	/// <param name="temperature2">Side one's outlet temperature.</param>
	/// <param name="vaporFraction3">Side two's inlet vapor fraction.</param>
	/// <param name="vaporFraction4">Side two's outlet vapor fraction.</param>
	/// <param name="flow2">Side two's flow rate.</param>
	/// <param name="temperature3">Side two's inlet temperature.</param>
	/// <param name="temperature4">Side two's outlet temperature.</param>
	/// <param name="heatUnit">
	/// The amount of heat being transferred from the hot side to the cold side. 
	/// </param>
	/// <param name="hotSide">
	/// Indicates which side is the hot side.
	/// </param>
	/// <param name="flowDirection">
	/// Controls the interpretation of the temperatures when determining the hot side.
	/// </param>
	/// <param name="runType">
	/// Controls the desired scenario (rating, back-calculation or optimization).
	/// </param>
	public static void SolveExchanger (IFluid sideOne, IFluid sideTwo,
		ref VaporFraction vaporFraction1, ref VaporFraction vaporFraction2, ref IFlow flow,
		ref Temperature temperature1, ref Temperature temperature2, ref VaporFraction vaporFraction3, 
		ref VaporFraction vaporFraction4, ref IFlow flow2, ref Temperature temperature3,
		ref Temperature temperature4, ref HeatUnit heatUnit,  
		out HeatExchangerSide hotSide, FlowDirectionFluid flowDirection, RunType runType)
	{
		// The Known flags are computed by the call below and then discarded. Only the ref values
		// and hotSide reach the caller.
		bool vaporFraction1Known, vaporFraction2Known, flowKnown, temperature1Known, temperature2Known,
			vaporFraction3Known, vaporFraction4Known, flow2Known, temperature3Known, temperature4Known, heatKnown;

		// Throws for any indeterminate, underdefined, overdefined or imbalanced case. Missing
		// values are filled in place through the ref arguments.
		ValidateExchangerState (sideOne, sideTwo, ref vaporFraction1, ref vaporFraction2, ref flow, ref temperature1, ref temperature2,
			ref vaporFraction3, ref vaporFraction4, ref flow2, ref temperature3, ref temperature4, ref heatUnit, out hotSide,
			flowDirection, runType, out vaporFraction1Known, out vaporFraction2Known, out flowKnown, out temperature1Known,
			out temperature2Known, out vaporFraction3Known, out vaporFraction4Known, out flow2Known, out temperature3Known,
			out temperature4Known, out heatKnown);
	}

	/// <summary>
	/// Validates the specification of both sides and solves for the unknowns.
	/// </summary>
	/// <param name="sideOne">The fluid of side one.</param>
	/// <param name="sideTwo">The fluid of side two.</param>
	/// <param name="vaporFraction1">Side one's inlet vapor fraction.</param>
	/// <param name="vaporFraction2">Side one's outlet vapor fraction.</param>
	/// <param name="flow">Side one's flow rate.</param>
	/// <param name="temperature1">Side one's inlet temperature.</param>
	/// <param name="temperature2">Side one's outlet temperature.</param>
	/// <param name="vaporFraction3">Side two's inlet vapor fraction.</param>
	/// <param name="vaporFraction4">Side two's outlet vapor fraction.</param>
	/// <param name="flow2">Side two's flow rate.</param>
	/// <param name="temperature3">Side two's inlet temperature.</param>
	/// <param name="temperature4">Side two's outlet temperature.</param>
	/// <param name="heatUnit">
	/// The amount of heat being transferred from the hot side to the cold side. 
	/// </param>
	/// <param name="hotSide">
	/// Indicates which side is the hot side.
	/// </param>
	/// <param name="flowDirection">
	/// Controls the interpretation of the temperatures when determining the hot side.
	/// </param>
	/// <param name="runType">
	/// Controls the desired scenario (rating, back-calculation or optimization).
	/// </param>
	/// <param name="vaporFraction1Known">Indicates whether side one's inlet vapor fraction is given.</param>
	/// <param name="vaporFraction2Known">Indicates whether side one's outlet vapor fraction is given.</param>
	/// <param name="flowKnown">Indicates whether side one's flow is given.</param>
	/// <param name="temperature1Known">Indicates whether side one's inlet temperature is given.</param>
	/// <param name="temperature2Known">Indicates whether side one's outlet temperature is given.</param>
	/// <param name="vaporFraction3Known">Indicates whether side two's inlet vapor fraction is given.</param>
	/// <param name="vaporFraction4Known">Indicates whether side two's outlet vapor fraction is given.</param>
	/// <param name="flow2Known">Indicates whether side two's flow is given.</param>
	/// <param name="temperature3Known">Indicates whether side two's inlet temperature is given.</param>
	/// <param name="temperature4Known">Indicates whether side two's outlet temperature is given.</param>
	/// <param name="heatKnown">Indicates whether the heat duty is given.</param>
	public static void ValidateExchangerState (IFluid sideOne, IFluid sideTwo,
		ref VaporFraction vaporFraction1, ref VaporFraction vaporFraction2, ref IFlow flow,
		ref Temperature temperature1, ref Temperature temperature2, ref VaporFraction vaporFraction3, 
		ref VaporFraction vaporFraction4, ref IFlow flow2, ref Temperature temperature3,
		ref Temperature temperature4, ref HeatUnit heatUnit,
		out HeatExchangerSide hotSide, FlowDirectionFluid flowDirection, RunType runType,
		out bool vaporFraction1Known, out bool vaporFraction2Known, out bool flowKnown, out bool temperature1Known,
		out bool temperature2Known, out bool vaporFraction3Known, out bool vaporFraction4Known, out bool flow2Known,
		out bool temperature3Known, out bool temperature4Known, out bool heatKnown)
	{
		// The per-side counters hold one unit for a missing flow and one for each undefined point.
		// knownCount covers both sides plus the duty.
		int sideTwoUnknownCount = 0;
		int sideOneUnknownCount = 0;
		int knownCount = 0;
		bool bothSinglePhase = sideOne.IsSinglePhase && sideTwo.IsSinglePhase;
		bool hasTestSteam = sideOne.IsFluidHackSteam || sideTwo.IsFluidHackSteam;

		// The hot side is decided before anything else because the temperature checks and the
		// solving are oriented by it.
		hotSide = DetermineHotSide (flowDirection, sideOne, vaporFraction1, vaporFraction2, temperature1, 
			temperature2, sideTwo, vaporFraction3, vaporFraction4, temperature3, temperature4);
		// Nothing can be oriented without a hot side, so validation stops here.
		if (hotSide == HeatExchangerSide.Indeterminate)
		{
			throw new HotSideIndeterminateException ();
		}

		flowKnown = IsFlowKnown (flow, ref sideOneUnknownCount, ref knownCount);
		DetermineKnownness (sideOne, vaporFraction1, temperature1, ref sideOneUnknownCount, ref knownCount,
			out vaporFraction1Known, out temperature1Known);
		DetermineKnownness (sideOne, vaporFraction2, temperature2, ref sideOneUnknownCount, ref knownCount,
			out vaporFraction2Known, out temperature2Known);
		flow2Known = IsFlowKnown (flow2, ref sideTwoUnknownCount, ref knownCount);
		DetermineKnownness (sideTwo, vaporFraction3, temperature3, ref sideTwoUnknownCount, ref knownCount,
			out vaporFraction3Known, out temperature3Known);
		DetermineKnownness (sideTwo, vaporFraction4, temperature4, ref sideTwoUnknownCount, ref knownCount,
			out vaporFraction4Known, out temperature4Known);
		heatKnown = IsHeatUnitKnown (heatUnit, ref knownCount);

		// A given duty of 1 BTU or less is rejected up front. The same threshold,
		// ReferenceHeatUnit, is applied again after solving.
		if (heatKnown && heatUnit.Convert (HeatUnitType.BTU) <= 1.0)
		{
			throw new HeatImbalanceTertiaryException ();
		}

		// Each side needs at least one point with a temperature or vapor fraction, whatever the
		// total count.
		if (!temperature3Known && !temperature4Known && !vaporFraction3Known && !vaporFraction4Known)
		{
			throw new UnderdefinedException ();
		}

		if (!temperature1Known && !temperature2Known && !vaporFraction1Known && !vaporFraction2Known)
		{
			throw new UnderdefinedException ();
		}

		// The hot side's fluid and temperatures always go in the first slots, so the arguments are
		// swapped when side two is hot.
		if (hotSide == HeatExchangerSide.Side1)
		{
			CheckTemperatureConstraints (hotSide, sideOne, sideTwo, temperature1, temperature2,
				temperature3, temperature4, temperature1Known, temperature2Known, temperature3Known, temperature4Known);
		}
		else
		{
			CheckTemperatureConstraints (hotSide, sideTwo, sideOne, temperature3, temperature4,
				temperature1, temperature2, temperature3Known, temperature4Known, temperature1Known, temperature2Known);
		}

		// Fewer than four items never suffice. The counter holds at most seven: two flows, four
		// points and the duty.
		if (knownCount < 4)
		{
			throw new UnderdefinedException ();
		}

		if (runType == RunType.Rating)
		{
			// Rating needs exactly five known items. For example, both flows, two points and the
			// duty.
			if (knownCount < 5)
			{
				throw new UnderdefinedException ();
			}
			if (knownCount > 5)
			{
				throw new OverdefinedException ();
			}
		}

		if (runType == RunType.BackCalculation)
		{
			// Back-calculation needs both flows, or just one flow when the IsFluidHackSteam fluid
			// is present. Even then, no more than five items may be known.
			if (flowKnown && flow2Known || (flowKnown || flow2Known) && hasTestSteam)
			{
				if (knownCount > 5)
				{
					throw new OverdefinedException ();
				}
			}
			else
			{
				throw new HeatBalanceException (StringTable.tne (8648), HeatBalanceExceptionReason.FlowRateRequired);
			}

			if (sideOne.IsTwoPhase)
			{
				if (temperature1Known || vaporFraction1Known)
				{
					// Copies of the flags are passed so the Known outputs of this method are not
					// changed by the call. The vapor fraction and temperature themselves are
					// passed by ref and may be updated for the caller.
					bool vaporFractionKnown = vaporFraction1Known;
					bool temperatureKnown = temperature1Known;
					PhaseCalculator.UpdateVaporBounds (sideOne, true, hotSide == HeatExchangerSide.Side1,
						ref vaporFraction1, ref temperature1, ref vaporFractionKnown, ref temperatureKnown);
				}
			}

			// Side Two
			if (sideTwo.IsTwoPhase && (temperature3Known || vaporFraction3Known))
			{
				bool vaporFractionKnown = vaporFraction3Known;
				bool temperatureKnown = temperature3Known;
				PhaseCalculator.UpdateVaporBounds (sideTwo, true, hotSide == HeatExchangerSide.Side2,
					ref vaporFraction3, ref temperature3, ref vaporFractionKnown, ref temperatureKnown);
			}
			// Back-calculation stops here. It skips the optimization combination check, the
			// per-side overdefinition checks, the steam flow conversion and
			// ReconcileExchangerSides, so only the inlet points are completed.
			return;
		}

		// For Optimization, a set of exactly four known items must be one of the solvable
		// patterns. Five or more skip this check.
		if (runType == RunType.Optimization && knownCount == 4 &&
			!IsValidFlowCombination (heatKnown, temperature1Known, temperature2Known, flowKnown,
				temperature3Known, temperature4Known, flow2Known))
		{
			throw new UnderdefinedException ();
		}

		// With the duty given, each side must still have at least one unknown, or the duty
		// over-specifies it. Without a duty, at least one unknown must remain overall. This
		// applies to Rating and Optimization, since back-calculation has already returned.
		if (heatKnown)
		{
			if (sideTwoUnknownCount == 0)
			{
				throw new OverdefinedException ();
			}
			if (sideOneUnknownCount == 0)
			{
				throw new OverdefinedException ();
			}
		}
		else if (sideTwoUnknownCount + sideOneUnknownCount < 1)
		{
			throw new OverdefinedException ();
		}

		// The volume flow on the hot side is turned into mass flow in kg/s. It uses the density at
		// that side's inlet temperature and vapor fraction, for example 0.01 m³/s × 1000 kg/m³ =
		// 10 kg/s. The cold side's flow is left as given.
		if (hasTestSteam && bothSinglePhase)
		{
			if (hotSide == HeatExchangerSide.Side1)
			{
				if (flow is VolumeFlow)
				{
					flow = new MassFlow (
						MassFlowType.KiloGramsPerSec,
						flow.Convert (VolumeFlowType.CubicMetersPerSec) *
							MeasurementExtensions.ConvertAll<DensityType, Density> (sideOne.GetDensity (temperature1, vaporFraction1), DensityType.KG_MT3).Tertiary);
				}
				// In this case the hot inlet temperature must be given.
				if (!temperature1Known)
				{
					throw new HeatBalanceException (StringTable.tne (8668), HeatBalanceExceptionReason.Underdefined);
				}
			}
			else if (hotSide == HeatExchangerSide.Side2)
			{
				if (flow2 is VolumeFlow)
				{
					flow2 = new MassFlow (
						MassFlowType.KiloGramsPerSec,
						flow2.Convert (VolumeFlowType.CubicMetersPerSec) *
							MeasurementExtensions.ConvertAll<DensityType, Density> (sideTwo.GetDensity (temperature3, vaporFraction3), DensityType.KG_MT3).Tertiary);
				}
				if (!temperature3Known)
				{
					throw new HeatBalanceException (StringTable.tne (8668), HeatBalanceExceptionReason.Underdefined);
				}
			}
		}

		ReconcileExchangerSides (hotSide, sideOne, sideTwo, ref vaporFraction1, ref vaporFraction2, ref flow,
			ref temperature1, ref temperature2, ref vaporFraction3, ref vaporFraction4, ref flow2,
			ref temperature3, ref temperature4, ref heatUnit);
	}

	/// <summary>
	/// Checks that the given temperatures of the hot and the cold side are thermodynamically possible.
	/// </summary>
	/// <param name="side">The hot side</param>
	/// <param name="sideOne">Hot side fluid</param>
	/// <param name="sideTwo">Cold side fluid</param>
	/// <param name="temp1">Inlet temperature of hot side</param>
	/// <param name="temp2">Outlet temperature of hot side</param>
	/// <param name="temp3">Inlet temperature of cold side</param>
	/// <param name="temp4">Outlet temperature of cold side</param>
	/// <param name="isTemp1Known">flag indicating whether the hot inlet temperature is given</param>
	/// <param name="isTemp2Known">flag indicating whether the hot outlet temperature is given</param>
	/// <param name="isTemp3Known">flag indicating whether the cold inlet temperature is given</param>
	/// <param name="isTemp4Known">flag indicating whether the cold outlet temperature is given</param>
	private static void CheckTemperatureConstraints (HeatExchangerSide side, IFluid sideOne, IFluid sideTwo,
		Temperature temp1, Temperature temp2, Temperature temp3, Temperature temp4,
		bool isTemp1Known, bool isTemp2Known, bool isTemp3Known, bool isTemp4Known)
	{
		Temperature startPhaseChange1 = sideOne.GetInitialPhaseChangeTemperature (side == HeatExchangerSide.Side1);
		Temperature startPhaseChange2 = sideTwo.GetInitialPhaseChangeTemperature (side == HeatExchangerSide.Side2);

		if (isTemp1Known && isTemp2Known)
		{
			// A hot outlet strictly above the hot inlet is impossible. Equality is handled
			// separately below.
			if (temp2 > temp1)
			{
				throw new HeatBalanceException (StringTable.tne (8705), HeatBalanceExceptionReason.HotInletLessHotOutlet);
			}
			// The IsFluidHackSteam fluid may keep the same temperature from inlet to outlet.
			if (temp1 == temp2 && !sideOne.IsFluidHackSteam)
			{
				// Equal inlet and outlet temperatures are accepted only when the fluid is not
				// single phase and is either not isothermal or sits at its phase-change
				// temperature within tolerance.
				if (sideOne.IsSinglePhase || (sideOne.IsIsoThermal && !startPhaseChange1.EqualsWithTolerance (temp1)))
				{
					throw new HeatBalanceException (StringTable.tne (8737), HeatBalanceExceptionReason.HotInletEqualHotOutlet);
				}
			}
		}

		if (isTemp3Known && isTemp4Known)
		{
			// A cold inlet strictly above the cold outlet is impossible.
			if (temp3 > temp4)
			{
				throw new HeatBalanceException (StringTable.tne (8766), HeatBalanceExceptionReason.ColdInletGreaterColdOutlet);
			}
			if (temp3 == temp4 && !sideTwo.IsFluidHackSteam)
			{
				if (sideTwo.IsSinglePhase || (sideTwo.IsIsoThermal && !startPhaseChange2.EqualsWithTolerance (temp3)))
				{
					throw new HeatBalanceException (StringTable.tne (8806), HeatBalanceExceptionReason.ColdInletEqualColdOutlet);
				}
			}
		}
	}

	/// <summary>
	/// Determines whether the heat unit has been entered.
	/// </summary>
	/// <param name="heatUnit">The heat unit to test</param>
	/// <returns>True if the heat unit is given, false otherwise</returns>
	private static bool IsHeatUnitKnown (HeatUnit heatUnit)
	{
		// Overload for callers that need only the flag. The counter is discarded.
		int acc = 0;
		return IsHeatUnitKnown (heatUnit, ref acc);
	}

	/// <summary>
	/// Determines whether the heat unit has been entered and counts it if so.
	/// </summary>
	/// <param name="heatUnit">The heat unit to test</param>
	/// <param name="knownCount">Counter of the given values</param>
	/// <returns>True if the heat unit is given, false otherwise</returns>
	private static bool IsHeatUnitKnown (HeatUnit heatUnit, ref int knownCount)
	{
		// A null or open duty is not counted as unknown, unlike flows and points.
		if (heatUnit == null ||
			heatUnit.IsValueOpen)
		{
			return false;
		}

		knownCount++;
		return true;
	}

	/// <summary>
	/// Determines whether the vapor fraction and the temperature of a point are given.
	/// </summary>
	/// <param name="side">The fluid of the side.</param>
	/// <param name="vaporFraction">The vapor fraction of the point.</param>
	/// <param name="temperature">The temperature of the point.</param>
	/// <param name="isVaporFractionKnown">Indicates whether the vapor fraction is given.</param>
	/// <param name="isTemperatureKnown">Indicates whether the temperature is given.</param>
	private static void DetermineKnownness (IFluid side,
		VaporFraction vaporFraction, Temperature temperature, out bool isVaporFractionKnown, out bool isTemperatureKnown)
	{
		// Overload for callers that need only the flags. The counters are discarded.
		int unknownCount = 0;
		int knownCount = 0;
		DetermineKnownness (side, vaporFraction, temperature, ref unknownCount, ref knownCount,
			out isVaporFractionKnown, out isTemperatureKnown);
	}

	/// <summary>
	/// Determines whether the vapor fraction and the temperature of a point are given and
	/// counts whether the point is defined.
	/// </summary>
	/// <param name="side">The fluid of the side.</param>
	/// <param name="vaporFraction">The vapor fraction of the point.</param>
	/// <param name="temperature">The temperature of the point.</param>
	/// <param name="unknownCount">Counter of the undefined values.</param>
	/// <param name="knownCount">Counter of the defined values.</param>
	/// <param name="isVaporFractionKnown">Indicates whether the vapor fraction is given.</param>
	/// <param name="isTemperatureKnown">Indicates whether the temperature is given.</param>
	private static void DetermineKnownness (IFluid side,
		VaporFraction vaporFraction, Temperature temperature, ref int unknownCount, ref int knownCount,
		out bool isVaporFractionKnown, out bool isTemperatureKnown)
	{
		// A value is given only when it is non-null and not marked open.
		bool isTempGiven = temperature != null && !temperature.IsValueOpen;
		bool isVFGiven = vaporFraction != null && !vaporFraction.IsValueOpen;

		if (!isTempGiven && !isVFGiven)
		{
			unknownCount++;
			isTemperatureKnown = false;
			isVaporFractionKnown = false;
			return;
		}

		isTemperatureKnown = isTempGiven;
		isVaporFractionKnown = isVFGiven;
		// A point counts as defined if its temperature is given, or if only a vapor fraction
		// strictly between 0 and 1 is given. A lone vapor fraction of exactly 0 or 1 counts as
		// unknown, yet the out flag still reports it as given.
		if (isTemperatureKnown || isVaporFractionKnown && vaporFraction.Value > 0 && vaporFraction.Value < 1)
		{
			knownCount++;
			return;
		}
		unknownCount++;
	}

	/// <summary>
	/// Determines whether the flow has been entered.
	/// </summary>
	/// <param name="flow">Flow that is undergoing the test</param>
	/// <returns>TRUE if flow is given and FALSE if otherwise</returns>
	private static bool IsFlowKnown (IFlow flow)
	{
		int unknownCount = 0;
		int knownCount = 0;
		return IsFlowKnown (flow, ref unknownCount, ref knownCount);
	}

	/// <summary>
	/// Determines whether the flow has been entered and counts it.
	/// </summary>
	/// <param name="flow">Flow that is undergoing the test</param>
	/// <param name="unknownCount">Counter of the undefined values</param>
	/// <param name="knownCount">Counter of the defined values</param>
	/// <returns>TRUE if flow is given and FALSE if otherwise</returns>
	private static bool IsFlowKnown (IFlow flow, ref int unknownCount, ref int knownCount)
	{
		// A null or open flow counts as one unknown for its side.
		if (flow == null || flow.IsValueOpen)
		{
			unknownCount++;
			return false;
		}

		knownCount++;
		return true;
	}

	/// <summary>
	/// Completes the states of both sides and checks that the heat duties balance.
	/// </summary>
	/// <param name="hotSide">Indicates which side is the hot side.</param>
	/// <param name="sideOne">The fluid of side one.</param>
	/// <param name="sideTwo">The fluid of side two.</param>
	/// <param name="vaporFraction1">Side one's inlet vapor fraction.</param>
	/// <param name="vaporFraction2">Side one's outlet vapor fraction.</param>
	/// <param name="flow">Side one's flow rate.</param>
	/// <param name="temperature1">Side one's inlet temperature.</param>
	/// <param name="temperature2">Side one's outlet temperature.</param>
	/// <param name="vaporFraction3">Side two's inlet vapor fraction.</param>
	/// <param name="vaporFraction4">Side two's outlet vapor fraction.</param>
	/// <param name="flow2">Side two's flow rate.</param>
	/// <param name="temperature3">Side two's inlet temperature.</param>
	/// <param name="temperature4">Side two's outlet temperature.</param>
	/// <param name="heatUnit">The amount of heat being transferred.</param>
	public static void ReconcileExchangerSides (HeatExchangerSide hotSide, IFluid sideOne, IFluid sideTwo,
		ref VaporFraction vaporFraction1, ref VaporFraction vaporFraction2, ref IFlow flow,
		ref Temperature temperature1, ref Temperature temperature2, ref VaporFraction vaporFraction3,
		ref VaporFraction vaporFraction4, ref IFlow flow2, ref Temperature temperature3,
		ref Temperature temperature4, ref HeatUnit heatUnit)
	{
		bool vaporFraction1Known, vaporFraction2Known, temperature1Known, temperature2Known;
		bool vaporFraction3Known, vaporFraction4Known, temperature3Known, temperature4Known;

		bool hasTestSteam = sideOne.IsFluidHackSteam || sideTwo.IsFluidHackSteam;

		// The flags are rebuilt from the values, so this public method does not depend on
		// ValidateExchangerState having run first.
		bool flowKnown = IsFlowKnown (flow);
		DetermineKnownness (sideOne, vaporFraction1, temperature1, out vaporFraction1Known, out temperature1Known);
		DetermineKnownness (sideOne, vaporFraction2, temperature2, out vaporFraction2Known, out temperature2Known);
		bool flow2Known = IsFlowKnown (flow2);
		DetermineKnownness (sideTwo, vaporFraction3, temperature3, out vaporFraction3Known, out temperature3Known);
		DetermineKnownness (sideTwo, vaporFraction4, temperature4, out vaporFraction4Known, out temperature4Known);
		bool heatKnown = IsHeatUnitKnown (heatUnit);

		// Points given by temperature or vapor fraction are passed with true for an inlet and
		// false for an outlet. The flags returned through ref feed the solving below.
		if (sideOne.IsTwoPhase)
		{
			if (temperature1Known || vaporFraction1Known)
			{
				PhaseCalculator.UpdateVaporBounds (sideOne, true, hotSide == HeatExchangerSide.Side1,
					ref vaporFraction1, ref temperature1, ref vaporFraction1Known, ref temperature1Known);
			}
			if (temperature2Known || vaporFraction2Known)
			{
				PhaseCalculator.UpdateVaporBounds (sideOne, false, hotSide == HeatExchangerSide.Side1,
					ref vaporFraction2, ref temperature2, ref vaporFraction2Known, ref temperature2Known);
			}
		}

		if (sideTwo.IsTwoPhase)
		{
			if (temperature3Known || vaporFraction3Known)
			{
				PhaseCalculator.UpdateVaporBounds (sideTwo, true, hotSide == HeatExchangerSide.Side2,
					ref vaporFraction3, ref temperature3, ref vaporFraction3Known, ref temperature3Known);
			}
			if (temperature4Known || vaporFraction4Known)
			{
				PhaseCalculator.UpdateVaporBounds (sideTwo, false, hotSide == HeatExchangerSide.Side2,
					ref vaporFraction4, ref temperature4, ref vaporFraction4Known, ref temperature4Known);
			}
		}

		// A given duty is applied to both sides independently. Otherwise the duty is derived from
		// a fully defined side. Either way the hot side's fluid and values always take the first
		// slots.
		if (heatKnown)
		{
			if (hotSide == HeatExchangerSide.Side1)
			{
				ApplyHeatDuty (sideOne, sideTwo, heatUnit, ref vaporFraction1, ref vaporFraction2, ref flow,
					ref temperature1, ref temperature2, ref vaporFraction3, ref vaporFraction4, ref flow2,
					ref temperature3, ref temperature4, ref vaporFraction1Known, ref vaporFraction2Known, ref flowKnown,
					ref temperature1Known, ref temperature2Known, ref vaporFraction3Known, ref vaporFraction4Known,
					ref flow2Known, ref temperature3Known, ref temperature4Known);
			}
			else
			{
				ApplyHeatDuty (sideTwo, sideOne, heatUnit, ref vaporFraction3, ref vaporFraction4, ref flow2,
					ref temperature3, ref temperature4, ref vaporFraction1, ref vaporFraction2, ref flow,
					ref temperature1, ref temperature2, ref vaporFraction3Known, ref vaporFraction4Known, ref flow2Known,
					ref temperature3Known, ref temperature4Known, ref vaporFraction1Known, ref vaporFraction2Known,
					ref flowKnown, ref temperature1Known, ref temperature2Known);
			}
		}
		else if (hotSide == HeatExchangerSide.Side1)
		{
			PropagateHeatDuty (sideOne, sideTwo, ref heatUnit, ref vaporFraction1, ref vaporFraction2, ref flow,
				ref temperature1, ref temperature2, ref vaporFraction3, ref vaporFraction4, ref flow2,
				ref temperature3, ref temperature4, ref vaporFraction1Known, ref vaporFraction2Known, ref flowKnown,
				ref temperature1Known, ref temperature2Known, ref vaporFraction3Known, ref vaporFraction4Known,
				ref flow2Known, ref temperature3Known, ref temperature4Known);
		}
		else
		{
			PropagateHeatDuty (sideTwo, sideOne, ref heatUnit, ref vaporFraction3, ref vaporFraction4, ref flow2,
				ref temperature3, ref temperature4, ref vaporFraction1, ref vaporFraction2, ref flow,
				ref temperature1, ref temperature2, ref vaporFraction3Known, ref vaporFraction4Known, ref flow2Known,
				ref temperature3Known, ref temperature4Known, ref vaporFraction1Known, ref vaporFraction2Known,
				ref flowKnown, ref temperature1Known, ref temperature2Known);
		}

		// The balance and minimum-duty checks run only once every temperature and both flows are
		// known. Otherwise the partially completed values are returned without any balance check.
		if (!temperature1Known || !temperature2Known || !flowKnown || !temperature3Known || !temperature4Known || !flow2Known)
		{
			return;
		}

		HeatUnit coldSideHeat;
		if (hotSide == HeatExchangerSide.Side1)
		{
			coldSideHeat = CalculateHeatDuty (sideTwo, flow2, temperature3, temperature4, vaporFraction3, vaporFraction4);
		}
		else
		{
			coldSideHeat = CalculateHeatDuty (sideOne, flow, temperature1, temperature2, vaporFraction1, vaporFraction2);
		}
		// Relative deviation of the duty from the cold side's computed duty. For example, 1030 BTU
		// against 1000 BTU gives 0.03 and passes, while 1040 BTU gives 0.04 and is rejected. The
		// cold side is always the reference, so the ratio is not symmetric.
		if (Math.Abs (heatUnit.Convert (HeatUnitType.BTU) /
			coldSideHeat.Convert (HeatUnitType.BTU) - 1.0) > HeatBalanceAcceptableResultVariation)
		{
			throw new HeatImbalanceException ();
		}

		HeatUnit hotSideHeat;
		if (hotSide == HeatExchangerSide.Side1)
		{
			hotSideHeat = CalculateHeatDuty (sideOne, flow, temperature1, temperature2, vaporFraction1, vaporFraction2);
		}
		else
		{
			hotSideHeat = CalculateHeatDuty (sideTwo, flow2, temperature3, temperature4, vaporFraction3, vaporFraction4);
		}

		// With the IsFluidHackSteam fluid, a hot side that delivers more than 3% above the duty is
		// not rejected. Its flow is recomputed from the duty instead, replacing the given flow,
		// and the new flow is not checked again. A hot side more than 3% below the duty is still
		// rejected.
		if (hasTestSteam)
		{
			if (Math.Abs (heatUnit.Convert (HeatUnitType.BTU) /
				hotSideHeat.Convert (HeatUnitType.BTU) - 1.0) > HeatBalanceAcceptableResultVariation)
			{
				if ( hotSideHeat.Convert (HeatUnitType.BTU) > heatUnit.Convert (HeatUnitType.BTU) )
				{
					if ( hotSide == HeatExchangerSide.Side1 )
						flow = HeatBalanceCalculator.CalculateMassFlow (sideOne, heatUnit, temperature1, temperature2);
					else if ( hotSide == HeatExchangerSide.Side2 )
						flow2 = HeatBalanceCalculator.CalculateMassFlow (sideTwo, heatUnit, temperature3, temperature4);
				}
				else
					throw new HeatImbalanceSecondaryException ();
			}
		}
		else
		{
			if ( Math.Abs (heatUnit.Convert (HeatUnitType.BTU) / hotSideHeat.Convert (HeatUnitType.BTU) - 1.0) > HeatBalanceAcceptableResultVariation )
			{
				throw new HeatImbalanceSecondaryException ();
			}
		}

		// This repeats the minimum for a duty that was computed rather than given.
		if ( heatUnit <= ReferenceHeatUnit )
		{
			throw new HeatImbalanceTertiaryException ();
		}
	}

	/// <summary>
	/// Determines the energy transfered by one side.
	/// </summary>
	/// <param name="solution">The fluid of the side.</param>
	/// <param name="flow">Flow rate.</param>
	/// <param name="temperature1">The input temperature.</param>
	/// <param name="temperature2">The final temperature.</param>
	/// <param name="vaporFraction1">The input vapor fraction.</param>
	/// <param name="vaporFraction2">The final vapor fraction.</param>
	/// <returns>HeatUnit of the amount of heat transfered.</returns>
	public static HeatUnit CalculateHeatDuty (IFluid solution,
		IFlow flow, Temperature temperature1, Temperature temperature2, VaporFraction vaporFraction1,
		VaporFraction vaporFraction2)
	{
		// A single-phase fluid's duty ignores the vapor fractions. Any other fluid goes through
		// PhaseCalculator.ComputeHeatDuty with them.
		if ( solution.IsSinglePhase )
		{
			return HeatBalanceCalculator.CalculateHeatDuty (solution, flow, temperature1, temperature2);
		}
		return PhaseCalculator.ComputeHeatDuty (solution, vaporFraction1, vaporFraction2, flow, temperature1, temperature2);
	}

	/// <summary>
	/// Computes the heat duty from whichever side is completely defined and
	/// completes the state of the other side with it.
	/// </summary>
	internal static void PropagateHeatDuty (IFluid hotSolution, IFluid coldSolution, ref HeatUnit heatUnit,
		ref VaporFraction vaporFraction1, ref VaporFraction vaporFraction2, ref IFlow flow,
		ref Temperature temperature1, ref Temperature temperature2, ref VaporFraction vaporFraction3,
		ref VaporFraction vaporFraction4, ref IFlow flow2, ref Temperature temperature3, ref Temperature temperature4,
		ref bool vaporFraction1Known, ref bool vaporFraction2Known, ref bool flowKnown, ref bool temperature1Known,
		ref bool temperature2Known, ref bool vaporFraction3Known, ref bool vaporFraction4Known, ref bool flow2Known,
		ref bool temperature3Known, ref bool temperature4Known)
	{
		// The hot side is preferred when both sides are fully defined. If neither is, the duty
		// stays unknown and the caller returns at the completeness check.
		if (temperature1Known && temperature2Known && flowKnown)
		{
			if (hotSolution.IsTwoPhase)
			{
				heatUnit = PhaseCalculator.ComputeHeatDuty (hotSolution, vaporFraction1, vaporFraction2, flow, temperature1, temperature2);
			}
			else
			{
				heatUnit = HeatBalanceCalculator.CalculateHeatDuty (hotSolution, flow, temperature1, temperature2);
			}
			UpdatePhaseState (coldSolution, false, heatUnit, ref vaporFraction3, ref vaporFraction4, ref flow2,
				ref temperature3, ref temperature4, ref vaporFraction3Known, ref vaporFraction4Known, ref flow2Known,
				ref temperature3Known, ref temperature4Known);
			// Returning here keeps the cold side from recomputing and overwriting the duty taken
			// from the hot side.
			return;
		}

		if (temperature3Known && temperature4Known && flow2Known)
		{
			if (coldSolution.IsTwoPhase)
			{
				heatUnit = PhaseCalculator.ComputeHeatDuty (coldSolution, vaporFraction3, vaporFraction4, flow2, temperature3, temperature4);
			}
			else
			{
				heatUnit = HeatBalanceCalculator.CalculateHeatDuty (coldSolution, flow2, temperature3, temperature4);
			}
			UpdatePhaseState (hotSolution, true, heatUnit, ref vaporFraction1, ref vaporFraction2, ref flow,
				ref temperature1, ref temperature2, ref vaporFraction1Known, ref vaporFraction2Known, ref flowKnown,
				ref temperature1Known, ref temperature2Known);
		}
	}

	/// <summary>
	/// Completes the states of the hot and the cold side with a given heat duty.
	/// </summary>
	internal static void ApplyHeatDuty (IFluid hotSolution, IFluid coldSolution, HeatUnit heatUnit,
		ref VaporFraction vaporFraction1, ref VaporFraction vaporFraction2, ref IFlow flow,
		ref Temperature temperature1, ref Temperature temperature2, ref VaporFraction vaporFraction3,
		ref VaporFraction vaporFraction4, ref IFlow flow2, ref Temperature temperature3, ref Temperature temperature4,
		ref bool vaporFraction1Known, ref bool vaporFraction2Known, ref bool flowKnown, ref bool temperature1Known,
		ref bool temperature2Known, ref bool vaporFraction3Known, ref bool vaporFraction4Known, ref bool flow2Known,
		ref bool temperature3Known, ref bool temperature4Known)
	{
		// Both sides are filled from the same duty and share no ref variables, so the two calls
		// can run in either order.
		UpdatePhaseState (hotSolution, true, heatUnit, ref vaporFraction1, ref vaporFraction2, ref flow,
			ref temperature1, ref temperature2, ref vaporFraction1Known, ref vaporFraction2Known, ref flowKnown,
			ref temperature1Known, ref temperature2Known);
		UpdatePhaseState (coldSolution, false, heatUnit, ref vaporFraction3, ref vaporFraction4, ref flow2,
			ref temperature3, ref temperature4, ref vaporFraction3Known, ref vaporFraction4Known, ref flow2Known,
			ref temperature3Known, ref temperature4Known);
	}

	/// <summary>
	/// Fills the missing outlet, inlet or flow of one side from the heat duty.
	/// </summary>
	/// <param name="solution">The fluid of the side</param>
	/// <param name="isHotSide">Indicates whether the side is the hot side</param>
	/// <param name="heatUnit">The heat duty</param>
	/// <param name="vaporFractionIn">Inlet vapor fraction</param>
	/// <param name="vaporFractionOut">Outlet vapor fraction</param>
	/// <param name="flow">Flow rate</param>
	/// <param name="temperatureIn">Inlet temperature</param>
	/// <param name="temperatureOut">Outlet temperature</param>
	/// <param name="vaporFractionInKnown">Indicates whether the inlet vapor fraction is known</param>
	/// <param name="vaporFractionOutKnown">Indicates whether the outlet vapor fraction is known</param>
	/// <param name="flowKnown">Indicates whether the flow is known</param>
	/// <param name="temperatureInKnown">Indicates whether the inlet temperature is known</param>
	/// <param name="temperatureOutKnown">Indicates whether the outlet temperature is known</param>
	internal static void UpdatePhaseState (IFluid solution, bool isHotSide, HeatUnit heatUnit,
		ref VaporFraction vaporFractionIn, ref VaporFraction vaporFractionOut, ref IFlow flow,
		ref Temperature temperatureIn, ref Temperature temperatureOut,
		ref bool vaporFractionInKnown, ref bool vaporFractionOutKnown, ref bool flowKnown,
		ref bool temperatureInKnown, ref bool temperatureOutKnown)
	{
		if (solution.IsTwoPhase)
		{
			// Only one of these three steps can fire per call, because each needs the other two of
			// inlet, outlet and flow. A side with two unknowns is left unchanged.
			if (!temperatureOutKnown && temperatureInKnown && flowKnown)
			{
				PhaseCalculator.SolveVaporState (solution, vaporFractionIn, temperatureIn, heatUnit, flow, false, isHotSide,
					out vaporFractionOut, out temperatureOut);
				// The call fills both outlet values, so both flags are set.
				temperatureOutKnown = true;
				vaporFractionOutKnown = true;
			}
			if (!temperatureInKnown && temperatureOutKnown && flowKnown)
			{
				PhaseCalculator.SolveVaporState (solution, vaporFractionOut, temperatureOut, heatUnit, flow, true, isHotSide,
					out vaporFractionIn, out temperatureIn);
				temperatureInKnown = true;
				vaporFractionInKnown = true;
			}
			if (!flowKnown && temperatureInKnown && temperatureOutKnown)
			{
				flow = PhaseCalculator.ComputeFlowRate (solution, vaporFractionIn, vaporFractionOut, heatUnit, temperatureIn, temperatureOut);
				flowKnown = true;
			}
			return;
		}

		if (!temperatureOutKnown && temperatureInKnown && flowKnown)
		{
			temperatureOut = HeatBalanceCalculator.CalculateOutletTemperature (solution, temperatureIn, heatUnit, flow, false, isHotSide, null);
			temperatureOutKnown = true;
			// A single-phase fluid gets only a temperature, but the vapor fraction flag is set too
			// so the point counts as defined.
			vaporFractionOutKnown = true;
		}
		if (!temperatureInKnown && temperatureOutKnown && flowKnown)
		{
			// The same solver is used in reverse. The flag after the flow is true when the inlet
			// is the value being solved.
			temperatureIn = HeatBalanceCalculator.CalculateOutletTemperature (solution, temperatureOut, heatUnit, flow, true, isHotSide, null);
			temperatureInKnown = true;
			vaporFractionInKnown = true;
		}
		if (!flowKnown && temperatureInKnown && temperatureOutKnown)
		{
			flow = HeatBalanceCalculator.CalculateMassFlow (solution, heatUnit, temperatureIn, temperatureOut);
			flowKnown = true;
		}
	}

	/// <summary>
	/// Determines whether the given combination of known values can be solved.
	/// </summary>
	/// <param name="heatKnown">Indicates whether the heat duty is known</param>
	/// <param name="temperature1Known">Indicates whether side one's inlet temperature is known</param>
	/// <param name="temperature2Known">Indicates whether side one's outlet temperature is known</param>
	/// <param name="flowKnown">Indicates whether side one's flow is known</param>
	/// <param name="temperature3Known">Indicates whether side two's inlet temperature is known</param>
	/// <param name="temperature4Known">Indicates whether side two's outlet temperature is known</param>
	/// <param name="flow2Known">Indicates whether side two's flow is known</param>
	/// <returns>True if the combination is valid</returns>
	public static bool IsValidFlowCombination (
		bool heatKnown,
		bool temperature1Known,
		bool temperature2Known,
		bool flowKnown,
		bool temperature3Known,
		bool temperature4Known,
		bool flow2Known)
	{
		// Duty plus both inlets and exactly one outlet, with no flow given.
		if (heatKnown && temperature1Known && temperature3Known && (temperature2Known ^ temperature4Known) &&
			!flowKnown && !flow2Known)
		{
			return true;
		}

		// Duty plus both inlets and exactly one flow, with no outlet given.
		if (heatKnown && temperature1Known && temperature3Known && !temperature2Known && !temperature4Known &&
			(flowKnown ^ flow2Known))
		{
			return true;
		}

		// Reached only when neither duty rule above matched. Outlet and flow given on opposite
		// sides (T4 with flow one, or T2 with flow two) are rejected. With the checks below, the
		// only set accepted without a duty is both inlets plus the outlet and flow of one side,
		// which leaves that side fully defined.
		if (!heatKnown && temperature1Known && temperature3Known && temperature4Known && flowKnown ||
			temperature2Known && flow2Known)
		{
			return false;
		}

		// From here on, a given duty or a missing side-one inlet never forms a valid set.
		if (heatKnown || !temperature1Known)
		{
			return false;
		}

		if (temperature3Known && (temperature2Known ^ temperature4Known) && (flowKnown ^ flow2Known))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Determines which side is the hot side.
	/// </summary>
	/// <param name="flowDirectionFluid">Controls the interpretation of 4 temperature paramter in relation with thermodynamically possibility </param>
	/// <param name="solution1">The fluid for side one.</param>
	/// <param name="vf1">The inlet vapor fraction for the first side. Can be null.</param>
	/// <param name="vf2">The outlet vapor fraction for the first side. Can be null.</param>
	/// <param name="t1">The inlet temperature for the first side.  Can be null.</param>
	/// <param name="t2">The outlet temperature for the first side. Can be null.</param>
	/// <param name="solution2">The fluid for side two.</param>
	/// <param name="vf3">The inlet vapor fraction for the second side. Can be null.</param>
	/// <param name="vf4">The outlet vapor fraction for the second side. Can be null.</param>
	/// <param name="t3">The inlet temperature for the second side.  Can be null.</param>
	/// <param name="t4">The outlet temperature for the second side. Can be null.</param>
	/// <returns>Indicates which side is the hot side.</returns>
	public static HeatExchangerSide DetermineHotSide (FlowDirectionFluid flowDirectionFluid, IFluid solution1, 
		VaporFraction vf1, VaporFraction vf2, Temperature t1, Temperature t2, IFluid solution2, 
		VaporFraction vf3, VaporFraction vf4, Temperature t3, Temperature t4)
	{
		bool isVf1Known;
		bool isVf2Known;
		bool isT1Known;
		bool isT2Known;
		bool isVf3Known;
		bool isVf4Known;
		bool isT3Known;
		bool isT4Known;

		return DetermineHotSideDetailed (flowDirectionFluid, solution1, vf1, vf2, t1, t2, solution2, vf3, vf4, t3, t4,
			out isVf1Known, out isVf2Known, out isT1Known, out isT2Known,
			out isVf3Known, out isVf4Known, out isT3Known, out isT4Known);
	}

	/// <summary>
	/// Determines which side is the hot side and reports which values are given.
	/// </summary>
	internal static HeatExchangerSide DetermineHotSideDetailed (FlowDirectionFluid flowDirectionFluid, IFluid solution1, 
		VaporFraction vf1, VaporFraction vf2, Temperature t1, Temperature t2, IFluid solution2, 
		VaporFraction vf3, VaporFraction vf4, Temperature t3, Temperature t4,
		out bool isVf1Known, out bool isVf2Known, out bool isT1Known, out bool isT2Known,
		out bool isVf3Known, out bool isVf4Known, out bool isT3Known, out bool isT4Known)
	{
		HeatExchangerSide hotSide = HeatExchangerSide.Indeterminate;
		// These defaults are never compared, because every comparison is guarded by the known
		// flags.
		double vaporFractionMass1 = 0;
		double vaporFractionMass2 = 0;
		double vaporFractionMass3 = 0;
		double vaporFractionMass4 = 0;

		isVf1Known = vf1 != null && !vf1.IsValueOpen;
		isVf2Known = vf2 != null && !vf2.IsValueOpen;
		isT1Known = false;
		isT2Known = false;
		isVf3Known = vf3 != null && !vf3.IsValueOpen;
		isVf4Known = vf4 != null && !vf4.IsValueOpen;
		isT3Known = false;
		isT4Known = false;
		
		// Convert vapor fraction to Mass, won't do mass if open
		if (isVf1Known)
			vaporFractionMass1 = vf1.Convert (VaporFractionType.Mass, solution1);
		if (isVf2Known)
			vaporFractionMass2 = vf2.Convert (VaporFractionType.Mass, solution1);
		if (isVf3Known)                                                       
			vaporFractionMass3 = vf3.Convert (VaporFractionType.Mass, solution2);
		if (isVf4Known)
			vaporFractionMass4 = vf4.Convert (VaporFractionType.Mass, solution2);

		if (t1 != null && !t1.IsValueOpen)
			isT1Known = true;
		if (t2 != null && !t2.IsValueOpen)
			isT2Known = true;
		if (t3 != null && !t3.IsValueOpen)
			isT3Known = true;
		if (t4 != null && !t4.IsValueOpen)
			isT4Known = true;

		if (isVf1Known && isVf2Known)
		{
			// A falling vapor fraction on side one means side one is hot. A rising one makes side
			// two hot. Equal fractions fall through to the temperature rules.
			if (vaporFractionMass1 != vaporFractionMass2)
			{
				if (vaporFractionMass1 > vaporFractionMass2)
				{
					hotSide = HeatExchangerSide.Side1;
				}
				else
				{
					hotSide = HeatExchangerSide.Side2;
				}
				return hotSide;
			}
		}

		if (isVf3Known && isVf4Known)
		{
			// On side two a falling vapor fraction makes side two hot, mirroring the side-one
			// rule.
			if (vaporFractionMass3 != vaporFractionMass4)
			{
				if (vaporFractionMass3 > vaporFractionMass4)
				{
					hotSide = HeatExchangerSide.Side2;
				}
				else
				{
					hotSide = HeatExchangerSide.Side1;
				}
				return hotSide;
			}
		}

		// Inlet against inlet takes priority among the temperature rules. Ties go to side two
		// because the comparison is strict, so 80 against 80 gives Side2.
		if (isT1Known && isT3Known)
		{
			if (t1 > t3)
			{
				hotSide = HeatExchangerSide.Side1;
			}
			else
			{
				hotSide = HeatExchangerSide.Side2;
			}
			return hotSide;
		}

		if (isT1Known && isT4Known)
		{
			if (t1 > t4)
			{
				hotSide = HeatExchangerSide.Side1;
			}
			else
			{
				hotSide = HeatExchangerSide.Side2;
			}
			return hotSide;
		}

		if (isT2Known && isT3Known)
		{
			if (t2 > t3)
			{
				hotSide = HeatExchangerSide.Side1;
			}
			else
			{
				hotSide = HeatExchangerSide.Side2;
			}
			return hotSide;
		}

		// A temperature drop along side one marks it hot, and a rise marks side two. An unchanged
		// temperature falls through.
		if (isT1Known && isT2Known)
		{
			if (t1 != t2)
			{
				if (t1 > t2)
				{
					hotSide = HeatExchangerSide.Side1;
				}
				else
				{
					hotSide = HeatExchangerSide.Side2;
				}
				return hotSide;
			}
		}

		if (isT3Known && isT4Known)
		{
			if (t3 != t4)
			{
				if (t3 > t4)
				{
					hotSide = HeatExchangerSide.Side2;
				}
				else
				{
					hotSide = HeatExchangerSide.Side1;
				}
				return hotSide;
			}
		}

		// With only the outlets known, co-current flow compares them, with ties going to side two.
		// Counter-current flow always takes side one. Any other direction stays Indeterminate.
		if (isT2Known && isT4Known)
		{
			if (flowDirectionFluid == FlowDirectionFluid.CoCurrent)
			{
				if (t2 > t4)
				{
					hotSide = HeatExchangerSide.Side1;
				}
				else
				{
					hotSide = HeatExchangerSide.Side2;
				}
			}
			else if (flowDirectionFluid == FlowDirectionFluid.CounterCurrent)
			{
				hotSide = HeatExchangerSide.Side1;
			}
		}

		// Indeterminate when no rule above applied, for example when only one temperature and no
		// differing vapor fractions are known.
		return hotSide;
	}
}
