/*
 * Edits the root path of a file-system file storage and checks it as a string-concatenation
 * expression whenever it is set. Validation uses the global contexts, types manager and expression
 * processor, reached through the owning FileStorageProperties and its view model. Failures are
 * reported through that owner.
 */
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.FileStorages;
using SolveLix.CodeCruiser.ViewModels.Properties;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.FileStorages.Settings
{
    internal sealed class FileSystemFileStorageSettingsProperties : FileStorageSettingsProperties<FileSystemFileStorageSettings>
    {
        private FileStorageProperties FileStorageProperties { get; }

        public FileSystemFileStorageSettingsProperties(FileSystemFileStorageSettings model, FileStorageProperties fileStorageProperties) : base(model)
        {
            FileStorageProperties = fileStorageProperties;
        }

        [Display(ResourceType = typeof(DisplayResources), Name = "FileSystemFileStorageSettings_RootPath", Description = nameof(DisplayResources.FileSystemFileStorageSettings_RootPathDesc))]
        public string RootPath
        {
            get => Model.RootPath;
            set
            {
                // The model is updated before validation, so if ValidateExpression does not return
                // normally, the model already holds the new value and the notification below is
                // skipped.
                Model.RootPath = value;
                
                // Validate Expression
                ValidateExpression(value);
                
                OnPropertyChanged(nameof(RootPath));
            }
        }

        private void ValidateExpression(string expression)
        {
            // Null or empty paths are not validated.
            if (string.IsNullOrEmpty(expression)) return;

            ExpressionValidationResult result = ViewModel.ExpressionProcessor.ValidateExpression(expression, null, FileStorageProperties.GetGlobalContexts(false), FileStorageProperties.TypesManager, ExpressionType.StringConcatenation);
            if (!result.IsSuccess)
            {
                // All validation messages are joined into one text, one message per line,
                // separated by CRLF.
                FileStorageProperties.ThrowsValidationException(string.Join("\r\n", result.Messages));
            }
        }

        public FileStorageViewModel ViewModel => FileStorageProperties.ViewModel;
    }
}
