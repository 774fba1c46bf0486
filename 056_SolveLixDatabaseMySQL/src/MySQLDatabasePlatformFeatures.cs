/*
 * Reports fixed platform feature flags: preview is off and system initialization is on.
 */
namespace SolveLix.Database.MySQL
{
    using Contracts;

    internal class MySQLDatabasePlatformFeatures : IDatabasePlatformFeatures
    {
        public bool Preview => false;

        public bool SystemInitialization => true;
    }
}
