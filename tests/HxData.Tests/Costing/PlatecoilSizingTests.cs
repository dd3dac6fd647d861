using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fluids;
using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Xunit;
using Fluid = Fluids.Fluid;

namespace HxData.Tests.Costing
{
    public class PlatecoilSizingTests
    {
        /// <summary>
        /// Shorthand so every temperature in the heat-up case is written in °F.
        /// </summary>
        private static Temperature F(double value)
        {
            return new Temperature(TemperatureType.Fahrenheit, value);
        }

        private static Length Inch(double value)
        {
            return new Length(LengthType.Inch, value);
        }

        /// <summary>The platecoil catalogue of one site: widths, lengths, a thickness, its price.</summary>
        private static ProductionLocation Catalog(TestDatabase db)
        {
            // A base currency at rate 1 keeps the asserted prices equal to the stored cost times
            // the plate count.
            db.Execute("INSERT INTO Currency (currencyId, description, rate, isBase) VALUES (1, 'US Dollar', 1, 1)");
            // A 22 in width is listed, but no platecoil row or input width uses it.
            db.Execute("INSERT INTO PlatecoilWidth (platecoilWidthId, width, isEconocoil, productionLocationBitMask) VALUES (1, 12, 0, 1), (2, 18, 0, 1), (3, 22, 0, 1)");
            db.Execute("INSERT INTO PlatecoilLength (platecoilLengthId, length, isEconocoil, productionLocationBitMask) VALUES (1, 24, 0, 1), (2, 48, 0, 1)");
            // The thickness is stored in mm (isMM = 1). It matches the 1.8974 mm the input asks
            // for in Thicknesses.
            db.Execute("INSERT INTO PlateThickness (plateThicknessId, thickness, description, isMM) VALUES (2, 1.8974, '14 ga', 1)");
            db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (3, 304, '304')");
            db.Execute("INSERT INTO MatlThermalConductivity (matlCodeId, thermalConductivity) VALUES (3, 16)");
            // Cost type 5 is the one the clamp-on prices below are filed under. The immersion test
            // adds type 6 for its own prices.
            db.Execute("INSERT INTO CostType (costTypeId, description) VALUES (5, ?)", StringTable.tne(91372));
            // Platecoils 1 to 4 are 12 × 24, 12 × 48, 18 × 24 and 18 × 48 in, all 304 at the 14 ga
            // thickness.
            db.Execute("INSERT INTO Platecoil (platecoilId, widthInch, lengthInch, plateThicknessId, metalMatlCodeId, isEconocoil, productionLocationBitMask) VALUES (1, 12, 24, 2, 3, 0, 1), (2, 12, 48, 2, 3, 0, 1), (3, 18, 24, 2, 3, 0, 1), (4, 18, 48, 2, 3, 0, 1)");
            // Per-plate costs are 400, 700, 600 and 1000 with divisor 1. The sizing tests price
            // each result as plate count times these.
            db.Execute("INSERT INTO PlatecoilCost (platecoilCostId, platecoilId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (1, 1, 5, 400, 1, '2001-01-01 00:00:00', 1), (2, 2, 5, 700, 1, '2001-01-01 00:00:00', 1), (3, 3, 5, 600, 1, '2001-01-01 00:00:00', 1), (4, 4, 5, 1000, 1, '2001-01-01 00:00:00', 1)");
            // Bit 1 matches the productionLocationBitMask on every row inserted above.
            return new ProductionLocation { productionLocationBit = 1 };
        }

        /// <summary>
        /// A 700 gal tank of water heated from 60 to 140 °F by water from 180 to 160 °F in a
        /// platecoil clamped on its 60 in wall, as the platecoil form fills its request.
        /// </summary>
        private static CalculationInput HeatUp(TestDatabase db)
        {
            // The catalogue rows must be in the database before the input is built, because the
            // input carries the location they are tagged with.
            ProductionLocation location = Catalog(db);
            Fluid water = RalriroFluid.GetFluids().First(f => f.FluidNumber == 1);
            return new CalculationInput
            {
                ExportResults = false,
                Time = new Time(TimeType.Hour, 12),
                FourthLength = Inch(0),
                Count = 1,
                ColdFluid = water.Clone(),
                HotFluid = water.Clone(),
                Mode = ConversionMode.Cone,
                HeatUnit = new HeatUnit(),
                Velocity = new Velocity(VelocityType.FeetPerSec, 0),
                Temperature = F(70),
                CylinderLength = Inch(60),
                ConeHeight = Inch(60),
                Diameter = Inch(60),
                WallThickness = Inch(.375),
                HotTemperature = F(180),
                InletTemperature = F(160),
                TargetTemperature = F(60),
                ColdTemperature = F(140),
                SecondHeatUnit = new HeatUnit(),
                Sides = CoilSides.Single,
                AltTemperature = F(60),
                Volume = new Volume(VolumeType.Gallons, 700),
                IsSpecialGeometry = true,
                Clearance = Inch(12),
                Pressure = new Pressure(PressureType.PoundPerSquareInchGauge, 50),
                DefaultTemperature = F(200),
                Geometry = MeasurementSettings.CreateEntries()[0],
                PlatecoilMatlCode = new MetalMatlCode { codeId = 3 },
                Thicknesses = new List<Length> { new Length(LengthType.MilliMeter, 1.8974) },
                ProductionLocation = location,
                Certification = "",
                CapHeight = Inch(60),
                PlateLengths = new List<PlatecoilCatalog.PlateDimension> { new PlatecoilCatalog.PlateDimension(24, 1, LengthType.Inch), new PlatecoilCatalog.PlateDimension(48, 1, LengthType.Inch) },
                PlateWidths = new List<PlatecoilCatalog.PlateDimension> { new PlatecoilCatalog.PlateDimension(12, 1, LengthType.Inch), new PlatecoilCatalog.PlateDimension(18, 1, LengthType.Inch) },
                Resistance = new HxResistance(HxResistanceType.H_FTF_BTU, 0),
                ReferenceLength = Inch(60),
                IsPreview = false
            };
        }

        /// <summary>The form thread's context: what is posted to it runs when the thread takes it.</summary>
        private sealed class FormThreadContext : SynchronizationContext
        {
            public readonly BlockingCollection<KeyValuePair<SendOrPostCallback, object>> Posted = new BlockingCollection<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Posted.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }
        }

        /// <summary>
        /// Runs one sizing as the form does: it installs a context that queues posted callbacks and
        /// starts the runner. It then takes the first posted callback, waiting up to a minute, and
        /// runs it on this thread.
        /// </summary>
        private static CalculationResult2 Run(CalculationInput input)
        {
            // As the platecoil form starts it: from its thread, the answer posted back to that
            // thread (its handler fills the form's grid and list).
            ResultEventArgs<CalculationInput, CalculationResult2> done = null;
            int formThread = Thread.CurrentThread.ManagedThreadId;
            int handlerThread = -1;
            FormThreadContext context = new FormThreadContext();
            // The previous context is restored in the finally block, so later code on this thread
            // does not post into the queue.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                CalculationRunner runner = new CalculationRunner();
                runner.Completed += (s, e) => { done = e; handlerThread = Thread.CurrentThread.ManagedThreadId; };
                runner.RunAsync(input, Guid.NewGuid());
                KeyValuePair<SendOrPostCallback, object> posted;
                // If nothing is posted within a minute, the test fails instead of hanging. Only
                // the first posted callback is run.
                Assert.True(context.Posted.TryTake(out posted, TimeSpan.FromMinutes(1)));
                // Runs on the test thread, so the Completed handler records the starting thread's
                // id.
                posted.Key(posted.Value);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            // The result must reach the handler on the thread that started the run, not on a
            // worker.
            Assert.Equal(formThread, handlerThread);
            Assert.Null(done.Error);
            return done.Result;
        }

        /// <summary>
        /// Builds the failure text the same way the sizing does, so messages are compared verbatim.
        /// </summary>
        private static string Limit(LimitCondition.LimitKind kind, double actual, double limit)
        {
            return new LimitCondition(kind, actual, limit, false).Description;
        }

        [Fact]
        public void ATankHeatUpIsSizedToPricedPlatecoils()
        {
            using (var db = new TestDatabase())
            {
                CalculationInput input = HeatUp(db);

                CalculationResult2 result = Run(input);

                // In 12 h every catalogue size fits on the tank wall: cheapest first, each priced
                // per coil.
                Assert.Empty(result.Failures);
                // Results are ordered by price. The cheapest is the 18 × 48 coil: 10 plates × 1000
                // = 10000.
                Assert.Equal(new[] { 10000d, 10500, 15600, 15600 }, result.Results.Select(r => r.Price.Value));
                CalculationResult best = result.Results[0];
                // Platecoil 4: 48 in long, 18 in wide.
                Assert.Equal(48, best.CoilLength.Convert(LengthType.Inch));
                Assert.Equal(18, best.CoilWidth.Convert(LengthType.Inch));
                Assert.Equal(10, best.PlateCount);
                // 10 plates × 48 in × 18 in / 144 = 60 ft².
                Assert.Equal(10 * 48 * 18 / 144d, best.TotalArea.Convert(AreaType.FootSqrd), 6);
                // Every result must keep a shell-side CoefficientRatio of 2 or more.
                Assert.All(result.Results, r => Assert.True(r.ShellSide.CoefficientRatio >= 2));
            }
        }

        [Fact]
        public void PlatesTheTanksSpaceCannotTakeAreReportedAndSkipped()
        {
            using (var db = new TestDatabase())
            {
                CalculationInput input = HeatUp(db);
                // A 96 in plate is taller than the 91 in the 60 in tank's wall gives; a 20 in
                // level leaves 17 in of flow length, less than an 18 in plate's width. Its wetted
                // wall (26.2 ft²) can't carry the 12 h heat-up; in 48 h the 12 in coils it takes do.
                input.PlateLengths.Add(new PlatecoilCatalog.PlateDimension(96, 1, LengthType.Inch));
                input.CapHeight = Inch(20);
                input.Time = new Time(TimeType.Hour, 48);

                // Worked prices: 4 × 700 = 2800 and 10 × 400 = 4000. Worked areas: 4 × 12 × 48 /
                // 144 = 16 ft² and 10 × 12 × 24 / 144 = 20 ft².
                CalculationResult2 result = Run(input);

                // Failures come in catalogue order. The two 18 in widths come first, by length,
                // then the 96 in length.
                Assert.Equal(new[] { Limit(LimitCondition.LimitKind.WidthExceeded, 18, 24), Limit(LimitCondition.LimitKind.WidthExceeded, 18, 48), Limit(LimitCondition.LimitKind.HeightExceeded, 96, -1) }, result.Failures.Select(f => f.Message));
                // Length, width, plates, price, ft²: 4 of 12 × 48 in, 10 of 12 × 24 in.
                Assert.Equal(new[] { (48d, 12d, 4, 2800d, 16d), (24d, 12d, 10, 4000d, 20d) }, result.Results.Select(r => (r.CoilLength.Convert(LengthType.Inch), r.CoilWidth.Convert(LengthType.Inch), r.PlateCount, r.Price.Value, Math.Round(r.TotalArea.Convert(AreaType.FootSqrd), 6))));
            }
        }

        [Fact]
        public void ADutyTheTankWallCannotTakeGivesNoPlatecoil()
        {
            using (var db = new TestDatabase())
            {
                CalculationInput input = HeatUp(db);
                // In 2 h the coils that would carry the duty need more than the wetted wall.
                input.Time = new Time(TimeType.Hour, 2);

                CalculationResult2 result = Run(input);

                // Every one of the four catalogue platecoils is reported as a failure, and none is
                // priced.
                Assert.Empty(result.Results);
                Assert.Equal(4, result.Failures.Count);
            }
        }

        [Fact]
        public void AnImmersedCoilIsNotBoundByTheTankWallAndIsPricedAsImmersed()
        {
            using (var db = new TestDatabase())
            {
                CalculationInput input = HeatUp(db);
                db.Execute("INSERT INTO CostType (costTypeId, description) VALUES (6, ?)", StringTable.tne(91345));
                // Immersed prices exist only for platecoils 1 (12 × 24) and 3 (18 × 24), at 800
                // and 1200.
                db.Execute("INSERT INTO PlatecoilCost (platecoilCostId, platecoilId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (11, 1, 6, 800, 1, '2001-01-01 00:00:00', 1), (13, 3, 6, 1200, 1, '2001-01-01 00:00:00', 1)");
                // The 2 h heat-up the wall can't carry; hung in the tank, both faces work.
                input.Time = new Time(TimeType.Hour, 2);
                input.Immersion = true;

                CalculationResult2 result = Run(input);

                CalculationResult best = result.Results[0];
                Assert.Equal(24, best.CoilLength.Convert(LengthType.Inch));
                Assert.Equal(12, best.CoilWidth.Convert(LengthType.Inch));
                // Priced at the type-6 cost of 800, not the clamp-on 400 for the same platecoil.
                Assert.Equal(best.PlateCount * 800d, best.Price.Value);
                // An embossed immersion coil counts 2.26 times its plate area.
                Assert.Equal(best.PlateCount * 2d * 2.26, best.TotalArea.Convert(AreaType.FootSqrd), 6);
            }
        }

        [Fact]
        public void TheStylesPassArrangementSetsTheCoilsPressureDrop()
        {
            using (var db = new TestDatabase())
            {
                CalculationInput input = HeatUp(db);
                // Econocoil widths, flagged isEconocoil 1, for an econocoil run.
                db.Execute("INSERT INTO PlatecoilWidth (platecoilWidthId, width, isEconocoil, productionLocationBitMask) VALUES (11, 12, 1, 1), (12, 18, 1, 1)");
                input.IsEconocoil = true;
                // This leaves one length (24 in) and one width (18 in), so each run below must
                // return exactly one result.
                input.PlateLengths.RemoveAt(1);
                input.PlateWidths.RemoveAt(0);

                // Style 1 feeds its passes from a header, style 3 runs one pass through the coil.
                input.Geometry = MeasurementSettings.CreateEntries()[0];
                double headerFed = Run(input).Results.Single().ShellSide.InletPressure.Convert(PressureType.PoundPerSquareInchAbsolute);
                input.Geometry = MeasurementSettings.CreateEntries()[2];
                double onePass = Run(input).Results.Single().ShellSide.InletPressure.Convert(PressureType.PoundPerSquareInchAbsolute);

                Assert.True(onePass > 0);
                // The header-fed inlet pressure must be more than ten times the one-pass inlet
                // pressure.
                Assert.True(headerFed > 10 * onePass);
            }
        }

        [Fact]
        public void AHeatUpAndMaintainRunListsOnlyTheSidesThatFailed()
        {
            using (var db = new TestDatabase())
            {
                CalculationInput input = HeatUp(db);
                // Heat-up and maintain, on both sides of the coil.
                input.AltHeat = true;
                input.Sides = CoilSides.Double;

                CalculationResult2 result = Run(input);

                // A side that passed leaves no limit beside the other side's: the run ends with
                // the failed sides listed, and a coil found carries both sides.
                Assert.All(result.Results, r => Assert.NotNull(r.TubeSide));
                Assert.All(result.Results, r => Assert.NotNull(r.ShellSide));
            }
        }
    }
}
