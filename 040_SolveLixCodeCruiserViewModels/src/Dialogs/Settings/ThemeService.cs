/*
 * Switches the application theme. The selector picks a palette color variation, the palette and
 * its font are set, and then the theme resource dictionaries are swapped into the application
 * resources. The added dictionaries are remembered so the next call removes exactly those before
 * adding new ones. ThemeChanged fires last, with the selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using SolveLix.CodeCruiser.Services.Contracts.Settings;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs.Settings;

public class ThemeService : IThemeService
{
    /// <summary>
    /// Pack URI templates in which {0} is replaced by ThemeName, so each entry points to one XAML
    /// resource in a theme assembly.
    /// </summary>
    private static readonly string[] ThemeStylePath = new[]
    {
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/System.Windows.xaml",
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.xaml",
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Navigation.xaml",
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Data.xaml",
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Input.xaml",
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.Docking.xaml",
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.GridView.xaml",
        "pack://application:,,,/Telerik.Windows.Themes.{0};component/Themes/Telerik.Windows.Controls.DataVisualization.xaml"
    };              
    private const string ThemeName = "VisualStudio2013";      
    private readonly List<ResourceDictionary> _themeResourceDictionaries;

    /// <summary>
    /// The empty delegate lets ThemeChanged be invoked without a null check when there are no
    /// subscribers.
    /// </summary>
    public event EventHandler<ThemeChangedEventArgs> ThemeChanged = delegate { };

    public ThemeService()
    {
        _themeResourceDictionaries = new List<ResourceDictionary>(ThemeStylePath.Length);
    }

    public void ApplyTheme(ThemeSelector selector)
    {
        var variation = GetColorVariation(selector);
        Telerik.Windows.Controls.VisualStudio2013Palette.LoadPreset(variation);
        VisualStudio2013Palette.Palette.FontFamily = new System.Windows.Media.FontFamily("Segoe UI");

        // Removing the previous set first keeps repeated calls from stacking duplicate
        // dictionaries. On the first call the list is empty, so nothing is removed.
        foreach (var item in _themeResourceDictionaries)
        {
            Application.Current.Resources.MergedDictionaries.Remove(item);
        }

        _themeResourceDictionaries.Clear();
        // New instances are built on each call from the eight templates; for example, the first
        // becomes
        // .../Telerik.Windows.Themes.VisualStudio2013;component/Themes/System.Windows.xaml.
        _themeResourceDictionaries.AddRange(ThemeStylePath.Select(p => new ResourceDictionary { Source = new Uri(string.Format(p, ThemeName), UriKind.Absolute) }));

        foreach (var item in _themeResourceDictionaries)
        {
            Application.Current.Resources.MergedDictionaries.Add(item);
        }

        ThemeChanged(this, new ThemeChangedEventArgs(selector));
    }

    /// <summary>
    /// White maps to Light and Blue maps to Blue. Any other value, including an undefined enum
    /// value, falls back to Dark.
    /// </summary>
    private static VisualStudio2013Palette.ColorVariation GetColorVariation(ThemeSelector selector)
        => selector switch
        {
            ThemeSelector.White => VisualStudio2013Palette.ColorVariation.Light,
            ThemeSelector.Blue => VisualStudio2013Palette.ColorVariation.Blue,
            _ => VisualStudio2013Palette.ColorVariation.Dark
        };
}
