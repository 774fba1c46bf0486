namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    /// <summary>
    ///     It allows to make "INSERT INTO ... VALUES" with multiple records.
    ///     Oracle databases don't suppor it as it.
    /// </summary>
    internal sealed class OracleInsertValuesGenerator
    {
        private int _rowIndex = 1;

        /// <summary>
        ///     Creates an  Insert Into row for a next record
        /// </summary>
        public string NextRow(params string[] values)
        {
            // The first call emits a plain SELECT and every later one prefixes UNION ALL, so three
            // calls build one multi-row INSERT ... SELECT; call Clear before each new INSERT
            // statement.
            return string.Format(_rowIndex++ == 1 ? "            SELECT {0} FROM dual" : "  UNION ALL SELECT {0} FROM dual", string.Join(", ", values));
        }

        /// <summary>
        ///     Resets row index.
        /// </summary>
        public void Clear()
        {
            // Without this reset, the next statement would start with UNION ALL and be invalid
            // SQL.
            _rowIndex = 1;
        }
    }
}
