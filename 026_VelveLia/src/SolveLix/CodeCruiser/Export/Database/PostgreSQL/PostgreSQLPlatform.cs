using System;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL
{
    /// <summary>
    /// PostgreSQL platform specification for SQL export
    /// </summary>
    /// <seealso cref="IPlatform{SQLPlatformTypes}" />
    internal class PostgreSQLPlatform : ISqlPlatform
    {
        /// <summary>
        /// The single instance is created once in the static constructor; the private constructor
        /// below keeps it the only one, so callers can compare platforms by reference.
        /// </summary>
        static PostgreSQLPlatform()
        {
            Instance = new PostgreSQLPlatform();
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="PostgreSQLPlatform"/> class from being created.
        /// </summary>
        private PostgreSQLPlatform()
        {

        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static ISqlPlatform Instance { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name => "PostgreSQL";

        /// <summary>
        /// Gets the type of the platform.
        /// </summary>
        public PlatformTypes PlatformType => PlatformTypes.SQL;

        /// <summary>
        /// Gets the type of the SQL platform.
        /// </summary>
        public SQLPlatformTypes Type => SQLPlatformTypes.PostgreSQL;
    }
}
