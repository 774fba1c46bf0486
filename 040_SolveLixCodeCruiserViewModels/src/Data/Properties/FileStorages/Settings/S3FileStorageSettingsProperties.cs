/*
 * Presents S3 file storage settings in the property grid. Each setter writes straight to the
 * settings model and then raises a change notification, with no validation of the value. The Order
 * values place bucket name, access key, secret key, endpoint and base path in that sequence. The
 * owning FileStorageProperties is supplied at construction, alongside the settings model.
 */
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages.Settings;

internal sealed class S3FileStorageSettingsProperties : FileStorageSettingsProperties<S3FileStorageSettings>
{
    #region Properties

    private FileStorageProperties FileStorageProperties { get; }

    #endregion

    /// <summary>
    /// The settings model goes to the base class, which exposes it as Model, the store behind every
    /// property below.
    /// </summary>
    public S3FileStorageSettingsProperties(S3FileStorageSettings model, FileStorageProperties fileStorageProperties) : base(model)
    {
        FileStorageProperties = fileStorageProperties;
    }

    [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.S3FileStorageSettings_BucketName), Description = nameof(DisplayResources.S3FileStorageSettings_BucketNameDesc), Order = 1)]
    public string BucketName
    {
        get => Model.BucketName;
        set
        {
            // Whatever is assigned is stored as given; nothing here checks for null, empty or an
            // invalid bucket name.
            Model.BucketName = value;

            OnPropertyChanged();
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.S3FileStorageSettings_AccessKey), Description = nameof(DisplayResources.S3FileStorageSettings_AccessKeyDesc), Order = 2)]
    public string? AccessKey
    {
        get => Model.AccessKey;
        set
        {
            Model.AccessKey = value;

            OnPropertyChanged();
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.S3FileStorageSettings_SecretKey), Description = nameof(DisplayResources.S3FileStorageSettings_SecretKeyDesc), Order = 3)]
    public string? SecretKey
    {
        get => Model.SecretKey;
        set
        {
            // The secret key is stored and shown like the other string fields, with no special
            // handling in this class.
            Model.SecretKey = value;

            OnPropertyChanged();
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.S3FileStorageSettings_Endpoint), Description = nameof(DisplayResources.S3FileStorageSettings_EndpointDesc), Order = 4)]
    public string? Endpoint
    {
        get => Model.Endpoint;
        set
        {
            // Null is stored unchanged, leaving the endpoint unset in the model.
            Model.Endpoint = value;

            OnPropertyChanged();
        }
    }

    [Display(ResourceType = typeof(DisplayResources), Name = nameof(DisplayResources.S3FileStorageSettings_BasePath), Description = nameof(DisplayResources.S3FileStorageSettings_BasePathDesc), Order = 5)]
    public string? BasePath
    {
        get => Model.BasePath;
        set
        {
            Model.BasePath = value;

            OnPropertyChanged();
        }
    }
}
