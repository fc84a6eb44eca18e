using System;
using System.Collections.Generic;
using System.IO;

namespace NETCommon.FS
{
    public class FileSearchEventArgs : EventArgs
    {
        public FileSearchEventArgs(string filePath, bool isError)
        {
            FilePath = filePath;
            IsError = isError;
        }

        /// <summary>
        /// The file found, or the folder that could not be read when IsError is true.
        /// </summary>
        public string FilePath { get; private set; }

        public bool IsError { get; private set; }
    }

    /// <summary>
    /// Walks a folder and reports each file whose extension is in the filter.
    /// </summary>
    public class FileSearch
    {
        private List<string> extensions = new List<string>();
        private int filesRead;

        /// <param name="filter">extensions without dots, separated by ',' or ';'; empty for every file</param>
        public FileSearch(string filter)
        {
            foreach (string e in filter.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                extensions.Add(e.Trim().ToUpper());
            }
        }

        public event EventHandler<FileSearchEventArgs> FileSearchEvent;

        public string RootDirectory { get; set; }

        /// <summary>
        /// Files to report at the most; 0 for no limit.
        /// </summary>
        public int MaxFilesToRead { get; set; }

        public void GetFiles(string folder, bool subfolders)
        {
            filesRead = 0;
            Search(folder, subfolders);
        }

        /// <returns>false once MaxFilesToRead files are reported</returns>
        private bool Search(string folder, bool subfolders)
        {
            string[] files;
            string[] folders;
            try
            {
                files = Directory.GetFiles(folder);
                folders = subfolders ? Directory.GetDirectories(folder) : new string[0];
            }
            catch (Exception)
            {
                OnFileSearchEvent(new FileSearchEventArgs(folder, true));
                return true;
            }

            foreach (string file in files)
            {
                string ext = Path.GetExtension(file).TrimStart('.').ToUpper();
                if (extensions.Count > 0 && !extensions.Contains(ext))
                {
                    continue;
                }
                OnFileSearchEvent(new FileSearchEventArgs(file, false));
                filesRead++;
                if (MaxFilesToRead > 0 && filesRead >= MaxFilesToRead)
                {
                    return false;
                }
            }

            foreach (string sub in folders)
            {
                if (!Search(sub, true))
                {
                    return false;
                }
            }
            return true;
        }

        protected virtual void OnFileSearchEvent(FileSearchEventArgs e)
        {
            EventHandler<FileSearchEventArgs> handler = FileSearchEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
