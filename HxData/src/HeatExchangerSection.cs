/*
 * Holds the inputs of one heat-exchanger section and computes heat duties from them.
 * CalculateLiquidDuty and CalculateTotalDuty both read the section through settings.Stage and the
 * geometry through settings.Output. They take the Tertiary value of each fluid property set,
 * convert everything to foot, pound, hour and °F units, and wrap the result as a BTU HeatUnit.
 * CalculateTotalDuty adds a convective term over the opening area to a conduction-series term over
 * the full surface, and calls CalculateFilmCoefficient for the dimensionless factor that it turns
 * into a film coefficient through k/L. Clone copies every field and the per-side pairs into a new
 * section.
 */
#region

using System;
using Common;
using Fluids;
using Measurements;
using EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing;

#endregion

/// <summary>
/// Section model whose two-entry per-side arrays come from HeatExchangerModel; both duty methods
/// read side index 1 of them.
/// </summary>
public class HeatExchangerSection : HeatExchangerModel
{
	#region Properties

	private Velocity tubeVelocity;
	public Velocity TubeVelocity
	{
		get { return tubeVelocity; }
		set { tubeVelocity = value; }
	}
	private HeatUnit exchangeDuty;
	public HeatUnit ExchangeDuty
	{
		get { return exchangeDuty; }
		set { exchangeDuty = value; }
	}
	private HeatUnit shellDuty;
	public HeatUnit ShellDuty
	{
		get { return shellDuty; }
		set { shellDuty = value; }
	}
	private bool isFixedTubes;
	public bool IsFixedTubes
	{
		get { return isFixedTubes; }
		set { isFixedTubes = value; }
	}
	private bool isCleanable;
	public bool IsCleanable
	{
		get { return isCleanable; }
		set { isCleanable = value; }
	}
	private bool isInsulated;
	public bool IsInsulated
	{
		get { return isInsulated; }
		set { isInsulated = value; }
	}
	private bool isBaffled;
	public bool IsBaffled
	{
		get { return isBaffled; }
		set { isBaffled = value; }
	}
    /// <summary>
    /// Returns a new two-element array, recomputed on each read, holding the arithmetic mean of
    /// inlet and outlet for sides 0 and 1 (inlet 100 and outlet 60 give 80). TemperatureStates must
    /// have both entries set.
    /// </summary>
    public Temperature[] AverageTemperatures
    {
        get
        {
            Temperature[] result = new Temperature[2];
            result[0] = (TemperatureStates[0].Inlet + TemperatureStates[0].Outlet) / 2;
            result[1] = (TemperatureStates[1].Inlet + TemperatureStates[1].Outlet) / 2;
            return result;
        }
    }
	private Temperature approachTemperature;
	public Temperature ApproachTemperature
	{
		get { return approachTemperature; }
		set { approachTemperature = value; }
	}
	private Length tubeLength;
	public Length TubeLength
	{
		get { return tubeLength; }
		set { tubeLength = value; }
	}
	private int tubeCount;
	public int TubeCount
	{
		get { return tubeCount; }
		set { tubeCount = value; }
	}
	private Pressure operatingPressure;
	public Pressure OperatingPressure
	{
		get { return operatingPressure; }
		set { operatingPressure = value; }
	}
	private Velocity shellVelocity;
	public Velocity ShellVelocity
	{
		get { return shellVelocity; }
		set { shellVelocity = value; }
	}
	private HxResistance foulingResistance;
	public HxResistance FoulingResistance
	{
		get { return foulingResistance; }
		set { foulingResistance = value; }
	}
	private Time operatingTime;
	public Time OperatingTime
	{
		get { return operatingTime; }
		set { operatingTime = value; }
	}
	// Inputs the coefficient table, the jacket coefficient and the pressure profile read; the
	// agitator's diameter and speed, the agitated flag and the jacket velocity are TubeLength,
	// TubeCount, IsBaffled and TubeVelocity, as the platecoil input fills their twins.
	public bool IsDoubleSided { get; set; }
	public bool IsBalanced { get; set; }
	public bool IsFullWidth { get; set; }
	public bool IsVertical { get; set; }
	#endregion
	
	#region Methods

    /// <summary>
    /// Sensible heat needed to move the stage's fill volume from inlet to outlet temperature on
    /// side 1, spread over OperatingTime.
    /// </summary>
    public static HeatUnit CalculateLiquidDuty(RunSettings settings)
    {
        int side = 1;
        HeatExchangerSection stage = settings.Stage;
        Temperature inlet = stage.TemperatureStates[side].Inlet;
        Temperature outlet = stage.TemperatureStates[side].Outlet;
        // Quality, density and specific heat are all taken at the inlet temperature only, not at a
        // mean.
        VaporFraction vapor = stage.Fluids[side].GetVaporQuality(inlet);
        ValueSet<IHeat> sSpecificHeat = stage.Fluids[side].GetSpecificHeat(inlet, vapor);
        ValueSet<Density> sDensity = stage.Fluids[side].GetDensity(inlet, vapor);
        // Example: 10 ft³ × 60 lb/ft³ × 1 BTU/lb·°F × |100−80| °F / 2 h = 6000. Abs makes heating
        // and cooling give the same positive value, and a zero OperatingTime leaves nothing to
        // bound the division.
        double result = settings.Output.FillVolume.Convert(VolumeType.CubicFeet) * sDensity.Tertiary.Convert(DensityType.LB_FT3) * sSpecificHeat.Tertiary.Convert(SpecificHeatType.BT_LBF) * Math.Abs((inlet - outlet).Convert(TemperatureIntervalType.Fahrenheit)) / stage.OperatingTime.Convert(TimeType.Hour);
        // The number is per hour because it was divided by hours, yet it is labelled with the
        // plain BTU unit.
        return new HeatUnit(HeatUnitType.BTU, result);
    }

    /// <summary>
    /// Sums a convective duty over the opening area and a surface duty over the full area, both
    /// driven by |side-1 outlet − ApproachTemperature|. When a tube velocity is given, extra wall
    /// terms are added.
    /// </summary>
    public static HeatUnit CalculateTotalDuty(RunSettings settings)
    {
        int side = 1;
        HeatExchangerSection stage = settings.Stage;
        var output = settings.Output;
        // isGas drives every branch below. It depends only on whether output.Shape is usable, not
        // on the fluid's phase.
        bool isGas = StateExtensions.IsUsable(output.Shape);

        Temperature outlet_temp = stage.TemperatureStates[side].Outlet;
        Temperature wall_temp = stage.ApproachTemperature;
        Length size_length = output.Diameter;
        // For gas this is a default Length, so the gas paths use Diameter alone.
        Length asymetric = isGas ? new Length() : output.Height;
        Velocity velocity = stage.TubeVelocity;
        Length gapShortAxis = output.Diameter;
        Length thickness = output.Thickness;
        ThermalConductivity wallConductivity = output.Conductivity;
        Length channel_width = output.Height;
        // An open OpeningArea means the area is computed; otherwise the given value is used.
        Area area = output.OpeningArea.IsValueOpen ? Tank.ComputeBaseArea(output, false) : output.OpeningArea;

        Fluid fluid = ExchangerSizing.PrimaryFluid;
        // All fluid properties are taken at ApproachTemperature, used here as the wall
        // temperature, and from ExchangerSizing.PrimaryFluid rather than from the stage's own
        // Fluids.
        VaporFraction vapor = fluid.GetVaporQuality(wall_temp);
        Density density = fluid.GetDensity(wall_temp, vapor).Tertiary;
        IHeat specific_heat = fluid.GetSpecificHeat(wall_temp, vapor).Tertiary;
        ThermalConductivity thermalConductivity = fluid.GetThermalConductivity(wall_temp, vapor).Tertiary;
        Measurements.Viscosity wall_viscosity = fluid.GetViscosity(wall_temp, vapor).Tertiary;

        // Viscosity is taken in lb/ft·h so it matches conductivity in BTU/h·ft·°F and specific
        // heat per lb·°F, leaving Prandtl dimensionless.
        double prandtl = specific_heat.Convert(SpecificHeatType.BT_LBF) * wall_viscosity.Convert(ViscosityType.LB_FT_H) / thermalConductivity.Convert(ThermalConductivityType.B_HFF);
        // Kinematic viscosity comes out in ft²/s, so velocity in ft/s times a length in feet over
        // it gives a dimensionless Reynolds number.
        double kinematicViscosity = wall_viscosity.Convert(ViscosityType.LB_FT_S) / density.Convert(DensityType.LB_FT3);

        double insideFactor;
        double outsideFactor;
        HeatCoefficient insideCoefficient = HeatCoefficientCalculator.CalculateNaturalConvectionCoefficient(settings.Stage, settings.Stage.ApproachTemperature, out insideFactor, ReferenceMode.Inside);
        HeatCoefficient outsideCoefficient = HeatCoefficientCalculator.CalculateNaturalConvectionCoefficient(settings.Stage, settings.Stage.ApproachTemperature, out outsideFactor, ReferenceMode.Outside);
        // A zero inside coefficient is treated as no inside resistance rather than an infinite
        // one.
        double insideResistance = insideCoefficient.Value == 0.0 ? 0.0 : 1.0 / insideCoefficient.Convert(HeatCoefficientType.BTU_H_FTF);

        double deltaT = Math.Abs((outlet_temp - wall_temp).Convert(TemperatureIntervalType.Fahrenheit));
        HeatUnit heatUnit;
        // reynolds keeps 0 only in the first branch. It is read again only when TubeVelocity is
        // not open, which forces the else branch, so by then it holds the value set there.
        double reynolds = 0.0;
        // When HasLid is false and no tube velocity is given, the duty comes only from the inside and
        // outside coefficients in series. Otherwise a film coefficient is derived from Reynolds
        // and Prandtl.
        if (!output.HasLid && stage.TubeVelocity.IsValueOpen)
        {
            // Inside and outside resistances in series: U = 1/(Ri + 1/ho). Wall and fouling
            // resistances are not included in this term.
            heatUnit = new HeatUnit(HeatUnitType.BTU, 1.0 / (insideResistance + 1.0 / outsideCoefficient.Convert(HeatCoefficientType.BTU_H_FTF)) * area.Convert(AreaType.FootSqrd) * deltaT);
        }
        else
        {
            HeatCoefficient hc;
            if (isGas)
            {
                // The gas path uses Diameter alone and passes brazed = true, so it gets the same
                // square-root Reynolds expression as the liquid path, not the gas Reynolds bands.
                reynolds = velocity.Convert(VelocityType.FeetPerSec) * size_length.Convert(LengthType.Foot) / kinematicViscosity;
                double num = CalculateFilmCoefficient(isGas, reynolds, prandtl, true);
                hc = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, thermalConductivity.Convert(ThermalConductivityType.B_HFF) * num / size_length.Convert(LengthType.Foot));
            }
            else
            {
                // Liquid uses the larger of Height and Diameter as both the Reynolds length and
                // the length dividing k·Nu.
                double characteristicLength = Math.Max(asymetric.Convert(LengthType.Foot), size_length.Convert(LengthType.Foot));
                reynolds = velocity.Convert(VelocityType.FeetPerSec) * characteristicLength / kinematicViscosity;
                double num = CalculateFilmCoefficient(isGas, reynolds, prandtl, false);
                hc = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, thermalConductivity.Convert(ThermalConductivityType.B_HFF) * num / characteristicLength);
            }
            heatUnit = new HeatUnit(HeatUnitType.BTU, hc.Convert(HeatCoefficientType.BTU_H_FTF) * area.Convert(AreaType.FootSqrd) * deltaT);
        }

        // The surface term uses the full computed surface area, separate from the opening area
        // used above.
        Area fullArea = Tank.ComputeSurfaceArea(output, false, true);
        // When IsOpenTop is set, a fixed fouling resistance in h·ft²·°F/BTU is added.
        HxResistance fouling = output.IsOpenTop ? new HxResistance(HxResistanceType.H_FTF_BTU, 17.744) : new HxResistance();
        // Conduction resistance of the wall, in h·ft²·°F/BTU, from thickness over wall
        // conductivity.
        double wallResistance = thickness.Convert(LengthType.Foot) / wallConductivity.Convert(ThermalConductivityType.B_HFF);
        // Series sum Ri + Rw + 1/ho + Rf. Example: 0.01 + 0.001 + 1/50 + 0 = 0.031, so U ≈ 32.3.
        // With the open-top fouling of 17.744 the sum is 17.775 and U ≈ 0.056, so that term
        // dominates.
        HeatCoefficient overall = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, 1.0 / (insideResistance + (wallResistance + (1.0 / outsideCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) + fouling.Convert(HxResistanceType.H_FTF_BTU)))));
        HeatUnit surfaceHeat = new HeatUnit(HeatUnitType.BTU, overall.Convert(HeatCoefficientType.BTU_H_FTF) * fullArea.Convert(AreaType.FootSqrd) * deltaT);

        // These extra wall terms apply only when a tube velocity is given.
        if (stage.TubeVelocity.IsValueOpen == false)
        {
            if (isGas)
            {
                // The gas wall term again uses Diameter, but passes brazed = false, so
                // CalculateFilmCoefficient applies its banded gas correlation.
                double wall_reynolds = velocity.Convert(VelocityType.FeetPerSec) * gapShortAxis.Convert(LengthType.Foot) / kinematicViscosity;
                double num = CalculateFilmCoefficient(isGas, wall_reynolds, prandtl, false);
                HeatCoefficient hc = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, thermalConductivity.Convert(ThermalConductivityType.B_HFF) * num / gapShortAxis.Convert(LengthType.Foot));
                // The forced film coefficient replaces the natural outside coefficient in the
                // series sum, and fouling and wall resistances are kept.
                overall = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, 1.0 / (insideResistance + (wallResistance + (1.0 / hc.Convert(HeatCoefficientType.BTU_H_FTF) + fouling.Convert(HxResistanceType.H_FTF_BTU)))));
                // The same overall coefficient is applied twice, once over the opening area and
                // once over the full area, and both products are added.
                surfaceHeat = surfaceHeat + new HeatUnit(HeatUnitType.BTU, overall.Convert(HeatCoefficientType.BTU_H_FTF) * area.Convert(AreaType.FootSqrd) * deltaT);
                surfaceHeat = surfaceHeat + new HeatUnit(HeatUnitType.BTU, overall.Convert(HeatCoefficientType.BTU_H_FTF) * fullArea.Convert(AreaType.FootSqrd) * deltaT);
            }
            else
            {
                // Equals the Reynolds number computed on the longer of Height and Diameter in the
                // else branch above.
                double longReynolds = reynolds;
                double shortReynolds = velocity.Convert(VelocityType.FeetPerSec) * channel_width.Convert(LengthType.Foot) / kinematicViscosity;
                double longNum = CalculateFilmCoefficient(isGas, longReynolds, prandtl, false);
                double shortNum = CalculateFilmCoefficient(isGas, shortReynolds, prandtl, false);
                // The short side uses channel_width, which is Height, as its length for both
                // Reynolds and k·Nu/L.
                HeatCoefficient hc2 = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, thermalConductivity.Convert(ThermalConductivityType.B_HFF) * shortNum / channel_width.Convert(LengthType.Foot));
                double longAxis = Math.Max(asymetric.Convert(LengthType.Foot), size_length.Convert(LengthType.Foot));
                double shortAxis = Math.Min(asymetric.Convert(LengthType.Foot), size_length.Convert(LengthType.Foot));
                HeatCoefficient hc = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, longNum * (thermalConductivity.Convert(ThermalConductivityType.B_HFF) / longAxis));
                // Each face's area is its axis length times channel_width in feet, with no overall
                // or fouling resistance.
                HeatUnit longSide = new HeatUnit(HeatUnitType.BTU, hc.Convert(HeatCoefficientType.BTU_H_FTF) * longAxis * channel_width.Convert(LengthType.Foot) * deltaT);
                HeatUnit shortSide = new HeatUnit(HeatUnitType.BTU, hc2.Convert(HeatCoefficientType.BTU_H_FTF) * shortAxis * channel_width.Convert(LengthType.Foot) * deltaT);
                // Two long faces plus one short face are added to the surface heat.
                surfaceHeat = surfaceHeat + (2.0 * longSide + shortSide);
            }
        }
        return heatUnit + surfaceHeat;
    }

    /// <summary>
    /// Returns a dimensionless factor that callers multiply by k/L to get a film coefficient. The
    /// brazed path and the non-gas path give the same square-root expression; only gas without
    /// brazed uses the Reynolds bands.
    /// </summary>
    internal static double CalculateFilmCoefficient(bool is_gas, double reynolds, double prandtl, bool brazedHeatExchanger = false)
    {
        double normalized_prandtl = 0;
        if (brazedHeatExchanger == true)
        {
            // Example with Re = 10000 and Pr = 1: 0.3387 × 1 × 100 / (1 + 0.0468^(2/3))^(1/4) ≈
            // 33.87 / 1.031 ≈ 32.9.
            return 0.3387 * Math.Pow(prandtl, 1.0 / 3.0) * Math.Pow(reynolds, 0.5) / Math.Pow(1.0 + Math.Pow(0.0468 / prandtl, 2.0 / 3.0), 1.0 / 4.0);
        }
        if (is_gas == false)
        {
            return 0.3387 * Math.Pow(prandtl, 1.0 / 3.0) * Math.Pow(reynolds, 0.5) / Math.Pow(1.0 + Math.Pow(0.0468 / prandtl, 2.0 / 3.0), 1.0 / 4.0);
        }
        // Gas bands use C·Re^m·Pr^(1/3) with upper bounds that exclude the limit, so Re = 4 falls
        // in the second band. Example: Re = 100 and Pr = 0.7 give 0.683 × 8.55 × 0.888 ≈ 5.19.
        if (reynolds < 4.0)
        {
            normalized_prandtl = 0.989 * Math.Pow(reynolds, 0.330) * Math.Pow(prandtl, 1.0 / 3.0);
        }
        else if (reynolds< 40.0)
        {
            normalized_prandtl = 0.911 * Math.Pow(reynolds, 0.385) * Math.Pow(prandtl, 1.0 / 3.0);
        }
        else if (reynolds< 4000.0)
        {
            normalized_prandtl = 0.683 * Math.Pow(reynolds, 0.466) * Math.Pow(prandtl, 1.0 / 3.0);
        }
        else if (reynolds< 40000.0)
        {
            normalized_prandtl = 0.193 * Math.Pow(reynolds, 0.618) * Math.Pow(prandtl, 1.0 / 3.0);
        }
        else
        {
            normalized_prandtl = 0.027 * Math.Pow(reynolds, 0.805) * Math.Pow(prandtl, 1.0 / 3.0);
        }
        return normalized_prandtl;
    }

    #endregion
    #region Constructors

	/// <summary>
	/// Measured values go through CopyHelper.DeepCopy and flags are copied directly. Each InOut pair is
	/// rebuilt, so the clone holds its own pair instances.
	/// </summary>
	public override HeatExchangerModel Clone()
	{
		// The new section's per-side arrays are filled by index below, so its constructor must
		// already have created them with two slots.
		HeatExchangerSection config = new HeatExchangerSection();
		config.FlowDirection = FlowDirection;
		// Fluids is assigned directly rather than through DeepCopy, unlike the measured values.
		config.Fluids = Fluids;
		// Array.Clone gives the copy its own SideSwapped array, so flipping a side on one does not
		// change the other.
		config.SideSwapped = (bool[])SideSwapped.Clone();
		config.HotDuty = CopyHelper.DeepCopy<HeatUnit>(HotDuty);
		config.ColdDuty = CopyHelper.DeepCopy<HeatUnit>(ColdDuty);
		config.Duty = CopyHelper.DeepCopy<HeatUnit>(Duty);
		config.HasPhaseChange = HasPhaseChange;
		config.Arrangement = Arrangement;
		config.tubeVelocity = CopyHelper.DeepCopy<Velocity>(tubeVelocity);
		config.exchangeDuty = CopyHelper.DeepCopy<HeatUnit>(exchangeDuty);
		config.shellDuty = CopyHelper.DeepCopy<HeatUnit>(shellDuty);
		config.operatingPressure = CopyHelper.DeepCopy<Pressure>(operatingPressure);
		config.shellVelocity = CopyHelper.DeepCopy<Velocity>(shellVelocity);
		config.foulingResistance = CopyHelper.DeepCopy<HxResistance>(foulingResistance);
		config.approachTemperature = CopyHelper.DeepCopy<Temperature>(approachTemperature);
		config.operatingTime = CopyHelper.DeepCopy<Time>(operatingTime);
		config.tubeLength = CopyHelper.DeepCopy<Length>(tubeLength);
		config.tubeCount = tubeCount;
		config.isBaffled = isBaffled;
		config.isCleanable = isCleanable;
		config.isInsulated = isInsulated;
		config.isFixedTubes = isFixedTubes;
		config.IsDoubleSided = IsDoubleSided;
		config.IsBalanced = IsBalanced;
		config.IsFullWidth = IsFullWidth;
		config.IsVertical = IsVertical;
		// Only indices 0 and 1 are copied, matching the two sides that the duty methods and
		// AverageTemperatures read.
		for (int i = 0; i < 2; i++)
		{
			config.StreamMassFlows[i] = CopyHelper.DeepCopy<MassFlow>(StreamMassFlows[i]);
			config.FlowReversed[i] = FlowReversed[i];
			config.Resistances[i] = CopyHelper.DeepCopy<HxResistance>(Resistances[i]);
			config.TemperatureStates[i] = new InOut<Temperature>(CopyHelper.DeepCopy<Temperature>(TemperatureStates[i].Inlet), CopyHelper.DeepCopy<Temperature>(TemperatureStates[i].Outlet));
			config.TemperatureSegments[i] = new InOut<Temperature>(CopyHelper.DeepCopy<Temperature>(TemperatureSegments[i].Inlet), CopyHelper.DeepCopy<Temperature>(TemperatureSegments[i].Outlet));
			// Flag pairs hold bools, so they are rebuilt from their values without DeepCopy.
			config.FlagStates[i] = new InOut<bool>(FlagStates[i].Inlet, FlagStates[i].Outlet);
			config.VaporQualities[i] = new InOut<VaporFraction>(CopyHelper.DeepCopy<VaporFraction>(VaporQualities[i].Inlet), CopyHelper.DeepCopy<VaporFraction>(VaporQualities[i].Outlet));
			config.VaporSegments[i] = new InOut<VaporFraction>(CopyHelper.DeepCopy<VaporFraction>(VaporSegments[i].Inlet), CopyHelper.DeepCopy<VaporFraction>(VaporSegments[i].Outlet));
			config.FlagOverrides[i] = new InOut<bool>(FlagOverrides[i].Inlet, FlagOverrides[i].Outlet);
		}
		return config;
	}
	#endregion
}
