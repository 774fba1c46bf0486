using System;
using System.IO;
using System.Text.Json.Serialization;
using BusinessFramework.Contracts.Files;

namespace BusinessFramework.Client.Contracts.Files
{
    /// <summary>
    /// Link to a file on the server; File is the local copy (to upload, or downloaded).
    /// </summary>
    [Serializable]
    public sealed class FileLink : FileLinkBase
    {
        public FileLinkStatus Status { get; set; }

        [JsonIgnore]
        public FileInfo File { get; set; }
    }
}
