/*
 * Turns strings, GUIDs and integers into MySQL literal text, writing NULL for null values.
 */
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Export.Database.MySQL
{
    internal static class MySQLScriptExtensions
    {
        public static string ToSql(this string value, bool unicode = false)
        {
            // Single quotes are doubled, and unicode adds an N prefix, so O'Neil becomes
            // N'O''Neil'.
            return value != null ? string.Format(unicode ? "N'{0}'" : "'{0}'", value.Replace("'", "''")) : "NULL";
        }

        public static string ToSql(this Guid? value)
        {
            return value.HasValue ? value.Value.ToSql() : "NULL";
        }
        
        public static string ToSql(this Guid value)
        {
            // Each byte, in ToByteArray order, becomes two uppercase hex digits after 0x; PadLeft
            // turns a lone 5 into 05.
            return value.ToByteArray().Aggregate("0x", (current, b) => current + string.Format("{0:X}", b).PadLeft(2, '0'));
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
