/*
 * Flag set of places where an action can show.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    [Flags]
    public enum ActionPosition
    {
        None = 0,
        Context = 0x1,
        Toolbar = 0x2,
        MainToolbar = 0x4,
        /// <summary>
        /// ContextRequired is 0x8 | 0x1 = 9, so a HasFlag(Context) test matches it too.
        /// </summary>
        ContextRequired = 0x8 | Context,
        ContextOptional = 0x10 | Context,
        ToolbarRequired = 0x20 | Toolbar,
        ToolbarOptional = 0x40 | Toolbar,
        MainToolbarRequired = 0x80 | MainToolbar,
        MainToolbarOptional = 0x100 | MainToolbar
    }
}
