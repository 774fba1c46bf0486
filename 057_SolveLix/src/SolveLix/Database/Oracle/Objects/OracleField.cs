using SolveLix.Database.Objects;

namespace SolveLix.Database.Oracle.Objects
{
    /// <summary>
    /// Oracle column.
    /// </summary>
    public sealed class OracleField : DatabaseField<OracleDataObject, OracleFieldSettings>
    {
        public OracleField(OracleFieldSettings settings = null)
            : base(settings)
        {
        }

        /// <summary>
        /// Column id in the loaded catalog.
        /// </summary>
        public int ColumnId { get; set; } = int.MinValue;
    }
}
