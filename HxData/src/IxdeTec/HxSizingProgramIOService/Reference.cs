namespace IxdeTec.HxSizingProgramIOService
{
    // The program's client of the sizing-program I/O service: the operations the program calls.
    // Saving and recalling inputs (Reference.Input.cs) and outputs (Reference.Output.cs) are the
    // other pieces of this contract and client.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "HxSizingProgramIOService.IHxSizingProgramIO")]
    public partial interface IHxSizingProgramIO
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/CheckConnection", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/CheckConnectionResponse")]
        bool CheckConnection();

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/CheckUser", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/CheckUserResponse")]
        bool CheckUser(string userName);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/ValidUser", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/ValidUserResponse")]
        bool ValidUser(string userName, string password);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSizingProgramIO/CheckValidDrawingAutomationRunNumber", ReplyAction = "http://tempuri.org/IHxSizingProgramIO/CheckValidDrawingAutomationRunNumberResponse")]
        bool CheckValidDrawingAutomationRunNumber(int runNumber);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class HxSizingProgramIOClient : System.ServiceModel.ClientBase<IHxSizingProgramIO>, IHxSizingProgramIO
    {
        public HxSizingProgramIOClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public bool CheckConnection()
        {
            return base.Channel.CheckConnection();
        }

        public bool CheckUser(string userName)
        {
            return base.Channel.CheckUser(userName);
        }

        public bool ValidUser(string userName, string password)
        {
            return base.Channel.ValidUser(userName, password);
        }

        public bool CheckValidDrawingAutomationRunNumber(int runNumber)
        {
            return base.Channel.CheckValidDrawingAutomationRunNumber(runNumber);
        }
    }
}
