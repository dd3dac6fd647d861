using Measurements;
using Xunit;

namespace HxData.Tests.Reports
{
    public class OverDesignTests
    {
        /// <summary>
        /// The over-design both report versions write: the two coefficients compared in one unit,
        /// whatever unit each was entered in.
        /// </summary>
        [Fact]
        public void TheOverDesignComparesTheCoefficientsInOneUnit()
        {
            var service = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, 550 * 0.1761101836);
            var clean = new HeatCoefficient(HeatCoefficientType.WATTS_M2K, 500);

            Assert.Equal(10.0, ReportBuilder.GetRelativeDifferencePercent(service, clean), 6);
        }
    }
}
