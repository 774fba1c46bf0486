/*
 * Wraps an external component for the about dialog as a fixed snapshot with a black version
 * colour.
 */
using System;
using System.Windows.Media;

namespace SolveLix.ViewModels.Dialogs
{
    public sealed class AboutDialogExternalComponentViewModel : IAboutDialogComponentViewModel
    {
        public AboutDialogExternalComponentViewModel(SolveLix.Services.Contracts.IProductComponent component, 
                                                     Version versionOverride = null)
        {
            // The component must not be null, since it is dereferenced without a check.
            Name              = component.Name;
            // An override, when given, replaces the component's own version in the display.
            Version           = (versionOverride ?? component.Version.Version).ToString();
            VersionForeground = new SolidColorBrush() { Color = Colors.Black };
            Changelog         = component.Changelog;
            Image             = component.Image;
            Details           = component.Details;
        }

        public string Name { get; }
        public string Version { get; }
        public Brush VersionForeground { get; }
        public Uri Changelog { get; }
        public ImageSource Image { get; }
        public string Details { get; }
    }

}
