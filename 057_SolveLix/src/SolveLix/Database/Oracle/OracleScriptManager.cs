/*
 * Generate returns null whatever schema and connection it gets, and Transform hands the template
 * back unchanged, ignoring the connection settings.
 */
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Database.Oracle.Objects;

namespace SolveLix.Database.Oracle
{
    public class OracleScriptManager : DatabaseScriptManager<OracleSchema>
    {
        public override DatabasePlatform Platform => OraclePlatformManager.Platform;

        public override string Generate(OracleSchema schema, IDatabaseConnectionSettings databaseConnectionSettings)
            => null;

        public override string Transform(string scriptTemplate, IDatabaseConnectionSettings databaseConnectionSettings)
            => scriptTemplate;
    }
}
