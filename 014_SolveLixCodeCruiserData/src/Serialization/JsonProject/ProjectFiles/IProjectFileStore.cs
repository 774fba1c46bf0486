using System.Collections.Generic;
using System.IO;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.ProjectFiles;

/// <summary>
/// Files of a project folder, addressed by paths relative to it; either separator may be used.
/// </summary>
internal interface IProjectFileStore
{
    /// <summary>
    /// The file need not exist; its OpenRead then gives null.
    /// </summary>
    IProjectFile Resolve(string relativePath);

    bool DirectoryExists(string relativeFolder);

    IEnumerable<IProjectFile> EnumerateFiles(string relativeFolder, string searchPattern, SearchOption searchOption);
}

/// <summary>
/// The project folder on disk.
/// </summary>
internal sealed class ProjectFolderStore : IProjectFileStore
{
    public ProjectFolderStore(string root) => Root = root;

    public string Root { get; }

    public IProjectFile Resolve(string relativePath) => new ProjectFile(GetFullPath(relativePath));

    public bool DirectoryExists(string relativeFolder) => Directory.Exists(GetFullPath(relativeFolder));

    public IEnumerable<IProjectFile> EnumerateFiles(string relativeFolder, string searchPattern, SearchOption searchOption)
    {
        var folder = GetFullPath(relativeFolder);
        return Directory.Exists(folder)
            ? Directory.EnumerateFiles(folder, searchPattern, searchOption).OrderBy(f => f).Select(f => (IProjectFile)new ProjectFile(f))
            : [];
    }

    public string GetFullPath(string relativePath) =>
        Path.Combine(Root, relativePath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));

    private sealed class ProjectFile(string path) : IProjectFile
    {
        public string Path { get; } = path;

        public Stream OpenRead() => File.Exists(Path) ? File.OpenRead(Path) : null;
    }
}
