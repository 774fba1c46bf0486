using SolveLix.Database.Objects;

namespace SolveLix.Database.MSSQL.Objects
{
    /// <summary>
    /// MSSQL column.
    /// </summary>
    public sealed class MSSQLField : DatabaseField<MSSQLDataObject, MSSQLFieldSettings>
    {
        public MSSQLField(MSSQLFieldSettings settings = null)
            : base(settings)
        {
        }

        /// <summary>
        /// Column id in the loaded catalog.
        /// </summary>
        public int ColumnId { get; set; } = int.MinValue;
    }
}
