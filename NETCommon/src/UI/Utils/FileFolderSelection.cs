/*
 * Static shortcuts that show a standard open, save or folder dialog and return the user's choice.
 * Each shorter overload passes null for the arguments it omits and ends in the full overload. A
 * null filter, folder or file name leaves that dialog property at its default. Cancelling never
 * yields null: open returns an empty array or an empty string, and save and folder return an empty
 * string, so callers should test for length zero.
 */
using System.Windows.Forms;

namespace NETCommon.UI.Utils
{
    public static class FileFolderSelection
    {
        public static string[] GetOpenFileNames(string filter, string initialFolder, string initialFileName, bool multiselect)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = multiselect;
            if (initialFolder != null) ofd.InitialDirectory = initialFolder;
            if (initialFileName != null) ofd.FileName = initialFileName;
            if (filter != null) ofd.Filter = filter;
            // Any result other than OK, such as Cancel, returns an empty array.
            if (ofd.ShowDialog() != DialogResult.OK) return new string[0];
            return ofd.FileNames;
        }
        public static string GetOpenFileName(string filter, string initialFolder, string initialFileName)
        {
            string[] tmp = GetOpenFileNames(filter, initialFolder, initialFileName, false);
            // Only the first name is taken; with multiselect false the dialog returns at most one.
            return tmp.Length > 0 ? tmp[0] : "";
        }
        public static string GetOpenFileName(string filter, string initialFolder)
        {
            return GetOpenFileName(filter, initialFolder, null);
        }
        public static string GetOpenFileName(string filter)
        {
            return GetOpenFileName(filter, null);
        }
        public static string GetOpenFileName()
        {
            return GetOpenFileName(null);
        }

        public static string GetSaveFileName(string filter, string initialFolder, string initialFileName)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            if (filter != null) sfd.Filter = filter;
            if (initialFolder != null) sfd.InitialDirectory = initialFolder;
            if (initialFileName != null) sfd.FileName = initialFileName;
            if (sfd.ShowDialog() != DialogResult.OK) return "";
            // A save dialog yields a single path, so FileNames[0] is the chosen file.
            return sfd.FileNames[0];
        }

        public static string GetSaveFileName(string filter, string initialFolder)
        {
            return GetSaveFileName(filter, initialFolder, null);
        }

        public static string GetSaveFileName(string filter)
        {
            return GetSaveFileName(filter, null);
        }

        public static string GetSaveFileName()
        {
            return GetSaveFileName(null);
        }

        public static string SelectFolder(string initialFolder)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // An empty string is skipped as well, so the parameterless overload, which passes "",
            // leaves SelectedPath at its default.
            if (initialFolder != null && initialFolder != "")
                fbd.SelectedPath = initialFolder;
            if (fbd.ShowDialog() != DialogResult.OK) return "";
            return fbd.SelectedPath;
        }

        public static string SelectFolder()
        {
            return SelectFolder("");
        }
    }
}
