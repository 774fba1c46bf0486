/*
 * File-not-found exception for report templates that passes its message and file name to
 * FileNotFoundException.
 */
using System.IO;

namespace BusinessFramework.Client.Contracts.Reporting
{
    public sealed class ReportTemplateFileNotFoundException : FileNotFoundException
    {
        public ReportTemplateFileNotFoundException(string message, string fileName)
            : base(message, fileName)
        {
        }
    }
}
