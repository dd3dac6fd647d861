using Common;
using Fluids;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class TankHeatingTests
    {
        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        // A platecoil's coefficient as the tank run takes it: steam condensing in the coil at its
        // fixed jacket coefficient, the water in the tank by natural convection at its wall, the
        // two in series with the fouling (half of it for a one-sided coil), and wall temperatures between the two bulks.
        [Fact]
        public void ASteamCoilHeatsTheTankThroughBothFilmsInSeries()
        {
            Fluid steam = RalriroFluid.GetFluids().Find(f => f.FluidNumber == 5);
            steam.OperatingPressure = new Pressure(PressureType.KilopascalsAbsolute, 300);
            HeatExchangerSection stage = new HeatExchangerSection
            {
                Fluids = new[] { steam, (Fluid)HeatBalanceTests.Water() },
                TemperatureStates = new[] { new InOut<Temperature>(C(133.5), C(133.5)), new InOut<Temperature>(C(60), C(20)) },
                Duty = new HeatUnit(HeatUnitType.KiloWatts, 50),
                StreamMassFlows = new[] { new MassFlow(MassFlowType.KiloGramsPerSec, 0.025), new MassFlow() },
                ApproachTemperature = C(15),
                TubeVelocity = new Velocity(VelocityType.FeetPerSec, 30),
                FoulingResistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.0172),
            };
            Tank tank = new Tank
            {
                Shape = AreaCategory.VerticalCylinder, Diameter = new Length(LengthType.Meter, 1.5), Height = new Length(LengthType.Meter, 2),
                Level = new Length(LengthType.Meter, 1.8), Resistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.001202),
            };
            RunSettings settings = new RunSettings
            {
                Stage = stage,
                Output = tank,
                Measurement = new MeasurementSettings { InletArea = new Area(AreaType.FootSqrd, 4) },
                Sequence = 1,
            };

            SizingResult result = ExchangerCalculator.CalculateHeatCoefficient(settings, 2);

            double coil = result.HeatCoefficients[0].Convert(HeatCoefficientType.BTU_H_FTF);
            double water = result.HeatCoefficients[1].Convert(HeatCoefficientType.BTU_H_FTF);
            Assert.Equal(1532, coil, 6);
            Assert.True(water > 0 && water < coil);
            double resistance = 1 / coil + 1 / water + 0.008 + 0.001202 + 0.0172;
            // A coil heating from one side keeps half of it.
            Assert.Equal(1 / resistance / 2, result.InnerCoefficient.Convert(HeatCoefficientType.BTU_H_FTF), 6);
            Assert.InRange(result.Temperatures[1].Convert(TemperatureType.Celsius), 40, 133.5);
            // Two coils of 4 ft² each.
            Assert.Equal(8, result.RequiredArea.Convert(AreaType.FootSqrd), 6);
        }
    }
}
