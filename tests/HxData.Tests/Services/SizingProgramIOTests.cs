using System;
using System.ServiceModel;
using HxRemoting.Input;
using IxdeTec.HxSizingProgramIOService;
using Xunit;

namespace HxData.Tests.Services
{
    [Collection("services")]
    public class SizingProgramIOTests
    {
        [Fact]
        public void CheckConnectionReachesTheServer()
        {
            using (HxSizingProgramIOClient client = new HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(false), ServersFixture.Address("HxSizingProgramIOService.svc")))
                Assert.True(client.CheckConnection());
        }

        private static HxSizingProgramIOClient Client()
        {
            return new HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(false), ServersFixture.Address("HxSizingProgramIOService.svc"));
        }

        // As the input windows save: run number 0 for a new run, the reply's run number and id kept.
        [Fact]
        public void SavedInputIsRecalledByItsRunNumber()
        {
            using (HxSizingProgramIOClient client = Client())
            {
                // A new InputInfo carries run number 0, so the server assigns a new run number and
                // input id.
                InputInfo saved = client.SaveInput(new InputInfo { inputType = 1, UserName = "ann", AppVersion = new Version(2, 7), Input = new HxRemoting.Input.v2.Input { RunType = Common.RunType.Rating } });
                Assert.True(saved.RunNumber > 0);
                Assert.True(saved.InputId > 0);
                Assert.True(client.CheckValidDrawingAutomationRunNumber(saved.RunNumber));

                InputInfo recalled = client.GetInput(saved.RunNumber, "ann", 0);
                Assert.Equal(saved.InputId, recalled.InputId);
                Assert.Equal(1, recalled.inputType);
                Assert.Equal(new Version(2, 7), recalled.AppVersion);
                Assert.NotNull(recalled.Input);

                // Saving a recalled input keeps its run number and id instead of creating a new
                // run.
                InputInfo resaved = client.SaveInput(recalled);
                Assert.Equal(saved.RunNumber, resaved.RunNumber);
                Assert.Equal(saved.InputId, resaved.InputId);
            }
        }

        // As the results window saves a candidate under its run number and the main window recalls it.
        [Fact]
        public void SavedOutputIsRecalledByItsRunNumber()
        {
            using (HxSizingProgramIOClient client = Client())
            {
                Guid id = Guid.NewGuid();
                var output = new HxRemoting.Output.v2.Output { Id = id, Name = "PX-40",
                    Messages = new System.Collections.Generic.List<HxRemoting.Output.v2.OutputMessage> { new HxRemoting.Output.v2.OutputMessage { Text = "fouling high" } } };
                // 4711 is only a key; 4712, the next number, has nothing saved under it.
                Assert.True(client.SaveOutput(4711, output));

                HxRemoting.Output.v2.Output recalled = client.GetOutput(4711);
                Assert.Equal(id, recalled.Id);
                Assert.Equal("PX-40", recalled.Name);
                Assert.Equal("fouling high", Assert.Single(recalled.Messages).Text);
                Assert.Null(client.GetOutput(4712));
            }
        }

        [Fact]
        public void UnknownRunNumberHasNoInput()
        {
            using (HxSizingProgramIOClient client = Client())
            {
                // An unknown run number gives null rather than an exception.
                Assert.Null(client.GetInput(987654, "ann", 0));
                Assert.False(client.CheckValidDrawingAutomationRunNumber(987654));
            }
        }

        // The connection monitors fall back to the other endpoint on an exception, not on false.
        [Fact]
        public void CheckConnectionWithNoServerThrows()
        {
            // FreePort gives a port that nothing listens on, so the call cannot connect.
            using (HxSizingProgramIOClient client = new HxSizingProgramIOClient(BindingFactory.CreateBinding(false), new EndpointAddress("http://127.0.0.1:" + ServersFixture.FreePort() + "/HxSizingProgramIOService.svc")))
            {
                Assert.ThrowsAny<CommunicationException>(() => client.CheckConnection());
                // Abort closes the faulted client, so Dispose at the end of the using block does
                // not throw.
                client.Abort();
            }
        }
    }
}
