/*
 * Wraps advapi32 service control calls to delete a service and to read or change the account it
 * runs under. A single Service Control Manager handle is held in scmHandle. If a caller opened it
 * with OpenSCManager, each operation reuses it and leaves it open; otherwise the operation opens
 * it itself and closes it in a finally block. Every operation opens the named service with full
 * access, makes one call and closes the service handle before returning. Failures come back as
 * false or null rather than exceptions, and Dispose closes any manager handle still open.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace NETCommon.Services
{
    public class SCM : IDisposable
    {
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManager")]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, uint desiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "CloseServiceHandle")]
        private static extern int CloseServiceHandle(IntPtr serviceHandle);

        [DllImport("advapi32.dll", EntryPoint = "DeleteService")]
        private static extern int DeleteService(IntPtr serviceHandle);

        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig")]
        private static extern int ChangeServiceConfig(IntPtr serviceHandle, uint serviceType, uint startType,
                                    uint errorControl, string binaryPath, string loadGroupOrder,
                                    uint tagId, string dependencies, string serviceStartName,
                                    string password, string displayName);

        [DllImport("advapi32.dll", EntryPoint = "OpenService")]
        private static extern IntPtr OpenService(IntPtr scmHandle, string serviceName, uint desiredAccess);

        [DllImport("advapi32.dll", EntryPoint = "QueryServiceConfig", SetLastError = true)]
        private static extern int QueryServiceConfig(IntPtr serviceHandle, IntPtr qsc, uint buffSize, out uint bytesNeeded);

        /// <summary>
        /// SERVICE_NO_CHANGE, passed for a numeric field of ChangeServiceConfig, leaves that
        /// setting as it is. ERROR_INSUFFICIENT_BUFFER is the expected error from a size-only
        /// query.
        /// </summary>
        public const uint SC_MANAGER_ALL_ACCESS = 983103;
        public const uint SERVICE_ALL_ACCESS = 983551;
        public const uint SERVICE_NO_CHANGE = 0xffffffff;
        public const uint ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// Managed mirror of the native configuration block, read positionally by
        /// Marshal.PtrToStructure, so the field order must follow the native layout.
        /// </summary>
        struct QUERY_SERVICE_CONFIG
        {
            public uint serviceType;
            public uint startType;
            public uint errorControl;
            public string binaryPath;
            public string loadGroupOrder;
            public uint tagId;
            public string dependencies;
            public string serviceStartName;
            public string displayName;
        }

        /// <summary>
        /// Zero means no manager handle is open; CloseSCManager always resets it to zero.
        /// </summary>
        IntPtr scmHandle = IntPtr.Zero;

        public SCM()
        {
        }
        public bool IsSCManagerOpen
        {
            get
            {
                return scmHandle != IntPtr.Zero;
            }
        }
        /// <summary>
        /// Null machine and database names select the local default service database. A handle that
        /// is already open is returned as success and never replaced.
        /// </summary>
        public bool OpenSCManager()
        {
            //Already Open, then do nothing.
            if (IsSCManagerOpen) return true;

            //otherwise, open the one
            return (scmHandle = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS)) != IntPtr.Zero;
        }
        /// <summary>
        /// defaultSCM records whether this call opened the manager handle, so only a handle opened
        /// here is closed at the end. Returns true only if the service opens and the native delete
        /// call returns nonzero.
        /// </summary>
        public bool DeleteService(string serviceName)
        {
            //Determine if the default SCManager was open.
            bool defaultSCM = !IsSCManagerOpen;

            try
            {
                //Open the default SCManager if not open.
                if (OpenSCManager())
                {
                    IntPtr serviceHandle = OpenService(scmHandle, serviceName, SERVICE_ALL_ACCESS);
                    try
                    {
                        if (serviceHandle != IntPtr.Zero)
                        {
                            return DeleteService(serviceHandle) != 0;
                        }
                    }
                    finally
                    {
                        //Close the serviceHandle
                        if (serviceHandle != IntPtr.Zero) CloseServiceHandle(serviceHandle);
                    }

                }
                return false;
            }
            finally
            {
                //Close the opened default handle
                if (defaultSCM) CloseSCManager();
            }
        }

        public void CloseSCManager()
        {
            try
            {
                //Quit if there is no SCManager Open.
                if (scmHandle != IntPtr.Zero)
                    CloseServiceHandle(scmHandle);
            }
            finally
            {
                // Cleared in finally so the field is reset even if the close call throws, and a
                // later OpenSCManager opens a fresh handle.
                scmHandle = IntPtr.Zero;
            }
        }
        public bool ChangeServiceAccount(string serviceName, string account, string password)
        {
            //Determine if the default SCManager was open.
            bool defaultSCM = !IsSCManagerOpen;

            try
            {
                //Open the default SCManager if not already open
                if (!OpenSCManager()) return false;

                //Open Service handle
                IntPtr serviceHandle = OpenService(scmHandle, serviceName, SERVICE_ALL_ACCESS);

                try
                {
                    if (serviceHandle == IntPtr.Zero) return false;
                    // The SERVICE_NO_CHANGE values and null strings leave type, start mode, error
                    // control, path, group, dependencies and display name unchanged; only the
                    // start account and password are set.
                    int result = ChangeServiceConfig(serviceHandle, SERVICE_NO_CHANGE,
                                                    SERVICE_NO_CHANGE, SERVICE_NO_CHANGE, null, null, 0,
                                                    null, account, password, null);
                    return result != 0;
                }
                finally
                {
                    if (serviceHandle != IntPtr.Zero) CloseServiceHandle(serviceHandle);
                }
            }
            finally
            {
                if (defaultSCM) CloseSCManager();
            }
        }
        /// <summary>
        /// Returns the account the service starts under, or null on any failure, using a two-call
        /// query: one call for the size, one for the data.
        /// </summary>
        public string GetServiceAccount(string serviceName)
        {
            //Determine if the default SCManager was open.
            bool defaultSCM = !IsSCManagerOpen;

            try
            {
                //Open the default SCManager if not open.
                if (!OpenSCManager()) return null;

                //Open Service handle
                IntPtr serviceHandle = OpenService(scmHandle, serviceName, SERVICE_ALL_ACCESS);
                // Returns before the inner try, since there is no service handle to close.
                if (serviceHandle == IntPtr.Zero) return null;

                try
                {
                    IntPtr buff = IntPtr.Zero;
                    uint bytesNeeded = 0;

                    //Get the size needed for buffer
                    int result = QueryServiceConfig(serviceHandle, IntPtr.Zero, 0, out bytesNeeded);

                    //Buffer size should be returned
                    if (result == 0)
                    {
                        // The zero-size first call is expected to fail with
                        // ERROR_INSUFFICIENT_BUFFER and report bytesNeeded; any other error ends
                        // the method.
                        if (Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER)
                            return null;

                        //Allocate 
                        buff = Marshal.AllocHGlobal((int)bytesNeeded);
                        //Free up the buff.
                        try
                        {
                            // The second call fills the buffer; the strings live inside it, so the
                            // struct must be read before the buffer is freed.
                            result = QueryServiceConfig(serviceHandle, buff, bytesNeeded, out bytesNeeded);

                            if (result == 0) return null;

                            // PtrToStructure copies the pointed-to strings into managed strings,
                            // so sc stays usable after FreeHGlobal.
                            QUERY_SERVICE_CONFIG sc = (QUERY_SERVICE_CONFIG)Marshal.PtrToStructure(buff, typeof(QUERY_SERVICE_CONFIG));
                            return sc.serviceStartName;
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(buff);
                        }
                    }
                    // Reached when the size query succeeds with no buffer, which leaves no data to
                    // read.
                    return null;
                }
                finally
                {
                    if (serviceHandle != IntPtr.Zero) CloseServiceHandle(serviceHandle);
                }
            }
            finally
            {
                //Close the opened default handle
                if (defaultSCM) CloseSCManager();
            }
        }
        public void Dispose()
        {
            // Closes only the manager handle held by this instance; each call closes its own
            // service handles.
            CloseSCManager();
        }
    }
}
