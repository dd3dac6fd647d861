/*
 * Supplies metric defaults for a UnitSystem: the constructor sets each default slot to an SI-based
 * type such as Celsius, kilograms, cubic meters, kilowatts and millimeters.
 */
using Measurements;
using Measurements.UnitSystems;

internal sealed class MetricUnitSystem : UnitSystem
{
    public MetricUnitSystem()
    {
        DefaultPressureAbsolute = PressureType.KilopascalsAbsolute;
        // Batch heat load stays in BTU here, matching the imperial default, while general energy
        // uses JOU.
        DefaultBatchHeatLoad = EnergyType.BTU;
        DefaultTemperature = TemperatureType.Celsius;
        DefaultShearStress = PressureType.PascalsAbsolute;
        DefaultHeatUnit = HeatUnitType.KiloWatts;
        DefaultSpecificHeat = SpecificHeatType.KJ_KGC;
        DefaultThermalConductivity = ThermalConductivityType.W_MC;
        DefaultArea = AreaType.MeterSqrd;
        DefaultLength = LengthType.MilliMeter;
        DefaultVelocity = VelocityType.MeterPerSec;
        // Gauge pressures are in megapascals, while absolute pressures and pressure drops are in
        // kilopascals and shear stress is in pascals.
        DefaultPressureGauge = PressureType.MegapascalsGauge;
        DefaultPressureDrops = PressureType.KilopascalsAbsolute;
        DefaultHeatCoefficient = HeatCoefficientType.WATTS_M2C;
        DefaultDensity = DensityType.KG_MT3;
        DefaultMass = MassType.KiloGrams;
        DefaultMassFlow = MassFlowType.KiloGramsPerSec;
        DefaultVolume = VolumeType.CubicMeters;
        DefaultVolumeFlow = VolumeFlowType.CubicMetersPerHour;
        DefaultFoulingResistance = HxResistanceType.M2C_KWTTS;
        DefaultViscosity = ViscosityType.CPS;
        DefaultTime = TimeType.Hour;
        DefaultEnergy = EnergyType.JOU;
        DefaultPressures = PressureType.MegapascalsGauge;
        // Flows default to mass flow (kilograms per second), unlike the imperial system.
        IsMassFlowDefaultFlow = true;
    }
}
