namespace HxDBSync.HxProgressService
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>The client of the sync progress service (IHxProgress).</summary>
    public partial class HxProgressClient : ClientBase<IHxProgress>, IHxProgress
    {
        public HxProgressClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Each call is a synchronous round trip that blocks until the service answers or the
        /// binding's timeout expires.
        /// </summary>
        public int GetProgress(Guid guid) { return Channel.GetProgress(guid); }

        public void SetProgress(Guid guid, int progress) { Channel.SetProgress(guid, progress); }

        public void RemoveProgress(Guid guid) { Channel.RemoveProgress(guid); }
    }
}
