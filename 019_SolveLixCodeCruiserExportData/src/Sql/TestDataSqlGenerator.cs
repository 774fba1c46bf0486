/*
 * Generates test data for the database-mapped entities. GetTables picks the tables and their
 * columns, resolves foreign-key links, sets a row count for each table and orders the tables so
 * referenced ones come first. BuildSchema turns that list into a schema object and JSON that an AI
 * filler can answer. ParseFilledRows reads the answer back. Generate walks the same list, takes
 * each value from the filled rows or from GetValue, and turns it into platform-specific SQL
 * through Literal and Quote. Because all three run through GetTables, the schema and the script
 * name the same tables, fields and references.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using static System.FormattableString;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Sql
{
    /// <summary>
    /// Writes the test-data seed script: one guarded INSERT per row, parents before children, with
    /// deterministic values or the rows an AI filler returned as JSON ({"Entity": [{"Field": value}]}).
    /// </summary>
    public static class TestDataSqlGenerator
    {
        /// <summary>
        /// A fixed base makes the generated dates the same on every run.
        /// </summary>
        private static readonly DateTime BaseDate = new DateTime(2024, 1, 1);

        /// <summary>
        /// Culture and the application texts fall back to empty strings, so the JSON never carries
        /// nulls for them.
        /// </summary>
        public static TestDataSchema BuildSchema(IEnumerable<IDataObject> entities, TestDataSqlGeneratorOptions options)
        {
            var schema = new TestDataSchema
            {
                RowsPerEntity = options.RowsPerEntity,
                ApplicationName = options.ApplicationName ?? string.Empty,
                ApplicationDisplayName = options.ApplicationDisplayName ?? string.Empty,
                ApplicationDescription = options.ApplicationDescription ?? string.Empty,
                Culture = options.Culture ?? string.Empty
            };
            foreach (var table in GetTables(entities, options))
            {
                schema.Tables.Add(new TestDataSchemaTable
                {
                    Entity = table.Entity.Name,
                    Rows = table.Rows,
                    Fields = table.Columns.ToDictionary(c => c.Field.Name, c => c.Type.Name),
                    References = table.Columns.Where(c => c.Parent != null)
                        .Select(c => new TestDataSchemaReference { Field = c.Field.Name, Entity = c.Parent.Table.Entity.Name }).ToList()
                });
            }

            return schema;
        }

        /// <summary>
        /// Indented output for the schema that is handed to the filler.
        /// </summary>
        public static string BuildSchemaJson(IEnumerable<IDataObject> entities, TestDataSqlGeneratorOptions options) =>
            JsonSerializer.Serialize(BuildSchema(entities, options), new JsonSerializerOptions { WriteIndented = true });

        /// <summary>
        /// Rows by entity name; empty when the text holds no such JSON object (text around it is ignored).
        /// </summary>
        public static Dictionary<string, List<Dictionary<string, JsonElement>>> ParseFilledRows(string json)
        {
            // Entity and field names match regardless of case, so "customer" finds the Customer
            // table.
            var result = new Dictionary<string, List<Dictionary<string, JsonElement>>>(StringComparer.OrdinalIgnoreCase);
            // The text is cut from the first "{" to the last "}". For example, "Here:
            // {\"A\":[...]} done" parses only the braced part.
            var start = json?.IndexOf('{') ?? -1;
            var end = json?.LastIndexOf('}') ?? -1;
            if (start < 0 || end < start)
                return result;

            try
            {
                // The parsed document is disposed at the end of the block, which is why the values
                // below are cloned.
                using var document = JsonDocument.Parse(json.Substring(start, end - start + 1));
                // Only properties whose value is an array count as entities; other values are
                // ignored.
                foreach (var property in document.RootElement.EnumerateObject().Where(p => p.Value.ValueKind == JsonValueKind.Array))
                {
                    // Array items that are not objects are dropped, and each kept row maps field
                    // names to cloned values.
                    var rows = property.Value.EnumerateArray()
                        .Where(row => row.ValueKind == JsonValueKind.Object)
                        .Select(row => row.EnumerateObject().ToDictionary(f => f.Name, f => f.Value.Clone(), StringComparer.OrdinalIgnoreCase))
                        .ToList();
                    // Entities with no usable rows are left out, so they fall back to generated
                    // values.
                    if (rows.Count > 0)
                        result[property.Name] = rows;
                }
            }
            catch (JsonException)
            {
                // Any JSON error discards everything parsed so far, and the whole script falls
                // back to generated values.
                result.Clear();
            }

            return result;
        }

        /// <summary>
        /// Empty unless enabled. A row may be run again: it is inserted only when no row has its key.
        /// </summary>
        public static string Generate(IEnumerable<IDataObject> entities, TestDataSqlGeneratorOptions options)
        {
            if (!options.Enabled)
                return string.Empty;

            var filled = string.IsNullOrWhiteSpace(options.FilledRowsJson)
                ? new Dictionary<string, List<Dictionary<string, JsonElement>>>()
                : ParseFilledRows(options.FilledRowsJson);
            var platform = options.Platform;
            // MSSQL tools treat GO as a batch separator; the other platforms get it as a comment,
            // so the script layout stays the same.
            var separator = platform == SQLPlatformTypes.MSSQL ? "GO" : "--GO";
            var sql = new StringBuilder();
            foreach (var table in GetTables(entities, options))
            {
                // rows stays null when the filler gave nothing for this entity.
                filled.TryGetValue(table.Entity.Name, out var rows);
                // The schema name is dropped when it is empty, which leaves just the quoted object
                // name.
                var tableName = Quote(platform, table.DbObject.SchemaName, table.DbObject.ObjectName);
                var identity = table.Columns.Where(c => c.Settings.Identity).ToList();
                var columns = string.Join(", ", table.Columns.Select(c => Quote(platform, c.Settings.Name)));
                var keys = table.Columns.Where(c => c.IsKey).ToList();

                sql.AppendLine($"/* {table.Entity.Name} */");
                // MSSQL rejects explicit values in identity columns unless IDENTITY_INSERT is on
                // for the table.
                if (identity.Count > 0 && platform == SQLPlatformTypes.MSSQL)
                    sql.AppendLine($"SET IDENTITY_INSERT {tableName} ON;");
                // Filled rows replace the planned count: with Rows 10 and three filled rows, three
                // inserts are written.
                var count = rows?.Count ?? table.Rows;
                for (var i = 1; i <= count; i++)
                {
                    var row = rows?[i - 1];
                    // Fields missing from a filled row still get generated values, since GetValue
                    // falls through to them.
                    var values = table.Columns.ToDictionary(c => c, c => Literal(platform, GetValue(c, i, row)));
                    sql.Append($"INSERT INTO {tableName} ({columns})");
                    // PostgreSQL needs this clause to write values into an identity column defined
                    // as always generated.
                    if (identity.Count > 0 && platform == SQLPlatformTypes.PostgreSQL)
                        sql.Append(" OVERRIDING SYSTEM VALUE");
                    // INSERT … SELECT is used instead of VALUES so that a WHERE clause can follow.
                    sql.Append($" SELECT {string.Join(", ", values.Values)}");
                    // Oracle needs a FROM clause in every SELECT, and MySQL needs one before
                    // WHERE, so both select from DUAL.
                    if (platform is SQLPlatformTypes.Oracle or SQLPlatformTypes.MySql)
                        sql.Append(" FROM DUAL");
                    // The guard compares only the key columns; tables without key columns get no
                    // guard.
                    if (keys.Count > 0)
                        sql.Append($" WHERE NOT EXISTS (SELECT 1 FROM {tableName} WHERE {string.Join(" AND ", keys.Select(k => $"{Quote(platform, k.Settings.Name)} = {values[k]}"))})");
                    sql.AppendLine(";");
                }

                // After the inserts, each identity column is realigned so that later inserts do
                // not collide with the seeded values.
                foreach (var column in identity)
                {
                    var name = Quote(platform, column.Settings.Name);
                    if (platform == SQLPlatformTypes.PostgreSQL)
                        sql.AppendLine($"SELECT setval(pg_get_serial_sequence('{tableName.Replace("'", "''")}', '{column.Settings.Name.Replace("'", "''")}'), (SELECT GREATEST(COALESCE(MAX({name}), 1), 1) FROM {tableName}));");
                    else if (platform == SQLPlatformTypes.Oracle)
                        sql.AppendLine($"ALTER TABLE {tableName} MODIFY ({name} GENERATED BY DEFAULT ON NULL AS IDENTITY (START WITH LIMIT VALUE));");
                    else if (platform == SQLPlatformTypes.MSSQL)
                        sql.AppendLine($"SET IDENTITY_INSERT {tableName} OFF;");
                }

                // A separator closes each table's block.
                sql.AppendLine(separator);
            }

            return sql.ToString();
        }

        /// <summary>
        /// Database-mapped, non-system entities, each after the entities its references point to.
        /// </summary>
        private static List<Table> GetTables(IEnumerable<IDataObject> entities, TestDataSqlGeneratorOptions options)
        {
            // Entities that are system objects or have no database object are skipped.
            var tables = entities.OfType<IDataObjectDatabaseMapped>()
                .Where(e => !e.IsSystem && e.DatabaseMapping?.GetDbObject() != null)
                .Select(e => new Table { Entity = e, DbObject = e.DatabaseMapping.GetDbObject() })
                .ToDictionary(t => (IDataObject)t.Entity);
            // Distinct keeps a relation listed by more than one entity from being handled twice.
            var relations = tables.Keys.SelectMany(e => e.Relations).Distinct().ToList();

            foreach (var table in tables.Values)
            {
                // Without a key, no column is marked as a key and the inserts for that table get
                // no guard.
                var keyFields = table.Entity.Key?.Fields?.ToList() ?? new List<IPlainDataObjectProperty>();
                // Columns need a mapping and a known CLR type other than byte[] or object; other
                // properties get no value in the script.
                table.Columns = table.Entity.GetPlainProperties().OfType<IPlainDataObjectPropertyDatabaseMapped>()
                    .Where(p => p.DatabaseMapping != null && p.DataTypeKey.GetClrType() != null && p.DataTypeKey.GetClrType() != typeof(byte[]) && p.DataTypeKey.GetClrType() != typeof(object))
                    .Select(p => new Column { Table = table, Field = p, Settings = p.DatabaseMapping, Type = p.DataTypeKey.GetClrType(), IsKey = keyFields.Contains(p) })
                    .ToList();
            }

            foreach (var table in tables.Values)
            {
                // Only relations in which this table is the child give links for its columns.
                foreach (var relation in relations.Where(r => r.ChildEntity == table.Entity))
                {
                    // parent stays null when the parent entity is not among the tables.
                    tables.TryGetValue(relation.ParentEntity, out var parent);
                    foreach (var field in relation.Fields)
                    {
                        // A link field whose column was filtered out above is skipped.
                        var column = table.Columns.FirstOrDefault(c => c.Field == field.ChildField);
                        if (column == null)
                            continue;
                        column.Parent = parent?.Columns.FirstOrDefault(c => c.Field == field.ParentField);
                        // A nullable link to its own table or to an entity left out stays NULL; a
                        // required link to a left-out entity takes its first row.
                        if (column.Settings.Nullable && (parent == table || column.Parent == null))
                            table.Columns.Remove(column);
                        else
                            column.FirstRow = column.Parent == null;
                    }
                }
            }

            foreach (var table in tables.Values)
            {
                // Self-references do not count, in either direction.
                var referenced = tables.Values.Any(t => t != table && t.Columns.Any(c => c.Parent?.Table == table));
                var references = table.Columns.Any(c => c.Parent != null && c.Parent.Table != table);
                // An explicit RowsPerEntity wins. Otherwise a table with an outgoing link uses the
                // sub-entity count, a table that is only linked to uses the dictionary count, and
                // any other table uses the main count.
                table.Rows = options.RowsPerEntity > 0 ? options.RowsPerEntity
                    : references ? options.RowsPerSubEntity
                    : referenced ? options.RowsPerDictionary
                    : options.RowsPerMainEntity;
            }

            // The tables are ordered so that parents come first. For example, if Order links to
            // Customer, Customer is placed before Order and its rows are inserted first.
            var ordered = new List<Table>();
            var pending = tables.Values.ToList();
            while (pending.Count > 0)
            {
                // A cycle of references is broken by taking the next pending table as it is.
                var next = pending.FirstOrDefault(t => t.Columns.All(c => c.Parent == null || c.Parent.Table == t || ordered.Contains(c.Parent.Table))) ?? pending[0];
                ordered.Add(next);
                pending.Remove(next);
            }

            return ordered;
        }

        /// <summary>
        /// A filled value wins, and a JSON null gives SQL NULL. Otherwise a link copies its
        /// parent's value, and any other column gets a value derived from the row number and the
        /// column type.
        /// </summary>
        private static object GetValue(Column column, int row, Dictionary<string, JsonElement> filled)
        {
            if (filled != null && filled.TryGetValue(column.Field.Name, out var element))
                return element.ValueKind == JsonValueKind.Null ? null : element.Deserialize(column.Type);
            // The row wraps around the parent's row count: with 5 parent rows, child row 7 takes
            // parent row (6 % 5) + 1 = 2. The parent value is generated without filled rows.
            if (column.Parent != null)
                return GetValue(column.Parent, (row - 1) % Math.Max(column.Parent.Table.Rows, 1) + 1, null);
            // A required link to a left-out entity always takes row 1.
            if (column.FirstRow)
                row = 1;

            var type = column.Type;
            if (type == typeof(string))
            {
                // Text is the field name plus the row number. When it exceeds the column length,
                // the tail is kept so the number survives: "Description 12" with length 5 gives
                // "on 12".
                var text = $"{column.Field.Name} {row}";
                return column.Settings.HasLength && column.Settings.Length > 0 && text.Length > column.Settings.Length ? text.Substring(text.Length - column.Settings.Length.Value) : text;
            }

            // Letters cycle through A to Z, so row 27 is 'A' again.
            if (type == typeof(char))
                return (char)('A' + (row - 1) % 26);
            // Values alternate, with odd rows false and even rows true.
            if (type == typeof(bool))
                return row % 2 == 0;
            // The Guid is an MD5 hash of entity, field and row, so it is stable across runs and
            // the same for a parent key and the links that copy it.
            if (type == typeof(Guid))
                return new Guid(MD5.HashData(Encoding.UTF8.GetBytes($"{column.Table.Entity.Name}.{column.Field.Name}:{row}")));
            if (type == typeof(DateTime))
                return BaseDate.AddDays(row - 1);
            if (type == typeof(DateTimeOffset))
                return new DateTimeOffset(BaseDate.AddDays(row - 1), TimeSpan.Zero);
            if (type == typeof(TimeSpan))
                return TimeSpan.FromMinutes(row);
            // Numeric types take the row number; byte and sbyte use row % 100, so row 250 gives
            // 50.
            return Convert.ChangeType(type == typeof(byte) || type == typeof(sbyte) ? row % 100 : row, type, CultureInfo.InvariantCulture);
        }

        private static string Literal(SQLPlatformTypes platform, object value)
        {
            switch (value)
            {
                case null:
                    return "NULL";
                case bool b:
                    // PostgreSQL gets boolean keywords; the other platforms get 1 or 0.
                    return platform == SQLPlatformTypes.PostgreSQL ? (b ? "TRUE" : "FALSE") : (b ? "1" : "0");
                case Guid g:
                    // Oracle gets the Guid's bytes as a RAW value; the other platforms get its
                    // text form.
                    return platform == SQLPlatformTypes.Oracle ? $"HEXTORAW('{Convert.ToHexString(g.ToByteArray())}')" : $"'{g}'";
                case DateTime d:
                    // Invariant formatting keeps the date separators and digits the same whatever
                    // the locale.
                    return platform == SQLPlatformTypes.Oracle ? Invariant($"TIMESTAMP '{d:yyyy-MM-dd HH:mm:ss}'") : Invariant($"'{d:yyyy-MM-ddTHH:mm:ss}'");
                case DateTimeOffset d:
                    return platform == SQLPlatformTypes.Oracle ? Invariant($"TIMESTAMP '{d:yyyy-MM-dd HH:mm:ss zzz}'") : Invariant($"'{d:yyyy-MM-ddTHH:mm:sszzz}'");
                case TimeSpan t:
                    // Oracle gets an INTERVAL that includes the days; the other platforms get only
                    // the hours, minutes and seconds.
                    return platform == SQLPlatformTypes.Oracle ? $"INTERVAL '{t.Days} {t:hh\\:mm\\:ss}' DAY TO SECOND" : $"'{t:hh\\:mm\\:ss}'";
                case string or char:
                    // Single quotes are doubled. MySQL also doubles backslashes, because its
                    // string literals read them as escapes.
                    var text = value.ToString().Replace("'", "''");
                    if (platform == SQLPlatformTypes.MySql)
                        text = text.Replace("\\", "\\\\");
                    // MSSQL gets the N prefix so the literal is Unicode.
                    return (platform == SQLPlatformTypes.MSSQL ? "N'" : "'") + text + "'";
                default:
                    // Numbers use invariant formatting, so 1.5 is written with a dot.
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Empty names are skipped. The closing delimiter inside a name is doubled, so on MSSQL a]b
        /// becomes [a]]b].
        /// </summary>
        private static string Quote(SQLPlatformTypes platform, params string[] names) =>
            string.Join(".", names.Where(n => !string.IsNullOrEmpty(n)).Select(n => platform switch
            {
                SQLPlatformTypes.MSSQL => $"[{n.Replace("]", "]]")}]",
                SQLPlatformTypes.MySql => $"`{n.Replace("`", "``")}`",
                _ => $"\"{n.Replace("\"", "\"\"")}\""
            }));

        /// <summary>
        /// Mutable holder that GetTables fills in stages: the entity and database object first,
        /// then the columns, then the row count.
        /// </summary>
        private sealed class Table
        {
            public IDataObjectDatabaseMapped Entity;
            public IDbObject DbObject;
            public List<Column> Columns;
            public int Rows;
        }

        /// <summary>
        /// Parent is the column in the parent table whose value this column copies. FirstRow pins
        /// the value to row 1 when the parent table is not generated.
        /// </summary>
        private sealed class Column
        {
            public Table Table;
            public IPlainDataObjectProperty Field;
            public IDatabaseFieldSettings Settings;
            public Type Type;
            public bool IsKey;
            public Column Parent;
            public bool FirstRow;
        }
    }
}
