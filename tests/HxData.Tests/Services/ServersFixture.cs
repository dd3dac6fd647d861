using System;
using System.IO;
using System.ServiceModel;
using HxServices;
using Xunit;

namespace HxData.Tests.Services
{
    // Hosts the stand-in servers in-process, on a port of their own, for the service tests.
    public sealed class ServersFixture : IDisposable
    {
        public const string BaseAddress = "http://127.0.0.1:8741";

        public ServersFixture()
        {
            DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            Servers = StandInServers.Start(BaseAddress, DataFolder);
        }

        public string DataFolder { get; private set; }
        public StandInServers Servers { get; private set; }

        public static EndpointAddress Address(string service)
        {
            return new EndpointAddress(BaseAddress + "/" + service);
        }

        public void Dispose()
        {
            Servers.Dispose();
        }
    }

    [CollectionDefinition("services")]
    public sealed class ServersCollection : ICollectionFixture<ServersFixture>
    {
    }
}
