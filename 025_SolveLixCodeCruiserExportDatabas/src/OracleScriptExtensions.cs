/*
 * Turns strings, Guids and integers into Oracle literal text, and writes null values as NULL.
 */
using System;

namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    /// <summary>
    ///     Extension methods to convert objects to SQL representation
    /// </summary>
    internal static class OracleScriptExtensions
    {
        public static string ToSql(this string value, bool unicode = false)
        {
            // Single quotes are doubled, so O'Brien becomes 'O''Brien', or N'O''Brien' when
            // unicode is set.
            return value == null ? "NULL" : string.Format(unicode ? "N'{0}'" : "'{0}'", value.Replace("'", "''"));
        }

        public static string ToSql(this Guid? value)
        {
            return value.HasValue ? value.Value.ToSql() : "NULL";
        }

        public static string ToSql(this Guid value)
        {
            // Format N gives 32 hex digits with no hyphens, which are then uppercased and quoted.
            return "'" + value.ToString("N").ToUpperInvariant() + "'";
        }

        public static string ToSql(this int value)
        {
            return value.ToString("D");
        }

        public static string ToSql(this int? value)
        {
            return value.HasValue ? value.Value.ToSql() : "NULL";
        }
    }
}
