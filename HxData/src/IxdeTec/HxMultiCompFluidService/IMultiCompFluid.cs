namespace IxdeTec.HxMultiCompFluidService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "HxMultiCompFluidService.IMultiCompFluid")]
    public interface IMultiCompFluid
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMultiCompFluid/CheckConnection", ReplyAction = "http://tempuri.org/IMultiCompFluid/CheckConnectionResponse")]
        bool CheckConnection();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMultiCompFluid/CheckConnection", ReplyAction = "http://tempuri.org/IMultiCompFluid/CheckConnectionResponse")]
        System.IAsyncResult BeginCheckConnection(System.AsyncCallback callback, object asyncState);

        bool EndCheckConnection(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMultiCompFluid/CreateFluid", ReplyAction = "http://tempuri.org/IMultiCompFluid/CreateFluidResponse")]
        global::Fluids.MultiComponentResult CreateFluid(global::Fluids.MultiComponent multiComponent);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMultiCompFluid/CreateFluid", ReplyAction = "http://tempuri.org/IMultiCompFluid/CreateFluidResponse")]
        System.IAsyncResult BeginCreateFluid(global::Fluids.MultiComponent multiComponent, System.AsyncCallback callback, object asyncState);

        global::Fluids.MultiComponentResult EndCreateFluid(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMultiCompFluid/CreateRawFluid", ReplyAction = "http://tempuri.org/IMultiCompFluid/CreateRawFluidResponse")]
        global::Fluids.MultiComponentResultRaw CreateRawFluid(global::Fluids.MultiComponent multiComponent);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMultiCompFluid/CreateRawFluid", ReplyAction = "http://tempuri.org/IMultiCompFluid/CreateRawFluidResponse")]
        System.IAsyncResult BeginCreateRawFluid(global::Fluids.MultiComponent multiComponent, System.AsyncCallback callback, object asyncState);

        global::Fluids.MultiComponentResultRaw EndCreateRawFluid(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMultiCompFluid/GetFluidNames", ReplyAction = "http://tempuri.org/IMultiCompFluid/GetFluidNamesResponse")]
        string[] GetFluidNames();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMultiCompFluid/GetFluidNames", ReplyAction = "http://tempuri.org/IMultiCompFluid/GetFluidNamesResponse")]
        System.IAsyncResult BeginGetFluidNames(System.AsyncCallback callback, object asyncState);

        string[] EndGetFluidNames(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMultiCompFluid/GetPackageNames", ReplyAction = "http://tempuri.org/IMultiCompFluid/GetPackageNamesResponse")]
        string[] GetPackageNames();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMultiCompFluid/GetPackageNames", ReplyAction = "http://tempuri.org/IMultiCompFluid/GetPackageNamesResponse")]
        System.IAsyncResult BeginGetPackageNames(System.AsyncCallback callback, object asyncState);

        string[] EndGetPackageNames(System.IAsyncResult result);
    }
}
