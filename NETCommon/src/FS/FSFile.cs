/*
 * Describes one file found under a watched folder: its full path, the root folder it was found
 * from, its containing folder and an opaque Tag, and round-trips the paths as XML attributes. Each
 * path setter caches the string's hash code, and equality compares only the cached FilePath hash,
 * which is how the file queue recognises a file already queued.
 */
using System;

namespace NETCommon.FS
{
    public class FSFile :XmlDataObject, IEquatable<FSFile>
    {
        private string filePath = "";
        private System.String root = "";
        private System.String folderPath = "";
        private int filePathHash;
        private int rootHash;
        private int folderPathHash;

        public FSFile()
            : base()
        {
          
        }

        /// <summary>
        /// GetAttribute returns an empty string for a missing attribute, so absent values load as
        /// "" rather than null.
        /// </summary>
        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            FilePath = el.GetAttribute("FilePath");
            RootFolderPath = el.GetAttribute("RootFolderPath");
            FolderPath = el.GetAttribute("FolderPath");
        }

        /// <summary>
        /// With writeElement false only the three attributes are written, so the caller must
        /// already have an element open.
        /// </summary>
        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            if (writeElement) writer.WriteStartElement("FSFile");
            writer.WriteAttributeString("FilePath", FilePath);
            writer.WriteAttributeString("RootFolderPath", RootFolderPath);
            writer.WriteAttributeString("FolderPath", FolderPath);
            if (writeElement) writer.WriteEndElement();
        }

        public string FilePath 
        { 
            get { return filePath; }
            // The value must not be null, because its hash code is taken at once.
            set { filePath = value;
                filePathHash = filePath.GetHashCode();
            }
        }
        public System.String RootFolderPath 
        {
            get { return root; }
            set { 
                root = value;
                rootHash = root.GetHashCode();
            }
        }
        public System.String FolderPath 
        { 
            get { return folderPath; }
            set { folderPath = value;
            folderPathHash = folderPath.GetHashCode();
            }
        }

        public object Tag 
        {
            get { return data; }
            set { data = value; }
        }

        private object data;

        /// <summary>
        /// True only when the path is set, the file exists and it can be opened for writing, so a
        /// file held open by another process reads as false; any exception also gives false.
        /// </summary>
        internal bool IsWrittable()
        {
            try
            {
                if (!string.IsNullOrEmpty(filePath) && Shell.FileName.SafeFileExists(filePath))
                {
                    using (System.IO.FileStream fs = System.IO.File.OpenWrite(filePath))
                    {
                        fs.Close();
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                IfDebug("fileopen: " + ex.Message);
                return false;
            }
        }
        private void IfDebug(string message)
        {
        }

        #region IEquatable<FSFile> Members

        /// <summary>
        /// String hash codes are case-sensitive, so paths that differ only in letter case count as
        /// different files; the root and folder paths are not compared.
        /// </summary>
        public bool Equals(FSFile other)
        {
            if (other == null)
            {
                return false;
            }
            return this.filePathHash == other.filePathHash;
        }

        #endregion
    }
}
