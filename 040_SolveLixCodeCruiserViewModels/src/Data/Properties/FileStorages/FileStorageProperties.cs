/*
 * Exposes a file storage model to a property editor. Type reads and writes the model's storage
 * kind. Settings lazily builds a typed wrapper around the model's settings object that matches
 * that kind. The wrapper is cached in _settingsProperties until Type is set again; that set drops
 * the cache and raises a change for Settings, so the editor re-reads it and a new wrapper is
 * built. Each wrapper receives this instance, so it can reach the connection lists, resolvers and
 * view model held here.
 */
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.FileStorages;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;
using System;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages
{
    public class FileStorageProperties : BaseProperties<FileStorage, FileStorageViewModel>
    {
        /// <summary>
        /// Cached wrapper for Model.Settings; null means it must be rebuilt on the next read of
        /// Settings.
        /// </summary>
        private IFileStorageSettingsProperties _settingsProperties;

        [Display(ResourceType = typeof(DisplayResources), Name = "FileStorageType", GroupName = "Basic", Order = 5)]
        public FileStorageType Type
        {
            get => Model.Type;
            set
            {
                Model.Type = value;
                OnPropertyChanged(nameof(Type));

                // Cleared even when the same Type is set again, so any set forces a new wrapper
                // built for the current Type.
                _settingsProperties = null;
                OnPropertyChanged(nameof(Settings));
            }
        }

        [GUIComplexProperty(IsExpanded = true)]
        [Display(ResourceType = typeof(DisplayResources), Name = "FileStorageSettings", GroupName = "Basic", Order = 6)]
        public IFileStorageSettingsProperties Settings => _settingsProperties ?? (_settingsProperties = GetSettingsProperties());

        /// <summary>
        /// The cast assumes Model.Settings already holds the settings class for the current Type,
        /// or it throws InvalidCastException; a value outside the five cases throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private IFileStorageSettingsProperties GetSettingsProperties()
        {
            switch (Type)
            {
                case FileStorageType.Custom:
                    return new CustomFileStorageSettingsProperties((CustomFileStorageSettings)Model.Settings, this);
                case FileStorageType.FileSystem:
                    return new FileSystemFileStorageSettingsProperties((FileSystemFileStorageSettings)Model.Settings, this);
                case FileStorageType.Database:
                    return new DatabaseFileStorageSettingsProperties((DatabaseFileStorageSettings)Model.Settings, this);
                case FileStorageType.AzureBlob:
                    return new AzureBlobFileStorageSettingsProperties((AzureBlobFileStorageSettings)Model.Settings, this);
                case FileStorageType.S3:
                    return new S3FileStorageSettingsProperties((S3FileStorageSettings)Model.Settings, this);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
