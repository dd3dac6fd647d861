namespace SEQ_GUI.HxSequencingService
{
    // The sequencing tool's client of the sequencing service: the operations the tool calls.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "HxSequencingService.IHxSequencing")]
    public interface IHxSequencing
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSequencing/GetCdISequencingOutput", ReplyAction = "http://tempuri.org/IHxSequencing/GetCdISequencingOutputResponse")]
        global::HxRemoting.Output.OutputSequencing[] GetCdISequencingOutput(int runNumber);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSequencing/GetCdIISequencingOutput", ReplyAction = "http://tempuri.org/IHxSequencing/GetCdIISequencingOutputResponse")]
        global::HxRemoting.Output.OutputSequencing GetCdIISequencingOutput(int runNumber);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxSequencing/GetCdIIISequencingOutput", ReplyAction = "http://tempuri.org/IHxSequencing/GetCdIIISequencingOutputResponse")]
        global::HxRemoting.Output.OutputSequencing GetCdIIISequencingOutput(int runNumber);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HxSequencingClient : System.ServiceModel.ClientBase<IHxSequencing>, IHxSequencing
    {
        public HxSequencingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public global::HxRemoting.Output.OutputSequencing[] GetCdISequencingOutput(int runNumber)
        {
            return base.Channel.GetCdISequencingOutput(runNumber);
        }

        public global::HxRemoting.Output.OutputSequencing GetCdIISequencingOutput(int runNumber)
        {
            return base.Channel.GetCdIISequencingOutput(runNumber);
        }

        public global::HxRemoting.Output.OutputSequencing GetCdIIISequencingOutput(int runNumber)
        {
            return base.Channel.GetCdIIISequencingOutput(runNumber);
        }
    }
}
