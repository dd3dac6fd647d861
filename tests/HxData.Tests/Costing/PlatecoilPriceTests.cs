using HxData.Model;
using HxData.Tests.Data;
using Xunit;

namespace HxData.Tests.Costing
{
    public class PlatecoilPriceTests
    {
        [Fact]
        public void ThePriceOfAPlatecoilIsItsCostInEffectOverItsDivisor()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO Platecoil (platecoilId, widthInch, lengthInch, plateThicknessId, metalMatlCodeId, isEconocoil, productionLocationBitMask) VALUES (1, 24, 48, 2, 3, 0, 1)");
                db.Execute("INSERT INTO CostType (costTypeId, description) VALUES (5, ?)", StringTable.tne(91345));
                db.Execute("INSERT INTO PlatecoilCost (platecoilCostId, platecoilId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (7, 1, 5, 1250, 10, '2001-01-01 00:00:00', 1)");
                var location = new ProductionLocation { productionLocationBit = 1 };

                Assert.Equal(125, PlatecoilCatalog.GetPlatecoilPrice(48, 24, 2, 3, location, false, true).Value);
                // Another size has no row: no price.
                Assert.Equal(0, PlatecoilCatalog.GetPlatecoilPrice(48, 30, 2, 3, location, false, true).Value);
            }
        }
    }
}
