/*
 * Queue of reference types guarded by the Monitor of the inner Queue object, where every locked
 * operation gives up instead of blocking forever. AcquireLock polls TryEnter for about the timeout
 * period, and both private operations skip their work if it fails. As a result, an enqueue can be
 * silently dropped, and a dequeue can return null just as it does for an empty queue. Public calls
 * go through delegates: Enqueue may run on a thread-pool thread without waiting, while Dequeue
 * runs on one and spins until it finishes. Find walks the queue under the same lock, and returns
 * null if it can't take it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace NETCommon
{
    /// <summary>
    /// The ThreadSafeQueue class provides a type safe thread safe queue.
    /// 
    /// It is based on the .NET Queue class with locking and asynchronous operations
    /// added.
    /// 
    /// When a queue is required by multiple threads, but access can be restricted to a
    /// single thread. Use the regular<c>Queue</c> which is quicker.
    /// </summary>
    /// 
    /// <typeparam name="T">The type of queued objects</typeparam>
    /// This is safely used by multiple threads
    public class ThreadSafeQueue<T> where T : class
    {
        /// <summary>
        /// This object is both the storage and the lock object passed to Monitor.
        /// </summary>
        Queue<T> queue = new Queue<T>();

        // Timeout period in milliseconds for queue operations
        int timeout = 2000;

        private void EnqueueFunction(T t)
        {
            if (AcquireLock())
            {
                try
                {
                    queue.Enqueue(t);
                }
                finally
                {
                    ReleaseLock();
                }
            }
        }

        private T DequeueFunction()
        {
            if (AcquireLock())
            {
                try
                {
                    if (queue.Count > 0)
                    {
                        return queue.Dequeue();
                    }
                    else
                    {
                        // Null marks an empty queue; the class constraint on T is what allows null
                        // to be returned.
                        return null;
                    }
                }
                finally
                {
                    ReleaseLock();
                }
            }
            else
            {
                return null;
            }
        }

        private bool AcquireLock()
        {
            try
            {
                // With the default 2000 ms timeout, i starts at 200 attempts of up to 10 ms each,
                // which is about two seconds plus yields.
                int i = timeout / 10;

                //Repeatedly try until the Lock timeout
                while (i-- > 0)
                {
                    //Try to obtain a lock
                    if (System.Threading.Monitor.TryEnter(queue, 10))
                    {
                        return true;
                    }
                    //Did not obtain the lock, wait and try again
                    else
                    {
                        // Sleep(0) yields the rest of the time slice to other ready threads before
                        // the next attempt.
                        Thread.Sleep(0);
                    }
                }
                //Timeout expired, failed to obtain lock
                return false;
            }
            catch
            {
                //Error Trying to obtain the lock
                return false;
            }
        }

        private void ReleaseLock()
        {
            try
            {
                System.Threading.Monitor.Exit(queue);
            }
            catch
            {
            }
        }

        private delegate void EnqueueDelegate(T t);
        private delegate T DequeueDelegate();

        public ThreadSafeQueue()
        {
        }

        public void Enqueue(T t, bool async)
        {
            EnqueueDelegate dlgt = new EnqueueDelegate(EnqueueFunction);

            if (async)
            {
                // Returns at once; the item is added later on a pool thread, and no result is
                // reported back to the caller.
                dlgt.BeginInvoke(t, null, null);
            }
            else
            {
                dlgt.Invoke(t);
            }
        }

        public T Dequeue()
        {
            DequeueDelegate dlgt = new DequeueDelegate(DequeueFunction);

            IAsyncResult ar = dlgt.BeginInvoke(null, null);
            // Busy-waits with yields until the pool thread finishes. EndInvoke then returns that
            // thread's result or rethrows its exception.
            while (!ar.IsCompleted)
            {
                Thread.Sleep(0);
            }

            return dlgt.EndInvoke(ar);
        }
        public T Find(Predicate<T> pred)
        {
            if (AcquireLock())
            {
                try
                {
                    foreach (var i in queue)
                    {
                        if (pred(i))
                        {
                            return i;
                        }
                    }
                }
                finally
                {
                    ReleaseLock();
                }
            }
            return null;
        }
    }
}
