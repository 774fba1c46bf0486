/*
 * Builds the about-dialog entry for the main application component. It shows the running entry
 * assembly's version and turns it red when the reported designer component is newer. The version
 * field is set before the constructor body runs, so GetVersionForeground can compare against it.
 */
using System;
using System.Reflection;
using System.Windows.Media;

namespace SolveLix.ViewModels.Dialogs
{
    public sealed class AboutDialogDesignerComponentViewModel : IAboutDialogComponentViewModel
    {
        private readonly Version _currentVersion = Assembly.GetEntryAssembly()?.GetName().Version;
        public AboutDialogDesignerComponentViewModel(SolveLix.Services.Contracts.IProductComponent component)
        {
            // A null component still yields an entry, with a fixed fallback name and a null
            // changelog, image and details.
            Name          = component?.Name ?? "Code Cruiser";
            Version       = _currentVersion?.ToString();
            VersionForeground = GetVersionForeground(component);
            Changelog     = component?.Changelog;
            Image         = component?.Image;
            Details       = component?.Details;
        }
        
        public string Name { get; }
        public string Version { get; }
        public Brush VersionForeground { get; }
        public Uri Changelog { get; }
        public ImageSource Image { get; }
        public string Details { get; }

        private Brush GetVersionForeground(SolveLix.Services.Contracts.IProductComponent component)
        {
            if (_currentVersion == null || component == null)
                return new SolidColorBrush() { Color = Colors.Black };
            // Red only when the component is of Designer type and its version is strictly greater
            // than the running one; an equal or older version stays black.
            var color = component.Version.Version > _currentVersion
                        && component.Type == Versions.Contracts.ProductComponentType.Designer
                ? Colors.Red
                : Colors.Black;
            return new SolidColorBrush() { Color = color };
        }
    }
}
