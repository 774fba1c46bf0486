using System;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL
{
    /// <summary>
    /// SQL script export utility extensions for PostgreSQL
    /// </summary>
    internal static class PostgreSQLScriptExtensions
    {
        /// <summary>
        /// Converts string value to SQL constant
        /// </summary>
        ///<param name="value">Value to convert</param>
        ///<param name="unicode">Specifies whether string constant should be defined as Unicode or not</param>
        public static string ToSql(this string value, bool unicode = false) =>
            value == null ? "NULL" : string.Format(unicode ? "N'{0}'" : "'{0}'", value.Replace("'", "''"));

        /// <summary>
        /// Converts Guid value to SQL constant
        /// </summary>
        public static string ToSql(this Guid? value) =>
            value == null ? "NULL" : value.Value.ToSql();

        /// <summary>
        /// Converts Guid value to SQL constant
        /// </summary>
        public static string ToSql(this Guid value) =>
            $"'{value:D}'";

        /// <summary>
        /// Converts numeric value to SQL constant
        /// </summary>
        public static string ToSql(this int value) =>
            value.ToString("D");

        /// <summary>
        /// Converts numeric value to SQL constant
        /// </summary>
        public static string ToSql(this int? value) =>
            value == null ? "NULL" : value.Value.ToSql();
    }
}
