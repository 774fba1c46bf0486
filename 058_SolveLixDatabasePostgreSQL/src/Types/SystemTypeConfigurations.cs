using System;

namespace SolveLix.Database.PostgreSQL.Types
{
    /// <summary>
    /// What a system type supports; the descriptor reads each flag into a property.
    /// </summary>
    [Flags]
    public enum SystemTypeConfigurations
    {
        None = 0,
        HasLength = 1 << 0,
        HasPrecision = 1 << 1,
        HasScale = 1 << 2,
        HasCollation = 1 << 3,
        IsLOB = 1 << 4,
        IsLOBWithMax = 1 << 5,
        IsVirtual = 1 << 6,
        IsUnicode = 1 << 7,
        IdentityAvaliable = 1 << 8
    }
}
