// Stand-in servers: hosts every service class marked [StandIn] with the program's own binding
// (binary-encoded messages over HTTP) under one base address, and the e-mail web service beside them.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace HxServices
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StandInAttribute : Attribute
    {
        public StandInAttribute(Type contract, string path)
        {
            Contract = contract;
            Path = path;
        }

        public Type Contract { get; private set; }
        public string Path { get; private set; }
    }

    public sealed class StandInServers : IDisposable
    {
        public const string DefaultBaseAddress = "http://127.0.0.1:8731";

        private readonly List<ServiceHost> hosts = new List<ServiceHost>();
        private EmailService email;

        public static StandInServers Start(string baseAddress, string dataFolder)
        {
            StandInServers servers = new StandInServers();
            // The program's own binding, held to the host named in the address (127.0.0.1).
            CustomBinding binding = (CustomBinding)WcfBindingFactory.CreateHttpBinding(false);
            binding.Elements.Find<HttpTransportBindingElement>().HostNameComparisonMode = HostNameComparisonMode.Exact;
            try
            {
                foreach (Type type in typeof(StandInServers).Assembly.GetTypes())
                {
                    foreach (StandInAttribute standIn in type.GetCustomAttributes(typeof(StandInAttribute), false))
                    {
                        ServiceHost host = new ServiceHost(Activator.CreateInstance(type, dataFolder));
                        host.AddServiceEndpoint(standIn.Contract, binding, baseAddress + "/" + standIn.Path);
                        host.Open();
                        servers.hosts.Add(host);
                    }
                }
                servers.email = new EmailService(baseAddress + "/EmailService.asmx", Path.Combine(dataFolder, "Mail"));
            }
            catch
            {
                servers.Dispose();
                throw;
            }
            return servers;
        }

        public void Dispose()
        {
            if (email != null)
                email.Dispose();
            foreach (ServiceHost host in hosts)
            {
                try { host.Close(); }
                catch (CommunicationException) { host.Abort(); }
            }
            hosts.Clear();
        }
    }
}
