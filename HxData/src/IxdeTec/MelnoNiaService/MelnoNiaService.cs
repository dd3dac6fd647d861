namespace IxdeTec.MelnoNiaService {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DownloadFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        public DownloadFileCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {

this.results = results;
        }

        static DownloadFileCompletedEventArgs() {
            CachedAssemblyResolver.RegisterResolver();
        }
        
        public byte[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UpdateAvailableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;

        public UpdateAvailableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {

this.results = results;
        }

        static UpdateAvailableCompletedEventArgs() {
            CachedAssemblyResolver.RegisterResolver();
        }
        
        public HxRemoting.UpdateInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((HxRemoting.UpdateInfo)(this.results[0]));
            }
        }
    }
}
