/*
 * A first-in, first-out queue of FSFile items shared between producers and a consumer, guarded by
 * a ReaderWriterLock with separate timeouts for adding and removing. Enqueue and Dequeue run their
 * work through a delegate's BeginInvoke; Dequeue always waits for the result, while Enqueue waits
 * only when asked. With CheckFileInQueue set, a file equal to one already queued is not added
 * again, and Dequeue hands out only a file that can be opened for writing.
 */
using System.Collections.Generic;
using System.Threading;

namespace NETCommon.FS
{
    public class FSFileQueue
    {
        private delegate void EnqueueDelegate(FSFile file);
        private delegate FSFile DequeueDelegate();
        private Queue<FSFile> queue = new Queue<FSFile>();
        private ReaderWriterLock readerWriterLock;

        /// <summary>
        /// Milliseconds; Dequeue and SafeCount both use it as their lock timeout.
        /// </summary>
        private int readerTimeOut = 2000;

        public int ReaderTimeOut
        {
            get { return readerTimeOut; }
            set { readerTimeOut = value; }
        }
        private int writerTimeOut = 1000;

        public int WriterTimeOut
        {
            get { return writerTimeOut; }
            set { writerTimeOut = value; }
        }

        private bool checkFileInQueue = true;

        public FSFileQueue()
        {
            this.readerWriterLock = new ReaderWriterLock();
        }

        private void IfDebug(string message)
        {
        }

        private void EnqueueFunction(FSFile file)
        {
            try
            {
                // If the lock is not obtained within writerTimeOut, AcquireWriterLock throws, the
                // catch below runs and the file is dropped with only a trace.
                readerWriterLock.AcquireWriterLock(writerTimeOut);
                try
                {
                    if (!checkFileInQueue)
                    {
                        queue.Enqueue(file);
                        Tracer.Trace("file added: {0}", file.FilePath);
                    }
                    else
                    {
                        // Contains uses FSFile.Equals, so the check is by FilePath hash.
                        if (!queue.Contains(file))
                        {
                            queue.Enqueue(file);
                            Tracer.Trace("file added: {0}", file.FilePath);
                        }
                    }
                }
                finally
                {
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            catch
            {
                Tracer.Trace("Failed to acquire writer lock. The file '{0}' was not added to the queue", file.FilePath);
            }
        }

        private FSFile DequeueFunction()
        {
            try
            {
                // Dequeue changes the queue, so it takes the writer lock.
                readerWriterLock.AcquireWriterLock(readerTimeOut);
                try
                {
                    if (queue.Count == 0)
                    {
                        return null;
                    }
                    FSFile result = queue.Dequeue();
                    FSFile t = result;
                    int times = 100;
                    // Rotates busy files to the back until a writable one comes up, the first file
                    // comes round again, or 100 tries pass. With a single busy file, the loop puts
                    // it back, takes the same file again, sees it equals the first and stops.
                    while (!result.IsWrittable())
                    {
                        IfDebug("dequeueing: " + result.FilePath);
                        queue.Enqueue(result);
                        result = queue.Dequeue();

                        if (result.Equals(t))
                        {
                            break;
                        }
                        times--;
                        if (times == 0)
                        {
                            break;
                        }
                        // Waits without the lock, so that Enqueue is not kept out.
                        LockCookie cookie = readerWriterLock.ReleaseLock();
                        Thread.Sleep(300);
                        readerWriterLock.RestoreLock(ref cookie);
                    }

                    // A file still busy after the loop goes back to the tail and the caller gets
                    // null, the same result as for an empty queue.
                    if (!result.IsWrittable())
                    {
                        queue.Enqueue(result);
                        return null;
                    }

                    return result;
                }
                finally
                {
                    readerWriterLock.ReleaseWriterLock();
                }
            }
            catch
            {
                Tracer.Trace("Failed to acquire the writer lock.");
                return null;
            }
        }

        public void Enqueue(FSFile file, bool async)
        {
            EnqueueDelegate del = new EnqueueDelegate(EnqueueFunction);
            // With async true the method returns before the file is in the queue, so a Count read
            // straight afterwards may not include it.
            var r = del.BeginInvoke(file, null, null);
            if (!async)
            {
                while (!r.IsCompleted)
                {
                    Thread.Sleep(0);
                }
            }
        }

        public void Enqueue(FSFile file)
        {
            Enqueue(file, true);
        }

        public int Count
        {
            get
            {
                try
                {
                    // Reads without the lock, so the value can be stale while another thread is
                    // adding or removing.
                    return this.queue.Count;
                }
                catch
                {
                    return 0;
                }
            }
        }
        public int SafeCount
        {
            get
            {
                try
                {
                    // Returns 0 if the reader lock is not obtained within ReaderTimeOut.
                    readerWriterLock.AcquireReaderLock(readerTimeOut);
                    try
                    {
                        return this.queue.Count;
                    }
                    finally
                    {
                        readerWriterLock.ReleaseReaderLock();
                    }
                }
                catch
                {
                    return 0;
                }
            }
        }

        public FSFile Dequeue()
        {
            DequeueDelegate del = new DequeueDelegate(DequeueFunction);
            var r = del.BeginInvoke(null, null);

            // Blocks the caller until DequeueFunction returns; null means an empty queue, a lock
            // timeout or no writable file.
            while (!r.IsCompleted)
            {
                Thread.Sleep(0);
            }
            return del.EndInvoke(r);

        }

        public bool CheckFileInQueue 
        {
            get { return checkFileInQueue; }
            set { checkFileInQueue = value; }
        }
    }
}
