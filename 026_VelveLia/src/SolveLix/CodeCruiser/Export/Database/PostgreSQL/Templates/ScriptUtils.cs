using System;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL.Templates
{
    /// <summary>
    /// Utilities for SQL script templates
    /// </summary>
    public static class ScriptUtils
    {
        /// <summary>
        /// Converts string value to SQL constant, empty value is converted to null
        /// </summary>
        public static string GetStringConstant(string value, bool isUnicode = true) =>
            String.IsNullOrEmpty(value) ? "null" : String.Format(isUnicode ? "N'{0}'" : "'{0}'", value.Replace("'", "''"));
    }
}
