/*
 * Holds the string keys of the import wizard pages; each value comes from nameof, so it always
 * equals the constant's own identifier, such as "DatabaseConnection" for DatabaseConnection.
 */
namespace SolveLix.CodeCruiser.ViewModels.Wizards.Import
{
    public static class ImportWizardPageKeys
    {
        /// <summary>
        /// Renaming a constant changes its key string too, so any key stored or compared elsewhere
        /// must change with it.
        /// </summary>
        public const string NewSolutionProperties = nameof(NewSolutionProperties);
        public const string DatabaseConnection = nameof(DatabaseConnection);
        public const string LoadAndCompareSettings = nameof(LoadAndCompareSettings);
        public const string LoadAndCompareProcess = nameof(LoadAndCompareProcess);
        public const string SelectObjects = nameof(SelectObjects);
        public const string SelectRelations = nameof(SelectRelations);
        public const string ImportProcess = nameof(ImportProcess);
        public const string ResultMessages = nameof(ResultMessages);
        public const string PoweredByAiProperties = nameof(PoweredByAiProperties);
        public const string PoweredByAiImportProcess = nameof(PoweredByAiImportProcess);
    }
}
