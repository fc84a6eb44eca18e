namespace NETCommon.FS
{
    /// <summary>
    /// How FSFolder notices new files in its folder.
    /// </summary>
    public enum TrackingType
    {
        /// <summary>
        /// A FileSystemWatcher reports created and changed files.
        /// </summary>
        DirectoryChangeBased,
        /// <summary>
        /// The folder is read again every 2 seconds while the queue is empty.
        /// </summary>
        TimerBased
    }
}
