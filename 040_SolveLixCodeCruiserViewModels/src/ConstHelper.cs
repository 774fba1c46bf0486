/*
 * Holds the string constants of the view models as const fields, mostly grouped into nested static
 * classes: one group each for list, build, collection, database explorer, entity, field, image,
 * menu, wizard and revision commands, plus file dialog data. Every field is a const string, so the
 * compiler copies its text into each place that reads it. A group only scopes the name, and the
 * same text can appear in several groups. Most groups are internal and visible only inside this
 * assembly, while Solution and IOInformation are public.
 */
namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// A helper class that contains all constants used in the view models.
    /// </summary>
    public static class ConstHelper
    {
        /// <summary>
        /// {0} takes the resource file name. The pack URI points into the Resources folder of the
        /// SolveLix.CodeCruiser.Windows assembly, so the file must be compiled into that assembly.
        /// </summary>
        internal const string ImageUriTemplate = "pack://application:,,,/SolveLix.CodeCruiser.Windows;component/Resources/{0}";

        #region ListViewCommands
        /// <summary>
        /// Add holds the same text as the Add members of CollectionCommands and
        /// WizardPageControlsCommands, so code that matches on the value alone cannot tell which
        /// group a command came from.
        /// </summary>
        internal static class ListCommands
        {
            public const string Add = "Add";
            public const string Delete = "Delete";
            public const string MoveUp = "MoveUp";
            public const string MoveDown = "MoveDown";

            public const string Cut = "Cut";
            public const string Copy = "Copy";
            public const string Paste = "Paste";
            public const string Clone = "Clone";

            public const string AddAll = "AddAll";
            public const string DeleteAll = "DeleteAll";
        }
        #endregion

        /// <summary>
        /// Each value here equals its member name, unlike several in FieldsCommands and the menu
        /// groups.
        /// </summary>
        internal static class BuildCommands
        {
            public const string Validate = "Validate";
            public const string Build = "Build";
            public const string Preview = "Preview";
            public const string ExportRemote = "ExportRemote";
            public const string ExportLocal = "ExportLocal";

            public const string SignIn = "SignIn";
            public const string SignOut = "SignOut";

            public const string ExtractCustomCode = "ExtractCustomCode";

            public const string MarkAsSystem = "MarkAsSystem";
            public const string UnmarkAsSystem = "UnmarkAsSystem";
        }

        /// <summary>
        /// Add and Remove hold the same text as the members of the same name in
        /// WizardPageControlsCommands.
        /// </summary>
        internal static class CollectionCommands
        {
            public const string Add = "Add";
            public const string Remove = "Remove";
        }

        internal static class Common
        {
            public const string TreeViewNodeClick = "TreeViewNodeClick";
            public const string RadPaneOnClose = "RadPaneOnClose";
        }

        internal static class DbExplorerCommands
        {
            public const string OpenServer = "OpenServer";
            public const string CloseServer = "CloseServer";

            public const string AddNewServer = "AddNewServer";
            public const string RemoveServer = "RemoveServer";
            public const string RefreshServer = "RefreshServer";
            public const string Migrate = "Migrate";
        }

        /// <summary>
        /// GotoNode holds the same text as ModuleCommands.GotoNode.
        /// </summary>
        internal static class EntitiesCommands
        {
            public const string CopyTo = "CopyTo";
            public const string SyncSelectedWithDB = "SyncSelectedWithDB";
            
            public const string ShowDictionaries = "ShowDictionaries";
            public const string ShowSubEntities = "ShowSubEntities";
            
            public const string GenerateWizard = "GenerateWizard";
            public const string GenerateDetails = "GenerateDetails";
            public const string FakeCommand = "FakeCommand";
            public const string GenerateBoth = "GenerateBoth";
            public const string GotoNode = "GotoNode";
        }

        /// <summary>
        /// Several values differ from their member names: ManageRes is "ResourcesManager",
        /// AddComputedField is "CreateComputedField", and SetPrimaryKey and ChangeFieldPath keep a
        /// Command suffix. When tracing where these are used, search by value as well as by name.
        /// </summary>
        internal static class FieldsCommands
        {
            public const string SyncWithDB = "SyncWithDB";
            public const string ManageRes = "ResourcesManager";

            public const string SelectFields = "SelectFields";
            public const string AddComputedField = "CreateComputedField";

            public const string SetPrimaryKey = "SetPrimaryKeyCommand";

            public const string ChangeFieldPath = "ChangeFieldPathCommand";
        }

        internal static class ImageFormCommands
        {
            public const string Browse = "Browse";
            public const string Clear = "Clear";
        }
        /// <summary>
        /// Each member whose name ends in Command has a value without that suffix, for example
        /// NewCommand is "New". SaveRemoteCommand is "SaveRemotely" and
        /// SaveRemoteAsNewRevisionCommand is "SaveRemotelyAsNewRevision". LastCommands and
        /// LastExceptions gain a Show prefix in their values.
        /// </summary>
        internal static class MainMenuFile
        {
            public const string NewCommand = "New";
            public const string NewModuleCommand = "NewModule";

            public const string SaveCommand = "Save";
            public const string SaveAsBinaryCommand = "SaveAsBinary";
            public const string SaveAsJsonProjectCommand = "SaveAsJsonProject";
            public const string SaveRemoteCommand = "SaveRemotely";
            public const string SaveRemoteAsNewRevisionCommand = "SaveRemotelyAsNewRevision";

            public const string LastCommands = "ShowLastCommands";
            public const string LastExceptions = "ShowLastExceptions";

            public const string OpenBinaryCommand = "OpenBinary";
            public const string OpenJsonProjectCommand = "OpenJsonProject";
            public const string OpenRecentCommand = "OpenRecent";

            public const string CloseCommand = "Close";
            public const string ExitCommand = "Exit";

            public const string SynchCommand = "Synch";
        }

        /// <summary>
        /// Every value except CheckForUpdates puts Show in front of its member name.
        /// </summary>
        internal static class MainMenuHelp
        {
            public const string CheckForUpdates = "CheckForUpdates";

            public const string McpConnection = "ShowMcpConnection";
            public const string PlanUsage = "ShowPlanUsage";
            public const string Models = "ShowModels";

            public const string About = "ShowAbout";
        }

        /// <summary>
        /// Values differ from names: SettingsCommand is "EditSettings", AddNewDatabaseCommand is
        /// "AddDatabase" and SyncUiCommand is "SyncUI", while the other members only drop the
        /// Command suffix.
        /// </summary>
        internal static class MainMenuTools
        {
            public const string SettingsCommand = "EditSettings";
            public const string AddNewDatabaseCommand = "AddDatabase";
            public const string SinglifyCommand = "Singlify";
            public const string ShowControlsEditorCommand = "ShowControlsEditor";
            public const string ShowTypesEditorCommand = "ShowTypesEditor";
            public const string SyncUiCommand = "SyncUI";
        }

        internal static class MiscCommands 
        {
            public const string OpenInExplorer = "OpenInExplorer";
            public const string OpenInVSCode = "OpenInVSCode";
        }

        internal static class ModuleCommands
        {
            public const string GotoNode = "GotoNode";
        }

        internal static class RelationshipCommands
        {
            public const string AddRelationTo = "AddRelationTo";
            public const string AddCollectionRelation = "AddCollectionRelation";
            public const string Edit = "Edit";
        }

        /// <summary>
        /// EditResources has the same text as IOInformation.CurrentPathKeys.EditResources, although
        /// that one sits in a group of path keys.
        /// </summary>
        internal static class ResourceCommands
        {
            public const string EditResources = "EditResources";
        }

        /// <summary>
        /// All the solution commands.
        /// </summary>
        public static class Solution
        {
            /// <summary>
            /// Unlike the other command groups, this group is public and every value keeps the
            /// Command suffix of its name. Public consts are compiled into any other assembly that
            /// reads them, so changing a value also means rebuilding those assemblies.
            /// </summary>
            public const string CleanUpCommand = "CleanUpCommand";
            public const string SynchronizeCommand = "SynchronizeCommand";
            public const string AddUserManagementCommand = "AddUserManagementCommand";
        }

        /// <summary>
        /// Delete holds the same text as ListCommands.Delete.
        /// </summary>
        internal static class SolutionRepository
        {
            public const string LoadRevision = "LoadRevision";
            public const string BranchRevision = "BranchRevision";
            public const string GenerateRevision = "GenerateRevision";
            public const string Delete = "Delete";
        }

        internal static class WizardCommands
        {
            public const string Controls = "Controls";

            public const string AddPage = "AddPage";
            public const string AddPagesGroup = "AddPagesGroup";
        }

        /// <summary>
        /// MoveUp and MoveDown match ListCommands and Remove matches CollectionCommands. Here
        /// RemoveAll pairs with AddAll, where ListCommands uses DeleteAll.
        /// </summary>
        internal static class WizardPageControlsCommands
        {
            public const string Add = "Add";
            public const string Remove = "Remove";
            public const string AddAll = "AddAll";
            public const string RemoveAll = "RemoveAll";
            public const string MoveUp = "MoveUp";
            public const string MoveDown = "MoveDown";
        }

        /// <summary>
        /// I/O information.
        /// </summary>
        public static class IOInformation
        {
            /// <summary>
            /// Uses the description|patterns form of Windows file dialogs: a single entry whose
            /// pattern list, split on the semicolon, accepts both .ccsx and .ccsb files.
            /// </summary>
            public const string BinaryOpenFilter = "Code Cruiser Project (*.ccsx;*.ccsb)|*.ccsx;*.ccsb";
            /// <summary>
            /// Lists only .ccsx, the same extension as BinaryExtension, while the open filter also
            /// accepts .ccsb.
            /// </summary>
            public const string BinarySaveFilter = "Code Cruiser Project (*.ccsx)|*.ccsx";
            public const string BinaryExtension = ".ccsx";
            /// <summary>
            /// A bare file name with no directory part.
            /// </summary>
            public const string LayoutFileName = "Layout.xml";

            /// <summary>
            /// Holds keys, not paths; each key is a plain string like the command names.
            /// </summary>
            public static class CurrentPathKeys
            {
                public const string EditResources = "EditResources";
            }
        }
    }
}
