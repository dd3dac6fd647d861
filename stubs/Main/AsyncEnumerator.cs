// Stand-in for the AsyncEnumerator of the Wintellect Power Threading library, which no package
// registry serves. It holds only the members the program calls (the fluid dialogs' save and the
// cancel dialog ProgressForm): it drives an iterator whose yielded number is how many started
// operations to wait for, resuming it on the thread that began it, as that library does.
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
        private Result result;
        private int waitingFor;
        private bool canceled;

        /// <summary>Starts the iterator; callback runs when it ends.</summary>
        public IAsyncResult BeginExecute(IEnumerator<int> enumerator, AsyncCallback callback)
        {
            steps = enumerator;
            context = SynchronizationContext.Current;
            result = new Result(callback);
            Resume(null);
            return result;
        }

        /// <summary>Waits for the iterator to end and rethrows what it threw.</summary>
        public void EndExecute(IAsyncResult asyncResult)
        {
            Result r = (Result)asyncResult;
            r.AsyncWaitHandle.WaitOne();
            if (r.Error != null)
            {
                throw r.Error;
            }
        }

        /// <summary>The callback to hand a Begin call: it queues the finished operation and resumes the iterator when enough are in.</summary>
        public AsyncCallback End(int group, EndObjectXxx end)
        {
            return delegate(IAsyncResult ar)
            {
                bool resume;
                lock (gate)
                {
                    completed.Enqueue(ar);
                    resume = !canceled && completed.Count >= waitingFor;
                }
                if (resume)
                {
                    Post();
                }
            };
        }

        public IAsyncResult DequeueAsyncResult()
        {
            lock (gate)
            {
                return completed.Dequeue();
            }
        }

        /// <summary>Marks the run canceled and resumes the iterator at once, which then sees IsCanceled.</summary>
        public bool Cancel(object reason)
        {
            lock (gate)
            {
                if (canceled)
                {
                    return false;
                }
                canceled = true;
            }
            Post();
            return true;
        }

        public bool IsCanceled()
        {
            lock (gate)
            {
                return canceled;
            }
        }

        private void Post()
        {
            if (context != null)
            {
                context.Post(Resume, null);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(Resume);
            }
        }

        private void Resume(object state)
        {
            if (result.IsCompleted)
            {
                return;
            }
            try
            {
                if (!steps.MoveNext())
                {
                    steps.Dispose();
                    result.Complete(null);
                    return;
                }
                bool now;
                lock (gate)
                {
                    waitingFor = steps.Current;
                    now = canceled || completed.Count >= waitingFor;
                }
                if (now)
                {
                    Post();
                }
            }
            catch (Exception ex)
            {
                result.Complete(ex);
            }
        }

        private sealed class Result : IAsyncResult
        {
            private readonly AsyncCallback callback;
            private readonly ManualResetEvent done = new ManualResetEvent(false);

            public Result(AsyncCallback callback)
            {
                this.callback = callback;
            }

            public Exception Error { get; private set; }
            public bool IsCompleted { get; private set; }
            public object AsyncState { get { return null; } }
            public WaitHandle AsyncWaitHandle { get { return done; } }
            public bool CompletedSynchronously { get { return false; } }

            public void Complete(Exception error)
            {
                Error = error;
                IsCompleted = true;
                done.Set();
                if (callback != null)
                {
                    callback(this);
                }
            }
        }
    }
}
