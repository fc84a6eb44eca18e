/*
 * Watches one folder, optionally with subfolders, and feeds files into a shared FSFileQueue as
 * FSFile items carrying the folder's Tag. Files arrive in three ways: ReadAllFiles runs one
 * background scan; TimerBased tracking loops and rescans whenever the queue is empty;
 * DirectoryChangeBased tracking reacts to FileSystemWatcher create and change events. Watcher
 * events must pass the extension filter, and hidden files and names starting with "~$" are
 * skipped. Set TrackingType before StartTracking and keep it until StopTracking, since both
 * methods branch on its current value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;

namespace NETCommon.FS
{
    public class FSFolder
    {
        private string folderPath = "";
        private bool subfolders = false;
        private FSFileQueue sharedQueue;
        private SimpleAsyncTask readTask;
        private string filter = "";
        private FileSystemWatcher watcher;
        private int maxFilesToRead;
        private object data;
        private TrackingType trackingType;

        public FSFolder()
        {
        }

        public TrackingType TrackingType
        {
            get { return trackingType; }
            set { trackingType = value; }

        }

        public string FolderPath
        {
            get { return folderPath; }
            set { folderPath = value; }
        }

        public bool Subfolders
        {
            get { return subfolders; }
            set { subfolders = value; }
        }

        public FSFileQueue Queue 
        {
            get { return sharedQueue; }
            set { sharedQueue = value; }
        }

        /// <summary>
        /// Extensions separated by commas or semicolons; setting the filter rebuilds the uppercase
        /// list used by IsExtMatch.
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set {  filter = value; 
            RebuildFilter();
            }
        }

        public object Tag 
        {
            get { return data; }
            set { data = value; }
        }

        private List<string> extensions = new List<string>();
        /// <summary>
        /// Compares the extension without its dot and ignores case: with Filter "doc;xls", "a.Doc"
        /// matches and "a.txt" does not. An empty list matches every file.
        /// </summary>
        private bool IsExtMatch(string filePath)
        {
            string ext = Path.GetExtension(filePath).TrimStart('.').ToUpper();
           
            return (extensions.Count == 0) || extensions.Contains(ext);
        }

        private void RebuildFilter()
        { 
            string []exts= filter.Split(new char[]{',',';'}, StringSplitOptions.RemoveEmptyEntries);
            extensions.Clear();
            foreach (string e in exts)
            {
                extensions.Add(e.Trim().ToUpper());
            }
        }
        private void ReadAllFilesTask(object data)
        {
            // The raw Filter string goes to FileSearch, while watcher events are checked against
            // the parsed extension list instead.
            FileSearch fs = new FileSearch(this.Filter);
            fs.RootDirectory = folderPath;
            fs.FileSearchEvent += (sender, e) =>
                {
                    // Search errors are skipped; each file found becomes an FSFile queued with the
                    // default asynchronous Enqueue.
                    if (!e.IsError)
                    {
                        FSFile f = new FSFile();
                        f.RootFolderPath = folderPath;
                        f.FilePath = e.FilePath;
                        f.FolderPath = Path.GetDirectoryName(e.FilePath);
                        f.Tag = Tag;
                        if (Queue != null)
                            Queue.Enqueue(f);
                    }
                };
            fs.MaxFilesToRead = maxFilesToRead;
            fs.GetFiles(folderPath, subfolders);
        }

        void watcher_Changed(object sender, FileSystemEventArgs e)
        {
            WatcherProcessChanged(e);
        }

        void watcher_Created(object sender, FileSystemEventArgs e)
        {
            WatcherProcessChanged(e);
        }

        private void IfDebug(string message)
        {
        }

        private void WatcherProcessChanged(FileSystemEventArgs e)
        {
            // A single write can raise several Changed events; when CheckFileInQueue is on, the
            // queue's duplicate check keeps the repeats out.
            if (e.ChangeType == WatcherChangeTypes.Changed || e.ChangeType == WatcherChangeTypes.Created)
            {
                try
                {
                    // The file must still exist when the event is handled; any exception here
                    // drops the event without notice.
                    bool fileExists = System.IO.File.Exists(e.FullPath);
                    bool extMatch = IsExtMatch(e.FullPath);
                    if (fileExists)
                    {
                        if (extMatch)
                        {
                            ProcessChanged(e.FullPath);
                        }
                    }

                }
                catch (Exception)
                {

                }
            }
        }

      
        private void ProcessChanged(string fullPath)
        {
            // During a scan, a queue that accepts duplicates would get the same file from both the
            // scan and the watcher, so the event is left to the scan.
            if (IsReadingFiles)
            {
                if (Queue != null && !Queue.CheckFileInQueue)
                {
                    return;
                }
            }

            if (!CanAdd(fullPath))
            {
                return;
            }

            FSFile f = new FSFile();
            f.RootFolderPath = folderPath;
            f.FolderPath = Path.GetDirectoryName(fullPath);
            f.FilePath = fullPath;
            f.Tag = Tag;

            if (Queue != null)
            {
                Queue.Enqueue(f);
            }
        }

        /// <summary>
        /// Rejects hidden files, names starting with "~$", and any path whose attributes cannot be
        /// read.
        /// </summary>
        private bool CanAdd(string filePath)
        {
            try
            {
                FileInfo info = new FileInfo(filePath);
                if ((info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    return false;
                }
                if (info.Name.StartsWith("~$"))
                {
                    return false;
                }
                return true;

            }
            catch
            {
                return false;
            }
        }
        public void StartTracking()
        {

            // Each mode starts at most once; a second call while it is running returns at once.
            if (TrackingType == NETCommon.FS.TrackingType.DirectoryChangeBased)
            {
                if (watcher != null)
                {
                    return;
                }
                watcher = new FileSystemWatcher(folderPath);
                watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime;
                watcher.IncludeSubdirectories = this.subfolders;
                watcher.Created += new FileSystemEventHandler(watcher_Created);
                watcher.Changed += new FileSystemEventHandler(watcher_Changed);
                watcher.EnableRaisingEvents = true;
            }
            else if (TrackingType == NETCommon.FS.TrackingType.TimerBased)
            {
                if (reader != null)
                {
                    return;
                }
                reader = new NETCommon.AsyncFunction(completed);
                reader.Run(readfiles);
            }
        }

        /// <summary>
        /// Until this callback runs, reader stays set, so StartTracking called right after
        /// StopTracking returns without starting a new loop.
        /// </summary>
        private void completed(object data)
        {
            try
            {
                reader.Dispose();
            }
            catch
            { 
            }
            reader = null;
        }

        private void readfiles(object data)
        {
            // Polls until cancelled: with no queue it waits 100 ms, with items still queued it
            // waits 2 s, otherwise it runs a full scan and then waits 2 s. New scans therefore
            // start only once consumers have drained the queue, and exceptions are swallowed so
            // the loop keeps running.
            while (!reader.CancellationPending)
            {
                try
                {
                    if (Queue == null)
                    {
                        System.Threading.Thread.Sleep(100);
                        continue;
                    }

                    if (Queue.Count > 0)
                    {
                        System.Threading.Thread.Sleep(2000);
                        continue;
                    }

                    ReadAllFilesTask(null);
                    System.Threading.Thread.Sleep(2000);
                }
                catch
                { 
                    
                }
            }
        }

        private NETCommon.AsyncFunction reader = null; 

        public void StopTracking()
        {
            if (TrackingType == NETCommon.FS.TrackingType.DirectoryChangeBased)
            {
                if (watcher == null)
                {
                    return;
                }
                watcher.EnableRaisingEvents = false;
                watcher.Dispose();
                watcher = null;
            }
            else if (TrackingType == NETCommon.FS.TrackingType.TimerBased)
            {
                if (reader == null)
                {
                    return;
                }
                try
                {
                    // Cancel only asks the loop to stop; reader is cleared later by completed.
                    reader.Cancel();
                }
                catch
                {
                }
            }

        }
        public void ReadAllFiles()
        {
            // Only one scan runs at a time; a call made during a scan is ignored.
            if (readTask != null)
            {
                return;
            }

            this.readTask = new SimpleAsyncTask(this.ReadAllFilesTask);
            // Clearing readTask when the task finishes ends IsReadingFiles and allows the next
            // ReadAllFiles.
            readTask.AsyncOperationFinished += (a, e) =>
                {
                    readTask = null;
                };
            readTask.Start(null);
        }

        public bool IsReadingFiles
        {
            get { return readTask != null; }
        }

        public int MaxFilesToRead
        {
            get { return maxFilesToRead; }
            set { maxFilesToRead = value; }
        }
    }
}
