using System.IO;
using System.Xml.Serialization;
using Fluids;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class CustomFluidTests
    {
        private static CustomFluidProperty Row(double tempC, double density, double cp, double k, double mu)
        {
            // Units: °C, kg/m³, kJ/kg·K, W/m·K and cP.
            return new CustomFluidProperty(new Temperature(TemperatureType.Celsius, tempC), new Density(DensityType.KG_MT3, density),
                new SpecificHeat(SpecificHeatType.KJ_KGK, cp), new ThermalConductivity(ThermalConductivityType.W_MK, k), new Viscosity(ViscosityType.CPS, mu));
        }

        /// <summary>
        /// Three liquid rows at 20, 60 and 100 °C. Density, cp and viscosity change from row to
        /// row.
        /// </summary>
        private static CustomFluid Oil()
        {
            CustomFluid fluid = new CustomFluid { Name = "Test oil" };
            fluid.LiquidProperties.Add(Row(20, 900, 1.9, 0.13, 40));
            fluid.LiquidProperties.Add(Row(60, 870, 2.1, 0.12, 10));
            fluid.LiquidProperties.Add(Row(100, 840, 2.3, 0.11, 4));
            return fluid;
        }

        [Fact]
        public void CustomFluidFileRoundTripKeepsTablesAndProperties()
        {
            // The fluid file job: a custom fluid saved by XmlSerializer is read back as the same fluid.
            XmlSerializer serializer = new XmlSerializer(typeof(CustomFluid));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, Oil());
            CustomFluid read = (CustomFluid)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal("Test oil", read.Name);
            Assert.Equal(3, read.LiquidProperties.Count);
            // The fluid still reports itself as custom after the round trip.
            Assert.True(read.IsCustomFluid);
            VaporFraction liquid = new VaporFraction(VaporFractionType.Mass, 0);
            // On a table row the value is the row's own; between rows it lies between them.
            Assert.Equal(870, read.GetDensity(new Temperature(TemperatureType.Celsius, 60), liquid).Tertiary.Convert(DensityType.KG_MT3), 6);
            // 104 °F is 40 °C, halfway between the 20 and 60 °C rows, so cp lies between their 1.9
            // and 2.1.
            double cp = read.GetSpecificHeat(new Temperature(TemperatureType.Fahrenheit, 104), liquid).Tertiary.Convert(SpecificHeatType.KJ_KGK);
            Assert.InRange(cp, 1.9, 2.1);
            // The temperature range is that of the first and last table rows.
            Assert.Equal(20, read.GetMinTemp().Convert(TemperatureType.Celsius), 6);
            Assert.Equal(100, read.GetMaxTemp().Convert(TemperatureType.Celsius), 6);
        }

        [Fact]
        public void TwoPhaseTableGivesQualityAndMixedProperties()
        {
            CustomFluid fluid = Oil();
            fluid.VaporProperties.Add(Row(60, 5, 1.2, 0.02, 0.012));
            fluid.VaporProperties.Add(Row(100, 4, 1.3, 0.025, 0.014));
            fluid.BulkProperties.Add(new CustomBulkFluidProperty { Temperature = new Temperature(TemperatureType.Celsius, 60), MassVaporQuality = 0, Enthalpy = new LatentHeat(LatentHeatType.KJ_KG, 100) });
            fluid.BulkProperties.Add(new CustomBulkFluidProperty { Temperature = new Temperature(TemperatureType.Celsius, 100), MassVaporQuality = 1, Enthalpy = new LatentHeat(LatentHeatType.KJ_KG, 400) });

            Assert.Equal(HeatReleaseKind.ConstantAverage, fluid.GetHeatReleaseType());
            // Quality goes from 0 at 60 °C to 1 at 100 °C, so at 80 °C it is 0.5.
            Assert.Equal(0.5, fluid.GetVaporQuality(new Temperature(TemperatureType.Celsius, 80)).Convert(VaporFractionType.Mass, fluid), 6);
            // The latent heat is the bulk enthalpy span, 400 - 100 = 300 kJ/kg.
            Assert.Equal(300, fluid.GetLatentHeat(new Temperature(TemperatureType.Celsius, 80)).Convert(LatentHeatType.KJ_KG), 6);

            // At quality 0.5 the density is the homogeneous mixture of the liquid and vapour values.
            ValueSet<Density> density = fluid.GetDensity(new Temperature(TemperatureType.Celsius, 60), new VaporFraction(VaporFractionType.Mass, 0.5));
            Assert.Equal(FluidPhase.TwoPhase, density.Phase);
            // 1 / (0.5 / 5 + 0.5 / 870) = 1 / 0.100575 ≈ 9.94 kg/m³, close to the vapour value.
            Assert.Equal(1 / (0.5 / 5 + 0.5 / 870), density.Tertiary.Convert(DensityType.KG_MT3), 6);
        }
    }
}
