namespace SEQ_GUI.HxFbDataService
{
    // The sequencing tool's client of the model-data service: the operation the tool calls.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "HxFbDataService.IHxFbData")]
    public interface IHxFbData
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxFbData/GetDefaults", ReplyAction = "http://tempuri.org/IHxFbData/GetDefaultsResponse")]
        string GetDefaults(string modelName);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HxFbDataClient : System.ServiceModel.ClientBase<IHxFbData>, IHxFbData
    {
        public HxFbDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string GetDefaults(string modelName)
        {
            return base.Channel.GetDefaults(modelName);
        }
    }
}
