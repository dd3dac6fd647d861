// Stand-in for the AsyncEnumerator of Wintellect's Power Threading library (no registry serves
// it): it drives an iterator whose every `yield return n` waits for n asynchronous operations that
// were begun with End() as their callback, then resumes the iterator on the synchronization
// context BeginExecute ran on (the UI thread for a form). DequeueAsyncResult hands the completed
// operations back in the order they finished; Cancel resumes a waiting iterator so it can see
// IsCanceled; EndExecute rethrows what the iterator threw.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Wintellect.Threading.AsyncProgModel
{
    public class AsyncEnumerator
    {
        public delegate object EndObjectXxx(IAsyncResult result);

        private readonly object gate = new object();
        private readonly Queue<IAsyncResult> completed = new Queue<IAsyncResult>();
        private IEnumerator<int> steps;
        private SynchronizationContext context;
        private ExecuteResult execution;
        private int waitingFor;
        private bool canceled;
        private Exception error;

        public IAsyncResult BeginExecute(IEnumerator<int> enumerator, AsyncCallback callback)
        {
            steps = enumerator;
            context = SynchronizationContext.Current;
            execution = new ExecuteResult(callback);
            Resume();
            return execution;
        }

        public void EndExecute(IAsyncResult result)
        {
            ((ExecuteResult)result).Done.WaitOne();
            if (error != null)
                throw error;
        }

        /// <summary>The callback an asynchronous operation completes into; the group and end method are not needed here.</summary>
        public AsyncCallback End(int group, EndObjectXxx end)
        {
            return End();
        }

        public AsyncCallback End()
        {
            return result =>
            {
                lock (gate)
                {
                    completed.Enqueue(result);
                    if (--waitingFor != 0)
                        return;
                }
                Post(Resume);
            };
        }

        public IAsyncResult DequeueAsyncResult()
        {
            lock (gate)
                return completed.Dequeue();
        }

        public bool Cancel(object cancelValue)
        {
            bool wasWaiting;
            lock (gate)
            {
                if (canceled)
                    return false;
                canceled = true;
                wasWaiting = waitingFor > 0;
                waitingFor = 0;
            }
            if (wasWaiting)
                Post(Resume);
            return true;
        }

        public bool IsCanceled()
        {
            lock (gate)
                return canceled;
        }

        private void Post(Action action)
        {
            if (context != null)
                context.Post(state => action(), null);
            else
                ThreadPool.QueueUserWorkItem(state => action());
        }

        private void Resume()
        {
            try
            {
                while (steps.MoveNext())
                {
                    lock (gate)
                    {
                        waitingFor = canceled ? 0 : steps.Current - completed.Count;
                        if (waitingFor > 0)
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            execution.Complete();
        }

        private sealed class ExecuteResult : IAsyncResult
        {
            private readonly AsyncCallback callback;

            public ExecuteResult(AsyncCallback callback)
            {
                this.callback = callback;
            }

            public ManualResetEvent Done { get; } = new ManualResetEvent(false);
            public object AsyncState { get { return null; } }
            public WaitHandle AsyncWaitHandle { get { return Done; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get; private set; }

            public void Complete()
            {
                IsCompleted = true;
                Done.Set();
                if (callback != null)
                    callback(this);
            }
        }
    }
}
