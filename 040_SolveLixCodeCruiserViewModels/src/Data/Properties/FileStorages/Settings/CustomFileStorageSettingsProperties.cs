/*
 * Edits the type name of a custom file storage, reading and writing it straight on the wrapped
 * model.
 */
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages.Settings
{
    internal sealed class CustomFileStorageSettingsProperties : FileStorageSettingsProperties<CustomFileStorageSettings>
    {
        private FileStorageProperties FileStorageProperties { get; }

        public CustomFileStorageSettingsProperties(CustomFileStorageSettings model, FileStorageProperties fileStorageProperties) : base(model)
        {
            FileStorageProperties = fileStorageProperties;
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "CustomFileStorageSettings_TypeName", Description = nameof(DisplayResources.CustomFileStorageSettings_TypeNameDesc), Order = 1)]
        public string TypeName
        {
            get => Model.TypeName;
            // Writes the model directly; no change notification is raised for TypeName.
            set => Model.TypeName = value;
        }
    }
}
