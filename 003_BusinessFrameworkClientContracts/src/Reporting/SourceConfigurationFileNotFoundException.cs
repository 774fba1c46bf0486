/*
 * File-not-found exception for source configuration files, so callers can catch it separately from
 * template errors.
 */
using System.IO;

namespace BusinessFramework.Client.Contracts.Reporting
{
    public sealed class SourceConfigurationFileNotFoundException : FileNotFoundException
    {
        public SourceConfigurationFileNotFoundException(string message, string fileName)
            : base(message, fileName)
        {
        }
    }
}
