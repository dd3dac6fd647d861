using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    // The spiral sizing reads the plate's allowable stress from SizeCatalog's material tables,
    // interpolated between the two table temperatures around the design temperature.
    public class SpiralMaterialTests
    {
        private static double StressMPa(MetalMatlCodes material, double celsius)
        {
            var code = new MetalMatlCode { code = (int)material };
            return SizeCatalog.getSpiralMatlProperty(code, new Temperature(TemperatureType.Celsius, celsius)).Convert(PressureType.MegapascalsGauge);
        }

        [Fact]
        public void TheAllowableStressIsInterpolatedBetweenTableTemperatures()
        {
            using (new TestDatabase())
            {
                // 316: 211 MPa at 100 °C and 191 MPa at 150 °C, so 201 MPa at 125 °C.
                Assert.Equal(201, StressMPa(MetalMatlCodes.m316_SS, 125), 6);
                Assert.Equal(191, StressMPa(MetalMatlCodes.m316_SS, 150), 6);
                // Below 50 °C the 50 °C value holds; 304 has its own table.
                Assert.Equal(244, StressMPa(MetalMatlCodes.m316Ti, 20), 6);
                Assert.Equal(228, StressMPa(MetalMatlCodes.m304_SS, 40), 6);
            }
        }
    }
}
