/*
 * Builds the rows of a multi-row INSERT as SELECT … FROM dual lines chained by UNION ALL; Clear
 * restarts numbering for the next statement.
 */
namespace SolveLix.CodeCruiser.Export.Database.MySQL
{
    internal sealed class MySQLInsertValuesGenerator
    {
        private int _rowIndex = 1;
        
        public string NextRow(params string[] values)
        {
            return string.Format(_rowIndex++ == 1 ? "            SELECT {0} FROM dual" : "  UNION ALL SELECT {0} FROM dual", string.Join(", ", values));
        }

        public void Clear()
        {
            _rowIndex = 1;
        }
    }
}
