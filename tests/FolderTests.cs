/*
 * Tests FSFolder, both its one-time read into an FSFileQueue and its two ways of tracking new
 * files, and tests saving an FSFile to XML and reading it back.
 */
using System.IO;
using System.Threading;
using NETCommon.FS;
using Xunit;
using static Tests.TestHelper;

namespace Tests
{
    public class FolderTests
    {
        /// <summary>
        /// Gives the folder a fresh queue and starts a read. It waits until IsReadingFiles is
        /// false, then pauses 300 ms so that queued files can arrive before the count is taken.
        /// </summary>
        static FSFileQueue ReadAll(FSFolder folder)
        {
            folder.Queue = new FSFileQueue();
            folder.ReadAllFiles();
            WaitUntil(() => !folder.IsReadingFiles);
            Thread.Sleep(300);
            return folder.Queue;
        }

        [Fact]
        public void ReadAllFilesQueuesMatchingFilesWithTag()
        {
            string root = NewFolder();
            string pdf = NewFile(root, "a.PDF");
            NewFile(root, "b.doc");
            NewFile(root, "c.txt");
            NewFile(root, "sub/d.pdf");
            // The filter ignores case, so a.PDF and b.doc match while c.txt does not; sub/d.pdf is
            // found only once Subfolders is on.
            FSFolder folder = new FSFolder { FolderPath = root, Filter = "pdf;DOC", Tag = "job" };
            Assert.Equal(2, ReadAll(folder).SafeCount);
            folder.Subfolders = true;
            Assert.Equal(3, ReadAll(folder).SafeCount);
            folder.MaxFilesToRead = 1;
            Assert.Equal(1, ReadAll(folder).SafeCount);
            folder.MaxFilesToRead = 0;
            // An empty filter takes every file, so all four are queued.
            folder.Filter = "";
            FSFileQueue queue = ReadAll(folder);
            Assert.Equal(4, queue.SafeCount);
            FSFile file = queue.Dequeue();
            Assert.Equal("job", file.Tag);
            // RootFolderPath is the folder being read, while FolderPath is the file's own folder.
            Assert.Equal(root, file.RootFolderPath);
            Assert.Equal(Path.GetDirectoryName(file.FilePath), file.FolderPath);
        }

        [Fact]
        public void DirectoryChangeTrackingQueuesNewMatchingFiles()
        {
            string root = NewFolder();
            FSFolder folder = new FSFolder { FolderPath = root, Filter = "pdf", Queue = new FSFileQueue() };
            folder.StartTracking();
            // Files starting with "~$" or "." and files of other extensions must not be queued.
            NewFile(root, "~$a.pdf");
            NewFile(root, ".hidden.pdf");
            NewFile(root, "b.txt");
            string pdf = NewFile(root, "c.pdf");
            WaitUntil(() => folder.Queue.SafeCount > 0);
            // The extra wait lets late watcher events arrive, so a count of 1 shows that no
            // skipped file was queued and c.pdf was not queued twice.
            Thread.Sleep(500);
            folder.StopTracking();
            Assert.Equal(1, folder.Queue.SafeCount);
            Assert.Equal(pdf, folder.Queue.Dequeue().FilePath);
        }

        [Fact]
        public void TimerTrackingReadsTheFolderWhileTheQueueIsEmpty()
        {
            string root = NewFolder();
            FSFolder folder = new FSFolder { FolderPath = root, TrackingType = TrackingType.TimerBased, Queue = new FSFileQueue() };
            folder.StartTracking();
            string pdf = NewFile(root, "a.pdf");
            WaitUntil(() => folder.Queue.SafeCount == 1);
            // Dequeue empties the queue, and a.pdf is still on disk, so the timer's next read
            // queues it again.
            Assert.Equal(pdf, folder.Queue.Dequeue().FilePath);
            WaitUntil(() => folder.Queue.SafeCount == 1);
            folder.StopTracking();
        }

        [Fact]
        public void FSFileRoundTripsThroughXml()
        {
            FSFile file = new FSFile { FilePath = "/in/sub/a.pdf", RootFolderPath = "/in", FolderPath = "/in/sub" };
            FSFile back = new FSFile();
            // FromXml must restore all three paths from the document that ToXml produced.
            back.FromXml(file.ToXml(System.Xml.ConformanceLevel.Document, true));
            Assert.Equal("/in/sub/a.pdf", back.FilePath);
            Assert.Equal("/in", back.RootFolderPath);
            Assert.Equal("/in/sub", back.FolderPath);
            string path = Path.Combine(NewFolder(), "file.xml");
            file.ToFile(path);
            back = new FSFile();
            back.FromFile(path);
            Assert.True(back.Equals(file));
            Assert.Equal("/in/sub", back.FolderPath);
        }
    }
}
