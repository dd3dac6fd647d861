/*
 * Wraps a WCF channel for the IMultiCompFluid contract so callers can run five remote operations
 * (connection check, fluid creation in two result forms, fluid name and package name listing) in
 * three styles: a blocking call, a Begin/End pair, or an Async method that raises a Completed
 * event. Each blocking and Begin/End method hands its arguments straight to base.Channel. Each
 * Async method routes through ClientBase.InvokeAsync, which calls a private OnBegin adapter, then
 * an OnEnd adapter that packs the return value into an object array, then posts an OnCompleted
 * handler that raises the public event. The handler is posted through the synchronization context
 * that was current when the Async method was called. The three delegates per operation are
 * instance fields, created on first use and then reused.
 */
namespace IxdeTec.HxMultiCompFluidService 
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MultiCompFluidClient : System.ServiceModel.ClientBase<IMultiCompFluid>, IMultiCompFluid {
        /// <summary>
        /// Per-operation adapter delegates kept for InvokeAsync; they stay null until the first
        /// matching Async call fills them in.
        /// </summary>
        private System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate OnBeginCheckConnectionDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate OnEndCheckConnectionDelegate;
        private System.Threading.SendOrPostCallback OnCheckConnectionCompletedDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate OnBeginCreateFluidDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate OnEndCreateFluidDelegate;
        private System.Threading.SendOrPostCallback OnCreateFluidCompletedDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate OnBeginCreateRawFluidDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate OnEndCreateRawFluidDelegate;
        private System.Threading.SendOrPostCallback OnCreateRawFluidCompletedDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate OnBeginGetFluidNamesDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate OnEndGetFluidNamesDelegate;
        private System.Threading.SendOrPostCallback OnGetFluidNamesCompletedDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate OnBeginGetPackageNamesDelegate;
        private System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate OnEndGetPackageNamesDelegate;
        private System.Threading.SendOrPostCallback OnGetPackageNamesCompletedDelegate;
        /// <summary>
        /// Raised once for each CheckConnectionAsync call; the args carry the results array, any
        /// exception, the cancel flag and the caller's userState.
        /// </summary>
        public event System.EventHandler<CheckConnectionCompletedEventArgs> CheckConnectionCompleted;
        public event System.EventHandler<CreateFluidCompletedEventArgs> CreateFluidCompleted;
        public event System.EventHandler<CreateRawFluidCompletedEventArgs> CreateRawFluidCompleted;
        public event System.EventHandler<GetFluidNamesCompletedEventArgs> GetFluidNamesCompleted;
        public event System.EventHandler<GetPackageNamesCompletedEventArgs> GetPackageNamesCompleted;
        /// <summary>
        /// With no arguments ClientBase takes the endpoint for this contract from the application
        /// configuration.
        /// </summary>
        public MultiCompFluidClient() {
        }
        /// <summary>
        /// The name must match an endpoint element in configuration; the other settings come from
        /// that entry.
        /// </summary>
        public MultiCompFluidClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        /// <summary>
        /// Uses the named configuration entry but overrides its address with the given URI string.
        /// </summary>
        public MultiCompFluidClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        public MultiCompFluidClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        /// <summary>
        /// Builds the client entirely in code, with no configuration file needed.
        /// </summary>
        public MultiCompFluidClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        /// <summary>
        /// Blocks until the service replies; a communication or service fault surfaces as an
        /// exception from the channel.
        /// </summary>
        public bool CheckConnection() {
            return base.Channel.CheckConnection();
        }
        /// <summary>
        /// Starts the call without blocking; the returned IAsyncResult must later be passed to
        /// EndCheckConnection on this same client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckConnection(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckConnection(callback, asyncState);
        }
        /// <summary>
        /// Blocks if the call has not finished yet, and rethrows any fault raised during the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCheckConnection(System.IAsyncResult result) {
            return base.Channel.EndCheckConnection(result);
        }
        /// <summary>
        /// inValues is ignored because this operation takes no arguments; CheckConnectionAsync
        /// passes null for it.
        /// </summary>
        private System.IAsyncResult OnBeginCheckConnection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginCheckConnection(callback, asyncState);
        }
        /// <summary>
        /// InvokeAsync expects the outcome as an object array; the single bool is placed at index 0
        /// and reaches the event as e.Results.
        /// </summary>
        private object[] OnEndCheckConnection(System.IAsyncResult result) {
            bool retVal = this.EndCheckConnection(result);
            return new object[] {
                    retVal};
        }
        /// <summary>
        /// Runs on the context captured by InvokeAsync; state is always the
        /// InvokeAsyncCompletedEventArgs built by ClientBase. With no subscriber the result, and
        /// any error, is not surfaced anywhere.
        /// </summary>
        private void OnCheckConnectionCompleted(object state) {
            if ((this.CheckConnectionCompleted != null)) {
                System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckConnectionCompleted(this, new CheckConnectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        /// <summary>
        /// Passing null as userState means the event args carry null in UserState.
        /// </summary>
        public void CheckConnectionAsync() {
            this.CheckConnectionAsync(null);
        }
        /// <summary>
        /// userState is not sent to the service; it only comes back in the event args so a caller
        /// can match replies to requests.
        /// </summary>
        public void CheckConnectionAsync(object userState) {
            // Creating the three delegates once avoids a new allocation on every call; later calls
            // reuse them.
            if ((this.OnBeginCheckConnectionDelegate == null)) {
                this.OnBeginCheckConnectionDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate(this.OnBeginCheckConnection);
            }
            if ((this.OnEndCheckConnectionDelegate == null)) {
                this.OnEndCheckConnectionDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate(this.OnEndCheckConnection);
            }
            if ((this.OnCheckConnectionCompletedDelegate == null)) {
                this.OnCheckConnectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckConnectionCompleted);
            }
            // A null inValues array is passed since the operation has no parameters.
            base.InvokeAsync(this.OnBeginCheckConnectionDelegate, null, this.OnEndCheckConnectionDelegate, this.OnCheckConnectionCompletedDelegate, userState);
        }
        /// <summary>
        /// Sends the MultiComponent to the service and returns its MultiComponentResult, blocking
        /// the caller until the reply arrives.
        /// </summary>
        public Fluids.MultiComponentResult CreateFluid(Fluids.MultiComponent multiComponent) {
            return base.Channel.CreateFluid(multiComponent);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateFluid(Fluids.MultiComponent multiComponent, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateFluid(multiComponent, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Fluids.MultiComponentResult EndCreateFluid(System.IAsyncResult result) {
            return base.Channel.EndCreateFluid(result);
        }
        /// <summary>
        /// inValues is the one-element array built in CreateFluidAsync, so index 0 always holds the
        /// MultiComponent, possibly null.
        /// </summary>
        private System.IAsyncResult OnBeginCreateFluid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Fluids.MultiComponent multiComponent = ((Fluids.MultiComponent)(inValues[0]));
            return this.BeginCreateFluid(multiComponent, callback, asyncState);
        }
        /// <summary>
        /// The returned MultiComponentResult becomes element 0 of e.Results in
        /// CreateFluidCompleted.
        /// </summary>
        private object[] OnEndCreateFluid(System.IAsyncResult result) {
            Fluids.MultiComponentResult retVal = this.EndCreateFluid(result);
            return new object[] {
                    retVal};
        }
        /// <summary>
        /// Raises CreateFluidCompleted on the captured context; exceptions from the call arrive in
        /// the args' Error rather than being thrown here.
        /// </summary>
        private void OnCreateFluidCompleted(object state) {
            if ((this.CreateFluidCompleted != null)) {
                System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateFluidCompleted(this, new CreateFluidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void CreateFluidAsync(Fluids.MultiComponent multiComponent) {
            this.CreateFluidAsync(multiComponent, null);
        }
        /// <summary>
        /// userState returns unchanged in the event args and is not sent to the service.
        /// </summary>
        public void CreateFluidAsync(Fluids.MultiComponent multiComponent, object userState) {
            if ((this.OnBeginCreateFluidDelegate == null)) {
                this.OnBeginCreateFluidDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate(this.OnBeginCreateFluid);
            }
            if ((this.OnEndCreateFluidDelegate == null)) {
                this.OnEndCreateFluidDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate(this.OnEndCreateFluid);
            }
            if ((this.OnCreateFluidCompletedDelegate == null)) {
                this.OnCreateFluidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateFluidCompleted);
            }
            // The argument is wrapped in an object array because InvokeAsync passes inputs to
            // OnBeginCreateFluid as object[]; the order here must match the index read there.
            base.InvokeAsync(this.OnBeginCreateFluidDelegate, new object[] {
                        multiComponent}, this.OnEndCreateFluidDelegate, this.OnCreateFluidCompletedDelegate, userState);
        }
        /// <summary>
        /// Takes the same MultiComponent input as CreateFluid but returns a MultiComponentResultRaw
        /// from the separate CreateRawFluid operation.
        /// </summary>
        public Fluids.MultiComponentResultRaw CreateRawFluid(Fluids.MultiComponent multiComponent) {
            return base.Channel.CreateRawFluid(multiComponent);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateRawFluid(Fluids.MultiComponent multiComponent, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateRawFluid(multiComponent, callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Fluids.MultiComponentResultRaw EndCreateRawFluid(System.IAsyncResult result) {
            return base.Channel.EndCreateRawFluid(result);
        }
        /// <summary>
        /// Reads index 0 of the array built in CreateRawFluidAsync; changing the parameter list
        /// requires updating both places together.
        /// </summary>
        private System.IAsyncResult OnBeginCreateRawFluid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Fluids.MultiComponent multiComponent = ((Fluids.MultiComponent)(inValues[0]));
            return this.BeginCreateRawFluid(multiComponent, callback, asyncState);
        }
        /// <summary>
        /// Packs the MultiComponentResultRaw into a one-element array for InvokeAsync.
        /// </summary>
        private object[] OnEndCreateRawFluid(System.IAsyncResult result) {
            Fluids.MultiComponentResultRaw retVal = this.EndCreateRawFluid(result);
            return new object[] {
                    retVal};
        }
        /// <summary>
        /// Converts ClientBase's completion args into CreateRawFluidCompletedEventArgs; skipped
        /// entirely when no handler is attached.
        /// </summary>
        private void OnCreateRawFluidCompleted(object state) {
            if ((this.CreateRawFluidCompleted != null)) {
                System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateRawFluidCompleted(this, new CreateRawFluidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void CreateRawFluidAsync(Fluids.MultiComponent multiComponent) {
            this.CreateRawFluidAsync(multiComponent, null);
        }
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, but bound to the CreateRawFluid
        /// adapters.
        /// </summary>
        public void CreateRawFluidAsync(Fluids.MultiComponent multiComponent, object userState) {
            if ((this.OnBeginCreateRawFluidDelegate == null)) {
                this.OnBeginCreateRawFluidDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate(this.OnBeginCreateRawFluid);
            }
            if ((this.OnEndCreateRawFluidDelegate == null)) {
                this.OnEndCreateRawFluidDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate(this.OnEndCreateRawFluid);
            }
            if ((this.OnCreateRawFluidCompletedDelegate == null)) {
                this.OnCreateRawFluidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateRawFluidCompleted);
            }
            // The single MultiComponent is the only entry in inValues.
            base.InvokeAsync(this.OnBeginCreateRawFluidDelegate, new object[] {
                        multiComponent}, this.OnEndCreateRawFluidDelegate, this.OnCreateRawFluidCompletedDelegate, userState);
        }
        /// <summary>
        /// Returns the string array the service sends back, blocking until it arrives.
        /// </summary>
        public string[] GetFluidNames() {
            return base.Channel.GetFluidNames();
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFluidNames(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFluidNames(callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndGetFluidNames(System.IAsyncResult result) {
            return base.Channel.EndGetFluidNames(result);
        }
        /// <summary>
        /// No inputs, so inValues, null when called from GetFluidNamesAsync, is ignored.
        /// </summary>
        private System.IAsyncResult OnBeginGetFluidNames(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetFluidNames(callback, asyncState);
        }
        /// <summary>
        /// The string array itself becomes one element of the object array, so e.Results holds an
        /// array inside an array.
        /// </summary>
        private object[] OnEndGetFluidNames(System.IAsyncResult result) {
            string[] retVal = this.EndGetFluidNames(result);
            return new object[] {
                    retVal};
        }
        /// <summary>
        /// Raises GetFluidNamesCompleted on the context captured by InvokeAsync, forwarding error,
        /// cancel flag and userState.
        /// </summary>
        private void OnGetFluidNamesCompleted(object state) {
            if ((this.GetFluidNamesCompleted != null)) {
                System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFluidNamesCompleted(this, new GetFluidNamesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetFluidNamesAsync() {
            this.GetFluidNamesAsync(null);
        }
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, but bound to the GetFluidNames
        /// adapters.
        /// </summary>
        public void GetFluidNamesAsync(object userState) {
            if ((this.OnBeginGetFluidNamesDelegate == null)) {
                this.OnBeginGetFluidNamesDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate(this.OnBeginGetFluidNames);
            }
            if ((this.OnEndGetFluidNamesDelegate == null)) {
                this.OnEndGetFluidNamesDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate(this.OnEndGetFluidNames);
            }
            if ((this.OnGetFluidNamesCompletedDelegate == null)) {
                this.OnGetFluidNamesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFluidNamesCompleted);
            }
            // Passes null inValues because GetFluidNames has no parameters.
            base.InvokeAsync(this.OnBeginGetFluidNamesDelegate, null, this.OnEndGetFluidNamesDelegate, this.OnGetFluidNamesCompletedDelegate, userState);
        }
        /// <summary>
        /// Blocking call that returns the string array from the GetPackageNames operation.
        /// </summary>
        public string[] GetPackageNames() {
            return base.Channel.GetPackageNames();
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPackageNames(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPackageNames(callback, asyncState);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndGetPackageNames(System.IAsyncResult result) {
            return base.Channel.EndGetPackageNames(result);
        }
        /// <summary>
        /// Ignores inValues, since GetPackageNames takes no arguments.
        /// </summary>
        private System.IAsyncResult OnBeginGetPackageNames(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetPackageNames(callback, asyncState);
        }
        /// <summary>
        /// Wraps the returned string array as element 0 of the results handed to InvokeAsync.
        /// </summary>
        private object[] OnEndGetPackageNames(System.IAsyncResult result) {
            string[] retVal = this.EndGetPackageNames(result);
            return new object[] {
                    retVal};
        }
        /// <summary>
        /// Raises GetPackageNamesCompleted; with no subscriber the outcome is not delivered to any
        /// caller.
        /// </summary>
        private void OnGetPackageNamesCompleted(object state) {
            if ((this.GetPackageNamesCompleted != null)) {
                System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMultiCompFluid>.InvokeAsyncCompletedEventArgs)(state));
                this.GetPackageNamesCompleted(this, new GetPackageNamesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        public void GetPackageNamesAsync() {
            this.GetPackageNamesAsync(null);
        }
        /// <summary>
        /// Same lazy delegate setup as the other Async methods, but bound to the GetPackageNames
        /// adapters.
        /// </summary>
        public void GetPackageNamesAsync(object userState) {
            if ((this.OnBeginGetPackageNamesDelegate == null)) {
                this.OnBeginGetPackageNamesDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.BeginOperationDelegate(this.OnBeginGetPackageNames);
            }
            if ((this.OnEndGetPackageNamesDelegate == null)) {
                this.OnEndGetPackageNamesDelegate = new System.ServiceModel.ClientBase<IMultiCompFluid>.EndOperationDelegate(this.OnEndGetPackageNames);
            }
            if ((this.OnGetPackageNamesCompletedDelegate == null)) {
                this.OnGetPackageNamesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPackageNamesCompleted);
            }
            // No inputs, so inValues is null; the completion handler runs on the context current
            // when this method was called.
            base.InvokeAsync(this.OnBeginGetPackageNamesDelegate, null, this.OnEndGetPackageNamesDelegate, this.OnGetPackageNamesCompletedDelegate, userState);
        }
    }
}
