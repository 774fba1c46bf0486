/*
 * Applies a chosen theme and exposes ThemeChanged so listeners can react when the theme is
 * switched.
 */
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs.Settings
{
    public interface IThemeService
    {
        void ApplyTheme(ThemeSelector selector);

        event EventHandler<ThemeChangedEventArgs> ThemeChanged;
    }
}
