/*
 * Resolves a file storage name to its dynamic file-system path and caches the result per name for
 * the life of the resolver. A null or empty name selects the module's default storage. Other names
 * are found by exact match.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;

namespace SolveLix.CodeCruiser.Export.Data.FileStorage;

public sealed class FileStorageExportResolver : IFileStorageExportResolver
{
    private readonly IModule _module;
    private readonly ConcurrentDictionary<string, string> _dict = new ConcurrentDictionary<string, string>();

    public FileStorageExportResolver(IModule module)
    {
        _module = module;
    }

    public string GetDynamicFileSystemPath(string fileStorageName)
    {
        // Null is mapped to the empty key because dictionary keys cannot be null, so null and
        // empty share the default-storage entry. Under concurrent first calls, GetOrAdd may run
        // the factory more than once for a name.
        return _dict.GetOrAdd(fileStorageName ?? String.Empty, GetDynamicFileSystemPathValueFactory);
    }

    private string GetDynamicFileSystemPathValueFactory(string fileStorageName)
    {
        var storage = String.IsNullOrEmpty(fileStorageName)
            ? _module.DefaultFileStorage
            : (_module.FileStorages.FirstOrDefault(s => s.Name == fileStorageName));

        // A missing storage, or settings of another type, gives null, and that null is cached for
        // the name like any other result.
        return ((storage?.Settings as FileSystemFileStorageSettings)?.GetDynamicPath());
    }
}
