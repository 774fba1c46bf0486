using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    /// <summary>
    /// Oracle foreign key.
    /// </summary>
    public sealed class OracleDataObjectRelation : DatabaseDataObjectRelation<OracleDataObjectRelationSettings, OracleDataObject, OracleField>
    {
        public OracleDataObjectRelation(OracleDataObjectRelationSettings settings = null)
            : base(settings)
        {
        }

        /// <summary>
        /// Constraint id in the loaded catalog.
        /// </summary>
        public string Id { get; set; }
    }
}
