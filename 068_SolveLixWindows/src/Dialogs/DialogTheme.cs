using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveLix.Windows.Dialogs;

/// <summary>
/// Gives dialogs the colours and font of the current theme palette.
/// </summary>
public static class DialogTheme
{
    /// <summary>
    /// Restyles every open dialog; call it after the theme changed.
    /// </summary>
    public static void Apply()
    {
        foreach (var window in Application.Current?.Windows.OfType<DialogWindow>() ?? Enumerable.Empty<DialogWindow>())
        {
            Apply(window);
        }
    }

    internal static void Apply(Window window)
    {
        var palette = VisualStudio2013Palette.Palette;
        window.Background = palette.Background;
        window.Foreground = palette.Foreground;
        window.FontFamily = palette.FontFamily;
    }
}
