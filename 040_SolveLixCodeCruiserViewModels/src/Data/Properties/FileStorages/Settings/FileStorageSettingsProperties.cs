/*
 * Common base for the per-kind file storage settings wrappers: it keeps the typed settings model
 * read-only for subclasses and gives every kind the same resource text from ToString.
 */
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages.Settings
{
    public abstract class FileStorageSettingsProperties<T> : NotifyObject, IFileStorageSettingsProperties where T : IFileStorageSettings
    {
        private readonly T _model;

        protected FileStorageSettingsProperties(T model)
        {
            _model = model;
        }

        protected T Model => _model;

        public override string ToString()
        {
            return DisplayResources.FileStorageSettings;
        }
    }
}
