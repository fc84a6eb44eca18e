using System;
using System.Text;

namespace NETCommon
{
    public static class Utils
    {
        /// <summary>
        /// Returns the message of the exception followed by those of its inner exceptions, one a line.
        /// </summary>
        public static string GetExceptionMessage(Exception ex)
        {
            StringBuilder sb = new StringBuilder(ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                sb.AppendLine();
                sb.Append(inner.Message);
            }
            return sb.ToString();
        }
    }
}
