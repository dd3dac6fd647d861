using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Reports
{
    /// <summary>
    /// The cost breakdowns the results window shows: each priced component becomes one row of cost
    /// and price in the report's currency, under the materials, labour and other sections; a
    /// component with no pricing gets no row.
    /// </summary>
    public class CostReportTests
    {
        private static readonly Currency Euro = new Currency { description = "EUR", rate = 1 };

        /// <summary>The rows whose cost cell is one of the given costs, as cost and price.</summary>
        private static List<string[]> PricedRows(IEnumerable<List<string>> rows, params double[] costs)
        {
            List<string> texts = costs.Select(cost => new Money(Euro, cost).ToString(Euro)).ToList();
            return rows.Where(row => row.Count == 3 && texts.Contains(row[1])).Select(row => new[] { row[1], row[2] }).ToList();
        }

        [Fact]
        public void TheCostBreakdownListsEachPricedComponentOnce()
        {
            var report = new CostBreakdownReport();
            report.PrimaryMaterial = new Pricing(new Money(Euro, 12), new Money(Euro, 20));
            report.OtherReserve = new Pricing(new Money(Euro, 3), new Money(Euro, 4));

            string text = report.ToString(true, Euro);

            List<string[]> priced = PricedRows(CostBreakdownReport.CostRows, 12, 3);
            Assert.Equal(2, priced.Count);
            Assert.Equal(new[] { new Money(Euro, 12).ToString(Euro), new Money(Euro, 20).ToString(Euro) }, priced[0]);
            Assert.Equal(new[] { new Money(Euro, 3).ToString(Euro), new Money(Euro, 4).ToString(Euro) }, priced[1]);
            Assert.False(string.IsNullOrEmpty(text));
        }

        [Fact]
        public void TheExchangerCostReportListsEachPricedComponentOnce()
        {
            var report = new HeatExchangerCostReport();
            report.PrimaryMaterial = new Pricing2(new Money(Euro, 12.125), new Money(Euro, 20));
            report.SecondaryMaterial = new Pricing2(new Money(Euro, 5), new Money(Euro, 8));
            report.OtherFees = new Pricing2(new Money(Euro, 1), new Money(Euro, 2));

            report.ToString(true, Euro);

            List<string[]> priced = PricedRows(HeatExchangerCostReport.BreakDownLists, 12.125, 5, 1);
            Assert.Equal(3, priced.Count);
            Assert.Equal(new Money(Euro, 12.125).ToString(Euro), priced[0][0]);
            Assert.Equal(new Money(Euro, 8).ToString(Euro), priced[1][1]);
            Assert.Equal(new Money(Euro, 2).ToString(Euro), priced[2][1]);
        }
    }
}
