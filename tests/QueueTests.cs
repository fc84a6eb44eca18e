/*
 * Tests ThreadSafeQueue and FSFileQueue: null on empty, Find, duplicate checks, skipping files
 * that cannot be opened for writing, and enqueuing from another thread while a scan or a Dequeue
 * runs.
 */
using System.IO;
using System.Threading;
using NETCommon;
using NETCommon.FS;
using Xunit;
using static Tests.TestHelper;

namespace Tests
{
    public class QueueTests
    {
        [Fact]
        public void ThreadSafeQueueEnqueuesDequeuesAndFinds()
        {
            ThreadSafeQueue<string> queue = new ThreadSafeQueue<string>();
            // An empty queue gives null rather than throwing.
            Assert.Null(queue.Dequeue());
            queue.Enqueue("a", false);
            queue.Enqueue("b", true);
            // With true, the item may appear later, so the test waits for it before checking.
            WaitUntil(() => queue.Find(s => s == "b") != null);
            Assert.Equal("a", queue.Find(s => s.StartsWith("a")));
            Assert.Null(queue.Find(s => s == "c"));
            Assert.Equal("a", queue.Dequeue());
            Assert.Equal("b", queue.Dequeue());
            Assert.Null(queue.Dequeue());
            for (int i = 0; i < 100; i++) queue.Enqueue("x", false);
            Thread adder = new Thread(() => { Thread.Sleep(20); queue.Enqueue("y", false); });
            adder.Start();
            // The slow predicate keeps Find scanning 100 items while the other thread enqueues
            // "y"; the scan must finish and return null.
            Assert.Null(queue.Find(s => { Thread.Sleep(1); return s == "c"; }));
            adder.Join();
        }

        [Fact]
        public void FSFileQueueQueuesAFileOnceWhileChecking()
        {
            string file = NewFile(NewFolder(), "a.pdf");
            FSFileQueue queue = new FSFileQueue();
            queue.Enqueue(new FSFile { FilePath = file });
            WaitUntil(() => queue.SafeCount == 1);
            // CheckFileInQueue is on by default, so the same path is not added a second time.
            queue.Enqueue(new FSFile { FilePath = file }, false);
            Assert.Equal(1, queue.SafeCount);
            queue.CheckFileInQueue = false;
            queue.Enqueue(new FSFile { FilePath = file }, false);
            // With the check off, the duplicate is kept and the queue holds 2.
            Assert.Equal(2, queue.Count);
            Assert.Equal(file, queue.Dequeue().FilePath);
        }

        [Fact]
        public void FSFileQueueDequeuesOnlyWritableFiles()
        {
            string folder = NewFolder();
            string file = NewFile(folder, "b.pdf");
            FSFileQueue queue = new FSFileQueue();
            Assert.Null(queue.Dequeue());
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                queue.Enqueue(new FSFile { FilePath = file }, false);
                // While the file is held open exclusively, Dequeue gives null.
                Assert.Null(queue.Dequeue());
            }
            Assert.Equal(file, queue.Dequeue().FilePath);
            queue.Enqueue(new FSFile { FilePath = folder + "/missing.pdf" }, false);
            queue.Enqueue(new FSFile { FilePath = file }, false);
            // The entry whose file does not exist is passed over, and the writable file is
            // returned.
            Assert.Equal(file, queue.Dequeue().FilePath);
        }

        [Fact]
        public void FSFileQueueEnqueuesWhileDequeueWaits()
        {
            string folder = NewFolder();
            FSFileQueue queue = new FSFileQueue();
            for (int i = 0; i < 6; i++) queue.Enqueue(new FSFile { FilePath = folder + "/missing" + i + ".pdf" }, false);
            Thread consumer = new Thread(() => queue.Dequeue());
            consumer.Start();
            Thread.Sleep(100);
            queue.Enqueue(new FSFile { FilePath = NewFile(folder, "c.pdf") }, false);
            consumer.Join();
            // The count of 7 shows that the waiting Dequeue removed none of the six missing
            // entries and did not take c.pdf, which was enqueued while it ran.
            Assert.Equal(7, queue.Count);
        }
    }
}
