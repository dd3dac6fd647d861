namespace IxdeTec.HxSizingProgramIOService
{
    // Saving and recalling outputs: this piece of the sizing-program I/O contract and client.
    public partial interface IHxSizingProgramIO
    {
        /// <summary>
        /// Outputs are keyed by run number alone, while inputs are recalled by run number, user
        /// name and version.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/SaveOutput", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/SaveOutputResponse")]
        bool SaveOutput(int runNumber, global::HxRemoting.Output.v2.Output output);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/GetOutput", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/GetOutputResponse")]
        global::HxRemoting.Output.v2.Output GetOutput(int runNumber);
    }

    public partial class HxSizingProgramIOClient
    {
        /// <summary>
        /// Transport and service faults surface as exceptions, not as a false return.
        /// </summary>
        public bool SaveOutput(int runNumber, global::HxRemoting.Output.v2.Output output)
        {
            return base.Channel.SaveOutput(runNumber, output);
        }

        public global::HxRemoting.Output.v2.Output GetOutput(int runNumber)
        {
            return base.Channel.GetOutput(runNumber);
        }
    }
}
