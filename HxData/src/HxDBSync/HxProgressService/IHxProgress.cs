namespace HxDBSync.HxProgressService {
    using System;
    
    
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HxProgressService.IHxProgress")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IHxProgress {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IHxProgress/GetProgress", ReplyAction="http://tempuri.org/IHxProgress/GetProgressResponse")]
        int GetProgress(System.Guid guid);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IHxProgress/SetProgress")]
        void SetProgress(System.Guid guid, int progress);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IHxProgress/RemoveProgress")]
        void RemoveProgress(System.Guid guid);
    }
}
