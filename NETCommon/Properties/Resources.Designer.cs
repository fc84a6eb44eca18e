namespace NETCommon.Properties
{
    /// <summary>
    /// Strongly typed access to the strings in Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("NETCommon.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Message of the FileNameException thrown when no unique file name is found.
        /// </summary>
        internal static string strErrUniquePath
        {
            get { return ResourceManager.GetString("strErrUniquePath"); }
        }
    }
}
