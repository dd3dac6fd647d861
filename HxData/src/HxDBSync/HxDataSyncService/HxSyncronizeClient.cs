namespace HxDBSync.HxDataSyncService
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>The client of the table sync service (IHxSyncronize).</summary>
    public partial class HxSyncronizeClient : ClientBase<IHxSyncronize>, IHxSyncronize
    {
        /// <summary>
        /// The caller supplies the binding and address. Each member below forwards to the channel
        /// that ClientBase opens for them.
        /// </summary>
        public HxSyncronizeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public OutputResult GetTableData(GetTableDataInput input) { return Channel.GetTableData(input); }

        /// <summary>
        /// Begin/End pairs follow the asynchronous pattern: EndGetTableData must receive the
        /// IAsyncResult that BeginGetTableData returned.
        /// </summary>
        public IAsyncResult BeginGetTableData(GetTableDataInput input, AsyncCallback callback, object asyncState) { return Channel.BeginGetTableData(input, callback, asyncState); }

        public OutputResult EndGetTableData(IAsyncResult result) { return Channel.EndGetTableData(result); }

        public string CreateGuid() { return Channel.CreateGuid(); }

        public IAsyncResult BeginCreateGuid(AsyncCallback callback, object asyncState) { return Channel.BeginCreateGuid(callback, asyncState); }

        public string EndCreateGuid(IAsyncResult result) { return Channel.EndCreateGuid(result); }
    }
}
