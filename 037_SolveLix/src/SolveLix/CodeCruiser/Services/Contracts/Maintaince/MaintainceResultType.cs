/*
 * A Flags enum with one bit per kind, so kinds combine: New | Removed is 3.
 */
using System;

namespace SolveLix.CodeCruiser.Services.Contracts.Maintaince
{
    [Flags]
    public enum MaintainceResultType
    {
        None = 0,
        New = 1 << 0,
        Removed = 1 << 1,
        PropertyChanged = 1 << 2
    }
}
