namespace HxDBSync.HxDataSyncService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>A sync request: the client's table checksums, schema version and the compression it reads.</summary>
    [DataContract(Name = "GetTableDataInput", Namespace = "http://schemas.datacontract.org/2004/07/ConductorDataSync")]
    public partial class GetTableDataInput
    {
        [DataMember] public Version AppVersion { get; set; }
        [DataMember] public Dictionary<string, string> CheckSumTable { get; set; }
        [DataMember] public int CompressionLevel { get; set; }
        [DataMember] public Guid ProgressGuid { get; set; }
        [DataMember] public int SchemaVersion { get; set; }
        [DataMember] public string Username { get; set; }
        [DataMember] public ZipType ZipType { get; set; }
    }

    /// <summary>One table of a sync answer: its name, checksum and compressed, serialized DataTable.</summary>
    [DataContract(Name = "GetTableDataOutput", Namespace = "http://schemas.datacontract.org/2004/07/ConductorDataSync")]
    public partial class GetTableDataOutput
    {
        [DataMember] public string TableName { get; set; }
        [DataMember] public string Checksum { get; set; }
        [DataMember] public byte[] Bytes { get; set; }
    }

    /// <summary>A sync answer: the tables whose data differs from the client's checksums.</summary>
    [DataContract(Name = "OutputResult", Namespace = "http://schemas.datacontract.org/2004/07/ConductorDataSync")]
    public partial class OutputResult
    {
        [DataMember] public GetTableDataOutput[] TableData { get; set; }
    }
}
