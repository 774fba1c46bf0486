/*
 * Describes MySQL as an SQL platform through one shared instance built by the static constructor;
 * the private constructor stops other code creating more.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Database.MySQL
{
    internal class MySQLPlatform : ISqlPlatform
    {
        private MySQLPlatform()
        {
        }

        static MySQLPlatform()
        {
            Instance = new MySQLPlatform();
        }

        public static ISqlPlatform Instance { get; }

        public string Name => "MySQL";

        public PlatformTypes PlatformType => PlatformTypes.SQL;

        public SQLPlatformTypes Type => SQLPlatformTypes.MySql;
    }
}
