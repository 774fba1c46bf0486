/*
 * Holds the tallies and findings of one Central Package Management reconcile: four settable counts
 * and four lists. The lists are get-only and start empty, so callers add to them and never replace
 * them. Each of the three records carries one package's id, its versions, and either a source or a
 * reason.
 */
namespace SolveLix.CodeCruiser.Export.Services.Export;

/// <summary>
/// What one Central Package Management reconcile of an export found and changed.
/// </summary>
public sealed class CentralPackageVersionReconciliationReport
{
    public int CsprojScanned { get; set; }

    public int PackageReferencesFound { get; set; }

    public int ExistingPackageVersions { get; set; }

    public int MissingPackageVersions { get; set; }

    public List<AddedPackageVersion> AddedPackageVersions { get; } = new();

    public List<PackageVersionConflict> Conflicts { get; } = new();

    public List<PackageVersionFallback> FallbackDowngrades { get; } = new();

    public List<string> UnresolvedPackages { get; } = new();
}

public sealed record AddedPackageVersion(string PackageId, string Version, string Source);

public sealed record PackageVersionConflict(string PackageId, string ExistingVersion, string DiscoveredVersion, string Source);

public sealed record PackageVersionFallback(string PackageId, string RequestedVersion, string SelectedVersion, string Reason);
