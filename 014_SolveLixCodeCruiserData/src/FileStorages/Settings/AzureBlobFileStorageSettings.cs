/*
 * Settings for Azure Blob storage: a connection and a container name, with Type fixed to
 * AzureBlob.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

namespace SolveLix.CodeCruiser.Data.FileStorages.Settings;

[Serializable]
public sealed class AzureBlobFileStorageSettings : IFileStorageSettings
{
    private IAzureConnection _connection;
    private string _containerName;

    #region Instance Constructors

    public AzureBlobFileStorageSettings()
    {
    }

    private AzureBlobFileStorageSettings(AzureBlobFileStorageSettings origin)
    {
        // The clone copies the connection reference, so both settings point at the same connection
        // object. Only the settings object and its container name are separate.
        _connection = origin._connection;
        _containerName = origin._containerName;
    }

    #endregion

    #region Implementation of interfaces

    public FileStorageType Type => FileStorageType.AzureBlob;

    [AzureConnectionLinkJsonConverter]
    public IAzureConnection Connection
    {
        get => _connection;
        set => _connection = value;
    }

    public string ContainerName
    {
        get => _containerName;
        set => _containerName = value;
    }

    public IFileStorageSettings Clone()
    {
        // Returns a new object, so changing ContainerName on the clone leaves the origin as it
        // was.
        return new AzureBlobFileStorageSettings(this);
    }

    #endregion
}
