/*
 * Declares file link statuses and a contract for objects that list their file links.
 */
using System.Collections.Generic;

namespace BusinessFramework.Client.Contracts.Files
{
    public enum FileLinkStatus
    {
        None,
        Upload,
        Download,
        Created,
        Stored,
    }

    public interface IFileLinkContainer
    {
        IEnumerable<FileLink> GetFileLinks();
    }
}
