using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    /// <summary>
    /// MSSQL table or view.
    /// </summary>
    public sealed class MSSQLDataObject : DatabaseDataObject<MSSQLDataObjectSettings, MSSQLField, MSSQLDataObjectIndex>
    {
        public MSSQLDataObject(MSSQLDataObjectSettings settings = null)
            : base(settings)
        {
        }

        /// <summary>
        /// Object id in the loaded catalog.
        /// </summary>
        public int ObjectId { get; set; }

        /// <summary>
        /// Only tables take relations and indexes.
        /// </summary>
        public override bool SupportRelations => Settings.Type == MSSQLDataObjectType.Table;

        public override bool SupportIndexes => Settings.Type == MSSQLDataObjectType.Table;

        public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings)
            => databaseConnectionSettings.IsSystem(Settings.Schema, Settings.Name);
    }
}
