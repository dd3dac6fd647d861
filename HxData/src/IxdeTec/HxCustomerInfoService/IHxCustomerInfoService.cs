namespace IxdeTec.HxCustomerInfoService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "HxCustomerInfoService.IHxCustomerInfoService")]
    public interface IHxCustomerInfoService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IHxCustomerInfoService/GetCustomerInfo", ReplyAction = "http://tempuri.org/IHxCustomerInfoService/GetCustomerInfoResponse")]
        global::HxRemoting.Input.v2.Customer GetCustomerInfo(string referenceNumber);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IHxCustomerInfoService/GetCustomerInfo", ReplyAction = "http://tempuri.org/IHxCustomerInfoService/GetCustomerInfoResponse")]
        System.IAsyncResult BeginGetCustomerInfo(string referenceNumber, System.AsyncCallback callback, object asyncState);

        global::HxRemoting.Input.v2.Customer EndGetCustomerInfo(System.IAsyncResult result);
    }
}
