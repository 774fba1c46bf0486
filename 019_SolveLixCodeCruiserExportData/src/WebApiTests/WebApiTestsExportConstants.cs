/*
 * Lists the folder names for generated Web API tests, all nested under APITests with CodeBehind
 * subfolders. It also holds the suffix that CrudTestExport adds to wizard names.
 */
namespace SolveLix.CodeCruiser.Export.Data.WebApiTests
{
    public class WebApiTestsExportConstants
    {
        public const string TestSuffix = "BaseTest";
        public const string ApiTestsFolder = "APITests";
        public const string CrudTestsFolderName = "APITests\\CRUDTests";
        public const string CrudTestsCodeBehindFolderName = "APITests\\CRUDTests\\CodeBehind";
        public const string TestDataProvidersFolderName =  "APITests\\DataProviders";
        public const string TestDataProvidersCodeBehindFolderName = "APITests\\DataProviders\\CodeBehind";
    }
}
