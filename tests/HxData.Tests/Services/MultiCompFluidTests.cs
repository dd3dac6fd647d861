using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fluids;
using HxRemoting.Input;
using IxdeTec.HxMultiCompFluidService;
using Measurements;
using Xunit;

namespace HxData.Tests.Services
{
    [Collection("services")]
    public class MultiCompFluidTests
    {
        private static MultiCompFluidClient Client()
        {
            // The non-secure binding is used, matching the plain-http address of the test servers.
            return new MultiCompFluidClient(BindingFactory.CreateBinding(false), ServersFixture.Address("MultiCompFluid.svc"));
        }

        // As the fluid dialog builds it: kPa(a), degrees Celsius, mole fractions.
        private static MultiComponent Mixture(double minTemp, double maxTemp)
        {
            // Mole fractions 0.4 and 0.6 sum to 1. Both temperature limits are set per test.
            return new MultiComponent
            {
                OperPressure = 300d, MinTemp = minTemp, MaxTemp = maxTemp, IsMolar = true, IsSinglePhase = false,
                PackageNameLiq = "Ideal", PackageNameVap = "Ideal",
                Components = new List<Component> { new Component { FluidName = "n-Hexane", Composition = 0.4f }, new Component { FluidName = "n-Heptane", Composition = 0.6f } }
            };
        }

        [Fact]
        public void FluidNamesArriveThroughTheCompletedEvent()
        {
            string[] names = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            using (MultiCompFluidClient client = Client())
            {
                client.GetFluidNamesCompleted += (sender, e) => { names = e.Result; done.Set(); };
                // The client itself is passed as the user state.
                client.GetFluidNamesAsync(client);
                Assert.True(done.WaitOne(30000));
            }
            Assert.Contains("Propane", names);
        }

        private static Temperature C(double t)
        {
            return new Temperature(TemperatureType.Celsius, t);
        }

        // n-Hexane 0.4 / n-heptane 0.6 mol at 300 kPa(a), 20 to 220 °C, made into the fluid as the
        // fluid dialog makes it. The figures by hand from Data/fluids.xml: MW 0.4·86.177 + 0.6·100.204
        // = 94.593; mass fractions 0.3644 / 0.6356; Wilson K-values give the bubble point 124.90 °C and
        // the dew point 130.68 °C.
        [Fact]
        public void CreateRawFluidComputesTheMixtureFromItsComponents()
        {
            MultiComponent mixture = Mixture(20d, 220d);
            MultiComponentResultRaw result;
            using (MultiCompFluidClient client = Client())
                result = client.EndCreateRawFluid(client.BeginCreateRawFluid(mixture, null, null));

            Assert.Equal(MultiComponentResultRaw.NoError, result.ErrorNumber);
            // The precision digits allow for rounding in the component data: 3 places for MW, 2
            // for the temperatures.
            Assert.Equal(94.5932, result.MolecularWeight, 3);
            Assert.Equal(124.90, result.BubTemp, 2);
            Assert.Equal(130.68, result.DewTemp, 2);
            Assert.Equal(new[] { "n-Hexane", "n-Heptane" }, result.Components.Select(c => c.FluidName));
            // The first bulk row is at 20 °C, below the bubble point, so it is all liquid. The
            // last row is at 220 °C, above the dew point, so it is all vapour.
            Assert.Equal(0d, result.BulkProperties.First().VaporQuality, 3);
            Assert.Equal(1d, result.BulkProperties.Last().VaporQuality, 3);

            MultiCompFluidRaw fluid = MultiCompFluidRaw.CreateFluid(result, "Mix", new Pressure(PressureType.KilopascalsAbsolute, 300), C(20), C(220),
                mixture.Components, 1, true, "Ideal", "Ideal", false, CeFluidGroup.NonDangerousMedia);
            Assert.True(fluid.IsTwoPhase);
            Assert.Equal(124.90, fluid.GetDewTemperature().Convert(TemperatureType.Celsius), 2);
            Assert.Equal(130.68, fluid.GetBubTemperature().Convert(TemperatureType.Celsius), 2);
            // 120 °C lies below 124.90 °C, so the fluid is all liquid; 140 °C lies above 130.68
            // °C, so it is all vapour.
            Assert.Equal(0d, fluid.GetVaporQuality(C(120)).Convert(VaporFractionType.Molar, fluid), 6);
            Assert.Equal(1d, fluid.GetVaporQuality(C(140)).Convert(VaporFractionType.Molar, fluid), 6);
            // (0.4·335·86.177 + 0.6·317·100.204) kJ/kmol / 94.593 = 30606.5 / 94.593 = 323.56 kJ/kg.
            Assert.Equal(323.56, fluid.GetLatentHeat(C(127)).Convert(LatentHeatType.KJ_KG), 2);
            // Liquid at 20 °C: 1 / (0.3644 / 655 + 0.6356 / 680) = 670.67 kg/m3, exp(0.4·ln 0.297 + 0.6·ln 0.387) = 0.3481 cP.
            Assert.Equal(670.67, fluid.GetDensity(C(20), fluid.GetVaporQuality(C(20))).Primary.Convert(DensityType.KG_MT3), 2);
            Assert.Equal(0.3481, fluid.GetViscosity(C(20), fluid.GetVaporQuality(C(20))).Primary.Convert(ViscosityType.CPS), 4);
            // Vapour at 220 °C: 300·94.593 / (8.3145·493.15) = 6.921 kg/m3, 0.4·0.0062 + 0.6·0.0059 = 0.00602 cP.
            Assert.Equal(6.921, fluid.GetDensity(C(220), fluid.GetVaporQuality(C(220))).Secondary.Convert(DensityType.KG_MT3), 3);
            Assert.Equal(0.00602, fluid.GetViscosity(C(220), fluid.GetVaporQuality(C(220))).Secondary.Convert(ViscosityType.CPS), 5);
        }

        // The dialog reads ErrorNumber 4 as "maximum temperature too close to the dew point".
        [Fact]
        public void CreateRawFluidBelowTheDewPointGivesError4()
        {
            MultiComponentResultRaw result;
            using (MultiCompFluidClient client = Client())
                result = client.CreateRawFluid(Mixture(20d, 130d));
            Assert.Equal(MultiComponentResultRaw.MaxTempLessDewTemp, result.ErrorNumber);
            // The dew point is still reported with the error, here above 125 °C.
            Assert.True(result.DewTemp > 130d - 5d);
        }
    }
}
