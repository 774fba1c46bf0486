/*
 * Holds one shared description of the Oracle SQL platform; the private constructor and the static
 * initializer make Instance the only object of this type.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    internal class OraclePlatform : ISqlPlatform
    {
        static OraclePlatform()
        {
            Instance = new OraclePlatform();
        }

        private OraclePlatform()
        {
        }

        public static ISqlPlatform Instance { get; }
        public string Name => "Oracle";
        public PlatformTypes PlatformType => PlatformTypes.SQL;
        public SQLPlatformTypes Type => SQLPlatformTypes.Oracle;
    }
}
