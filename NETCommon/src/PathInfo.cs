/*
 * Decides whether a path refers to a network location, using local names and addresses gathered
 * once in the constructor. The constructor collects every IP address of every adapter, the machine
 * name, localhost, and the drives that WMI Win32_LogicalDisk reports with DriveType 4, all
 * lowercased. A failure in either lookup is swallowed and leaves that list empty. IsNetworkPath
 * then treats a drive path as network only if its drive is in that list, and a path starting with
 * a backslash as network unless it names this computer.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace NETCommon
{
    public class PathInfo
    {
        private List<string> ipAddresses;
        private List<string> localComputer;
        private List<string> networkDrives;
        private List<string> lowerCheckList;

        public PathInfo()
        {
            ipAddresses = new List<string>();

            try
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    IPInterfaceProperties properties = adapter.GetIPProperties();

                    foreach (IPAddressInformation ip in properties.AnycastAddresses)
                        ipAddresses.Add(ip.Address.ToString().ToLower());
                    foreach (IPAddressInformation ip in properties.MulticastAddresses)
                        ipAddresses.Add(ip.Address.ToString().ToLower());
                    foreach (IPAddressInformation ip in properties.UnicastAddresses)
                        ipAddresses.Add(ip.Address.ToString().ToLower());
                }
            }
            catch
            { }

            localComputer = new List<string>();
            localComputer.Add(Environment.MachineName.ToLower());
            localComputer.Add("localhost");

            networkDrives = new List<string>();
            try
            {
                using (System.Management.ManagementClass driveClass = new System.Management.ManagementClass("Win32_LogicalDisk"))
                {
                    foreach (System.Management.ManagementObject drive in driveClass.GetInstances())
                    {
                        uint driveType = Convert.ToUInt32(drive.GetPropertyValue("DriveType"));
                        string driveName = Convert.ToString(drive.GetPropertyValue("Name"));
                        // DriveType 4 is the Win32_LogicalDisk value for a network drive. Name is
                        // the letter with its colon, such as "z:", matching the two characters
                        // IsNetworkPath compares.
                        if (driveType == 4 && !String.IsNullOrEmpty(driveName))
                            networkDrives.Add(driveName.ToLower());
                    }
                }
            }
            catch
            { }
            // Names and addresses compared against the host part of a UNC path.
            lowerCheckList = new List<string>(ipAddresses);
            lowerCheckList.AddRange(localComputer);
        }
        /// <summary>
        /// Throws ArgumentNullException for null, empty or blank input, and ArgumentException for a
        /// path that is in neither drive nor backslash form, such as a relative name. Input is
        /// lowercased to match the lowercased lists.
        /// </summary>
        public bool IsNetworkPath(string path)
        {
            if (path != null) path = path.Trim().ToLower();

            if (String.IsNullOrEmpty(path))
                throw new ArgumentNullException("The path is invalid");

            // A single character such as "c" is neither a drive path nor UNC, so it is reported as
            // local. For "Z:\data", the prefix "z:" is looked up in networkDrives.
            if (path.Length < 2) return false;

            //Check for mapped drives
            if (path[1] == ':')
            {
                //Local path, but is the drive letter a network drive?
                if (networkDrives.Contains(path.Substring(0, 2)))
                    return true;
                else
                    return false;
            }

            //Check for UNC paths \\
            if (path.StartsWith(@"\"))
            {
                // \\localhost\share matches \\localhost and counts as local, while \\server\share
                // matches nothing and counts as network. The whole host is compared, up to the next
                // backslash or the end, so \\localhost2\share counts as network.
                foreach (string computer in lowerCheckList)
                {
                    //Computer or IP address
                    if ((path + @"\").StartsWith(String.Format(@"\\{0}\", computer)))
                        return false;
                }
                //Wasn't \\computer\ or \\IP\ but single slash at beginning and it wasn't a windows path, so must be considered UNC
                return true;
            }
            //error invalid path
            throw new ArgumentException("The path is invalid");
        }
    }
}
