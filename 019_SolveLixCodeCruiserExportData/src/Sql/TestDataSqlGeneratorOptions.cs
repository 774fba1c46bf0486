/*
 * Holds settings for test-data SQL generation and has no behaviour of its own.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    public sealed class TestDataSqlGeneratorOptions
    {
        public bool Enabled { get; set; }

        public int RowsPerEntity { get; set; }

        public SQLPlatformTypes Platform { get; set; } = SQLPlatformTypes.MSSQL;

        public string? FilledRowsJson { get; set; }
        public string? PreGeneratedSql { get; set; }

        /// <summary>
        /// RowsPerEntity defaults to 0, while these per-kind counts default to 25, 10 and 25.
        /// Platform defaults to MSSQL, and the two optional text inputs default to null.
        /// </summary>
        public int RowsPerMainEntity { get; set; } = 25;
        public int RowsPerDictionary { get; set; } = 10;
        public int RowsPerSubEntity { get; set; } = 25;

        public string ApplicationName { get; set; } = string.Empty;
        public string ApplicationDisplayName { get; set; } = string.Empty;
        public string ApplicationDescription { get; set; } = string.Empty;
        public string Culture { get; set; } = string.Empty;
    }
}
