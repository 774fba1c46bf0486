using System;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL.Templates
{
    /// <summary>
    /// Unlike ToSql, this returns "null" for an empty string as well, and is unicode by default.
    /// </summary>
    public static class ScriptUtils
    {
        public static string GetStringConstant(string value, bool isUnicode = true)
        {
            if (String.IsNullOrEmpty(value))
                return "null";

            // Doubling the single quotes keeps the value inside one SQL string literal.
            return string.Format(isUnicode ? "N\'{0}\'" : "\'{0}\'", value.Replace("'", "''"));
        }

        /// <summary>
        /// Keeps a value on a single line so it cannot leave an SQL line comment.
        /// </summary>
        internal static string GetCommentText(string value)
        {
            if (value == null)
                return null;

            // Each CR and LF becomes a space, so "a\r\nb" becomes "a  b".
            return value.Replace("\r", " ").Replace("\n", " ");
        }
    }
}
