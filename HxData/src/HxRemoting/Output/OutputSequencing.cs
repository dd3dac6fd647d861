using System.Runtime.Serialization;

namespace HxRemoting.Output
{
    /// <summary>
    /// The plate sequencing of one unit as the sequencing service stores and returns it: the model,
    /// the channels, passes and gaskets of the hot and cold sides, and the flow of each of the eight
    /// nozzle positions (position n at index n - 1).
    /// </summary>
    [DataContract]
    public class OutputSequencing
    {
        public OutputSequencing()
        {
            NZZL_FLOWS = new int[8];
        }

        [DataMember] public string MODEL_NAME { get; set; }
        [DataMember] public string DESCRIPTION { get; set; }
        [DataMember] public int? COLD_SIDE_STARTS { get; set; }
        [DataMember] public int HOT_CHNL_1 { get; set; }
        [DataMember] public int HOT_CHNL_2 { get; set; }
        [DataMember] public int HOT_PASS_1 { get; set; }
        [DataMember] public int HOT_PASS_2 { get; set; }
        [DataMember] public string HOT_CHNL_NAME_1 { get; set; }
        [DataMember] public string HOT_CHNL_NAME_2 { get; set; }
        [DataMember] public string HOT_GASKET { get; set; }
        [DataMember] public int CLD_CHNL_1 { get; set; }
        [DataMember] public int CLD_CHNL_2 { get; set; }
        [DataMember] public int CLD_PASS_1 { get; set; }
        [DataMember] public int CLD_PASS_2 { get; set; }
        [DataMember] public string CLD_CHNL_NAME_1 { get; set; }
        [DataMember] public string CLD_CHNL_NAME_2 { get; set; }
        [DataMember] public string COLD_GASKET { get; set; }
        [DataMember] public int[] NZZL_FLOWS { get; set; }
    }
}
