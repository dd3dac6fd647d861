using System.Linq;
using HxRemoting.Output;
using SEQ_GUI.HxSequencingService;
using Xunit;

namespace HxData.Tests.Services
{
    [Collection("services")]
    public class SequencingTests
    {
        private static HxSequencingClient Client()
        {
            return new HxSequencingClient(WcfBindingFactory.CreateHttpBinding(false), ServersFixture.Address("HxSequencingService.svc"));
        }

        // Program 1 may hold several outputs for a run, which the sequencing window offers to pick from.
        [Fact]
        public void GetCdISequencingOutputReturnsEveryOutputOfTheRun()
        {
            using (HxSequencingClient client = Client())
            {
                OutputSequencing[] outputs = client.GetCdISequencingOutput(1001);
                Assert.Equal(new[] { "FB20-S", "FB20-D" }, outputs.Select(o => o.MODEL_NAME));
                Assert.Equal(8, outputs[0].NZZL_FLOWS.Length);
            }
        }

        // The windows show "not found" for a null output of programs 2 and 3.
        [Fact]
        public void GetCdIISequencingOutputOfAnotherProgramsRunIsNull()
        {
            using (HxSequencingClient client = Client())
            {
                Assert.Equal("FB35-S", client.GetCdIISequencingOutput(2001).MODEL_NAME);
                Assert.Null(client.GetCdIISequencingOutput(3001));
            }
        }
    }
}
