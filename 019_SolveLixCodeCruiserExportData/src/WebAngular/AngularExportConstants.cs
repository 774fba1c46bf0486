/*
 * Holds relative folder and name constants for the Angular web export: some are full paths that
 * start at the project folder, some are single folder names, and some are service names. All
 * separators are Windows backslashes. The escaped literals ("\\") and the verbatim literals (@"\")
 * produce the same text.
 */
namespace SolveLix.CodeCruiser.Export.Data.WebAngular
{
    public class AngularExportConstants
    {
        /// <summary>
        /// "src\\app\\domain" and @"src\app\domain" are the same string, so either literal style
        /// can be used when adding entries.
        /// </summary>
        public const string RootExportFolder = "src\\app\\domain";
        public const string GeneratedUiFolder = @"src\assets\ui";
        public const string RootProjectFolder = "src";
        public const string ImageFolder = @"src\assets\img\icons";
        public const string StringsFolder = @"src\assets\strings";
        public const string CssFolder = @"src\app\css";
        public const string TestsFolder = "e2e";

        public const string TemplatesFolder = "templates";

        public const string ScreenServicesFolderName = "screens";
        public const string ScreenTemplatesFolderName = "assets\\ui\\screens";
        public const string WizardTemplatesFolderName = "assets\\ui\\forms";
        public const string ServerActionsServicesFolderName = "serverActionServices";
        public const string ClienActionsServicesFolderName = "clientActionServices";
        public const string WizardsServicesFolderName = "wizards";
        public const string ValidationServicesFolderName = "validation";
        public const string ClientContextsFolderName = "contexts";
        public const string GlobalClientContextsFolderName = "globalcontexts";
        public const string EnumsFolderName = "enums";
        public const string EnumsServiceName = "enumsService";
        public const string WizardsInitializationServicesFolderName = "initialization";

        public const string CodeBehindFolderName = "codeBehind";
        public const string WizardObjectFactoryFolderName = "objectFactories";

        public const string ElectronFolderName = "electron";
        public const string CordovaFolderName = "cordova";
    }
}
