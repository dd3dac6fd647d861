namespace IxdeTec.MelnoNiaService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "MelnoNiaService.IMelnoNia")]
    public interface IMelnoNia
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMelnoNia/DownloadFile", ReplyAction = "http://tempuri.org/IMelnoNia/DownloadFileResponse")]
        byte[] DownloadFile(global::HxRemoting.UpdateInfo updateInfo);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMelnoNia/DownloadFile", ReplyAction = "http://tempuri.org/IMelnoNia/DownloadFileResponse")]
        System.IAsyncResult BeginDownloadFile(global::HxRemoting.UpdateInfo updateInfo, System.AsyncCallback callback, object asyncState);

        byte[] EndDownloadFile(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IMelnoNia/UpdateAvailable", ReplyAction = "http://tempuri.org/IMelnoNia/UpdateAvailableResponse")]
        global::HxRemoting.UpdateInfo UpdateAvailable(string username, string version);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern = true, Action = "http://tempuri.org/IMelnoNia/UpdateAvailable", ReplyAction = "http://tempuri.org/IMelnoNia/UpdateAvailableResponse")]
        System.IAsyncResult BeginUpdateAvailable(string username, string version, System.AsyncCallback callback, object asyncState);

        global::HxRemoting.UpdateInfo EndUpdateAvailable(System.IAsyncResult result);
    }
}
