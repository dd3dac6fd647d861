/*
 * Holds the operating data of a two-stream heat exchanger on top of HeatExchangerModel and
 * computes heat duties from it. The data covers velocities, duties, phase flags, reference
 * temperature, pass count and fouling. Some properties are plain fields, while TemperatureInOuts,
 * PrimaryHeatUnit and MassFlows read and write base-class state under other names.
 * ComputeVaporHeatDuty gives the duty to bring a filled volume of the second stream's fluid
 * through its inlet-to-outlet span over the operating time. ComputeHeatTransferDuty adds a duty
 * through the open surface to a duty through the walls, using ComputeNusseltNumber for the film
 * coefficients. Clone copies base and own state for both streams.
 */
using System;
using EVVOTIX.HXS.Calculation.SimpleTwoPhaseSizing;
using Common;
using Fluids;
using Measurements;

public class ExchangerStreams : HeatExchangerModel {
    private Velocity flowVelocity;
    /// <summary>
    /// Starts as a new HeatUnit, as does referenceHeatDuty; the other measurement fields keep their
    /// type's default until set.
    /// </summary>
    private HeatUnit heatDuty = new HeatUnit();
    private HeatUnit referenceHeatDuty = new HeatUnit();
    private bool isVaporized;
    private bool isCondensing;
    private bool isHorizontal;
    private bool isSubcooled;
    private Temperature referenceTemperature;
    private Length flowLength;
    private int passCount;
    private Pressure operatingPressure;
    private Velocity shellVelocity;
    private HxResistance foulingResistance;
    private Time operatingTime;

    /// <summary>
    /// Runs once, before any member of this type is first used, so the resolver is registered
    /// before the calculation types below are loaded.
    /// </summary>
    static ExchangerStreams() {
        CachedAssemblyResolver.RegisterResolver();
    }

    // Properties
    // Type: Velocity
    public Velocity FlowVelocity {
        get {
            return this.flowVelocity;
        }
        set {
            this.flowVelocity = value;
        }
    }

    // Type: HeatUnit
    public HeatUnit HeatDuty {
        get {
            return this.heatDuty;
        }
        set {
            this.heatDuty = value;
        }
    }

    // Type: HeatUnit
    public HeatUnit ReferenceHeatDuty {
        get {
            return this.referenceHeatDuty;
        }
        set {
            this.referenceHeatDuty = value;
        }
    }

    // Type: boolean
    public bool IsVaporized {
        get {
            return this.isVaporized;
        }
        set {
            this.isVaporized = value;
        }
    }

    // Type: boolean
    public bool IsCondensing {
        get {
            return this.isCondensing;
        }
        set {
            this.isCondensing = value;
        }
    }

    // Type: boolean
    public bool IsHorizontal {
        get {
            return this.isHorizontal;
        }
        set {
            this.isHorizontal = value;
        }
    }

    // Type: boolean
    public bool IsSubcooled {
        get {
            return this.isSubcooled;
        }
        set {
            this.isSubcooled = value;
        }
    }

    // The platecoil sizer's names (PlatecoilSizer) for the stream temperatures, the duty and the mass flows.
    public InOut<Temperature>[] TemperatureInOuts { get { return TemperatureStates; } set { TemperatureStates = value; } }
    /// <summary>
    /// Same storage as the base Duty, so writing either name changes both.
    /// </summary>
    public HeatUnit PrimaryHeatUnit { get { return Duty; } set { Duty = value; } }
    public MassFlow[] MassFlows { get { return StreamMassFlows; } set { StreamMassFlows = value; } }

    // Type: Temperature[] readable
    public Temperature[] AverageTemperatures {
        // Built fresh on each read, so writing into the returned array leaves TemperatureStates
        // unchanged. It needs at least two entries in TemperatureStates. Example: inlet 200 and
        // outlet 140 average to 170.
        get {
            return new Temperature[] {
                (this.TemperatureStates[0].Inlet + this.TemperatureStates[0].Outlet) / 2d,
                (this.TemperatureStates[1].Inlet + this.TemperatureStates[1].Outlet) / 2d
            };
        }
    }

    // Type: Temperature
    public Temperature ReferenceTemperature {
        get {
            return this.referenceTemperature;
        }
        set {
            this.referenceTemperature = value;
        }
    }

    // Type: Length
    public Length FlowLength {
        get {
            return this.flowLength;
        }
        set {
            this.flowLength = value;
        }
    }

    // Type: int
    public int PassCount {
        get {
            return this.passCount;
        }
        set {
            this.passCount = value;
        }
    }

    // Type: Pressure
    public Pressure OperatingPressure {
        get {
            return this.operatingPressure;
        }
        set {
            this.operatingPressure = value;
        }
    }

    // Type: Velocity
    public Velocity ShellVelocity {
        get {
            return this.shellVelocity;
        }
        set {
            this.shellVelocity = value;
        }
    }

    // Type: HxResistance
    public HxResistance FoulingResistance {
        get {
            return this.foulingResistance;
        }
        set {
            this.foulingResistance = value;
        }
    }

    // Type: Time
    public Time OperatingTime {
        get {
            return this.operatingTime;
        }
        set {
            this.operatingTime = value;
        }
    }

    // Functions

    public static HeatUnit ComputeVaporHeatDuty(ExchangerSpecification spec) {
        // Index 1 is the second stream, and only its fluid and temperatures are used.
        int side = 1;
        // The quality at the inlet temperature feeds both property lookups, so density and
        // specific heat are taken at inlet conditions.
        VaporFraction quality = spec.Header.Fluids[side].GetVaporQuality(spec.Header.TemperatureStates[side].Inlet);
        ValueSet<Density> density = spec.Header.Fluids[side].GetDensity(spec.Header.TemperatureStates[side].Inlet, quality);
        ValueSet<IHeat> specificHeat = spec.Header.Fluids[side].GetSpecificHeat(spec.Header.TemperatureStates[side].Inlet, quality);
        // Example: 100 ft³ × 62 lb/ft³ × 1 BTU/lb°F × 60 °F ÷ 2 h = 186000. Math.Abs makes heating
        // and cooling spans give the same positive value. A zero operating time gives an infinite
        // or NaN double, not an exception.
        double duty = spec.Material.FillVolume.Convert(VolumeType.CubicFeet)
            * density.Tertiary.Convert(DensityType.LB_FT3)
            * specificHeat.Tertiary.Convert(SpecificHeatType.BT_LBF)
            * Math.Abs((spec.Header.TemperatureStates[side].Inlet - spec.Header.TemperatureStates[side].Outlet).Convert(TemperatureIntervalType.Fahrenheit))
            / spec.Header.OperatingTime.Convert(TimeType.Hour);
        return new HeatUnit(HeatUnitType.BTU, duty);
    }

    public static HeatUnit ComputeHeatTransferDuty(ExchangerSpecification spec) {
        int side = 1;
        bool usableShape = StateExtensions.IsUsable(spec.Material.Shape);
        Temperature outlet = spec.Header.TemperatureStates[side].Outlet;
        Temperature reference = spec.Header.ReferenceTemperature;
        Length diameter = spec.Material.Diameter;
        // With a usable shape, height is zero, so the Max at the characteristic-length step
        // reduces to the diameter. wallHeight below always keeps the material height.
        Length height = usableShape ? new Length() : spec.Material.Height;
        Velocity velocity = spec.Header.FlowVelocity;
        Length thickness = spec.Material.Thickness;
        ThermalConductivity wallConductivity = spec.Material.Conductivity;
        Length wallHeight = spec.Material.Height;
        // An open OpeningArea falls back to the computed base area of the tank.
        Area openingArea = spec.Material.OpeningArea.IsValueOpen ? Tank.ComputeBaseArea(spec.Material, false) : spec.Material.OpeningArea;

        // Properties come from TubeSizing.DefaultFluid at the reference temperature, not from the
        // specification's own fluids.
        Fluid fluid = TubeSizing.DefaultFluid;
        VaporFraction quality = fluid.GetVaporQuality(reference);
        Density density = fluid.GetDensity(reference, quality).Tertiary;
        IHeat specificHeat = fluid.GetSpecificHeat(reference, quality).Tertiary;
        ThermalConductivity conductivity = fluid.GetThermalConductivity(reference, quality).Tertiary;
        Viscosity viscosity = fluid.GetViscosity(reference, quality).Tertiary;
        // Prandtl number cp·μ/k, with all three in lb, ft, hour and °F units so the result has no
        // dimension.
        double prandtl = specificHeat.Convert(SpecificHeatType.BT_LBF) * viscosity.Convert(ViscosityType.LB_FT_H) / conductivity.Convert(ThermalConductivityType.B_HFF);
        // Kinematic viscosity in ft²/s, matching velocity in ft/s and lengths in ft, so every
        // Reynolds number below is dimensionless.
        double kinematicViscosity = viscosity.Convert(ViscosityType.LB_FT_S) / density.Convert(DensityType.LB_FT3);

        double insideFactor;
        double outsideFactor;
        HeatCoefficient insideCoefficient = HeatCoefficientCalculator.CalculateNaturalConvectionCoefficient(spec.Header, spec.Header.ReferenceTemperature, out insideFactor, ReferenceMode.Inside);
        HeatCoefficient outsideCoefficient = HeatCoefficientCalculator.CalculateNaturalConvectionCoefficient(spec.Header, spec.Header.ReferenceTemperature, out outsideFactor, ReferenceMode.Outside);
        // A zero inside coefficient is treated as no inside resistance rather than dividing by
        // zero.
        double insideResistance = insideCoefficient.Value == 0d ? 0d : 1d / insideCoefficient.Convert(HeatCoefficientType.BTU_H_FTF);

        // Side 1 outlet against the reference temperature, as a positive °F interval used by every
        // duty term.
        double temperatureDifference = Math.Abs((outlet - reference).Convert(TemperatureIntervalType.Fahrenheit));

        HeatUnit fluidDuty = new HeatUnit();
        double reynolds = 0d;
        // Open top with no set velocity: still-fluid loss through inside and outside films in
        // series over the opening area. Otherwise a forced-convection film coefficient is used.
        if (!spec.Material.HasLid && spec.Header.FlowVelocity.IsValueOpen) {
            fluidDuty = new HeatUnit(HeatUnitType.BTU, 1d / (insideResistance + 1d / outsideCoefficient.Convert(HeatCoefficientType.BTU_H_FTF)) * openingArea.Convert(AreaType.FootSqrd) * temperatureDifference);
        } else {
            HeatCoefficient filmCoefficient;
            if (usableShape) {
                // Reynolds on the diameter. The plate correlation is forced here even though the
                // shape is usable.
                reynolds = velocity.Convert(VelocityType.FeetPerSec) * diameter.Convert(LengthType.Foot) / kinematicViscosity;
                double nusselt = ComputeNusseltNumber(usableShape, reynolds, prandtl, true);
                filmCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, conductivity.Convert(ThermalConductivityType.B_HFF) * nusselt / diameter.Convert(LengthType.Foot));
            } else {
                // Example: height 3 ft and diameter 5 ft give a 5 ft length for both Reynolds and
                // the film coefficient.
                double characteristicLength = Math.Max(height.Convert(LengthType.Foot), diameter.Convert(LengthType.Foot));
                reynolds = velocity.Convert(VelocityType.FeetPerSec) * characteristicLength / kinematicViscosity;
                double nusselt = ComputeNusseltNumber(usableShape, reynolds, prandtl, false);
                filmCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, conductivity.Convert(ThermalConductivityType.B_HFF) * nusselt / characteristicLength);
            }
            fluidDuty = new HeatUnit(HeatUnitType.BTU, filmCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) * openingArea.Convert(AreaType.FootSqrd) * temperatureDifference);
        }

        Area surfaceArea = Tank.ComputeSurfaceArea(spec.Material, false, true);
        HxResistance lidResistance = spec.Material.IsOpenTop ? new HxResistance(HxResistanceType.H_FTF_BTU, 17.744) : new HxResistance();
        // Series resistances: 1/U = inside + thickness/wall conductivity + 1/outside + lid.
        // Example: 0.5 + 0.01 + 0.5 + 0 gives U ≈ 0.99 BTU/h·ft²·°F.
        HeatCoefficient overallCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, 1d / (insideResistance + (thickness.Convert(LengthType.Foot) / wallConductivity.Convert(ThermalConductivityType.B_HFF) + (1d / outsideCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) + lidResistance.Convert(HxResistanceType.H_FTF_BTU)))));
        // This natural-convection wall duty is always computed; the block below only adds to it.
        HeatUnit wallDuty = new HeatUnit(HeatUnitType.BTU, overallCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) * surfaceArea.Convert(AreaType.FootSqrd) * temperatureDifference);

        // Only with a set velocity. In that case the earlier branch was the forced-convection one,
        // so reynolds already holds its value.
        if (!spec.Header.FlowVelocity.IsValueOpen) {
            if (usableShape) {
                double crossReynolds = velocity.Convert(VelocityType.FeetPerSec) * diameter.Convert(LengthType.Foot) / kinematicViscosity;
                // Passing false lets a usable shape use the banded correlations by Reynolds
                // number.
                double crossNusselt = ComputeNusseltNumber(usableShape, crossReynolds, prandtl, false);
                HeatCoefficient crossCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, conductivity.Convert(ThermalConductivityType.B_HFF) * crossNusselt / diameter.Convert(LengthType.Foot));
                // Replaces the outside film term of the series sum with the cross-flow
                // coefficient.
                overallCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, 1d / (insideResistance + (thickness.Convert(LengthType.Foot) / wallConductivity.Convert(ThermalConductivityType.B_HFF) + (1d / crossCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) + lidResistance.Convert(HxResistanceType.H_FTF_BTU)))));
                // Forced duty over the opening area and then over the wall surface, each added on
                // top of the natural-convection wall duty.
                wallDuty = wallDuty + new HeatUnit(HeatUnitType.BTU, overallCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) * openingArea.Convert(AreaType.FootSqrd) * temperatureDifference);
                wallDuty = wallDuty + new HeatUnit(HeatUnitType.BTU, overallCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) * surfaceArea.Convert(AreaType.FootSqrd) * temperatureDifference);
            } else {
                // Reynolds on the wall height for the side faces.
                double sideReynolds = velocity.Convert(VelocityType.FeetPerSec) * wallHeight.Convert(LengthType.Foot) / kinematicViscosity;
                // Reuses reynolds from the characteristic-length step, based on the larger of
                // height and diameter.
                double baseNusselt = ComputeNusseltNumber(usableShape, reynolds, prandtl, false);
                double sideNusselt = ComputeNusseltNumber(usableShape, sideReynolds, prandtl, false);
                HeatCoefficient sideCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, conductivity.Convert(ThermalConductivityType.B_HFF) * sideNusselt / wallHeight.Convert(LengthType.Foot));
                double largerLength = Math.Max(height.Convert(LengthType.Foot), diameter.Convert(LengthType.Foot));
                double smallerLength = Math.Min(height.Convert(LengthType.Foot), diameter.Convert(LengthType.Foot));
                HeatCoefficient baseCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, baseNusselt * (conductivity.Convert(ThermalConductivityType.B_HFF) / largerLength));
                // Example: larger 5 ft, smaller 3 ft, wall height 4 ft give face areas of 20 ft²
                // and 12 ft². The larger faces use the base coefficient and the smaller face uses
                // the side coefficient.
                HeatUnit largerSideDuty = new HeatUnit(HeatUnitType.BTU, baseCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) * largerLength * wallHeight.Convert(LengthType.Foot) * temperatureDifference);
                HeatUnit smallerSideDuty = new HeatUnit(HeatUnitType.BTU, sideCoefficient.Convert(HeatCoefficientType.BTU_H_FTF) * smallerLength * wallHeight.Convert(LengthType.Foot) * temperatureDifference);
                // Two faces of the larger length and one of the smaller length are added.
                wallDuty = wallDuty + (2d * largerSideDuty + smallerSideDuty);
            }
        }

        // The result is the surface duty plus the wall duty, both in BTU.
        return fluidDuty + wallDuty;
    }

    /// <summary>
    /// Without a usable shape, or when forced, the plate correlation is used:
    /// 0.3387·Pr^(1/3)·Re^(1/2) over (1+(0.0468/Pr)^(2/3))^(1/4). Otherwise C·Re^m·Pr^(1/3) is
    /// used, with C and m chosen by the Reynolds band. Each bound is exclusive, so Re = 4 falls in
    /// the second band. A zero Reynolds number gives zero. In the plate form a negative one gives
    /// NaN.
    /// </summary>
    internal static double ComputeNusseltNumber(bool usableShape, double reynolds, double prandtl, bool forcePlateCorrelation = false) {
        double nusselt;
        if (forcePlateCorrelation || !usableShape) {
            nusselt = 0.3387 * Math.Pow(prandtl, 1d / 3d) * Math.Pow(reynolds, 0.5) / Math.Pow(1d + Math.Pow(0.0468 / prandtl, 2d / 3d), 0.25);
        } else if (reynolds < 4d) {
            nusselt = 0.989 * Math.Pow(reynolds, 0.33) * Math.Pow(prandtl, 1d / 3d);
        } else if (reynolds < 40d) {
            nusselt = 0.911 * Math.Pow(reynolds, 0.385) * Math.Pow(prandtl, 1d / 3d);
        } else if (reynolds < 4000d) {
            // Example: Re 1000 and Pr 7 give 0.683 × 25.0 × 1.913 ≈ 32.7.
            nusselt = 0.683 * Math.Pow(reynolds, 0.466) * Math.Pow(prandtl, 1d / 3d);
        } else if (reynolds < 40000d) {
            nusselt = 0.193 * Math.Pow(reynolds, 0.618) * Math.Pow(prandtl, 1d / 3d);
        } else {
            nusselt = 0.027 * Math.Pow(reynolds, 0.805) * Math.Pow(prandtl, 1d / 3d);
        }
        return nusselt;
    }

    public override HeatExchangerModel Clone() {
        ExchangerStreams clone = new ExchangerStreams();
        clone.FlowDirection = this.FlowDirection;
        // Fluids is assigned directly, while SideSwapped is copied as a new array.
        clone.Fluids = this.Fluids;
        clone.SideSwapped = (bool[])this.SideSwapped.Clone();
        clone.HotDuty = CopyHelper.DeepCopy<HeatUnit>(this.HotDuty);
        clone.ColdDuty = CopyHelper.DeepCopy<HeatUnit>(this.ColdDuty);
        clone.Duty = CopyHelper.DeepCopy<HeatUnit>(this.Duty);
        clone.HasPhaseChange = this.HasPhaseChange;
        clone.Arrangement = this.Arrangement;
        clone.FlowVelocity = CopyHelper.DeepCopy<Velocity>(this.FlowVelocity);
        clone.HeatDuty = CopyHelper.DeepCopy<HeatUnit>(this.HeatDuty);
        clone.ReferenceHeatDuty = CopyHelper.DeepCopy<HeatUnit>(this.ReferenceHeatDuty);
        clone.OperatingPressure = CopyHelper.DeepCopy<Pressure>(this.OperatingPressure);
        clone.ShellVelocity = CopyHelper.DeepCopy<Velocity>(this.ShellVelocity);
        clone.FoulingResistance = CopyHelper.DeepCopy<HxResistance>(this.FoulingResistance);
        clone.ReferenceTemperature = CopyHelper.DeepCopy<Temperature>(this.ReferenceTemperature);
        clone.OperatingTime = CopyHelper.DeepCopy<Time>(this.OperatingTime);
        clone.FlowLength = CopyHelper.DeepCopy<Length>(this.FlowLength);
        clone.PassCount = this.PassCount;
        clone.IsSubcooled = this.IsSubcooled;
        clone.IsCondensing = this.IsCondensing;
        clone.IsHorizontal = this.IsHorizontal;
        clone.IsVaporized = this.IsVaporized;
        // Writes into the clone's own per-stream arrays slot by slot for two streams, so each of
        // those arrays must already have at least two slots.
        int i = 0;
        while (i < 2)
        {
            clone.StreamMassFlows[i] = CopyHelper.DeepCopy<MassFlow>(this.StreamMassFlows[i]);
            clone.FlowReversed[i] = this.FlowReversed[i];
            clone.Resistances[i] = CopyHelper.DeepCopy<HxResistance>(this.Resistances[i]);
            // New InOut pairs are built so the clone shares no pair objects, only deep-copied
            // values.
            clone.TemperatureStates[i] = new InOut<Temperature>(CopyHelper.DeepCopy<Temperature>(this.TemperatureStates[i].Inlet), CopyHelper.DeepCopy<Temperature>(this.TemperatureStates[i].Outlet));
            clone.TemperatureSegments[i] = new InOut<Temperature>(CopyHelper.DeepCopy<Temperature>(this.TemperatureSegments[i].Inlet), CopyHelper.DeepCopy<Temperature>(this.TemperatureSegments[i].Outlet));
            // Flag pairs hold bools, so their values are copied directly.
            clone.FlagStates[i] = new InOut<bool>(this.FlagStates[i].Inlet, this.FlagStates[i].Outlet);
            clone.VaporQualities[i] = new InOut<VaporFraction>(CopyHelper.DeepCopy<VaporFraction>(this.VaporQualities[i].Inlet), CopyHelper.DeepCopy<VaporFraction>(this.VaporQualities[i].Outlet));
            clone.VaporSegments[i] = new InOut<VaporFraction>(CopyHelper.DeepCopy<VaporFraction>(this.VaporSegments[i].Inlet), CopyHelper.DeepCopy<VaporFraction>(this.VaporSegments[i].Outlet));
            clone.FlagOverrides[i] = new InOut<bool>(this.FlagOverrides[i].Inlet, this.FlagOverrides[i].Outlet);
            i++;
        }
        return clone;
    }
}
