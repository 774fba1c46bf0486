namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// The server's answer to registering a generated archive.
    /// </summary>
    public sealed class DesktopGenerationArtifactResult
    {
        public int BuildTaskId { get; set; }

        public int? ProjectFileId { get; set; }

        public int? GeneratedFileId { get; set; }

        public string Source { get; set; }

        public string FileName { get; set; }

        public string Message { get; set; }
    }
}
