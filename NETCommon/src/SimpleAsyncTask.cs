using System;
using System.Threading;

namespace NETCommon
{
    /// <summary>
    /// Runs a method once on a background thread and tells when it has ended.
    /// </summary>
    public class SimpleAsyncTask
    {
        private Action<object> method;

        public SimpleAsyncTask(Action<object> method)
        {
            this.method = method;
        }

        /// <summary>
        /// Raised on the background thread when the method has ended, also when it threw.
        /// </summary>
        public event EventHandler AsyncOperationFinished;

        public void Start(object data)
        {
            ThreadPool.QueueUserWorkItem(state =>
                {
                    try
                    {
                        method(state);
                    }
                    catch (Exception ex)
                    {
                        Tracer.Trace("The task failed: {0}", Utils.GetExceptionMessage(ex));
                    }
                    finally
                    {
                        EventHandler handler = AsyncOperationFinished;
                        if (handler != null)
                        {
                            handler(this, EventArgs.Empty);
                        }
                    }
                }, data);
        }
    }
}
