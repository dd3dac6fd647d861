namespace IxdeTec.MelnoNiaService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DownloadFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] dea;

        public DownloadFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {

this.dea = results;
        }

        static DownloadFileCompletedEventArgs() {
            CachedAssemblyResolver.RegisterResolver();
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.dea[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UpdateAvailableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] del;

        public UpdateAvailableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {

this.del = results;
        }

        static UpdateAvailableCompletedEventArgs() {
            CachedAssemblyResolver.RegisterResolver();
        }
        
        public HxRemoting.UpdateInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HxRemoting.UpdateInfo)(this.del[0]));
            }
        }
    }
}
