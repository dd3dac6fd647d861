using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using HxServices;
using Xunit;

namespace HxData.Tests.Services
{
    // Hosts the stand-in servers in-process, on a free port of their own, for the service tests.
    public sealed class ServersFixture : IDisposable
    {
        /// <summary>
        /// The port is picked once, when the type is first used, so every test class shares one
        /// address.
        /// </summary>
        public static readonly string BaseAddress = "http://127.0.0.1:" + FreePort();

        public ServersFixture()
        {
            // Data under the test output directory holds the server files and the Mail folder.
            DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            // The servers start once for the whole "services" collection, so its tests never run
            // in parallel.
            Servers = StandInServers.Start(BaseAddress, DataFolder);
        }

        public string DataFolder { get; private set; }
        public StandInServers Servers { get; private set; }

        public static EndpointAddress Address(string service)
        {
            return new EndpointAddress(BaseAddress + "/" + service);
        }

        // A port nothing listens on at the moment.
        public static int FreePort()
        {
            // Port 0 makes the system choose an unused port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The listener is stopped so the chosen port is free for the next bind.
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Servers.Dispose();
        }
    }

    /// <summary>
    /// One ServersFixture instance is shared by every class marked [Collection("services")].
    /// </summary>
    [CollectionDefinition("services")]
    public sealed class ServersCollection : ICollectionFixture<ServersFixture>
    {
    }
}
