using System;
using System.Text;

namespace BusinessFramework.Contracts.Utils
{
    public static class StringHelper
    {
        /// <summary>
        /// Type, message and stack trace of the exception and of each inner exception.
        /// </summary>
        public static string ExceptionToString(Exception exception)
        {
            var sb = new StringBuilder();
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (sb.Length > 0)
                {
                    sb.AppendLine().AppendLine("---> Inner exception:");
                }
                sb.Append(e.GetType().FullName).Append(": ").AppendLine(e.Message);
                sb.Append(e.StackTrace);
            }
            return sb.ToString();
        }
    }
}
