/*
 * Tree view model for a DatabaseConnection, built the same way as the Azure one but over
 * DatabaseConnection and DatabaseConnectionProperties.
 */
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Connections;
using SolveLix.CodeCruiser.Data.Connections;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections
{
    /// <summary>
    /// The attribute takes its text from the DatabaseConnection key of the Resources class and uses
    /// the NewDatabaseConnection suffix; its icon file name equals DefaultIconName.
    /// </summary>
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "DatabaseConnection", NameSuffix = "NewDatabaseConnection", IconFileName = "connection-database")]
    public sealed class DatabaseConnectionViewModel : BaseTreeViewModel<DatabaseConnection, DatabaseConnectionProperties>
    {
        public DatabaseConnectionViewModel(DatabaseConnection model) : base(model) {}

        public override string DefaultIconName => "connection-database";
        /// <summary>
        /// Both type names are read from the ConnectionTypeName resource, as for the Azure connection.
        /// </summary>
        public override string TypeName => CodeCruiser.ViewModels.Properties.Resources.ConnectionTypeName;
        public override string TypePluralName => CodeCruiser.ViewModels.Properties.Resources.ConnectionTypeName;
    }
}
