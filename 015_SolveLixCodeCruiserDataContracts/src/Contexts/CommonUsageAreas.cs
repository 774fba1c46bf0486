/*
 * Flags marking the areas where a global context is commonly used; the values combine bitwise, and
 * None (0) means no area is set.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Contexts
{
    [Flags]
    public enum CommonUsageAreas
    {
        None = 0x0000,

        EntityRepository = 0x0001,
        QueryRepository = 0x0002,
        FileSystemPathResolverRepository = 0x0003,
    }
}
