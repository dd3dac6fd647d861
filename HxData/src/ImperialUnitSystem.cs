/*
 * Supplies imperial defaults for a UnitSystem: the constructor fills each default slot it sets
 * with a US customary unit type, so code reading the defaults from this instance gets pounds,
 * Fahrenheit, gallons, BTU, inches and similar units.
 */
using Measurements;
using Measurements.UnitSystems;

internal sealed class ImperialUnitSystem : UnitSystem
{
    public ImperialUnitSystem()
    {
        DefaultBatchHeatLoad = EnergyType.BTU;
        DefaultPressureAbsolute = PressureType.PoundPerSquareInchAbsolute;
        DefaultHeatCoefficient = HeatCoefficientType.BTU_H_FTF;
        DefaultDensity = DensityType.LB_FT3;
        DefaultMass = MassType.Pounds;
        DefaultMassFlow = MassFlowType.PoundsPerHour;
        DefaultTemperature = TemperatureType.Fahrenheit;
        DefaultVolume = VolumeType.Gallons;
        DefaultVolumeFlow = VolumeFlowType.GallonsPerMin;
        DefaultFoulingResistance = HxResistanceType.H_FTF_BTU;
        DefaultSpecificHeat = SpecificHeatType.BT_LBF;
        DefaultHeatUnit = HeatUnitType.BTU;
        DefaultArea = AreaType.FootSqrd;
        DefaultLength = LengthType.Inch;
        DefaultThermalConductivity = ThermalConductivityType.B_HFF;
        DefaultVelocity = VelocityType.FeetPerSec;
        DefaultPressureGauge = PressureType.PoundPerSquareInchGauge;
        // Pressure drops and shear stress use absolute psi, while the gauge and general pressure
        // defaults use gauge psi.
        DefaultPressureDrops = PressureType.PoundPerSquareInchAbsolute;
        DefaultViscosity = ViscosityType.CPS;
        DefaultTime = TimeType.Hour;
        DefaultEnergy = EnergyType.BTU;
        DefaultPressures = PressureType.PoundPerSquareInchGauge;
        DefaultShearStress = PressureType.PoundPerSquareInchAbsolute;
        // Flows default to volume (gallons per minute) rather than mass, the reverse of the metric
        // system.
        IsMassFlowDefaultFlow = false;
    }
}
