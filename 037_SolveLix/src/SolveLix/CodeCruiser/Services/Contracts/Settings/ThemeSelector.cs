/*
 * A serializable theme choice whose members take the values 0, 1 and 2 in order.
 */
using System;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    [Serializable]
    public enum ThemeSelector
    {
        Black,
        White,
        Blue
    }
}
