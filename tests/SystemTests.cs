/*
 * Tests PathInfo, ProcessHelper, SCM and FileName's UNC lookups. The service and network tables
 * are plain text files that the tests name through the STUB_SERVICES and STUB_NETWORK environment
 * variables.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using NETCommon;
using NETCommon.Services;
using NETCommon.Shell;
using Xunit;
using static Tests.TestHelper;

namespace Tests
{
    public class SystemTests
    {
        [Fact]
        public void PathInfoTellsNetworkPaths()
        {
            PathInfo info = new PathInfo();
            Assert.False(info.IsNetworkPath(@"\\localhost\share"));
            Assert.False(info.IsNetworkPath(@"\\" + Environment.MachineName + @"\share"));
            Assert.False(info.IsNetworkPath(@"\\127.0.0.1\share"));
            Assert.True(info.IsNetworkPath(@"\\fileserver\share"));
            Assert.True(info.IsNetworkPath(@"\\localhost2\share"));
            Assert.False(info.IsNetworkPath(@"C:\data"));
            // A blank path throws ArgumentNullException, and a relative path throws
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => info.IsNetworkPath(" "));
            Assert.Throws<ArgumentException>(() => info.IsNetworkPath("data/file.pdf"));
        }

        static Process StartCopy(string program)
        {
            // The program is a copy of /bin/sleep, so the argument keeps it running for 60 seconds
            // unless it is killed.
            return Process.Start(program, "60");
        }

        [Fact]
        public void ProcessHelperKillsByNameAndByProcess()
        {
            // A random name ensures that killing by name hits only these copies.
            string name = "nct" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string program = Path.Combine(NewFolder(), name);
            File.Copy("/bin/sleep", program);
            Process first = StartCopy(program), second = StartCopy(program);
            ProcessHelper.KillProcess(name);
            Assert.True(first.WaitForExit(5000) && second.WaitForExit(5000));
            ProcessHelper.FreeProcessesResources(new[] { first, second });
            Process third = StartCopy(program);
            int id = third.Id;
            // With true, the Process object is also released, so reading HasExited afterwards
            // throws.
            ProcessHelper.KillProcess(third, true);
            Assert.Throws<InvalidOperationException>(() => third.HasExited);
            // Waits until no process with the old id is left under that name.
            WaitUntil(() => Array.TrueForAll(Process.GetProcessesByName(name), p => p.Id != id));
        }

        [Fact]
        public void SCMDeletesChangesAndReadsServices()
        {
            // Each line holds a service name and its account.
            string table = NewFile(NewFolder(), "services.txt", "alpha LocalSystem\nbeta .\\builder\n");
            Environment.SetEnvironmentVariable("STUB_SERVICES", table);
            using (SCM scm = new SCM())
            {
                Assert.Equal("LocalSystem", scm.GetServiceAccount("alpha"));
                // Changing the account works before OpenSCManager has been called.
                Assert.True(scm.ChangeServiceAccount("alpha", @".\runner", "secret"));
                Assert.True(scm.OpenSCManager());
                // Service names are matched without regard to case.
                Assert.Equal(@".\runner", scm.GetServiceAccount("ALPHA"));
                Assert.True(scm.DeleteService("beta"));
                Assert.True(scm.IsSCManagerOpen);
                Assert.Null(scm.GetServiceAccount("beta"));
                // A deleted service and an unknown one both give false.
                Assert.False(scm.DeleteService("beta"));
                Assert.False(scm.ChangeServiceAccount("gamma", "x", "y"));
            }
            // The table is written back without the deleted service, and the password is not
            // stored.
            Assert.Equal("alpha .\\runner\n", File.ReadAllText(table));
        }

        [Fact]
        public void GetUNCPathResolvesMappedAndSharedDrives()
        {
            // One line maps drive Z: to a UNC share; the other shares the local D:\ under the name
            // "data".
            string table = NewFile(NewFolder(), "network.txt", "drive Z: \\\\server\\docs\nshare data D:\\\n");
            Environment.SetEnvironmentVariable("STUB_NETWORK", table);
            Assert.Equal(@"\\server\docs\reports", FileName.GetUNCPath(@"Z:\reports"));
            // The drive letter matches in lower case, and the result splits into the connection
            // and the rest of the path.
            RemoteNameInfo info = FileName.GetRemoteNameInfo(@"z:\reports\a.pdf", true);
            Assert.Equal(@"\\server\docs", info.ConnectionName);
            Assert.Equal(@"\reports\a.pdf", info.RemainingPath);
            // A path on a shared local drive becomes \\machine\share plus the rest of the path.
            Assert.Equal(@"\\" + Environment.MachineName + @"\data\x\a.pdf", FileName.GetUNCPath(@"D:\x\a.pdf"));
            // An unknown drive comes back unchanged, with a trailing separator added.
            Assert.Equal(@"E:\x\", FileName.GetUNCPath(@"E:\x"));
            Assert.Null(FileName.GetRemoteNameInfo(@"E:\x", false));
            // With false the lookup gives null, and with true it throws a Win32Exception carrying
            // this native code.
            Assert.Equal(2250, Assert.Throws<Win32Exception>(() => FileName.GetRemoteNameInfo(@"E:\x", true)).NativeErrorCode);
            Assert.Equal("", FileName.GetUNCPath(null));
            // With one argument, null gives ""; with the flag set to true, null throws
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => FileName.GetUNCPath(null, true));
        }
    }
}
