// Stand-in for the table sync server (IHxSyncronize) and its progress service (IHxProgress) that
// DatabaseSync/DataSync refresh the local parts database from. It serves, for real, the tables of
// its own SQLite database: each table as a DataTable, binary-serialized and GZip- or BZip2-compressed
// as the request asks, with an MD5 checksum; a table whose checksum the client already holds is sent
// empty. Usage: SyncServer <database file> [port] ; listens on 127.0.0.1 only.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;

namespace SyncServer
{
    [DataContract(Name = "ZipType", Namespace = Contract.Data)]
    public enum ZipType { [EnumMember] BZIP = 0, [EnumMember] GZIP = 1 }

    [DataContract(Name = "GetTableDataInput", Namespace = Contract.Data)]
    public class GetTableDataInput
    {
        [DataMember] public Version AppVersion { get; set; }
        [DataMember] public Dictionary<string, string> CheckSumTable { get; set; }
        [DataMember] public int CompressionLevel { get; set; }
        [DataMember] public Guid ProgressGuid { get; set; }
        [DataMember] public int SchemaVersion { get; set; }
        [DataMember] public string Username { get; set; }
        [DataMember] public ZipType ZipType { get; set; }
    }

    [DataContract(Name = "GetTableDataOutput", Namespace = Contract.Data)]
    public class GetTableDataOutput
    {
        [DataMember] public string TableName { get; set; }
        [DataMember] public string Checksum { get; set; }
        [DataMember] public byte[] Bytes { get; set; }
    }

    [DataContract(Name = "OutputResult", Namespace = Contract.Data)]
    public class OutputResult
    {
        [DataMember] public GetTableDataOutput[] TableData { get; set; }
    }

    public static class Contract
    {
        public const string Data = "http://schemas.datacontract.org/2004/07/ConductorDataSync";
    }

    [ServiceContract(Name = "IHxSyncronize", Namespace = "http://tempuri.org/")]
    public interface IHxSyncronize
    {
        [OperationContract] OutputResult GetTableData(GetTableDataInput input);
        [OperationContract] string CreateGuid();
    }

    [ServiceContract(Name = "IHxProgress", Namespace = "http://tempuri.org/")]
    public interface IHxProgress
    {
        [OperationContract] int GetProgress(Guid guid);
        [OperationContract(IsOneWay = true)] void SetProgress(Guid guid, int progress);
        [OperationContract(IsOneWay = true)] void RemoveProgress(Guid guid);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SyncService : IHxSyncronize, IHxProgress
    {
        private readonly string connectionString;
        private readonly ConcurrentDictionary<Guid, int> progress = new ConcurrentDictionary<Guid, int>();

        public SyncService(string databaseFile)
        {
            connectionString = new SQLiteConnectionStringBuilder { DataSource = databaseFile, FailIfMissing = true }.ToString();
        }

        public string CreateGuid() { return Guid.NewGuid().ToString(); }

        public int GetProgress(Guid guid) { int n; return progress.TryGetValue(guid, out n) ? n : 0; }

        public void SetProgress(Guid guid, int value) { progress[guid] = value; }

        public void RemoveProgress(Guid guid) { int n; progress.TryRemove(guid, out n); }

        public OutputResult GetTableData(GetTableDataInput input)
        {
            var outputs = new List<GetTableDataOutput>();
            var known = input.CheckSumTable ?? new Dictionary<string, string>();
            using (var cn = new SQLiteConnection(connectionString))
            {
                cn.Open();
                var names = new List<string>();
                using (var cmd = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%' ORDER BY name", cn))
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) names.Add(reader.GetString(0));

                int rows = 0;
                foreach (var name in names)
                {
                    var table = new DataTable(name);
                    using (var adapter = new SQLiteDataAdapter("SELECT * FROM [" + name.Replace("]", "]]") + "]", cn))
                        adapter.Fill(table);
                    rows += table.Rows.Count;
                    SetProgress(input.ProgressGuid, rows);

                    byte[] serialized;
                    using (var ms = new MemoryStream())
                    {
                        table.RemotingFormat = SerializationFormat.Binary;
                        new BinaryFormatter().Serialize(ms, table);
                        serialized = ms.ToArray();
                    }
                    string checksum;
                    using (var md5 = MD5.Create())
                        checksum = BitConverter.ToString(md5.ComputeHash(serialized)).Replace("-", "");
                    string held;
                    bool current = known.TryGetValue(name, out held) && held == checksum;
                    outputs.Add(new GetTableDataOutput { TableName = name, Checksum = checksum, Bytes = current ? new byte[0] : Compress(serialized, input.ZipType, input.CompressionLevel) });
                }
            }
            return new OutputResult { TableData = outputs.ToArray() };
        }

        private static byte[] Compress(byte[] data, ZipType zipType, int level)
        {
            using (var ms = new MemoryStream())
            {
                Stream zip = zipType == ZipType.BZIP ? (Stream)new BZip2OutputStream(ms, Math.Max(1, Math.Min(9, level))) : new GZipOutputStream(ms) { IsStreamOwner = false };
                if (zip is GZipOutputStream) ((GZipOutputStream)zip).SetLevel(Math.Max(0, Math.Min(9, level)));
                if (zip is BZip2OutputStream) ((BZip2OutputStream)zip).IsStreamOwner = false;
                zip.Write(data, 0, data.Length);
                zip.Dispose();
                return ms.ToArray();
            }
        }
    }

    public static class Program
    {
        /// <summary>The binding the program's WcfBindingFactory makes: binary messages over HTTP.</summary>
        public static Binding CreateBinding()
        {
            var encoding = new BinaryMessageEncodingBindingElement();
            encoding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            encoding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return new CustomBinding(encoding, new HttpTransportBindingElement { MaxReceivedMessageSize = int.MaxValue });
        }

        public static ServiceHost Start(string databaseFile, int port)
        {
            var host = new ServiceHost(new SyncService(databaseFile));
            host.AddServiceEndpoint(typeof(IHxSyncronize), CreateBinding(), "http://127.0.0.1:" + port + "/HxSyncronize");
            host.AddServiceEndpoint(typeof(IHxProgress), CreateBinding(), "http://127.0.0.1:" + port + "/HxProgress");
            host.Open();
            return host;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SyncServer <database file> [port]");
                return 2;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 22015;
            using (var host = Start(args[0], port))
            {
                Console.WriteLine("sync server on http://127.0.0.1:{0}/HxSyncronize and /HxProgress serving {1}", port, args[0]);
                Console.ReadLine();
            }
            return 0;
        }
    }
}
