namespace HxDBSync.HxDataSyncService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ZipType", Namespace="http://schemas.datacontract.org/2004/07/ConductorDataSync")]
    public enum ZipType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BZIP = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GZIP = 1,
    }
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HxDataSyncService.IHxSyncronize")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IHxSyncronize {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHxSyncronize/GetTableData", ReplyAction="http://tempuri.org/IHxSyncronize/GetTableDataResponse")]
        HxDBSync.HxDataSyncService.OutputResult GetTableData(HxDBSync.HxDataSyncService.GetTableDataInput input);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IHxSyncronize/GetTableData", ReplyAction="http://tempuri.org/IHxSyncronize/GetTableDataResponse")]
        System.IAsyncResult BeginGetTableData(HxDBSync.HxDataSyncService.GetTableDataInput input, System.AsyncCallback callback, object asyncState);
        
        HxDBSync.HxDataSyncService.OutputResult EndGetTableData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHxSyncronize/CreateGuid", ReplyAction="http://tempuri.org/IHxSyncronize/CreateGuidResponse")]
        string CreateGuid();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IHxSyncronize/CreateGuid", ReplyAction="http://tempuri.org/IHxSyncronize/CreateGuidResponse")]
        System.IAsyncResult BeginCreateGuid(System.AsyncCallback callback, object asyncState);
        
        string EndCreateGuid(System.IAsyncResult result);
    }
}
