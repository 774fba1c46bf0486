using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    /// <summary>
    /// Defines the <see cref="MSSQLPlatform"/> for Microsoft SQL Server.
    /// </summary>
    public class MSSQLPlatform : ISqlPlatform
    {
        /// <summary>
        /// The private constructor keeps the static instance as the only one.
        /// </summary>
        private MSSQLPlatform() {}

        static MSSQLPlatform()
        {
            Instance = new MSSQLPlatform();
        }

        /// <summary>
        /// Gets the <see cref="ISqlPlatform"/> instance.
        /// </summary>
        public static ISqlPlatform Instance { get; }

        /// <summary>
        /// Gets the name of the platform.
        /// </summary>
        public string Name => "MSSQL";

        /// <summary>
        /// Groups SQL Server with the other SQL platforms.
        /// </summary>
        public PlatformTypes PlatformType => PlatformTypes.SQL;

        /// <summary>
        /// Gets the <see cref="SQLPlatformTypes"/> value for Microsoft SQL Server.
        /// </summary>
        public SQLPlatformTypes Type => SQLPlatformTypes.MSSQL;
    }
}
