using System;
using Measurements;

/// <summary>
/// Finds a fluid's outlet state, duty or flow when it may boil or condense, splitting the heat into
/// sensible and latent parts. All specific heats are worked in kJ/kg, duties in kW and flows in
/// kg/s.
/// </summary>
public static class PhaseCalculator
{
	#region ISHMethods

	/// <summary>
	/// Calculates the outlet vapor quality of a two phase or single phase fluid on the heat transfer side of the heat exchanger.
	/// </summary>
	/// <param name="fluid">The fluid object on the heat transfer side.</param>
	/// <param name="inletVaporQuality">The inlet vapor quality.</param>
	/// <param name="inletTemp">The inlet temperature.</param>
	/// <param name="heatRate">The heat rate.</param>
	/// <param name="massFlow">The mass flow of the fluid.</param>
	/// <param name="isFlowingPositive">True if the fluid is flowing in a positive direction for the heat rate.</param>
	/// <param name="isHeatRatePositive">True if the heat rate is being added to the fluid(positive).</param>
	/// <param name="oVQ">The outlet Vapor Fraction</param>
	/// <param name="oTemp">The outlet Temperature.</param>
	/// <returns>None</returns>
	public static void SolveVaporState(IFluid fluid, VaporFraction inletVaporQuality, Temperature inletTemp, HeatUnit heatRate,
		IFlow massFlow, bool isFlowingPositive, bool isHeatRatePositive,
		out VaporFraction oVQ, out Temperature oTemp)
	{
		HeatUnit tempSpecificHeat = new HeatUnit();

		// The density callback gives the inlet-state density, so any flow conversion is based on
		// inlet conditions.
		var mass = Flow.ConvertToMassFlow(massFlow, () => fluid.GetDensity(inletTemp, inletVaporQuality).Tertiary);
		// This holds the temperature at the inlet vapour quality, not an outlet value. It is the
		// phase-change boundary that the sensible step heats or cools towards.
		Temperature outletTemperature = fluid.GetTemperature(inletVaporQuality);
		HeatUnit heatRateTemp = heatRate;

		// The fluid must first be brought to the boundary temperature when it starts on the far
		// side of it for the direction of heat and flow.
		if ((isHeatRatePositive && ((!isFlowingPositive && inletTemp > outletTemperature) || (isFlowingPositive && inletTemp < outletTemperature)))
			|| (!isHeatRatePositive && ((!isFlowingPositive && inletTemp < outletTemperature) || (isFlowingPositive && inletTemp > outletTemperature))))
		{
			IHeat specificHeat = fluid.GetSpecificHeat((inletTemp + outletTemperature) / 2, inletVaporQuality).Tertiary;

			// Sensible duty is m·cp·|ΔT| with cp at the mean temperature. For example, 2 kg/s · 4
			// kJ/kgC · 10 C gives 80 kW.
			tempSpecificHeat = new HeatUnit(HeatUnitType.KiloWatts, mass.Convert(MassFlowType.KiloGramsPerSec) * specificHeat.Convert(SpecificHeatType.KJ_KGC) *
				Math.Abs(inletTemp.Convert(TemperatureType.Celsius) - outletTemperature.Convert(TemperatureType.Celsius)));
			// If the sensible step alone exceeds the duty, no phase change is reached, so quality
			// is read back from the heat-balance outlet temperature.
			if (tempSpecificHeat > heatRateTemp)
			{
				oTemp = HeatBalanceCalculator.CalculateOutletTemperature(fluid, inletTemp, heatRateTemp, massFlow, isFlowingPositive, isHeatRatePositive, null);
				oVQ = fluid.GetVaporQuality(oTemp);
				return;
			}
			heatRateTemp -= tempSpecificHeat;
		}

		// The quality the phase change heads towards: the maximum when heat and flow point the
		// same way, otherwise the minimum.
		VaporFraction phaseChangeVaporQuality;

		//just condensing or evaporating
		if (isHeatRatePositive)
			phaseChangeVaporQuality = isFlowingPositive ? fluid.MaxVaporQuality : fluid.MinVaporQuality;
		else
			phaseChangeVaporQuality = isFlowingPositive ? fluid.MinVaporQuality : fluid.MaxVaporQuality;

		// The heat for the full change from inlet quality to the target quality, taken at the
		// boundary temperature.
		LatentHeat latentHeat = GetLatentHeat(fluid, outletTemperature, inletVaporQuality, phaseChangeVaporQuality);

		HeatUnit tempHeat = new HeatUnit(HeatUnitType.KiloWatts, latentHeat.Convert(LatentHeatType.KJ_KG) * mass.Convert(MassFlowType.KiloGramsPerSec));
		// The remaining duty exceeds a full phase change, so the outlet sits at the target
		// quality.
		if (heatRateTemp > tempHeat)
		{
			heatRateTemp -= tempHeat;
			oVQ = phaseChangeVaporQuality;
			// At pure liquid or pure vapour, the leftover duty is applied as single-phase heat. It
			// starts from the inlet temperature if the inlet is already at that quality, otherwise
			// from the target's temperature.
			if (phaseChangeVaporQuality.Value == 0.0 || phaseChangeVaporQuality.Value == 1.0)
			{
				if (inletVaporQuality.Convert(VaporFractionType.Mass,fluid) == phaseChangeVaporQuality.Convert(VaporFractionType.Mass,fluid))
					oTemp = HeatBalanceCalculator.CalculateOutletTemperature(fluid, inletTemp, heatRateTemp, massFlow, isFlowingPositive,isHeatRatePositive, phaseChangeVaporQuality);
				else
					oTemp = HeatBalanceCalculator.CalculateOutletTemperature(fluid, fluid.GetTemperature(phaseChangeVaporQuality), heatRateTemp, massFlow, isFlowingPositive, isHeatRatePositive, phaseChangeVaporQuality);
			}
			else
				oTemp = fluid.GetTemperature(phaseChangeVaporQuality);
			return;
		}

		//find flow to generate heat rate
		double flow = heatRateTemp.Convert(HeatUnitType.KiloWatts) / mass.Convert(MassFlowType.KiloGramsPerSec);

		// Bisection runs over vapour quality. The target is the remaining duty per unit mass, e.g.
		// 50 kW / 2 kg/s = 25 kJ/kg.
		VaporFraction initialVaporQuality;
		VaporFraction highestVaporQuality;
		VaporFraction lowestVaporQuality;

		double heatFraction = 0;

		// The bracket runs from the inlet quality to the target bound. The first guess is the
		// share of the full phase-change heat still owed, e.g. 30 / 120 kW gives 0.25, or 0.75
		// when the direction is reversed.
		if (isHeatRatePositive)
		{
			if (isFlowingPositive)
			{
				highestVaporQuality = fluid.MaxVaporQuality;
				lowestVaporQuality = inletVaporQuality;
				heatFraction = heatRateTemp / tempHeat;
			}
			else
			{
				highestVaporQuality = inletVaporQuality;
				lowestVaporQuality = fluid.MinVaporQuality;
				heatFraction = 1 - heatRateTemp / tempHeat;
			}
		}
		else
		{
			if (isFlowingPositive)
			{
				highestVaporQuality = inletVaporQuality;
				lowestVaporQuality = fluid.MinVaporQuality;
				heatFraction = 1 - heatRateTemp / tempHeat;
			}
			else
			{
				highestVaporQuality = fluid.MaxVaporQuality;
				lowestVaporQuality = inletVaporQuality;
				heatFraction = heatRateTemp / tempHeat;
			}
		}
		// A guess outside the bracket is replaced by its midpoint.
		if (heatFraction < lowestVaporQuality.Convert(VaporFractionType.Mass, fluid) || heatFraction > highestVaporQuality.Convert(VaporFractionType.Mass, fluid))
			initialVaporQuality = new VaporFraction(VaporFractionType.Mass, (highestVaporQuality.Convert(VaporFractionType.Mass, fluid) + lowestVaporQuality.Convert(VaporFractionType.Mass, fluid)) / 2);
		else
			initialVaporQuality = new VaporFraction(VaporFractionType.Mass, heatFraction);

		// The enthalpy change from inlet quality to the guess, compared below with the target per
		// unit mass.
		var outletEnthalpy = GetLatentHeat(fluid, outletTemperature, inletVaporQuality, initialVaporQuality).Convert(LatentHeatType.KJ_KG);

		//In the extremely rare case the heat required does not fit in the interval.
		for (int i = 0; Math.Abs((flow - outletEnthalpy) / flow) > 0.000001; i++)
		{
			// The loop stops after 100 halvings even if the 1e-6 relative tolerance is not met,
			// and the last midpoint is returned.
			if (i >= 100)
				break;
			// An overshooting guess becomes the new upper bound, otherwise the new lower bound.
			if (liesAbove(isFlowingPositive, isHeatRatePositive, flow, outletEnthalpy))
				highestVaporQuality = initialVaporQuality;
			else
				lowestVaporQuality = initialVaporQuality;
			initialVaporQuality = new VaporFraction(VaporFractionType.Mass,(highestVaporQuality.Convert(VaporFractionType.Mass,fluid)+lowestVaporQuality.Convert(VaporFractionType.Mass,fluid))/2);
			outletEnthalpy = GetLatentHeat(fluid, outletTemperature, inletVaporQuality, initialVaporQuality).Convert(LatentHeatType.KJ_KG);
		}
		oVQ = initialVaporQuality;
		oTemp = fluid.GetTemperature(initialVaporQuality);
	}

	/// <summary>
	/// Reports whether the current guess has gone past the target. With heat added this is true
	/// when "enthalpy above target" matches the flow direction. With heat removed it is true when
	/// "enthalpy below target" matches it. Equal values count as not above or below.
	/// </summary>
	private static bool liesAbove(bool isFlowingPositive, bool isHeatRatePositive, double flow, double outletEnthalpy)
	{
		if (isHeatRatePositive)
		{
			if (outletEnthalpy > flow)
				return isFlowingPositive;
			return !isFlowingPositive;
		}
		if (outletEnthalpy < flow)
			return isFlowingPositive;
		return !isFlowingPositive;
	}

	/// <summary>
	/// Converts multiple values to make sure that they are in the correct range
	/// </summary>
	/// <param name="fluid">The fluid object to be converted</param>
	/// <param name="isFlowingPositive">Is the flow positive</param>
	/// <param name="isHeatRatePositive">Is the heat rate positive</param>
	/// <param name="inletVaporQuality">The inlet vapor quality reference</param>
	/// <param name="inletTemperature">The inlet temperature reference</param>
	/// <param name="prefersTemperature">Whether to prefer temperature or vaporquality</param>
	/// <param name="inletParametersHaveBeenCalculated">Whether the inlet temperature has already been calculated</param>
	internal static void UpdateVaporBounds(IFluid fluid, bool isFlowingPositive, bool isHeatRatePositive, 
		ref VaporFraction inletVaporQuality,  ref Temperature inletTemperature, ref bool prefersTemperature, ref bool inletParametersHaveBeenCalculated)
	{
		// With temperature not preferred, quality is derived from temperature and the flag is set,
		// so the next call takes the other path.
		if (!prefersTemperature)
		{
			inletVaporQuality = GetVaporQualityAt(fluid, isFlowingPositive, isHeatRatePositive, inletTemperature);
			prefersTemperature = true;
			return;
		}

		// Only a strictly two-phase quality fixes the inlet temperature, and it is derived only
		// once.
		if (inletParametersHaveBeenCalculated || !(inletVaporQuality.Value > 0 && inletVaporQuality.Value < 1))
			return;
		inletTemperature = fluid.GetTemperature(inletVaporQuality);
		inletParametersHaveBeenCalculated = true;
	}
	/// <summary>
	/// Gets the vapor quality of a single phase or two phase fluid for the heat transfer side of the heat exchanger,
	/// only use if you know that the fluid should be at a certain vqap.
	/// </summary>
	/// <param name="fluid">The fluid to calculate with</param>
	/// <param name="isFlowingPositive">Should you assume that the fluid is flowing upward</param>
	/// <param name="isHeatRatePositive">Is positive heat rate added to the fluid</param>
	/// <param name="temperature">The temperature of the fluid</param>
	/// <returns>The VaporFraction</returns>
	public static VaporFraction GetVaporQualityAt(IFluid fluid, bool isFlowingPositive, bool isHeatRatePositive, Temperature temperature)
	{
		VaporFraction vqap;
		// For an isothermal two-phase fluid, temperature alone cannot give the quality at the
		// bubble point. Direction then picks 1 or 0, since Convert.ToInt32 of a bool is 1 or 0.
		if (fluid.IsIsoThermal && fluid.IsTwoPhase)
		{
			Temperature bubTemperature = fluid.GetBubTemperature();
			if (temperature.EqualsWithTolerance(bubTemperature))
			{
				if (isHeatRatePositive)
					vqap = new VaporFraction(VaporFractionType.Mass, Convert.ToInt32(isFlowingPositive));
				else
					vqap = new VaporFraction(VaporFractionType.Mass, Convert.ToInt32(!isFlowingPositive));
			}
			else if (temperature > bubTemperature)
				vqap = new VaporFraction(VaporFractionType.Mass, 1);
			else
				vqap = new VaporFraction(VaporFractionType.Mass, 0);
		}
		else
			vqap = fluid.GetVaporQuality(temperature);
		return vqap;
	}

	/// <summary>
	/// Calculates the mass flow of the fluid on the heat transfer side of the heat exchanger.
	/// </summary>
	/// <param name="fluid">The fluid object.</param>
	/// <param name="inletVaporQuality">The inlet vapor fraction</param>
	/// <param name="outletVaporQuality">The outlet vapor fraction</param>
	/// <param name="heatRate">The heat rate.</param>
	/// <param name="inletTemperature">The inlettemperature</param>
	/// <param name="outletTemperature">The outlet temperature</param>
	/// <returns>The mass flow rate as a measurement.</returns>
	public static MassFlow ComputeFlowRate(IFluid fluid, VaporFraction inletVaporQuality, VaporFraction outletVaporQuality, HeatUnit heatRate
		, Temperature inletTemperature, Temperature outletTemperature)
	{
		// Mass flow is duty over the total specific heat change, e.g. 100 kW / 250 kJ/kg = 0.4
		// kg/s. A zero change gives Infinity or NaN, not an exception.
		LatentHeat latentHeat = GetLatentHeatRange(fluid, inletVaporQuality, outletVaporQuality, inletTemperature, outletTemperature);
		double flow = heatRate.Convert(HeatUnitType.KiloWatts) / latentHeat.Convert(LatentHeatType.KJ_KG);
		return new MassFlow(MassFlowType.KiloGramsPerSec, flow);
	}

	/// <summary>
	/// Calculates the heat rate of the fluid on the heat transfer side of the heat exchanger.
	/// </summary>
	/// <param name="fluid">The fluid object.</param>
	/// <param name="inletVaporQuality">The inlet vapor quality.</param>
	/// <param name="outletVaporQuality">The outlet vapor quality.</param>
	/// <param name="massFlow">The mass flow.</param>
	/// <param name="inletTemperature">The inlet temperature.</param>
	/// <param name="outletTemperature">The outlet temperature</param>
	/// <returns>The heat rate.</returns>
	public static HeatUnit ComputeHeatDuty(IFluid fluid,VaporFraction inletVaporQuality,VaporFraction outletVaporQuality,
		IFlow massFlow, Temperature inletTemperature, Temperature outletTemperature)
	{
		LatentHeat latentHeat = GetLatentHeatRange(fluid, inletVaporQuality, outletVaporQuality, inletTemperature, outletTemperature);
		var mass = Flow.ConvertToMassFlow(massFlow, ()=> fluid.GetDensity(inletTemperature,inletVaporQuality).Tertiary);
		// Duty is mass flow times the total specific heat change, e.g. 0.4 kg/s · 250 kJ/kg = 100
		// kW.
		double heatRate = mass.Convert(MassFlowType.KiloGramsPerSec)*latentHeat.Convert(LatentHeatType.KJ_KG);
		return new HeatUnit(HeatUnitType.KiloWatts,heatRate);
	}
	
	internal static LatentHeat GetLatentHeatRange(IFluid fluid, VaporFraction inletVaporQuality, VaporFraction outletVaporQuality, Temperature inletTemperature, Temperature outletTemperature)
	{
		LatentHeat sensibleHeatVapor, sensibleHeatLiquid, latentHeat;
		GetLatentHeatParts(fluid, inletVaporQuality, outletVaporQuality, inletTemperature, outletTemperature, out sensibleHeatVapor, out sensibleHeatLiquid, out latentHeat);
		// The total is vapour sensible, plus latent, plus liquid sensible heat.
		return sensibleHeatVapor + latentHeat + sensibleHeatLiquid;
	}

	public static void GetLatentHeatParts(IFluid fluid, VaporFraction inletVaporQuality, VaporFraction outletVaporQuality, Temperature inletTemperature, Temperature outletTemperature
		, out LatentHeat sensibleHeatVapor, out LatentHeat sensibleHeatLiquid, out LatentHeat latentHeat)
	{
		// True means cooling, with inlet at or above outlet. The phase-change start and end
		// temperatures depend on this direction.
		bool D15 = inletTemperature >= outletTemperature;
		Temperature StartTemp = fluid.GetInitialPhaseChangeTemperature(D15),
		EndTemp = fluid.GetEndingPhaseChangeTemperature(D15);
		// Equal inlet and outlet qualities disable the early zero return for equal temperatures in
		// the sensible calculation.
		var twoPhaseReversal = false;
		if(inletVaporQuality.Convert(VaporFractionType.Mass,fluid) == outletVaporQuality.Convert(VaporFractionType.Mass,fluid))
			twoPhaseReversal = true;
		
		if (D15)
		{
			// When cooling, vapour is cooled from the inlet down to the start temperature, or
			// across the whole span if both ends lie above it. Its cp uses the inlet quality.
			if (inletTemperature >= StartTemp && outletTemperature >= StartTemp)
			{
				sensibleHeatVapor = GetLatentHeat(fluid, inletTemperature, outletTemperature, inletVaporQuality, twoPhaseReversal);
			}
			else if (inletTemperature >= StartTemp)
			{
				sensibleHeatVapor = GetLatentHeat(fluid, inletTemperature, StartTemp, inletVaporQuality);
			}
			else
			{
				sensibleHeatVapor = new LatentHeat();
			}

			// Liquid is cooled from the end temperature down to the outlet, with cp at the outlet
			// quality.
			if (inletTemperature <= EndTemp && outletTemperature <= EndTemp)
			{
				sensibleHeatLiquid = GetLatentHeat(fluid, inletTemperature, outletTemperature, outletVaporQuality, twoPhaseReversal);
			}
			else if (outletTemperature <= EndTemp)
			{
				sensibleHeatLiquid = GetLatentHeat(fluid, EndTemp, outletTemperature, outletVaporQuality);
			}
			else
			{
				sensibleHeatLiquid = new LatentHeat();
			}
		}
		else
		{
			// When heating, vapour is heated from the end temperature up to the outlet.
			if (inletTemperature >= EndTemp && outletTemperature >= EndTemp)
			{
				sensibleHeatVapor = GetLatentHeat(fluid, inletTemperature, outletTemperature, outletVaporQuality, twoPhaseReversal);
			}
			else if (outletTemperature >= EndTemp)
			{
				sensibleHeatVapor = GetLatentHeat(fluid, EndTemp, outletTemperature, outletVaporQuality);
			}
			else
			{
				sensibleHeatVapor = new LatentHeat();
			}

			// Liquid is heated from the inlet up to the start temperature.
			if (inletTemperature <= StartTemp && outletTemperature <= StartTemp)
			{
				sensibleHeatLiquid = GetLatentHeat(fluid, inletTemperature, outletTemperature, inletVaporQuality, twoPhaseReversal);

			}
			else if (inletTemperature <= StartTemp)
			{
				sensibleHeatLiquid = GetLatentHeat(fluid, inletTemperature, StartTemp, inletVaporQuality);
			}
			else
			{
				sensibleHeatLiquid = new LatentHeat();
			}

		}

		// The latent part depends only on the two qualities.
		latentHeat = GetLatentHeat(fluid,inletVaporQuality,outletVaporQuality);

	}

	private static LatentHeat GetLatentHeat(IFluid fluid,VaporFraction vqap1, VaporFraction vqap2)
	{
		Temperature temperature = fluid.GetTemperature(vqap1);
		return GetLatentHeat(fluid, temperature, vqap1, vqap2);
	}

	/// <summary>
	/// With enthalpy data, the result is |h(T, q1) − h(T(q2), q2)|. Otherwise it is latent heat at
	/// the bubble temperature for the operating pressure times |Δx|, e.g. 200 kJ/kg · |0.8 − 0.3| =
	/// 100 kJ/kg.
	/// </summary>
	private static LatentHeat GetLatentHeat(IFluid fluid, Temperature temperature, VaporFraction vqap1, VaporFraction vqap2)
	{
		LatentHeat latentHeat;
		if (fluid.HasEnthalpy)
			latentHeat = new LatentHeat(LatentHeatType.KJ_KG, Math.Abs(fluid.GetEnthalpy(temperature, vqap1).FinalHeat.Convert(LatentHeatType.KJ_KG) - fluid.GetEnthalpy(fluid.GetTemperature(vqap2), vqap2).FinalHeat.Convert(LatentHeatType.KJ_KG)));
		else
			latentHeat = fluid.GetLatentHeat(fluid.GetBubTemperature(fluid.OperatingPressure)) * Math.Abs(vqap1.Convert(VaporFractionType.Mass, fluid) - vqap2.Convert(VaporFractionType.Mass, fluid));
		return latentHeat;
	}

	/// <summary>
	/// The result is cp at the mean temperature times |Δt| in Celsius, e.g. 2 kJ/kgC from 80 to 60
	/// C gives 40 kJ/kg. The sign is dropped, so the order of the temperatures does not matter.
	/// </summary>
	private static LatentHeat GetLatentHeat(IFluid fluid, Temperature t1, Temperature t2, VaporFraction vqap, bool reverseafter = false)
	{
		if (!reverseafter && t1.EqualsWithTolerance(t2))
			return new LatentHeat();

		Temperature temp = (t1 + t2)/2;
		IHeat specificHeat = fluid.GetSpecificHeat(temp, vqap).Tertiary;
		return new LatentHeat(LatentHeatType.KJ_KG, specificHeat.Convert(SpecificHeatType.KJ_KGC) * Math.Abs(t1.Convert(TemperatureType.Celsius) - t2.Convert(TemperatureType.Celsius)));
	}

	#endregion
}
