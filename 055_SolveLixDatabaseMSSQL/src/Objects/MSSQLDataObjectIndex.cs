using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    /// <summary>
    /// MSSQL index; only the object key is loaded.
    /// </summary>
    public sealed class MSSQLDataObjectIndex : DatabaseDataObjectIndex<MSSQLDataObjectIndexSettings, MSSQLDataObject, MSSQLField>
    {
        public MSSQLDataObjectIndex(params MSSQLField[] fields)
            : base(fields)
        {
        }

        public MSSQLDataObjectIndex(MSSQLDataObjectIndexSettings settings, params MSSQLField[] fields)
            : base(settings, fields)
        {
        }

        /// <summary>
        /// Index id within its object in the loaded catalog.
        /// </summary>
        public int IndexId { get; set; }
    }
}
