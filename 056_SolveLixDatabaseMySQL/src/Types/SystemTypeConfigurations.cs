using System;

namespace SolveLix.Database.MySQL.Types
{
    /// <summary>
    /// System type enumeration.
    /// </summary>
    [Flags]
    public enum SystemTypeConfigurations : int
    {
        /// <summary>
        /// None value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicate that type has length.
        /// </summary>
        HasLength = 1 << 0,

        /// <summary>
        /// Indicate that type has precision.
        /// </summary>
        HasPrecision = 1 << 1,

        /// <summary>
        /// Indicate that type has scale.
        /// </summary>
        HasScale = 1 << 2,

        /// <summary>
        /// Type has collation.
        /// </summary>
        HasCollation = 1 << 3,

        /// <summary>
        /// Type is large object.
        /// </summary>
        IsLOB = 1 << 4,

        /// <summary>
        /// Type is large object with max param.
        /// </summary>
        IsLOBWithMax = 1 << 5,

        /// <summary>
        /// Type is virtual.
        /// </summary>
        IsVirtual = 1 << 6,

        /// <summary>
        /// Is unicode.
        /// </summary>
        IsUnicode = 1 << 7,

        /// <summary>
        /// Identity field is avaliable for this type.
        /// </summary>
        IdentityAvaliable = 1 << 8
    }
}
