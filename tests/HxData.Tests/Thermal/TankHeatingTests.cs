/*
 * Tests the tank heating calculations. These cover a platecoil's coefficient from
 * ExchangerCalculator.CalculateHeatCoefficient, an area sizing that must end as infeasible within
 * a time limit, a channel velocity from PressureProfile with a fractional size ratio, and the
 * cloning of HeatExchangerSection and ExchangerStreams. The first two tests build the same
 * steam/water stage and vertical-cylinder tank and pass them in a RunSettings, and the results
 * come back as a SizingResult. The velocity test needs CoefficientTable.SetCoefficients before
 * CalculateSegmentPressure so that the table it compares against is filled.
 */
using System;
using System.Threading.Tasks;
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
            // Both coil temperatures are held at 133.5 °C below, which goes with the 300 kPa set
            // on the fluid here.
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
            // A 1.5 m by 2 m vertical cylinder filled to 1.8 m. The tank's own 0.001202 resistance
            // appears again in the series sum below.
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

            // With 2 passed here and an inlet area of 4 ft², the required area comes out as 8 ft².
            SizingResult result = ExchangerCalculator.CalculateHeatCoefficient(settings, 2);

            double coil = result.HeatCoefficients[0].Convert(HeatCoefficientType.BTU_H_FTF);
            double water = result.HeatCoefficients[1].Convert(HeatCoefficientType.BTU_H_FTF);
            Assert.Equal(1532, coil, 6);
            Assert.True(water > 0 && water < coil);
            // The sum adds both films, 0.008, the tank's 0.001202 and the stage's 0.0172 fouling.
            // For example, with a water film of 100, the total is 0.000653 + 0.01 + 0.0264 ≈
            // 0.0371, so U ≈ 27.0 and half of it ≈ 13.5.
            double resistance = 1 / coil + 1 / water + 0.008 + 0.001202 + 0.0172;
            // A coil heating from one side keeps half of it.
            Assert.Equal(1 / resistance / 2, result.InnerCoefficient.Convert(HeatCoefficientType.BTU_H_FTF), 6);
            // The water-side wall temperature must lie between the tank's 40 °C mean and the 133.5
            // °C steam.
            Assert.InRange(result.Temperatures[1].Convert(TemperatureType.Celsius), 40, 133.5);
            // Two coils of 4 ft² each.
            Assert.Equal(8, result.RequiredArea.Convert(AreaType.FootSqrd), 6);
        }

        // An immersion coil (no area limit) asked to heat the tank to the steam's own temperature
        // leaves no temperature difference at the outlet: no plate count can do it, so the sizing
        // ends, infeasible, instead of adding plates for ever.
        [Fact]
        public void AnImmersionSizingWithNoTemperatureDifferenceEndsInfeasible()
        {
            Fluid steam = RalriroFluid.GetFluids().Find(f => f.FluidNumber == 5);
            steam.OperatingPressure = new Pressure(PressureType.KilopascalsAbsolute, 300);
            HeatExchangerSection stage = new HeatExchangerSection
            {
                Fluids = new[] { steam, (Fluid)HeatBalanceTests.Water() },
                TemperatureStates = new[] { new InOut<Temperature>(C(133.5), C(133.5)), new InOut<Temperature>(C(20), C(133.5)) },
                Duty = new HeatUnit(HeatUnitType.KiloWatts, 50),
                StreamMassFlows = new[] { new MassFlow(MassFlowType.KiloGramsPerSec, 0.025), new MassFlow() },
                ApproachTemperature = C(15),
                TubeVelocity = new Velocity(VelocityType.FeetPerSec, 30),
                FoulingResistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.0172),
                IsInsulated = true,
            };
            Tank tank = new Tank
            {
                Shape = AreaCategory.VerticalCylinder, Diameter = new Length(LengthType.Meter, 1.5), Height = new Length(LengthType.Meter, 2),
                Level = new Length(LengthType.Meter, 1.8), Resistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.001202),
            };
            RunSettings settings = new RunSettings { Stage = stage, Output = tank, Measurement = new MeasurementSettings { InletArea = new Area(AreaType.FootSqrd, 4) } };

            // The sizing runs on a worker task so that the wait below can time out.
            Task<SizingResult> run = Task.Run(() => AreaSizing.SolveArea(settings, 1, 1));

            // Wait returns false after 30 s, so a sizing that never ends fails this assertion
            // instead of blocking the test.
            Assert.True(run.Wait(TimeSpan.FromSeconds(30)));
            Assert.False(run.Result.IsFeasible);
        }

        // A size factor of 11 over 2 sections splits the unit's flow 5.5 ways in the channel, so
        // the channel runs at the first segment's velocity times its area over 5.5 channel areas.
        [Fact]
        public void TheChannelVelocityTakesTheSizeRatioWithItsFraction()
        {
            HeatExchangerSection stage = new HeatExchangerSection
            {
                Fluids = new[] { (Fluid)HeatBalanceTests.Water(), (Fluid)HeatBalanceTests.Water() },
                TemperatureStates = new[] { new InOut<Temperature>(C(80), C(60)), new InOut<Temperature>(C(20), C(40)) },
                StreamMassFlows = new[] { new MassFlow(MassFlowType.KiloGramsPerSec, 2), new MassFlow() },
            };
            // SizeFactor 11 over SectionCount 2 gives a split of 5.5. If the ratio were truncated
            // to 5, the channel velocity would come out 10 % higher.
            RunSettings settings = new RunSettings { Stage = stage, Measurement = new MeasurementSettings { SizeFactor = 11, SectionCount = 2 } };
            // SetCoefficients fills the table whose Coefficient2 and Coefficient4 the assertion
            // reads, so it runs before the pressure calculation.
            CoefficientTable.SetCoefficients(true);

            // Only the first-segment and channel velocities are compared; the other two outputs
            // are discarded.
            PressureProfile.CalculateSegmentPressure(settings, 1, out Velocity first, out Velocity channel, out _, out _);

            Assert.Equal(CoefficientTable.Coefficient2 / (5.5 * CoefficientTable.Coefficient4), channel.Value / first.Value, 9);
        }

        // A cloned stage carries its duties, pressure, velocity, fouling and segment limits, as
        // the platecoil input's streams do, so a run on the clone works on the same case.
        [Fact]
        public void AClonedStageKeepsItsDutiesPressureVelocityFoulingAndSegments()
        {
            HeatExchangerSection stage = new HeatExchangerSection
            {
                ExchangeDuty = new HeatUnit(HeatUnitType.KiloWatts, 50),
                ShellDuty = new HeatUnit(HeatUnitType.KiloWatts, 20),
                OperatingPressure = new Pressure(PressureType.KilopascalsAbsolute, 300),
                ShellVelocity = new Velocity(VelocityType.MeterPerSec, 2),
                FoulingResistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.0172),
            };
            stage.TemperatureStates = new[] { new InOut<Temperature>(C(133.5), C(133.5)), new InOut<Temperature>(C(60), C(20)) };
            stage.FlagStates = new[] { new InOut<bool>(true, true), new InOut<bool>(true, true) };
            stage.VaporQualities = new[] { new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()), new InOut<VaporFraction>(new VaporFraction(), new VaporFraction()) };
            stage.FlagOverrides = new[] { new InOut<bool>(false, false), new InOut<bool>(false, false) };
            // Writing into TemperatureSegments and VaporSegments by index relies on the section
            // already holding these arrays.
            stage.TemperatureSegments[1] = new InOut<Temperature>(C(20), C(55));
            stage.VaporSegments[0] = new InOut<VaporFraction>(new VaporFraction(VaporFractionType.Mass, 1), new VaporFraction(VaporFractionType.Mass, 0));

            // Clone returns an object, so it is cast back to read the typed properties.
            HeatExchangerSection clone = (HeatExchangerSection)stage.Clone();

            Assert.Equal(50, clone.ExchangeDuty.Convert(HeatUnitType.KiloWatts), 6);
            Assert.Equal(20, clone.ShellDuty.Convert(HeatUnitType.KiloWatts), 6);
            Assert.Equal(300, clone.OperatingPressure.Convert(PressureType.KilopascalsAbsolute), 6);
            Assert.Equal(2, clone.ShellVelocity.Convert(VelocityType.MeterPerSec), 6);
            Assert.Equal(0.0172, clone.FoulingResistance.Convert(HxResistanceType.H_FTF_BTU), 6);
            Assert.Equal(55, clone.TemperatureSegments[1].Outlet.Convert(TemperatureType.Celsius), 6);
            Assert.Equal(1, clone.VaporSegments[0].Inlet.Convert(VaporFractionType.Mass), 6);

            // The stream set mirrors the stage, with HeatDuty and ReferenceHeatDuty in the places
            // of ExchangeDuty and ShellDuty.
            ExchangerStreams streams = new ExchangerStreams
            {
                HeatDuty = new HeatUnit(HeatUnitType.KiloWatts, 50),
                ReferenceHeatDuty = new HeatUnit(HeatUnitType.KiloWatts, 20),
                OperatingPressure = new Pressure(PressureType.KilopascalsAbsolute, 300),
                ShellVelocity = new Velocity(VelocityType.MeterPerSec, 2),
                FoulingResistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0.0172),
            };
            // These assignments share the stage's arrays rather than copying them, so both objects
            // point at the same state arrays.
            streams.TemperatureStates = stage.TemperatureStates;
            streams.FlagStates = stage.FlagStates;
            streams.VaporQualities = stage.VaporQualities;
            streams.FlagOverrides = stage.FlagOverrides;
            streams.TemperatureSegments[1] = new InOut<Temperature>(C(20), C(55));
            streams.VaporSegments[0] = new InOut<VaporFraction>(new VaporFraction(VaporFractionType.Mass, 1), new VaporFraction(VaporFractionType.Mass, 0));

            // The asserts below check the same seven values on the stream clone as on the section
            // clone.
            ExchangerStreams streamsClone = (ExchangerStreams)streams.Clone();

            Assert.Equal(50, streamsClone.HeatDuty.Convert(HeatUnitType.KiloWatts), 6);
            Assert.Equal(20, streamsClone.ReferenceHeatDuty.Convert(HeatUnitType.KiloWatts), 6);
            Assert.Equal(300, streamsClone.OperatingPressure.Convert(PressureType.KilopascalsAbsolute), 6);
            Assert.Equal(2, streamsClone.ShellVelocity.Convert(VelocityType.MeterPerSec), 6);
            Assert.Equal(0.0172, streamsClone.FoulingResistance.Convert(HxResistanceType.H_FTF_BTU), 6);
            Assert.Equal(55, streamsClone.TemperatureSegments[1].Outlet.Convert(TemperatureType.Celsius), 6);
            Assert.Equal(1, streamsClone.VaporSegments[0].Inlet.Convert(VaporFractionType.Mass), 6);
        }
    }
}
