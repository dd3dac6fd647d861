namespace IxdeTec.HxCustomerInfoService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetCustomerInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetCustomerInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public global::HxRemoting.Input.v2.Customer Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((global::HxRemoting.Input.v2.Customer)(this.results[0]));
            }
        }
    }

    // The program's client of the customer-information service: the event-based GetCustomerInfo
    // call that CustomerInfoViewModel makes.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class HxCustomerInfoServiceClient : System.ServiceModel.ClientBase<IHxCustomerInfoService>, IHxCustomerInfoService
    {
        private BeginOperationDelegate onBeginGetCustomerInfoDelegate;
        private EndOperationDelegate onEndGetCustomerInfoDelegate;
        private System.Threading.SendOrPostCallback onGetCustomerInfoCompletedDelegate;

        public event System.EventHandler<GetCustomerInfoCompletedEventArgs> GetCustomerInfoCompleted;

        public HxCustomerInfoServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public global::HxRemoting.Input.v2.Customer GetCustomerInfo(string referenceNumber)
        {
            return base.Channel.GetCustomerInfo(referenceNumber);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCustomerInfo(string referenceNumber, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCustomerInfo(referenceNumber, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public global::HxRemoting.Input.v2.Customer EndGetCustomerInfo(System.IAsyncResult result)
        {
            return base.Channel.EndGetCustomerInfo(result);
        }

        private System.IAsyncResult OnBeginGetCustomerInfo(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            string referenceNumber = ((string)(inValues[0]));
            return this.BeginGetCustomerInfo(referenceNumber, callback, asyncState);
        }

        private object[] OnEndGetCustomerInfo(System.IAsyncResult result)
        {
            global::HxRemoting.Input.v2.Customer retVal = this.EndGetCustomerInfo(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCustomerInfoCompleted(object state)
        {
            if ((this.GetCustomerInfoCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCustomerInfoCompleted(this, new GetCustomerInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCustomerInfoAsync(string referenceNumber)
        {
            this.GetCustomerInfoAsync(referenceNumber, null);
        }

        public void GetCustomerInfoAsync(string referenceNumber, object userState)
        {
            if ((this.onBeginGetCustomerInfoDelegate == null))
            {
                this.onBeginGetCustomerInfoDelegate = new BeginOperationDelegate(this.OnBeginGetCustomerInfo);
            }
            if ((this.onEndGetCustomerInfoDelegate == null))
            {
                this.onEndGetCustomerInfoDelegate = new EndOperationDelegate(this.OnEndGetCustomerInfo);
            }
            if ((this.onGetCustomerInfoCompletedDelegate == null))
            {
                this.onGetCustomerInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCustomerInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetCustomerInfoDelegate, new object[] {
                        referenceNumber}, this.onEndGetCustomerInfoDelegate, this.onGetCustomerInfoCompletedDelegate, userState);
        }
    }
}
