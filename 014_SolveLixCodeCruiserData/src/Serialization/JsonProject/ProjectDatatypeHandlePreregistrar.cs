using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System;
using System.IO;

using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Contexts;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.ProjectFiles;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject;

/// <summary>
/// Registers known datatype handles ahead of graph hydration. This removes direction
/// ambiguity by pre-seeding names/GUIDs from <c>.project/dbMappings</c> and matching
/// artifact files before the existing entity -> fields -> relations load order runs.
/// </summary>
internal static class ProjectDatatypeHandlePreregistrar
{
    private const string EntityIdMappingKey = "id";

    /// <summary>
    /// Only handles whose name begins with a letter or underscore match, so a prefix followed by
    /// digits or punctuation is not reported. The regex is case-sensitive, so "Entity:Foo" is not
    /// treated as a handle.
    /// </summary>
    private static readonly Regex DatatypeHandleRegex =
        new Regex("(?<prefix>entity|enum|custom):(?<name>[A-Za-z_][A-Za-z0-9_]*)", RegexOptions.Compiled);

    private static class Folders
    {
        public const string DbMappings = "dbMappings";
        public const string DataObjects = "dataObjects";
        public const string DataQueries = "dataQueries";
        public const string ExternalSources = "dataObjects.external";
        public const string Enums = @"types\enums";
        public const string CustomTypes = @"types\custom";
    }

    /// <summary>
    /// Pre-seeds <paramref name="module"/>'s datatype handle registry with every known
    /// entity / enum / custom type referenced from <c>.project</c>, using
    /// <c>dbMappings</c> plus filename matching as the source of truth for names
    /// and GUIDs. After this call, hydration sees stable references regardless of
    /// whether the aggregate relation pass runs before or after individual entity
    /// or field deserialization.
    /// </summary>
    internal static void RegisterKnownHandles(
        Module module,
        IProjectFileStore store,
        ProjectSerializationJsonContext serializationContext,
        JsonSerializerOptions options)
    {
        var registry = module.EnsureDatatypeHandleRegistry();
        var extension = serializationContext.FileExtension;
        var filesSearchPattern = $"*{extension}";

        // 1) dbMappings files carry both name and GUID for every artifact, so they are
        //    the primary source. If a mapping says an entity is External, the prefix
        //    still stays `entity:` because that is how generators/readers refer to it.
        RegisterFromDbMappings(store, Folders.DataObjects, extension, serializationContext, registry, "entity:", options);
        RegisterFromDbMappings(store, Folders.DataQueries, extension, serializationContext, registry, "entity:", options);
        RegisterFromDbMappings(store, Folders.ExternalSources, extension, serializationContext, registry, "entity:", options);

        // 2) Names can exist in definition/generation data even when dbMappings are
        //    stale. Register names eagerly so diagnostics can distinguish a missing
        //    GUID mapping from a bad datatype handle.
        RegisterFromArtifactFiles(store, Folders.DataObjects, filesSearchPattern, registry, "entity:");
        RegisterFromArtifactFiles(store, Folders.DataQueries, filesSearchPattern, registry, "entity:");
        RegisterFromArtifactFiles(store, Folders.ExternalSources, filesSearchPattern, registry, "entity:");
        RegisterFromArtifactFiles(store, Folders.Enums, filesSearchPattern, registry, "enum:");
        RegisterFromArtifactFiles(store, Folders.CustomTypes, filesSearchPattern, registry, "custom:");
    }

    /// <summary>
    /// Collects every known artifact name and then scans every <c>*.yml</c> under the
    /// <c>.project</c> folder of <paramref name="projectRoot"/> for <c>entity:</c>, <c>enum:</c>, and
    /// <c>custom:</c> handles that don't resolve. Skips the
    /// <c>.project/.quarantine/</c> tree so previously quarantined referrers don't
    /// keep surfacing as new issues.
    /// </summary>
    internal static IReadOnlyList<UnknownDatatypeHandleIssue> ScanUnknownHandles(string projectRoot)
    {
        var projectPath = Path.Combine(projectRoot, ".project");
        if (!Directory.Exists(projectPath))
        {
            return Array.Empty<UnknownDatatypeHandleIssue>();
        }

        var knownEntities = CollectArtifactNames(projectPath, Folders.DataObjects);
        var knownEnums = CollectArtifactNames(projectPath, Folders.Enums);
        var knownCustomTypes = CollectArtifactNames(projectPath, Folders.CustomTypes);

        var issues = new List<UnknownDatatypeHandleIssue>();
        foreach (var path in Directory.EnumerateFiles(projectPath, "*.yml", SearchOption.AllDirectories))
        {
            // Separators are normalized so the quarantine check and the reported file path look
            // the same on every platform.
            var relative = GetRelativePath(projectPath, path).Replace('\\', '/');
            if (relative.StartsWith(".quarantine/", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            string text;
            try
            {
                // An unreadable file is skipped rather than failing the scan, so a locked file
                // yields no issues instead of an exception.
                text = File.ReadAllText(path);
            }
            catch
            {
                continue;
            }

            foreach (Match match in DatatypeHandleRegex.Matches(text))
            {
                var prefix = match.Groups["prefix"].Value;
                var name = match.Groups["name"].Value;
                var handle = $"{prefix}:{name}";

                // Expected paths use forward slashes to match the normalized relative file path
                // reported alongside them. The fallback arm cannot be reached with the current
                // regex, but it keeps the switch total and is skipped by the null check below.
                var (expected, found) = prefix switch
                {
                    "entity" => ($"dataObjects/{name}.yml", knownEntities.Contains(name)),
                    "enum" => ($"types/enums/{name}.yml", knownEnums.Contains(name)),
                    "custom" => ($"types/custom/{name}.yml", knownCustomTypes.Contains(name)),
                    _ => (null, true)
                };

                // Entity handles are checked only against dataObjects, so a reference to a query
                // or external source name is reported as missing here even though
                // RegisterKnownHandles accepts it.
                if (found || expected is null)
                {
                    continue;
                }

                issues.Add(new UnknownDatatypeHandleIssue(
                    file: relative,
                    handle: handle,
                    prefix: prefix,
                    expectedArtifactPath: expected,
                    message: $"Missing {expected} for datatype handle '{handle}'.",
                    safeToQuarantineReferrer: prefix == "entity"));
            }
        }

        return issues;
    }

    /// <summary>
    /// Names are compared case-insensitively, so "Foo.yml" satisfies a handle "entity:foo". A
    /// missing folder yields an empty set, which makes every handle of that kind unknown.
    /// </summary>
    private static HashSet<string> CollectArtifactNames(string projectPath, string folder)
    {
        var folderPath = Path.Combine(projectPath, folder.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar));
        if (!Directory.Exists(folderPath))
        {
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        // Only top-level files count; definitions in subfolders are not treated as known names.
        return Directory.GetFiles(folderPath, "*.yml", SearchOption.TopDirectoryOnly)
            .Select(Path.GetFileNameWithoutExtension)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToHashSet(StringComparer.OrdinalIgnoreCase)!;
    }

    private static void RegisterFromDbMappings(
        IProjectFileStore store,
        string artifactFolder,
        string fileExtension,
        ProjectSerializationJsonContext serializationContext,
        ProjectDatatypeHandleRegistry registry,
        string serializationPrefix,
        JsonSerializerOptions options)
    {
        var fileName = $"{PathHelper.NormalizeFileName(artifactFolder)}{fileExtension}";
        // The folder name becomes the mapping file name, for example dataObjects with ".json"
        // gives "dbMappings/dataObjects.json". A null stream means the mapping file is absent and
        // that folder is skipped.
        using var stream = store.Resolve($"{Folders.DbMappings}/{fileName}").OpenRead();
        if (stream is null)
        {
            return;
        }

        Dictionary<string, Dictionary<string, Guid>>? map;
        try
        {
            map = serializationContext.Deserialize<Dictionary<string, Dictionary<string, Guid>>>(stream, options);
        }
        catch
        {
            // Best-effort: a malformed or legacy dbMappings file shouldn't block
            // project load. Downstream validation surfaces explicit issues for the
            // unknown handles this leaves unresolved.
            return;
        }

        if (map is null)
        {
            return;
        }

        foreach (var entry in map)
        {
            var dataTypeName = entry.Key;
            var dataTypeMap = entry.Value;
            // The name is registered even without an id entry, so a name-only mapping still counts
            // as a known artifact.
            registry.RegisterArtifactName(serializationPrefix, dataTypeName);

            // The inner key "id" is looked up case-sensitively unless the deserializer options
            // make it otherwise.
            if (dataTypeMap.TryGetValue(EntityIdMappingKey, out var id))
            {
                registry.Register(serializationPrefix, dataTypeName, id);
            }
        }
    }

    private static void RegisterFromArtifactFiles(
        IProjectFileStore store,
        string folder,
        string filesSearchPattern,
        ProjectDatatypeHandleRegistry registry,
        string serializationPrefix)
    {
        // The folder string uses backslashes for the type folders, so the store is expected to
        // accept that separator.
        if (!store.DirectoryExists(folder))
        {
            return;
        }

        foreach (var file in store.EnumerateFiles(folder, filesSearchPattern, SearchOption.TopDirectoryOnly))
        {
            var name = Path.GetFileNameWithoutExtension(file.Path);
            if (string.IsNullOrWhiteSpace(name))
            {
                continue;
            }

            // Do not fabricate a Guid when there is no mapping. Relationship generation
            // should use the real GUID from dbMappings; a deterministic filename Guid
            // creates the exact Project <-> External disagreement we are trying to detect.
            registry.RegisterArtifactName(serializationPrefix, name);
        }
    }

    private static string GetRelativePath(string root, string fullPath)
    {
        // The trailing separator is added before comparing so that a sibling folder such as
        // ".project2" is not taken as being under ".project".
        var normalizedRoot = root.TrimEnd(Path.DirectorySeparatorChar);
        var rootWithSep = Path.GetFullPath(normalizedRoot + Path.DirectorySeparatorChar);
        var normalized = Path.GetFullPath(fullPath);
        if (!normalized.StartsWith(rootWithSep, StringComparison.OrdinalIgnoreCase))
        {
            // A path outside the root is returned unchanged, so it can never match the quarantine
            // prefix.
            return fullPath;
        }

        return normalized.Substring(rootWithSep.Length);
    }
}

/// <summary>
/// One unknown datatype handle found in a YAML file under <c>.project</c>.
/// </summary>
internal sealed class UnknownDatatypeHandleIssue
{
    public UnknownDatatypeHandleIssue(
        string file,
        string handle,
        string prefix,
        string expectedArtifactPath,
        string message,
        bool safeToQuarantineReferrer)
    {
        File = file;
        Handle = handle;
        Prefix = prefix;
        ExpectedArtifactPath = expectedArtifactPath;
        Message = message;
        SafeToQuarantineReferrer = safeToQuarantineReferrer;
    }

    public string File { get; }
    public string Handle { get; }
    public string Prefix { get; }
    public string ExpectedArtifactPath { get; }
    public string Message { get; }
    public bool SafeToQuarantineReferrer { get; }
}

/// <summary>
/// In-memory registry of datatype handles known ahead of deserialization. Backed by
/// <c>.project/dbMappings</c> (via <c>Dictionary&lt;EntityName, Dictionary&lt;"id", Guid&gt;&gt;</c>)
/// and artifact file scans. Lookups are O(1) by both serialization name and GUID;
/// serialization names are compared case-insensitively including their prefix.
/// </summary>
internal sealed class ProjectDatatypeHandleRegistry
{
    private readonly Dictionary<string, PreregisteredDataType> _bySerializationName =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly Dictionary<Guid, PreregisteredDataType> _byGuid = new();

    private readonly HashSet<string> _knownArtifactHandles = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Records a known datatype by its serialization handle (e.g. <c>entity:Foo</c>),
    /// its Name, and its Guid. Empty names or zero Guids are silently ignored - the
    /// caller is expected to filter known-bad inputs first.
    /// </summary>
    public void Register(string serializationPrefix, string name, Guid guid)
    {
        // Register also calls RegisterArtifactName's effect through _knownArtifactHandles, so a
        // registered GUID always implies a known handle.
        if (string.IsNullOrWhiteSpace(name) || guid == Guid.Empty)
        {
            return;
        }

        var type = new PreregisteredDataType(guid, name, serializationPrefix);
        // Re-registering a name or GUID overwrites the earlier entry. If one GUID is mapped under
        // two names, both names stay in the name index but the GUID index points only at the last
        // one.
        _bySerializationName[serializationPrefix + name] = type;
        _byGuid[guid] = type;
        _knownArtifactHandles.Add(serializationPrefix + name);
    }

    public void RegisterArtifactName(string serializationPrefix, string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            return;
        }

        _knownArtifactHandles.Add(serializationPrefix + name);
    }

    public bool IsKnownArtifactHandle(string handleName) =>
        _knownArtifactHandles.Contains(handleName);

    public bool HasEntityArtifactFile(string entityName) =>
        _knownArtifactHandles.Contains($"entity:{entityName}");

    public bool TryGetBySerializationName(string handleName, out PreregisteredDataType type) =>
        _bySerializationName.TryGetValue(handleName, out type!);

    public bool TryGetByGuid(Guid guid, out PreregisteredDataType type) =>
        _byGuid.TryGetValue(guid, out type!);

    public bool IsEntityRegistered(string entityName) =>
        _bySerializationName.ContainsKey($"entity:{entityName}");

    /// <summary>
    /// Keys keep the casing they were first stored with, because the dictionary reuses the existing
    /// key on overwrite.
    /// </summary>
    public IEnumerable<string> RegisteredEntityNames() =>
        _bySerializationName.Keys
            .Where(k => k.StartsWith("entity:", StringComparison.OrdinalIgnoreCase))
            .Select(k => k.Substring("entity:".Length));
}
