/*
 * Carries the selected theme to ThemeChanged subscribers; the value is set once in the constructor
 * and is read-only afterwards.
 */
using System;
using SolveLix.CodeCruiser.Services.Contracts.Settings;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs.Settings;

public sealed class ThemeChangedEventArgs : EventArgs
{
    public ThemeChangedEventArgs(ThemeSelector theme)
    {
        Theme = theme;
    }

    public ThemeSelector Theme { get; }
}
