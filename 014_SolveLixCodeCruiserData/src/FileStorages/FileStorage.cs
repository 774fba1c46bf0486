/*
 * Holds one file storage definition as a tree item whose kind comes from a settings object. Type
 * reads the kind from the current settings, and setting a different kind replaces them with fresh
 * defaults built by CreateSettings. Copies made through the private copy constructor get their own
 * settings clone. In JSON the kind travels only with Settings, since Type is ignored there.
 */
using System;
using System.Text.Json.Serialization;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.Data.Serialization.JsonProject.Converters;
using SolveLix.Data;

namespace SolveLix.CodeCruiser.Data.FileStorages;

[Serializable]
[AsResolveFactoryParameter]
public sealed class FileStorage : BaseTreeItemModel, IFileStorage
{
    private IFileStorageSettings _settings;

    #region Instance Constructors

    public FileStorage()
    {
        // A new storage starts as a file system storage with empty file system settings.
        _settings = CreateSettings(FileStorageType.FileSystem);
    }

    private FileStorage(FileStorage origin)
        : base(origin)
    {
        // Cloned so that the copy and the origin never share one mutable settings object.
        _settings = origin._settings.Clone();
    }

    #endregion

    #region Implementation of interfaces

    [JsonIgnore]
    public FileStorageType Type
    {
        get => _settings.Type;
        set
        {
            // Setting the same kind keeps the existing settings. A different kind discards every
            // earlier value, such as a root path or a connection.
            if (Type == value)
                return;

            _settings = CreateSettings(value);
        }
    }

    [FileStorageSettingsJsonConverter]
    public IFileStorageSettings Settings
    {
        get => _settings;
        set => _settings = value;
    }
        
    private static IFileStorageSettings CreateSettings(FileStorageType type)
    {
        // Values outside the five listed kinds, such as an integer cast to FileStorageType, throw
        // ArgumentOutOfRangeException.
        return type switch
        {
            FileStorageType.Custom => new CustomFileStorageSettings(),
            FileStorageType.FileSystem => new FileSystemFileStorageSettings(),
            FileStorageType.Database => new DatabaseFileStorageSettings(),
            FileStorageType.AzureBlob => new AzureBlobFileStorageSettings(),
            FileStorageType.S3 => new S3FileStorageSettings(),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    #endregion
}
