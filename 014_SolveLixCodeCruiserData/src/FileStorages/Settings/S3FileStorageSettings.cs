/*
 * Settings for S3 storage: bucket name, access and secret keys, endpoint and base path, all plain
 * strings, with Type fixed to S3.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;

namespace SolveLix.CodeCruiser.Data.FileStorages.Settings;

[Serializable]
public sealed class S3FileStorageSettings : IFileStorageSettings
{
    private string _bucketName;
    private string _accessKey;
    private string _secretKey;
    private string _endpoint;
    private string _basePath;

    #region Instance Constructors

    public S3FileStorageSettings()
    {
    }

    private S3FileStorageSettings(S3FileStorageSettings origin)
    {
        // All five fields are strings, so copying them gives a clone whose later edits never reach
        // the origin.
        _bucketName = origin._bucketName;
        _accessKey = origin._accessKey;
        _secretKey = origin._secretKey;
        _endpoint = origin._endpoint;
        _basePath = origin._basePath;
    }

    #endregion

    #region Implementation of interfaces

    /// <summary>
    /// The value is fixed per class, so FileStorage changes kind by replacing the settings object
    /// rather than by changing this value.
    /// </summary>
    public FileStorageType Type => FileStorageType.S3;

    public string BucketName
    {
        get => _bucketName;
        set => _bucketName = value;
    }

    public string AccessKey
    {
        get => _accessKey;
        set => _accessKey = value;
    }

    public string SecretKey
    {
        get => _secretKey;
        set => _secretKey = value;
    }

    public string Endpoint
    {
        get => _endpoint;
        set => _endpoint = value;
    }

    public string BasePath
    {
        get => _basePath;
        set => _basePath = value;
    }

    public IFileStorageSettings Clone()
    {
        return new S3FileStorageSettings(this);
    }

    #endregion
}
