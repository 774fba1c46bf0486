/*
 * Gives lazy, shared access to the SQL Server column type descriptors.
 */
using System;
using SolveLix.Database.MSSQL.Types;

namespace SolveLix.Database.MSSQL.Helper
{
    public static class SQLServerHelper
    {
        public static class Types
        {
            /// <summary>
            /// Built once, on the first read of Descriptors; Lazy's default mode lets only one
            /// thread run the factory.
            /// </summary>
            private static readonly Lazy<SystemTypeHelper<SystemTypeDescriptor>> _descriptors =
                new Lazy<SystemTypeHelper<SystemTypeDescriptor>>(() => new SystemTypeHelper<SystemTypeDescriptor>(value => value));

            /// <summary>
            /// All SQL Server column types.
            /// </summary>
            public static SystemTypeHelper<SystemTypeDescriptor> Descriptors => _descriptors.Value;
        }
    }
}
