using System;

namespace NETCommon
{
    /// <summary>
    /// Runs a cancellable method in the background and calls a completion method when it returns.
    /// The method polls CancellationPending to know when to stop.
    /// </summary>
    public class AsyncFunction : IDisposable
    {
        private Action<object> completed;
        private volatile bool cancellationPending;

        public AsyncFunction(Action<object> completed)
        {
            this.completed = completed;
        }

        public bool CancellationPending
        {
            get { return cancellationPending; }
        }

        public void Run(Action<object> method)
        {
            SimpleAsyncTask task = new SimpleAsyncTask(method);
            task.AsyncOperationFinished += (sender, e) => completed(null);
            task.Start(null);
        }

        public void Cancel()
        {
            cancellationPending = true;
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
