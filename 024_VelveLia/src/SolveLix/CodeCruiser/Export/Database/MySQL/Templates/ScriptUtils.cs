/*
 * Quotes text as an SQL literal, doubling single quotes; null or empty text gives null.
 */
using System;

namespace SolveLix.CodeCruiser.Export.Database.MySQL.Templates
{
    public static class ScriptUtils
    {
        public static string GetStringConstant(string value, bool isUnicode = true) =>
            !string.IsNullOrEmpty(value) ? string.Format(isUnicode ? "N'{0}'" : "'{0}'", value.Replace("'", "''")) : "null";
    }
}
