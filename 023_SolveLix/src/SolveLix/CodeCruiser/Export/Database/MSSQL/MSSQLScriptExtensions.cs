/*
 * Renders values as T-SQL literals for generated scripts. Strings are wrapped in single quotes
 * with inner quotes doubled, and get an N prefix when unicode is set. Guids become uppercase
 * hyphenated quoted text, ints become plain digits, and null becomes NULL. For example,
 * "it's".ToSql(true) gives N'it''s'.
 */
using System;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    internal static class MSSQLScriptExtensions
    {
        public static string ToSql(this string value, bool unicode = false)
        {
            if (value == null)
                return "NULL";

            return string.Format(unicode ? "N'{0}'" : "'{0}'", value.Replace("'", "''"));
        }

        public static string ToSql(this Guid? value)
        {
            return value != null ? value.Value.ToSql() : "NULL";
        }

        public static string ToSql(this Guid value)
        {
            return "'" + value.ToString("D").ToUpperInvariant() + "'";
        }

        public static string ToSql(this int value)
        {
            return value.ToString("D");
        }

        public static string ToSql(this int? value)
        {
            return value != null ? value.Value.ToSql() : "NULL";
        }
    }
}
