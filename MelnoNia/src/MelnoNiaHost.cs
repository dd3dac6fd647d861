using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;

namespace MelnoNia
{
    /// <summary>
    /// Serves the MelnoNia remoting object at tcp://host:22014/MelnoNia until the process is stopped.
    /// </summary>
    public static class MelnoNiaHost
    {
        public static void Main()
        {
            ChannelServices.RegisterChannel(new TcpChannel(MelnoNia.Port), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(MelnoNia), "MelnoNia", WellKnownObjectMode.SingleCall);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
