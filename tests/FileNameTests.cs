/*
 * Tests the static FileName helpers: temp file names, the Safe* wrappers that report failure as
 * false, the checked copy, GetUniquePath numbering and the path string helpers. Each test works in
 * its own folder made by NewFolder.
 */
using System;
using System.IO;
using NETCommon.Shell;
using Xunit;
using static Tests.TestHelper;

namespace Tests
{
    public class FileNameTests
    {
        [Fact]
        public void GetTempFileIsUniqueInTheTempFolder()
        {
            // These settings are static, so they stay in force for later tests.
            FileName.TmpFolderName = "nctest";
            FileName.TmpPrefix = "pre";
            // The extension is given once with its dot and once without; the two calls must still
            // give different names.
            string first = FileName.GetTempFile(".pdf"), second = FileName.GetTempFile("pdf");
            Assert.NotEqual(first, second);
            Assert.Equal(Path.Combine(Path.GetTempPath(), "nctest"), Path.GetDirectoryName(first));
            Assert.True(Directory.Exists(Path.GetDirectoryName(first)));
            // The name must be 15 to 17 digits, an underscore, the prefix with a counter, and then
            // ".pdf".
            Assert.Matches(@"^\d{15,17}_pre\d+\.pdf$", Path.GetFileName(first));
            long counter = FileName.IncCounter();
            // PrefixCounter gives the prefix with one past the value IncCounter returned; for
            // example, if IncCounter returned 41, this gives "pre42".
            Assert.Equal("pre" + (counter + 1), FileName.PrefixCounter());
        }

        [Fact]
        public void SafeOperationsGiveFalseInsteadOfExceptions()
        {
            string folder = NewFolder();
            string a = NewFile(folder, "a.txt", "abc");
            string b = Path.Combine(folder, "b.txt"), c = Path.Combine(folder, "c.txt");
            Assert.True(FileName.SafeCopyFile(a, b, false));
            // Without overwrite, the copy fails because b.txt now exists.
            Assert.False(FileName.SafeCopyFile(a, b, false));
            Assert.True(FileName.SafeRenameFile(b, c));
            // b.txt was renamed away, so a second rename has no source.
            Assert.False(FileName.SafeRenameFile(b, c));
            Assert.True(FileName.SafeMoveFile(c, b));
            Assert.False(FileName.SafeFileExists(c));
            Assert.Equal(3, FileName.SafeGetFileSize(b));
            // A missing file reports size 0, the same as an empty file would.
            Assert.Equal(0, FileName.SafeGetFileSize(c));
            Assert.False(FileName.SafeDeleteFile(c));
            // A null path gives false instead of an exception.
            Assert.False(FileName.SafeDeleteFile(null));
            Assert.False(FileName.SafeLaunchFile(c));
            string sub = Path.Combine(folder, "sub");
            Assert.True(FileName.SafeCreateFolder(sub));
            Assert.True(FileName.SafeFolderExists(sub));
            Assert.False(FileName.SafeCreateFolder(""));
            // The missing c.txt must not stop b.txt from being deleted.
            FileName.SafeDeleteFiles(new[] { b, c });
            Assert.False(FileName.SafeFileExists(b));
            Assert.True(FileName.SafeClearFolder(folder));
            Assert.Empty(Directory.GetFiles(folder));
            // SafeClearFolder removed only the files; the "sub" folder is still there, so a
            // non-recursive delete fails.
            Assert.False(FileName.SafeDeleteFolder(folder, false));
            Assert.True(FileName.SafeDeleteFolder(folder, true));
            // The folder is gone now, so both operations report false.
            Assert.False(FileName.SafeClearFolder(folder));
            Assert.False(FileName.SafeDeleteFolder(folder, true));
        }

        [Fact]
        public void VerySafeCopyFileChecksTheSourceAndTheCopy()
        {
            string folder = NewFolder();
            string src = NewFile(folder, "a.txt", "abc"), dst = Path.Combine(folder, "b.txt");
            string message;
            Assert.True(FileName.VerySafeCopyFile(src, dst, out message));
            // Success leaves the message empty.
            Assert.Equal("", message);
            Assert.Equal("abc", File.ReadAllText(dst));
            Assert.False(FileName.VerySafeCopyFile(dst + ".missing", dst, out message));
            Assert.Equal("The source file does not exists", message);
            string empty = NewFile(folder, "empty.txt", "");
            // A zero-length source is refused even though it exists.
            Assert.False(FileName.VerySafeCopyFile(empty, dst, out message));
            Assert.Contains("length is 0 byte", message);
            // A destination folder that does not exist gives false and a non-empty message.
            Assert.False(FileName.VerySafeCopyFile(src, Path.Combine(folder, "no/such/dir.txt"), out message));
            Assert.NotEqual("", message);
            // The throwing variant raises a plain Exception that carries the same message.
            Exception ex = Assert.Throws<Exception>(() => FileName.VerySafeCopyFileThrowOnError(empty, dst));
            Assert.Contains("length is 0 byte", ex.Message);
            FileName.VerySafeCopyFileThrowOnError(src, dst);
        }

        [Fact]
        public void GetUniquePathNumbersTakenNames()
        {
            string folder = NewFolder();
            string free = Path.Combine(folder, "free.pdf");
            // A path that is not taken comes back unchanged.
            Assert.Equal(free, FileName.GetUniquePath(free));
            string taken = NewFile(folder, "a.pdf");
            NewFile(folder, "a (1).pdf");
            // Taken names get " (n)" before the extension; "a (1).pdf" is taken, so the next free
            // name is "a (2).pdf".
            Assert.Equal(Path.Combine(folder, "a (2).pdf"), FileName.GetUniquePath(taken));
            // A limit of 2 tries does not reach the free "a (2).pdf", so the method throws.
            FileNameException ex = Assert.Throws<FileNameException>(() => FileName.GetUniquePath(taken, 2));
            Assert.Equal("Failed to find a unique file name.", ex.Message);
        }

        [Fact]
        public void PathHelpersWorkOnLocalPaths()
        {
            // With true, the '/' separator is replaced along with the null character; with false,
            // only the null character is replaced.
            Assert.Equal("a_b_c", FileName.ReplaceNotAllowed("a/b\0c", "_", true));
            Assert.Equal("a/b_c", FileName.ReplaceNotAllowed("a/b\0c", "_", false));
            // The two-argument form keeps only the file name under the new folder.
            Assert.Equal("/out/f.pdf", FileName.ChangeFolderOfFile("/in/sub/f.pdf", "/out"));
            // The old root is matched without regard to case or trailing slashes, and the part
            // below it is kept under the new root.
            Assert.Equal("/out/sub/f.pdf", FileName.ChangeFolderOfFile("/in/Sub/f.pdf", "/IN/", "/out/"));
            Assert.Equal("/out/f.pdf", FileName.ChangeFolderOfFile("/in/f.pdf", "/in", "/out"));
            string root = NewFolder();
            // The last argument creates the target subfolder on disk.
            string moved = FileName.ChangeFolderOfFile("/in/sub/f.pdf", "/in", root, true);
            Assert.True(Directory.Exists(Path.Combine(root, "sub")));
            File.WriteAllText(moved, "x");
            // Only the file name counts, so the folder part of the first argument is ignored.
            Assert.True(FileName.IsFileExistsInAnotherFolder("/in/f.pdf", Path.Combine(root, "sub")));
            Assert.True(FileName.IsFileExistsInAnotherFolder("f.pdf", Path.Combine(root, "sub")));
            Assert.False(FileName.IsFileExistsInAnotherFolder("/in/f.pdf", root));
            // Case, a trailing slash and a trailing space do not make paths differ.
            Assert.True(FileName.IsPathEqual("/A/b/ ", "/a/B"));
            Assert.False(FileName.IsPathEqual("/a/b", "/a/c"));
            Assert.Equal("b", FileName.GetFolderName("/a/b"));
            Assert.Equal("b", FileName.GetFolderName("/a/b/"));
            // The root folder and null both give "".
            Assert.Equal("", FileName.GetFolderName("/"));
            Assert.Equal("", FileName.GetFolderName(null));
        }
    }
}
