using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    /// <summary>
    /// Oracle table or view.
    /// </summary>
    public sealed class OracleDataObject : DatabaseDataObject<OracleDataObjectSettings, OracleField, OracleDataObjectIndex>
    {
        public OracleDataObject(OracleDataObjectSettings settings = null)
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
        public override bool SupportRelations => Settings.Type == OracleDataObjectType.Table;

        public override bool SupportIndexes => Settings.Type == OracleDataObjectType.Table;

        public override bool IsSystem(IDatabaseConnectionSettings databaseConnectionSettings)
            => databaseConnectionSettings.IsSystem(Settings.Schema, Settings.Name);
    }
}
