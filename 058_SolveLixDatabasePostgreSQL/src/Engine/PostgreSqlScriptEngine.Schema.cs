using System;
using Npgsql;

namespace SolveLix.Database.PostgreSQL.Engine
{
    internal sealed partial class PostgreSQLScriptEngine
    {
        /// <summary>
        /// Sets the search path of the engine's connection to the schema; an empty schema restores
        /// the server default.
        /// </summary>
        public void ChangeSchema(string schema)
        {
            if (string.IsNullOrEmpty(schema))
                ExecuteNonQuery("RESET search_path", Array.Empty<NpgsqlParameter>());
            else
                ExecuteNonQuery("SELECT set_config('search_path', @schema, false)", new NpgsqlParameter("schema", schema));
        }
    }
}
