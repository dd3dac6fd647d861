using System.Linq;
using System.Reflection;
using HxData.Tests.Data;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    // A candidate's design as the sizing run validates and lists it (AreaCalculator2.BuildResult,
    // ValidateDesignInputs), with the run's limit settings in the test's own database under the
    // keys the program asks for.
    public class ConstructionValidationTests
    {
        private static void AddLimitSettings(TestDatabase db)
        {
            db.Execute("INSERT INTO Currency (currencyId, description, rate, isBase) VALUES (1, 'US Dollar', 1, 1)");
            // No stream temperature limit reached, velocity checks and the approach refusal off,
            // and a price limit of 50,000 USD.
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '1000')", StringTable.GetText2(88753));
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '-')", StringTable.GetText2(88861));
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '-')", StringTable.GetText2(87822));
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, '50000;US Dollar')", StringTable.GetText2(23516));
        }

        private static ExchangerSpecification Request(CurrencyRepository context)
        {
            ExchangerSpecification input = CandidateSizingTests.Request(context);
            input.MaxChannelVelocityLiquid = input.MaxPortVelocityLiquid = new Velocity(VelocityType.MeterPerSec, 5);
            foreach (ChannelSpec side in input.Sides)
                side.AllowedPressureDrop = new Pressure(PressureType.KilopascalsAbsolute, 1000);
            return input;
        }

        // What the design's thermal figures give: the channels (0.04 and 0.08 m/s, under 0.1)
        // each a warning and two notes, and the cold side's 669 kPa drop, over 30 % of its
        // 1,000 kPa allowance, a warning.
        private static readonly string[] ThermalMessages =
        {
            StringTable.GetText2(89033), StringTable.GetText2(89205), StringTable.GetText2(89288),
            StringTable.GetText2(89033), StringTable.GetText2(89205), StringTable.GetText2(89288),
            StringTable.GetText2(88623)
        };

        // An overridden construction is not priced: the candidate passes the price limit at zero
        // and is listed with its plates, no weights and a zero list price.
        [Fact]
        public void AnOverriddenCandidateIsListedAtZeroPrice()
        {
            using (TestDatabase db = new TestDatabase())
            {
                CandidateSizingTests.AddPlateModel(db);
                AddLimitSettings(db);
                CurrencyRepository context = new CurrencyRepository();

                CalculationResult3 result = new AreaCalculator2(context).Calculate(Request(context));

                Assert.Empty(result.GetMessages());
                ModelOutput output = result.Single();
                Assert.Equal("GX-42", output.Selection.ModelComb.nominalModel);
                Assert.Equal(41, output.Design.PlateCount);
                Assert.Equal(0, output.Design.ListPrice.Amount.Value);
                Assert.Equal(0, output.Design.ProductMass.Convert(MassType.KiloGrams));
                Assert.Equal(0, output.Design.FeedMass.Convert(MassType.KiloGrams));
                Assert.Equal(new[] { StringTable.GetText2(87928) }.Concat(ThermalMessages), output.Messages.Select(m => m.Text));
            }
        }

        // A superchanger's L-frame price is reported only when it has L-frames: one without them
        // keeps a zero L-frame price and passes with no such message.
        [Fact]
        public void ASuperchangerReportsItsLFramePriceOnlyWithLFrames()
        {
            using (TestDatabase db = new TestDatabase())
            {
                CandidateSizingTests.AddPlateModel(db);
                AddLimitSettings(db);
                CurrencyRepository context = new CurrencyRepository();
                ModelOutput candidate = new AreaCalculator2(context).Calculate(Request(context)).Single();
                // A superchanger's construction is built when it is not overridden.
                candidate.Input.OverrideConstruction = false;
                MethodInfo validate = typeof(AreaCalculator2).GetMethod("ValidateDesignInputs", BindingFlags.NonPublic | BindingFlags.Static);

                foreach (int lFrames in new[] { 0, 2 })
                {
                    SuperchangerDesign design = new SuperchangerDesign { ModelComb = candidate.Selection.ModelComb, NoOfLFrames = lFrames };
                    design.NozzleList.AddRange(candidate.Design.NozzleList);
                    if (lFrames > 0)
                        design.LFramePrice = new Pricing(new Money(null, 200), new Money(null, 260));
                    ModelOutput output = new ModelOutput(candidate.Input, candidate.Selection, candidate.Performance, design);

                    // The calculator is read by the all-welded checks alone.
                    validate.Invoke(null, new object[] { output, context, null });

                    string[] lFrameMessage = lFrames > 0 ? new[] { StringTable.GetText2(87783) } : new string[0];
                    Assert.Equal(lFrameMessage.Concat(ThermalMessages), output.Messages.Select(m => m.Text));
                }
            }
        }

        // At site 1 (WichitaFalls) a superchanger's length takes in its nozzles at S1 to S4; with
        // none there it is the 1000 mm guide bar and the 100 mm stationary frame.
        [Fact]
        public void ASuperchangerWithNoNozzleAtS1ToS4IsItsFrameLong()
        {
            Length zero = new Length(LengthType.MilliMeter, 0);
            SuperchangerDesign design = new SuperchangerDesign { Frame = new FrameAssembly { BDimension = zero, CDimension = zero,
                UpperGuideBarLength = new Length(LengthType.MilliMeter, 1000), StatFrameThickness = new Length(LengthType.MilliMeter, 100) } };
            design.ProductionLocation = new HxData.Model.ProductionLocation { productionLocationBit = 1 };

            Assert.Equal(1100, design.CalculateTotalLength().Convert(LengthType.MilliMeter), 6);
        }
    }
}
