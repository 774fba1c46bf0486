/*
 * Holds the local module's options and adds the remote template pack settings: enable flag,
 * archive source, cleanup, machine-bound storage and download timeout.
 */
using SolveLix.CodeCruiser.ExportModule.Contracts;

namespace SolveLix.CodeCruiser.Export.ExportModule.Local
{
    internal sealed class LocalExportModuleOptions : ExportModuleOptions
    {
        public RemoteTemplatePackOptions RemoteTemplatePack { get; set; } = new RemoteTemplatePackOptions();
    }

    public sealed class RemoteTemplatePackOptions
    {
        public bool Enabled { get; set; }

        /// <summary>
        /// Active only when Enabled is true and ArchiveUrl has non-whitespace text. An enabled pack
        /// with an empty URL stays inactive.
        /// </summary>
        public bool IsActive => Enabled && !string.IsNullOrWhiteSpace(ArchiveUrl);

        public string ArchiveUrl { get; set; } = string.Empty;

        public bool DeleteAfterExport { get; set; } = true;

        public bool UseMachineBoundStorage { get; set; } = true;

        /// <summary>
        /// The downloader raises any value below 30 to 30.
        /// </summary>
        public int DownloadTimeoutSeconds { get; set; } = 300;
    }
}
