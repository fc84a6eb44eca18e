namespace NETCommon
{
    public static class Tracer
    {
        /// <summary>
        /// Writes the formatted line to System.Diagnostics.Trace.
        /// </summary>
        public static void Trace(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(format, args));
        }
    }
}
