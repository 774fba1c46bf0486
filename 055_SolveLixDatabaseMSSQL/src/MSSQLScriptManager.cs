using System;
using System.Linq;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.MSSQL.Objects;
using SolveLix.Database.MSSQL.Transformation;

namespace SolveLix.Database.MSSQL
{
    /// <summary>
    /// Represents a MSSQL script manager.
    /// </summary>
    internal class MSSQLScriptManager : DatabaseScriptManager<MSSQLSchema>
    {
        /// <summary>
        /// Gets the database platform that supports this object.
        /// </summary>
        public override DatabasePlatform Platform => MSSQLPlatformManager.Platform;

        /// <summary>
        /// Generates the script for the provided schema.
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="databaseConnectionSettings"></param>
        /// <returns></returns>
        public override string Generate(MSSQLSchema schema, IDatabaseConnectionSettings databaseConnectionSettings)
        {
            // Tables and views are filtered by type, so objects of any other type are left out of
            // the script. System objects are excluded as judged against the given connection
            // settings. The Where queries are deferred and run each time the template enumerates
            // them.
            return
                new TableScriptTemplate()
                {
                    Tables = schema.Objects.Where(o => o.Settings.Type == MSSQLDataObjectType.Table && !o.IsSystem(databaseConnectionSettings)),
                    Views = schema.Objects.Where(o => o.Settings.Type == MSSQLDataObjectType.View && !o.IsSystem(databaseConnectionSettings)),
                    Relations = schema.Relations.Where(o => !o.IsSystem(databaseConnectionSettings)),
                }.
                TransformText();
        }

        /// <summary>
        /// Transforms the script to align with the MSSQL platform.
        /// </summary>
        /// <param name="scriptTemplate"></param>
        /// <param name="databaseConnectionSettings"></param>
        /// <returns></returns>
        public override string Transform(string scriptTemplate, IDatabaseConnectionSettings databaseConnectionSettings)
        {
            // MSSQL needs no rewriting, so the template comes back unchanged.
            return scriptTemplate;
        }
    }
}
