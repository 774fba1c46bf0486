using System.Linq;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL
{
    /// <summary>
    /// Helps to generate values for insert rows
    /// </summary>
    internal sealed class PostgreSQLInsertValuesGenerator
    {
        /// <summary>
        /// Counts rows since the last Clear; only the first row is written without a leading comma.
        /// </summary>
        private int _rowIndex;

        /// <summary>
        /// Generates the next row.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public string NextRow(params string[] values)
        {
            // With rows ("1","2") then ("3") the output is "(1, 2)" then ",(3)", which joins into
            // one VALUES list.
            return $"{(this._rowIndex++ > 0 ? "," : string.Empty)}({string.Join(", ", values)})";
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear() => _rowIndex = 0;
    }
}
