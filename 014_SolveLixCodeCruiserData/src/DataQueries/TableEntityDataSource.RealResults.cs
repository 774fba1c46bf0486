/*
 * Reads sample rows straight from the database for an entity data source, building a SELECT of
 * every field's column from the mapped table name, or from the entity name when there is no
 * mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;
using SolveLix.Database.Contracts;

namespace SolveLix.CodeCruiser.Data.DataQueries
{
    public sealed partial class TableEntityDataSource
    {
        /// <summary>
        /// The first rows of the entity's table, read column by column into its fields.
        /// </summary>
        private IEnumerable<IDataSourceResult> GetRealResults(IDbQuery dbQuery, int takeRecords)
        {
            var fields = _entity.Fields.ToArray();
            var table = (_entity as IDataObjectDatabaseMapped)?.DatabaseMapping?.Name ?? _entity.Name;
            var sql = "SELECT " + string.Join(", ", fields.Select(f => f.ColumnName)) + " FROM " + table;
            var names = fields.Select(f => f.Name).ToArray();

            // Take keeps at most takeRecords rows, and ToArray reads them before returning; a
            // column missing from a row yields null for that field.
            return dbQuery.Query(sql).Take(takeRecords)
                .Select(row => (IDataSourceResult)new DataSourceResult(names, fields.Select(f => row.TryGetValue(f.ColumnName, out var value) ? value : null).ToArray()))
                .ToArray();
        }
    }
}
