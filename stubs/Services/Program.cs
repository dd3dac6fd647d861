// Stand-in for the program's servers (sizing-program I/O, customer information, multi-component
// fluids, sequencing, model data and the e-mail web service): one program that hosts them all on
// 127.0.0.1 until it is stopped.
//   mono stubs/Services/bin/Debug/net48/HxServices.exe [base address] [data folder]
using System;
using System.IO;
using System.Threading;

namespace HxServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string baseAddress = args.Length > 0 ? args[0] : StandInServers.DefaultBaseAddress;
            string dataFolder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            using (StandInServers servers = StandInServers.Start(baseAddress, dataFolder))
            {
                Console.WriteLine("Stand-in servers listening at {0} (data: {1})", baseAddress, dataFolder);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
