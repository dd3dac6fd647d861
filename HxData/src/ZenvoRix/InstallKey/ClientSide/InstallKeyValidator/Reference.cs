using System;
using System.ComponentModel;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace ZenvoRix.InstallKey.ClientSide.InstallKeyValidator
{
    /// <summary>
    /// Client of the install-key validator web service (ASMX, SOAP 1.1): install keys, surety
    /// validation and the server's clock. Its address is set through ServiceUrl.
    /// </summary>
    [WebServiceBinding(Name = "ValidatorSoap", Namespace = "http://tempuri.org/")]
    public class Validator : SoapHttpClientProtocol
    {
        /// <summary>
        /// Created on the first ValidateSuretyAsync call and reused by every later one.
        /// </summary>
        private SendOrPostCallback validateSuretyCompleted;

        public event ServerValidationHandler ValidateSuretyCompleted;

        public string ServiceUrl
        {
            get { return Url; }
            set { Url = value; }
        }

        [SoapDocumentMethod("http://tempuri.org/GetInstallKey")]
        public string GetInstallKey(string keyset, string installGuid)
        {
            return (string)Invoke("GetInstallKey", new object[] { keyset, installGuid })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ValidateSurety")]
        public string ValidateSurety(string suretyToken)
        {
            return (string)Invoke("ValidateSurety", new object[] { suretyToken })[0];
        }

        public void ValidateSuretyAsync(string suretyToken, object userState)
        {
            if (validateSuretyCompleted == null)
                validateSuretyCompleted = OnValidateSuretyCompleted;
            // InvokeAsync returns at once; the completion is posted through the synchronization
            // context current at this call, so handlers run on that thread when it has one.
            InvokeAsync("ValidateSurety", new object[] { suretyToken }, validateSuretyCompleted, userState);
        }

        private void OnValidateSuretyCompleted(object arg)
        {
            InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
            // With no subscriber the result is dropped, and so is any error.
            if (ValidateSuretyCompleted != null)
                ValidateSuretyCompleted(this, new SuretyValidatedArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }

        [SoapDocumentMethod("http://tempuri.org/GetUtcDateTime")]
        public string GetUtcDateTime(string keyset)
        {
            return (string)Invoke("GetUtcDateTime", new object[] { keyset })[0];
        }
    }

    public delegate void ServerValidationHandler(object sender, SuretyValidatedArgs e);

    public class SuretyValidatedArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal SuretyValidatedArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <summary>
        /// The validated surety; reading it after a failed call throws the call's error.
        /// </summary>
        public string SuretyToken
        {
            get
            {
                // A cancelled call throws InvalidOperationException here. A failed one throws
                // TargetInvocationException, with the call's error as its inner exception.
                RaiseExceptionIfNecessary();
                // Reached only when the call succeeded, so results is filled.
                return (string)results[0];
            }
        }
    }
}
