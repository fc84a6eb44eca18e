/*
 * Gives tests a fresh temporary folder, files written into it, and a polling wait that fails the
 * test by assertion when its time limit passes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    static class TestHelper
    {
        public static string NewFolder()
        {
            // The GUID in "N" format keeps each call's folder unique.
            string folder = Path.Combine(Path.GetTempPath(), "nctest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string NewFile(string folder, string name, string text = "data")
        {
            string path = Path.Combine(folder, name);
            // Creates any subfolders that the name holds, such as "x/a.txt".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        public static void WaitUntil(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                // Fails the test once the wait reaches the limit. The condition is checked every
                // 50 ms.
                Assert.True(sw.ElapsedMilliseconds < milliseconds, "timed out");
                Thread.Sleep(50);
            }
        }
    }
}
