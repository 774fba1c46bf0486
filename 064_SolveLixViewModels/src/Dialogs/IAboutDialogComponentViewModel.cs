/*
 * Display data for one component in an about dialog: name, version and its brush, changelog Uri,
 * image and details text.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace SolveLix.ViewModels.Dialogs
{
    public interface IAboutDialogComponentViewModel
    {
        string Name { get;}
        string Version { get;}
        Brush VersionForeground { get; }
        Uri Changelog { get; }
        ImageSource Image { get; }
        string Details { get; }
    }
}
