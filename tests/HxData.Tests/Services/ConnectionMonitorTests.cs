using System;
using System.Threading;
using Xunit;

namespace HxData.Tests.Services
{
    public class ConnectionMonitorTests
    {
        // As MainForm2 starts it (with SetOnlineState as the callback). The service address is
        // built from hidden format strings, so with the placeholder texts it is no URI: the check
        // takes its own fallback (the other endpoint, then false) and keeps the endpoint choice.
        [Fact]
        public void ACheckWhoseAddressCannotBeBuiltReportsOffline()
        {
            bool? answer = null;
            // Not disposed: the monitor's 60 s timer keeps calling back for the rest of the run.
            ManualResetEvent done = new ManualResetEvent(false);
            new ConnectionMonitor(new ActionCallback(connected => { answer = connected; done.Set(); }));
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
            Assert.False(answer);
            Assert.False(MainForm2.UseRegionalEndpoint);
        }
    }
}
