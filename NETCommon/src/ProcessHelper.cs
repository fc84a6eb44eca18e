/*
 * Ends processes by name or by handle and releases their Process objects, ignoring failures to
 * kill.
 */
using System.Diagnostics;

namespace NETCommon
{
    public static class ProcessHelper
    {
        public static void KillProcess(string friendlyName)
        {
            try
            {
                // GetProcessesByName takes the name without the ".exe" extension; each match is
                // killed and freed, and any exception ends the loop quietly.
                foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcessesByName(friendlyName))
                {
                    KillProcess(p, true);
                }
            }
            catch
            {
            }
        }

        public static void KillProcess(System.Diagnostics.Process p, bool freeResources)
        {
            try
            {
                
                // Kill throws when the process has already exited or access is denied; the error
                // is ignored and the finally block still frees resources.
                p.Kill();
            }
            catch
            {
            }
            finally
            {
                if (freeResources)
                {
                    FreeProcessResources(p);
                }
            }
        }

        public static void FreeProcessResources(Process process)
        {
            try
            {
                // Dispose runs even when Close throws, and the Close exception then still reaches
                // the caller.
                process.Close();
            }
            finally
            {
                process.Dispose();
            }
        }

        public static void FreeProcessesResources(Process [] processes)
        {
            foreach (Process p in processes)
            {
                FreeProcessResources(p);
            }
        }
    }
}
