/*
 * Holds the settings for fetching a template pack archive; the pack is active only when it is
 * enabled and has a non-blank archive location.
 */
namespace SolveLix.CodeCruiser.Export.Data.Services;

public sealed class ExportTemplatePackOptions
{
    public bool Enabled { get; set; }
    public string ArchiveUrl { get; set; } = string.Empty;
    public bool DeleteAfterExport { get; set; } = true;
    public int DownloadTimeoutSeconds { get; set; } = 300;

    public bool IsActive => Enabled && !string.IsNullOrWhiteSpace(ArchiveUrl);
}
