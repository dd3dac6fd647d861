using System.ServiceModel;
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

        // The connection monitors fall back to the other endpoint on an exception, not on false.
        [Fact]
        public void CheckConnectionWithNoServerThrows()
        {
            using (HxSizingProgramIOClient client = new HxSizingProgramIOClient(BindingFactory.CreateBinding(false), new EndpointAddress("http://127.0.0.1:8749/HxSizingProgramIOService.svc")))
            {
                Assert.ThrowsAny<CommunicationException>(() => client.CheckConnection());
                client.Abort();
            }
        }
    }
}
