/*
 * Formats the rows of a multi-row VALUES list. The first row after Clear gets a leading space and
 * each later row a leading comma, e.g. " (1, 2)" then ",(3, 4)".
 */
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    internal sealed class MSSQLInsertValuesGenerator
    {
        private int _rowIndex = 1;

        public string NextRow(params string[] values)
        {
            return string.Format(_rowIndex++ == 1 ? " ({0})" : ",({0})", string.Join( ", ", values));
        }

        public void Clear()
        {
            _rowIndex = 1;
        }
    }
}
