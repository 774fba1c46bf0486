using System;
using System.IO;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;

namespace SolveLix.CodeCruiser.Data.FileStorages.Settings;

/// <summary>
/// Settings for a local folder. RootPath may contain {…} placeholders.
/// </summary>
[Serializable]
public sealed class FileSystemFileStorageSettings : IFileStorageSettings
{
    private string _rootPath;

    #region Instance Constructors

    public FileSystemFileStorageSettings()
    {
    }

    private FileSystemFileStorageSettings(FileSystemFileStorageSettings origin)
    {
        _rootPath = origin._rootPath;
    }

    #endregion

    #region Implementation of interfaces

    public FileStorageType Type => FileStorageType.FileSystem;

    public string RootPath
    {
        get => _rootPath;
        set => _rootPath = value;
    }

    /// <summary>
    ///     Gets the static path that is for any downloaded file (i.e. no variables inside)
    /// </summary>
    /// <returns>Fixed path where files download to</returns>
    public string GetStaticPath()
    {
        // RootPath must not be null. Example: "C:\out\gen\{Name}" has '{' at index 11. The
        // substring is "C:\out\gen", and cutting at its last separator (index 6) gives "C:\out".
        int dynamicPartStart = RootPath.IndexOf('{');
        if (dynamicPartStart < 0)
            return RootPath;

        // When RootPath starts with '{', the static part is null.
        string staticPart = dynamicPartStart == 0
            ? null : RootPath.Substring(0, dynamicPartStart - 1);

        if (staticPart != null)
        {
            int lastSeparator = staticPart.LastIndexOf(Path.DirectorySeparatorChar);
            if (lastSeparator > -1)
                staticPart = staticPart.Substring(0, lastSeparator);
        }

        return staticPart;
    }

    /// <summary>
    ///     Gets any path from the storage file system that is variable and part of the stored files definition.
    /// </summary>
    public string GetDynamicPath()
    {
        string staticPath = GetStaticPath();
        // Continuing the example, the first 6 characters are removed and separators are trimmed,
        // giving "gen\{Name}". A null or empty static path returns RootPath unchanged.
        return !string.IsNullOrEmpty(staticPath) 
            ? RootPath.Remove(0, staticPath.Length).Trim(Path.DirectorySeparatorChar) 
            : RootPath;
    }

    public IFileStorageSettings Clone() => new FileSystemFileStorageSettings(this);

    #endregion
}
