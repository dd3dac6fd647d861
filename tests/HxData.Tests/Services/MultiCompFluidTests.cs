using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fluids;
using HxRemoting.Input;
using IxdeTec.HxMultiCompFluidService;
using Xunit;

namespace HxData.Tests.Services
{
    [Collection("services")]
    public class MultiCompFluidTests
    {
        private static MultiCompFluidClient Client()
        {
            return new MultiCompFluidClient(BindingFactory.CreateBinding(false), ServersFixture.Address("MultiCompFluid.svc"));
        }

        // As the fluid dialog builds it: kPa(a), degrees Celsius, mole fractions.
        private static MultiComponent Mixture(double minTemp, double maxTemp)
        {
            return new MultiComponent
            {
                OperPressure = 1000d, MinTemp = minTemp, MaxTemp = maxTemp, IsMolar = true, IsSinglePhase = false,
                PackageNameLiq = "Ideal", PackageNameVap = "Ideal",
                Components = new List<Component> { new Component { FluidName = "Propane", Composition = 0.5f }, new Component { FluidName = "n-Butane", Composition = 0.5f } }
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
                client.GetFluidNamesAsync(client);
                Assert.True(done.WaitOne(30000));
            }
            Assert.Contains("Propane", names);
        }

        [Fact]
        public void CreateRawFluidComputesTheMixtureFromItsComponents()
        {
            MultiComponentResultRaw result;
            using (MultiCompFluidClient client = Client())
                result = client.EndCreateRawFluid(client.BeginCreateRawFluid(Mixture(-20d, 120d), null, null));

            Assert.Equal(MultiComponentResultRaw.NoError, result.ErrorNumber);
            Assert.Equal(0.5 * 44.097 + 0.5 * 58.123, result.MolecularWeight, 3);
            Assert.InRange(result.BubTemp, 30d, result.DewTemp);
            Assert.InRange(result.DewTemp, result.BubTemp, 80d);
            Assert.Equal(new[] { "Propane", "n-Butane" }, result.Components.Select(c => c.FluidName));
            Assert.True(result.LiquidProperties.Last().Temperature <= result.BulkProperties.First().Temperature + 1e-9);
            Assert.Equal(0d, result.BulkProperties.First().VaporQuality, 3);
            Assert.Equal(1d, result.BulkProperties.Last().VaporQuality, 3);
            Assert.True(result.VaporProperties.Last().Density < result.LiquidProperties.First().Density);
        }

        // The dialog reads ErrorNumber 4 as "maximum temperature too close to the dew point".
        [Fact]
        public void CreateRawFluidBelowTheDewPointGivesError4()
        {
            MultiComponentResultRaw result;
            using (MultiCompFluidClient client = Client())
                result = client.CreateRawFluid(Mixture(-20d, 55d));
            Assert.Equal(MultiComponentResultRaw.MaxTempLessDewTemp, result.ErrorNumber);
            Assert.True(result.DewTemp > 55d - 5d);
        }
    }
}
