using System.Linq;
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
                // This coil is 24 wide and 48 long. The price call below gives 48, then 24, then
                // thickness id 2 and material id 3.
                db.Execute("INSERT INTO Platecoil (platecoilId, widthInch, lengthInch, plateThicknessId, metalMatlCodeId, isEconocoil, productionLocationBitMask) VALUES (1, 24, 48, 2, 3, 0, 1)");
                // This cost type row sets only a description, with no enumValue.
                db.Execute("INSERT INTO CostType (costTypeId, description) VALUES (5, ?)", StringTable.tne(91345));
                db.Execute("INSERT INTO PlatecoilCost (platecoilCostId, platecoilId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (7, 1, 5, 1250, 10, '2001-01-01 00:00:00', 1)");
                var location = new ProductionLocation { productionLocationBit = 1 };

                // The cost of 1250 over a divisor of 10 gives 125.
                Assert.Equal(125, PlatecoilCatalog.GetPlatecoilPrice(48, 24, 2, 3, location, false, true).Value);
                // Another size has no row: no price.
                Assert.Equal(0, PlatecoilCatalog.GetPlatecoilPrice(48, 30, 2, 3, location, false, true).Value);
            }
        }

        // Of two costs in effect, the one that took effect last is priced, whatever the table's order.
        [Fact]
        public void TheNewestCostInEffectIsPriced()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO Platecoil (platecoilId, widthInch, lengthInch, plateThicknessId, metalMatlCodeId, isEconocoil, productionLocationBitMask) VALUES (1, 24, 48, 2, 3, 0, 1)");
                db.Execute("INSERT INTO CostType (costTypeId, description) VALUES (5, ?)", StringTable.tne(91345));
                // The older row is inserted first, so a choice by table order would price 1000 /
                // 10 = 100.
                db.Execute("INSERT INTO PlatecoilCost (platecoilCostId, platecoilId, costTypeId, cost, divisor, effectiveDate, productionLocationBitMask) VALUES (6, 1, 5, 1000, 10, '1995-01-01 00:00:00', 1), (7, 1, 5, 1250, 10, '2001-01-01 00:00:00', 1)");

                // 125 comes from the 2001 cost: 1250 / 10.
                Assert.Equal(125, PlatecoilCatalog.GetPlatecoilPrice(48, 24, 2, 3, new ProductionLocation { productionLocationBit = 1 }, false, true).Value);
            }
        }

        [Fact]
        public void TheSizeListsHoldTheSitesSizesAndTheBestFitPlaceholderOnlyWhenAsked()
        {
            using (var db = new TestDatabase())
            {
                // Width 18 is made only at site 2 (mask 2), and width 30 is an Econocoil width, so
                // neither is in site 1's standard list.
                db.Execute("INSERT INTO PlatecoilWidth (platecoilWidthId, width, isEconocoil, productionLocationBitMask) VALUES (1, 24, 0, 1), (2, 12, 0, 1), (3, 18, 0, 2), (4, 30, 1, 1)");
                var location = new ProductionLocation { productionLocationBit = 1 };

                // The sizer's lookups: the site's standard widths, smallest first.
                Assert.Equal(new double[] { 12, 24 }, PlatecoilCatalog.GetPlateWidths(location, false, Measurements.LengthType.Inch, false).Select(w => w.Length));
                // The form's lists put the placeholder first.
                Assert.Equal(new double[] { -1, 12, 24 }, PlatecoilCatalog.GetPlateWidths(location, false, Measurements.LengthType.Inch, true).Select(w => w.Length));
            }
        }
    }
}
