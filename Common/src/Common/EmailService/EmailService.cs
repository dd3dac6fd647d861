namespace Common.EmailService
{
    // The program's client of the e-mail web service (ASMX): the error-report message that
    // ErrorReporter sends. Its address is the Common_EmailService_EmailService setting.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "EmailServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class EmailService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback SendErrorMessageOperationCompleted;

        public EmailService()
        {
            this.Url = global::IxdeTec.Properties.Settings.Instance.Common_EmailService_EmailService;
        }

        public event SendErrorMessageCompletedEventHandler SendErrorMessageCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SendErrorMessage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendErrorMessage(string subject, string message)
        {
            this.Invoke("SendErrorMessage", new object[] {
                        subject,
                        message});
        }

        public void SendErrorMessageAsync(string subject, string message, object userState)
        {
            if ((this.SendErrorMessageOperationCompleted == null))
            {
                this.SendErrorMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendErrorMessageOperationCompleted);
            }
            this.InvokeAsync("SendErrorMessage", new object[] {
                        subject,
                        message}, this.SendErrorMessageOperationCompleted, userState);
        }

        private void OnSendErrorMessageOperationCompleted(object arg)
        {
            if ((this.SendErrorMessageCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendErrorMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
