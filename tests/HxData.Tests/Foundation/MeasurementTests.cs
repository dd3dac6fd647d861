using System.Collections.Generic;
using Measurements;
using Xunit;

namespace HxData.Tests.Foundation
{
    public class MeasurementTests
    {
        /// <summary>
        /// One theory case: the value, the target unit, and the expected number.
        /// </summary>
        private static object[] Row(IMeasurement from, object to, double expected)
        {
            return new object[] { from, to, expected };
        }

        public static IEnumerable<object[]> UnitKinds => new[]
        {
            Row(new Length(LengthType.Inch, 2), LengthType.MilliMeter, 50.8),
            Row(new Mass(MassType.KiloGrams, 1), MassType.Pounds, 2.20462),
            Row(new MassFlow(MassFlowType.KiloGramsPerSec, 1), MassFlowType.PoundsPerHour, 7936.641),
            Row(new Density(DensityType.GR_CM3, 1), DensityType.LB_FT3, 62.42796),
            Row(new Energy(EnergyType.BTU, 1), EnergyType.JOU, 1055.05585),
            Row(new SpecificHeat(SpecificHeatType.BT_LBF, 1), SpecificHeatType.J_KGK, 4186.8),
            Row(new Pressure(PressureType.BarGauge, 1), PressureType.BarAbsolute, 2.01325),
            Row(new Pressure(PressureType.PoundPerSquareInchGauge, 0), PressureType.KilopascalsAbsolute, 101.325),
            Row(new Temperature(TemperatureType.Celsius, 100), TemperatureType.Fahrenheit, 212),
            Row(new Temperature(TemperatureType.Fahrenheit, 32), TemperatureType.Kelvin, 273.15),
            Row(new TemperatureInterval(TemperatureIntervalType.Celsius, 10), TemperatureIntervalType.Fahrenheit, 18),
            Row(new Area(AreaType.FootSqrd, 1), AreaType.MeterSqrd, 0.09290304),
            Row(new Volume(VolumeType.CubicMeters, 1), VolumeType.Gallons, 264.17205),
            Row(new VolumeFlow(VolumeFlowType.CubicMetersPerHour, 1), VolumeFlowType.GallonsPerMin, 4.402868),
            Row(new Velocity(VelocityType.MeterPerSec, 1), VelocityType.FeetPerSec, 3.28084),
            Row(new Viscosity(ViscosityType.CPS, 1), ViscosityType.PAS, 0.001),
            Row(new HeatUnit(HeatUnitType.KiloWatts, 1), HeatUnitType.BTU, 3412.14163),
            Row(new HeatCoefficient(HeatCoefficientType.WATTS_M2K, 1), HeatCoefficientType.BTU_H_FTF, 0.17611),
            Row(new HxResistance(HxResistanceType.H_FTF_BTU, 1), HxResistanceType.M2K_WATTS, 0.17611),
            Row(new LatentHeat(LatentHeatType.BT_LB, 1), LatentHeatType.KJ_KG, 2.326),
            Row(new ThermalConductivity(ThermalConductivityType.W_MK, 1), ThermalConductivityType.B_HFF, 0.57779),
            Row(new Time(TimeType.Hour, 1), TimeType.Second, 3600),
        };

        [Theory]
        [MemberData(nameof(UnitKinds))]
        public void ConvertsEachUnitKind(IMeasurement from, object to, double expected)
        {
            // The tolerance is relative, 1e-5 of the expected value. For example, 50.8 mm allows
            // ±0.000508. An expected value of 0 would allow no error at all.
            Assert.Equal(expected, from.Convert(to), expected * 1e-5);
        }

        [Fact]
        public void StaticConversionsApplyOffsets()
        {
            Assert.Equal(100, Temperature.Convert(TemperatureType.Fahrenheit, TemperatureType.Celsius, 212), 9);
            Assert.Equal(101325, Pressure.Convert(PressureType.PoundPerSquareInchGauge, PressureType.PascalsAbsolute, 0), 1);
            // Temperatures are stored in the database in Kelvin.
            Assert.Equal(TemperatureType.Kelvin, Temperature.GetDatabaseUOM());
            Assert.Equal("°F", Temperature.ToString(TemperatureType.Fahrenheit));
        }

        [Fact]
        public void OpenValuePassesUnconverted()
        {
            // A Temperature built without a value is open. Convert passes OpenValue through
            // instead of applying the °C to °F formula.
            Temperature open = new Temperature(TemperatureType.Celsius);
            Assert.True(open.IsValueOpen);
            Assert.Equal(Temperature.OpenValue, open.Convert(TemperatureType.Fahrenheit));
        }

        [Fact]
        public void TemperatureDifferencesAreIntervals()
        {
            // 50 °F is 10 °C, so the difference is 50 − 10 = 40 °C as an interval.
            TemperatureInterval rise = new Temperature(TemperatureType.Celsius, 50) - new Temperature(TemperatureType.Fahrenheit, 50);
            Assert.Equal(40, rise.Convert(TemperatureIntervalType.Celsius), 9);
            // 10 °C as an interval is 18 °F, and 50 + 18 = 68 °F.
            Temperature raised = new Temperature(TemperatureType.Fahrenheit, 50) + new TemperatureInterval(TemperatureIntervalType.Celsius, 10);
            Assert.Equal(68, raised.Convert(TemperatureType.Fahrenheit), 9);
        }

        private class HalfConverter : IVaporFractionConverter
        {
            public double CalculateMassVaporFraction(double molarVaporFraction) { return molarVaporFraction / 2; }
            public double CalculateMolarVaporFraction(double massVaporFraction) { return massVaporFraction * 2; }
        }

        [Fact]
        public void VaporFractionConvertsThroughTheFluid()
        {
            VaporFraction molar = new VaporFraction(VaporFractionType.Molar, 0.4);
            // 0.4 molar / 2 = 0.2 mass.
            Assert.Equal(0.2, molar.Convert(VaporFractionType.Mass, new HalfConverter()), 9);
        }

        [Fact]
        public void MassFlowBecomesVolumeFlowThroughDensity()
        {
            // 2 kg/s / 1000 kg/m³ = 0.002 m³/s, and × 3600 = 7.2 m³/h.
            VolumeFlow flow = new MassFlow(MassFlowType.KiloGramsPerSec, 2) / new Density(DensityType.KG_MT3, 1000);
            Assert.Equal(7.2, flow.Convert(VolumeFlowType.CubicMetersPerHour), 9);
        }
    }
}
