/*
 * Result of a remote export; the two factory methods are the only way to build one. A preview
 * result always carries both a URL and an expiry time, while a build result has both set to null,
 * so a null PreviewUrl marks a build.
 */
using System;
using SolveLix.CodeCruiser.ExportModule.Contracts;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

sealed class RemoteExportResult : IExportResult
{
    private RemoteExportResult(Uri previewUrl, DateTime? previewExpires)
    {
        PreviewUrl = previewUrl;
        PreviewExpires = previewExpires;
    }

    public Uri PreviewUrl { get; }

    public DateTime? PreviewExpires { get; }

    public static RemoteExportResult CreateForPreview(Uri previewUrl, DateTime previewExpires)
    {
        return new RemoteExportResult(previewUrl, previewExpires);
    }

    public static RemoteExportResult CreateForBuild()
    {
        return new RemoteExportResult(null, null);
    }
}
