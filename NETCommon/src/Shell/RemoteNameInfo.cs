/*
 * Immutable holder for three strings describing a remote name: its universal name, its connection
 * name and the remaining path. The values are set only through a constructor and exposed as
 * read-only properties. The parameterless constructor sets all three to empty strings rather than
 * null.
 */
namespace NETCommon.Shell
{
    public class RemoteNameInfo
    {
        private string universalName;
        private string connectionName;
        private string remainingPath;

        public RemoteNameInfo(string universalName, string connectionName, string remainingPath)
        {
            this.universalName = universalName;
            this.connectionName = connectionName;
            this.remainingPath = remainingPath;
        }
        public RemoteNameInfo()
            : this("", "", "")
        { }
        public string UniversalName
        {
            get
            {
                return universalName;
            }
        }
        public string ConnectionName
        {
            get
            {
                return connectionName;
            }
        }
        public string RemainingPath
        {
            get
            {
                return remainingPath;
            }
        }
    }
}
