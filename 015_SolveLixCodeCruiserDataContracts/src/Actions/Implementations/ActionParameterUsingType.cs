/*
 * Usage flags for an action parameter; All is 1 | 2 | 4 = 7 and leaves out Returned (8).
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations
{
    [Flags]
    public enum ActionParameterUsingType
    {
        None = 0,
        Action = 1,
        Message = 2,
        Clause = 4,
        All = Action | Message | Clause,
        Returned = 8
    }
}
