/*
 * Checks how a bare cost, converted to Pricing, is priced according to the family of the model
 * held statically on AreaCalculator2: a gasketed family gets the shared factor, a spiral family a
 * fixed mark-up, and an all-welded family zero. Each case sets the static model, and the test
 * restores the model and factor afterwards.
 */
using System.Linq;
using HxData.Model;
using HxData.Tests.Data;
using Xunit;

namespace HxData.Tests.Costing
{
    // A part's price as the candidate sizing (AreaCalculator2) makes it from a cost: the selected
    // model's price factor on a gasketed unit, the spiral's fixed mark-up, nothing for an
    // all-welded unit (its prices come from the cost rows' divisors).
    public class PricingTests
    {
        /// <summary>
        /// Each case needs its own fresh database, because the fixed ids 1 and 10 would clash and
        /// Single expects exactly one model.
        /// </summary>
        private static HxData.Model.Model ModelOfFamily(TestDatabase db, FamilyCodes family)
        {
            db.Execute("INSERT INTO FamilyCode (codeId, code, label) VALUES (1, ?, 'F')", (int)family);
            db.Execute("INSERT INTO Model (modelId, model, familyCodeId) VALUES (10, 20, 1)");
            return new CurrencyCatalog().Models.Single();
        }

        [Fact]
        public void ACostIsPricedByTheSelectedModelsFactor()
        {
            HxData.Model.Model saved = AreaCalculator2.selectedModel;
            double savedFactor = AreaCalculator2.CachedFactor;
            try
            {
                // A 100 cost at factor 1.5 gives a gasketed price of 150.
                AreaCalculator2.CachedFactor = 1.5;
                using (var db = new TestDatabase())
                {
                    AreaCalculator2.selectedModel = ModelOfFamily(db, FamilyCodes.GL);
                    Pricing gasketed = 100.0;
                    Assert.Equal(100, gasketed.Cost.Value, 6);
                    Assert.Equal(150, gasketed.Price.Value, 6);
                }
                using (var db = new TestDatabase())
                {
                    AreaCalculator2.selectedModel = ModelOfFamily(db, FamilyCodes.SpiralTypeA);
                    Pricing spiral = 100.0;
                    // The spiral price of 142.85 does not follow the 1.5 factor.
                    Assert.Equal(142.85, spiral.Price.Value, 6);
                }
                using (var db = new TestDatabase())
                {
                    AreaCalculator2.selectedModel = ModelOfFamily(db, FamilyCodes.Maxchanger);
                    Pricing welded = 100.0;
                    Assert.Equal(0, welded.Price.Value, 6);
                }
            }
            finally
            {
                // The model and factor are static and shared, so they are restored even when an
                // assertion fails.
                AreaCalculator2.selectedModel = saved;
                AreaCalculator2.CachedFactor = savedFactor;
            }
        }
    }
}
