using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Fluids;
using HxRemoting.Input;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class MultiCompFluidRawTests
    {
        private static RawProperty Row(double t, double density, double viscosity)
        {
            return new RawProperty { Temperature = t, Density = density, Viscosity = viscosity, SpecificHeat = 2, ThermalConductivity = 0.1 };
        }

        /// <summary>
        /// xA and yA are component A's mole fractions in the liquid and vapour; B takes the rest.
        /// </summary>
        private static BulkRawProperty Bulk(double t, double molarQuality, double liquidDensity, double vaporDensity, double xA, double yA)
        {
            return new BulkRawProperty
            {
                Temperature = t, VaporQuality = molarQuality, MixLiqDensity = liquidDensity, MixVapDensity = vaporDensity,
                ComponentComposition = new List<ComponentComposition>
                {
                    new ComponentComposition { ComponentName = "A", LiquidComposition = xA, VaporComposition = yA },
                    new ComponentComposition { ComponentName = "B", LiquidComposition = 1 - xA, VaporComposition = 1 - yA }
                }
            };
        }

        // The server's raw answer for a two-component mixture boiling from 20 to 60 °C (it names the
        // bubble point the lower edge).
        private static MultiComponentResultRaw Result()
        {
            return new MultiComponentResultRaw
            {
                BubTemp = 20, DewTemp = 60, MinVaporQuality = 0, MaxVaporQuality = 1, NumComponent = 2, MolecularWeight = 50,
                Components = new List<ComponentResult> { new ComponentResult { FluidName = "A", MolecularWeight = 20 }, new ComponentResult { FluidName = "B", MolecularWeight = 80 } },
                LiquidProperties = new List<RawProperty> { Row(0, 800, 0.003), Row(10, 790, 0.002), Row(20, 780, 0.001) },
                BulkProperties = new List<BulkRawProperty> { Bulk(20, 0, 780, 10, 0.5, 0.9), Bulk(40, 0.5, 770, 12, 0.2, 0.8), Bulk(60, 1, 760, 14, 0.1, 0.5) },
                VaporProperties = new List<RawProperty> { Row(60, 14, 1e-5), Row(70, 13, 1.1e-5), Row(80, 12, 1.2e-5) }
            };
        }

        private static MultiCompFluidRaw Create(MultiComponentResultRaw result)
        {
            List<Component> components = new List<Component> { new Component { FluidName = "A", Composition = 0.5f }, new Component { FluidName = "B", Composition = 0.5f } };
            return MultiCompFluidRaw.CreateFluid(result, "Mix", new Pressure(PressureType.KilopascalsAbsolute, 500), new Temperature(TemperatureType.Celsius, 0),
                new Temperature(TemperatureType.Celsius, 80), components, 100, true, "Ideal", "Ideal", false, CeFluidGroup.NonDangerousMedia);
        }

        private static Temperature C(double t)
        {
            return new Temperature(TemperatureType.Celsius, t);
        }

        [Fact]
        public void RawMixtureGivesItsBandQualitiesAndPhaseProperties()
        {
            MultiCompFluidRaw fluid = Create(Result());

            Assert.True(fluid.IsTwoPhase);
            Assert.True(fluid.IsMultiCompFluid);
            // GetDewTemperature gives the result's BubTemp (20 °C) and GetBubTemperature its
            // DewTemp (60 °C).
            Assert.Equal(20, fluid.GetDewTemperature().Convert(TemperatureType.Celsius), 6);
            Assert.Equal(60, fluid.GetBubTemperature().Convert(TemperatureType.Celsius), 6);
            // Molar quality from the bulk rows, and back.
            Assert.Equal(0.25, fluid.GetVaporQuality(C(30)).Convert(VaporFractionType.Molar, fluid), 6);
            Assert.Equal(40, fluid.GetTemperature(new VaporFraction(VaporFractionType.Molar, 0.5)).Convert(TemperatureType.Celsius), 6);
            // Mass quality from the phase compositions: 0.5·32 / (0.5·32 + 0.5·68) = 0.32.
            VaporFraction half = new VaporFraction(VaporFractionType.Molar, 0.5);
            // At 40 °C, vapour y = 0.8 gives 0.8·20 + 0.2·80 = 32, and liquid x = 0.2 gives 0.2·20
            // + 0.8·80 = 68.
            Assert.Equal(0.32, half.Convert(VaporFractionType.Mass, fluid), 6);
            // The conversion runs both ways: mass 0.32 goes back to molar 0.5.
            Assert.Equal(0.5, new VaporFraction(VaporFractionType.Mass, 0.32).Convert(VaporFractionType.Molar, fluid), 6);

            // Below the band: the liquid table; above it: the vapour table; viscosity in cP.
            ValueSet<Density> liquid = fluid.GetDensity(C(10), fluid.GetVaporQuality(C(10)));
            Assert.Equal(FluidPhase.Liquid, liquid.Phase);
            // 10 °C is itself a liquid row, so its value is the row's own.
            Assert.Equal(790, liquid.Primary.Convert(DensityType.KG_MT3), 6);
            // The table viscosity 0.002 reads as 2 cP, so raw viscosities are in Pa·s.
            Assert.Equal(2, fluid.GetViscosity(C(10), fluid.GetVaporQuality(C(10))).Primary.Convert(ViscosityType.CPS), 6);
            // 70 °C is above the band; Secondary gives the vapour row's 13 kg/m³.
            Assert.Equal(13, fluid.GetDensity(C(70), fluid.GetVaporQuality(C(70))).Secondary.Convert(DensityType.KG_MT3), 6);
            // Inside it: the liquid and vapour parts of the bulk rows, mixed at the mass quality.
            ValueSet<Density> mixed = fluid.GetDensity(C(40), half);
            Assert.Equal(770, mixed.Primary.Convert(DensityType.KG_MT3), 6);
            Assert.Equal(12, mixed.Secondary.Convert(DensityType.KG_MT3), 6);
            // 1 / (0.32 / 12 + 0.68 / 770) ≈ 36.3 kg/m³.
            Assert.Equal(1 / (0.32 / 12 + 0.68 / 770), mixed.Tertiary.Convert(DensityType.KG_MT3), 6);
        }

        [Fact]
        public void RawMixtureFileCarriesTheTablesBack()
        {
            // The fluid form's save and open: the file holds the raw answer, and the fluid made from
            // it again has the same properties.
            IMultiCompFluid fluid = Create(Result());
            MultiComponentFluid2 saved = fluid.GetSerializableFluid();
            // The serializable fluid carries only the raw answer; the processed result is left
            // null.
            Assert.Null(saved.MultiComponentResult);
            XmlSerializer serializer = new XmlSerializer(typeof(MultiComponentFluid2));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, saved);
            MultiComponentFluid2 read = (MultiComponentFluid2)serializer.Deserialize(new StringReader(writer.ToString()));

            // The fluid is rebuilt from the raw answer read back, under the same conditions as the
            // original.
            MultiCompFluidRaw opened = Create(read.MultiComponentResultRaw);
            Assert.Equal(3, opened.BulkProperties.Count);
            Assert.Equal(790, opened.GetDensity(C(10), opened.GetVaporQuality(C(10))).Primary.Convert(DensityType.KG_MT3), 6);
            Assert.Equal(0.32, new VaporFraction(VaporFractionType.Molar, 0.5).Convert(VaporFractionType.Mass, opened), 6);
        }

        [Fact]
        public void SinglePhaseRawMixtureStaysInItsPhase()
        {
            MultiComponentResultRaw result = Result();
            // Without bulk or vapour rows there is no boiling band.
            result.BulkProperties = new List<BulkRawProperty>();
            result.VaporProperties = new List<RawProperty>();
            MultiCompFluidRaw fluid = Create(result);

            Assert.False(fluid.IsTwoPhase);
            Assert.False(fluid.IsVaporPropsValid);
            // Quality stays 0 throughout the liquid range.
            Assert.Equal(0, fluid.GetVaporQuality(C(15)).Value);
            // 15 °C is halfway between the 790 and 780 rows, giving 785.
            Assert.Equal(785, fluid.GetDensity(C(15), fluid.GetVaporQuality(C(15))).Primary.Convert(DensityType.KG_MT3), 6);
        }
    }
}
