/*
 * Defines two fixed presets of default units, one metric and one imperial, each built by a
 * constructor that sets every default on the UnitSystem base. Both constructors assign the same 24
 * settings, so either preset fills in the same set of defaults. Neither class has other state or
 * methods. Three settings match in both: viscosity (CPS), time (Hour) and batch heat load (BTU).
 */
namespace Measurements.UnitSystems
{
    
    
    /// <summary>
    /// Metric preset that uses millimetres for length, kilograms per second for mass flow and
    /// Celsius for temperature.
    /// </summary>
    internal sealed class MetricUnitSystem2 : Measurements.UnitSystems.UnitSystem
    {
        
        public MetricUnitSystem2()
        {
            this.DefaultDensity = Measurements.DensityType.KG_MT3;
            this.DefaultHeatUnit = Measurements.HeatUnitType.KiloWatts;
            this.DefaultHeatCoefficient = Measurements.HeatCoefficientType.WATTS_M2C;
            // Gauge pressures use megapascals, while absolute pressure and pressure drops use
            // kilopascals, so a gauge reading of 1 MPa is on a 1000 times larger scale than a 1
            // kPa drop.
            this.DefaultPressures = Measurements.PressureType.MegapascalsGauge;
            this.DefaultEnergy = Measurements.EnergyType.JOU;
            this.DefaultFoulingResistance = Measurements.HxResistanceType.M2C_KWTTS;
            this.DefaultViscosity = Measurements.ViscosityType.CPS;
            this.DefaultVolume = Measurements.VolumeType.CubicMeters;
            this.DefaultPressureAbsolute = Measurements.PressureType.KilopascalsAbsolute;
            // Shear stress uses pascals, which is finer than both the kPa and the MPa scales
            // above.
            this.DefaultShearStress = Measurements.PressureType.PascalsAbsolute;
            this.DefaultVelocity = Measurements.VelocityType.MeterPerSec;
            this.DefaultPressureDrops = Measurements.PressureType.KilopascalsAbsolute;
            this.DefaultThermalConductivity = Measurements.ThermalConductivityType.W_MC;
            this.DefaultVolumeFlow = Measurements.VolumeFlowType.CubicMetersPerHour;
            // True here, while ImperialUnitSystem sets it false, so the two presets give opposite
            // values for IsMassFlowDefaultFlow.
            this.IsMassFlowDefaultFlow = true;
            this.DefaultMassFlow = Measurements.MassFlowType.KiloGramsPerSec;
            this.DefaultTemperature = Measurements.TemperatureType.Celsius;
            this.DefaultSpecificHeat = Measurements.SpecificHeatType.KJ_KGC;
            this.DefaultLength = Measurements.LengthType.MilliMeter;
            this.DefaultMass = Measurements.MassType.KiloGrams;
            // Batch heat load stays in BTU even in this preset, while DefaultEnergy is set to JOU.
            this.DefaultBatchHeatLoad = Measurements.EnergyType.BTU;
            this.DefaultPressureGauge = Measurements.PressureType.MegapascalsGauge;
            this.DefaultTime = Measurements.TimeType.Hour;
            this.DefaultArea = Measurements.AreaType.MeterSqrd;
        }
    }
    
    /// <summary>
    /// Imperial preset that uses inches for length, pounds per hour for mass flow, gallons per
    /// minute for volume flow and Fahrenheit for temperature.
    /// </summary>
    internal sealed class ImperialUnitSystem : Measurements.UnitSystems.UnitSystem
    {
        
        public ImperialUnitSystem()
        {
            this.DefaultVelocity = Measurements.VelocityType.FeetPerSec;
            this.DefaultMassFlow = Measurements.MassFlowType.PoundsPerHour;
            this.DefaultSpecificHeat = Measurements.SpecificHeatType.BT_LBF;
            this.DefaultMass = Measurements.MassType.Pounds;
            this.DefaultPressureGauge = Measurements.PressureType.PoundPerSquareInchGauge;
            this.DefaultHeatUnit = Measurements.HeatUnitType.BTU;
            this.DefaultFoulingResistance = Measurements.HxResistanceType.H_FTF_BTU;
            this.DefaultDensity = Measurements.DensityType.LB_FT3;
            this.DefaultThermalConductivity = Measurements.ThermalConductivityType.B_HFF;
            this.DefaultPressureDrops = Measurements.PressureType.PoundPerSquareInchAbsolute;
            this.DefaultVolumeFlow = Measurements.VolumeFlowType.GallonsPerMin;
            this.DefaultEnergy = Measurements.EnergyType.BTU;
            this.DefaultTime = Measurements.TimeType.Hour;
            this.DefaultPressures = Measurements.PressureType.PoundPerSquareInchGauge;
            this.DefaultTemperature = Measurements.TemperatureType.Fahrenheit;
            // Absolute pressure, pressure drops and shear stress all share
            // PoundPerSquareInchAbsolute, while gauge pressures use the gauge form.
            this.DefaultPressureAbsolute = Measurements.PressureType.PoundPerSquareInchAbsolute;
            this.DefaultHeatCoefficient = Measurements.HeatCoefficientType.BTU_H_FTF;
            this.DefaultShearStress = Measurements.PressureType.PoundPerSquareInchAbsolute;
            this.DefaultViscosity = Measurements.ViscosityType.CPS;
            this.DefaultVolume = Measurements.VolumeType.Gallons;
            this.DefaultLength = Measurements.LengthType.Inch;
            this.IsMassFlowDefaultFlow = false;
            this.DefaultBatchHeatLoad = Measurements.EnergyType.BTU;
            this.DefaultArea = Measurements.AreaType.FootSqrd;
        }
    }
}
