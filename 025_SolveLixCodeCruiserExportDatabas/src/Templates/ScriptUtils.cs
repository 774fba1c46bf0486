namespace SolveLix.CodeCruiser.Export.Database.Oracle.Templates
{
    /// <summary>
    /// Provides helper methods for Export templates
    /// </summary>
    public static class ScriptUtils
    {
        public static string GetStringConstant(string value, bool isUnicode = true)
        {
            // Unlike ToSql, both null and empty give null here, so an empty name is written as SQL
            // null, not ''.
            return string.IsNullOrEmpty(value) ? "null" : string.Format(isUnicode ? "N'{0}'" : "'{0}'", value.Replace("'", "''"));
        }
    }
}
