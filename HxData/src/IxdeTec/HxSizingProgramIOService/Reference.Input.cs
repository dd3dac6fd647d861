namespace IxdeTec.HxSizingProgramIOService
{
    // Saving and recalling inputs: this piece of the sizing-program I/O contract and client.
    public partial interface IHxSizingProgramIO
    {
        /// <summary>
        /// The service matches each message by its Action and ReplyAction strings, not by method
        /// name. A method can be renamed here only if these strings stay as they are.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/SaveInput", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/SaveInputResponse")]
        global::HxRemoting.Input.InputInfo SaveInput(global::HxRemoting.Input.InputInfo inputInfo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/GetInput", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/GetInputResponse")]
        global::HxRemoting.Input.InputInfo GetInput(int runNumber, string userName, int version);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/GetCD2PlatecoilInput", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/GetCD2PlatecoilInputResponse")]
        global::HxRemoting.Input.PlatecoilInput GetCD2PlatecoilInput(int runNumber, string userName);
    }

    public partial class HxSizingProgramIOClient
    {
        /// <summary>
        /// Each call blocks on the shared ClientBase channel until the reply arrives or the
        /// binding's timeout passes.
        /// </summary>
        public global::HxRemoting.Input.InputInfo SaveInput(global::HxRemoting.Input.InputInfo inputInfo)
        {
            return base.Channel.SaveInput(inputInfo);
        }

        public global::HxRemoting.Input.InputInfo GetInput(int runNumber, string userName, int version)
        {
            return base.Channel.GetInput(runNumber, userName, version);
        }

        public global::HxRemoting.Input.PlatecoilInput GetCD2PlatecoilInput(int runNumber, string userName)
        {
            return base.Channel.GetCD2PlatecoilInput(runNumber, userName);
        }
    }
}
