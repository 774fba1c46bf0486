/*
 * Reports errors for a file storage by running one custom rule on the whole object, which hands
 * its settings to one check per settings type. Each check gets the settings cast with `as`, so it
 * receives null unless the settings are of its type. Failures go straight into the shared
 * validation context. The file system check requires a root path that is not blank.
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.FileStorages.Settings;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// Show errors in a file storage
    /// </summary>
    public sealed class ErrorFileStorageValidator : ErrorValidator<IFileStorage>
    {
        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="solutionService">Service for references</param>
        public ErrorFileStorageValidator(ISolutionService solutionService)
            : base(solutionService)
        {
            // The rule targets the storage itself rather than one of its properties, so the
            // callback sees the whole object and can add failures under names it chooses.
            RuleFor(fileStorage => fileStorage)
                .Custom((fileStorage, context) =>
                {
                    // Every check is called in turn, whatever the settings type; a mismatched `as`
                    // cast yields null, so each check has to guard against null itself.
                    ValidateAzureBlobFileStorage(fileStorage.Settings as AzureBlobFileStorageSettings, context);
                    ValidateCustomFileStorage(fileStorage.Settings as CustomFileStorageSettings, context);
                    ValidateDatabaseStorage(fileStorage.Settings as DatabaseFileStorageSettings, context);
                    ValidateFileSystemFileStorage(fileStorage.Settings as FileSystemFileStorageSettings, context);
                    ValidateS3Storage(fileStorage.Settings as S3FileStorageSettings, context);
                });
        }

        private static void ValidateAzureBlobFileStorage(AzureBlobFileStorageSettings settings, ValidationContext<IFileStorage> context)
        {
        }

        private static void ValidateCustomFileStorage(CustomFileStorageSettings settings, ValidationContext<IFileStorage> context)
        {
        }

        private static void ValidateDatabaseStorage(DatabaseFileStorageSettings settings, ValidationContext<IFileStorage> context)
        {
        }

        private static void ValidateFileSystemFileStorage(FileSystemFileStorageSettings settings, ValidationContext<IFileStorage> context)
        {
            // Null means the storage uses another settings type or has no settings, so there is
            // nothing to check here.
            if (settings == null)
                return;

            // Empty and whitespace-only paths both count as missing, and the failure is reported
            // under the name "Path" rather than "RootPath".
            if (string.IsNullOrWhiteSpace(settings.RootPath))
                context.AddFailure("Path", "Path not defined");
        }

        private static void ValidateS3Storage(S3FileStorageSettings settings, ValidationContext<IFileStorage> context)
        {
        }
    }
}
