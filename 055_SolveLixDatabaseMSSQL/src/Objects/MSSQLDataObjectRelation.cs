using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    /// <summary>
    /// MSSQL foreign key.
    /// </summary>
    public sealed class MSSQLDataObjectRelation : DatabaseDataObjectRelation<MSSQLDataObjectRelationSettings, MSSQLDataObject, MSSQLField>
    {
        public MSSQLDataObjectRelation(MSSQLDataObjectRelationSettings settings = null)
            : base(settings)
        {
        }

        /// <summary>
        /// Constraint id in the loaded catalog.
        /// </summary>
        public int Id { get; set; }
    }
}
