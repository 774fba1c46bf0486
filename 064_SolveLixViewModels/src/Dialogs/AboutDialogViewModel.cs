/*
 * Assembles the about dialog's component list from the version service and tracks which entry is
 * shown. The first entry is always the designer view model, built from the first Designer-type
 * component or from null if there is none. It is followed by one external entry per Framework-type
 * component, and components of other types are left out. ComponentImage and ComponentDetails read
 * from the selected entry.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Versions.Contracts;

namespace SolveLix.ViewModels.Dialogs
{
    public sealed class AboutDialogViewModel : StandardDialogContentViewModel
    {
        private readonly bool _isBeta;
        private readonly System.Collections.Generic.List<IAboutDialogComponentViewModel> _components = new System.Collections.Generic.List<IAboutDialogComponentViewModel>();
        private IAboutDialogComponentViewModel _selectedComponent;

        public AboutDialogViewModel(IDialogCommands commands, IVersionService versionService, bool isBeta)
            : base(commands, DialogButtons.Ok)
        {
            _isBeta = isBeta;
            
            var components = versionService.GetComponents().ToArray();

            var entryVersion = Assembly.GetEntryAssembly()?.GetName().Version;
            _components.Add(new AboutDialogDesignerComponentViewModel(components.FirstOrDefault(component => component.Type == ProductComponentType.Designer)));
            _components.AddRange(components.Where(component => component.Type == ProductComponentType.Framework)
                                           .Select(component => new AboutDialogExternalComponentViewModel(component: component, versionOverride: entryVersion)));

            // Index 0 always exists because the designer entry is added unconditionally.
            _selectedComponent = _components[0];
        }

        public string           Version       => "Version " + Assembly.GetEntryAssembly()?.GetName().Version.ToString(3) + (_isBeta ? " (BETA)" : string.Empty);
        public string           Copyright     => $"© 2006-{DateTime.Today.Year} ООО SolveLix";
        public IAboutDialogComponentViewModel SelectedComponent
        {
            get => _selectedComponent;
            set
            {
                _selectedComponent = value;
                // Announces the two values derived from the selection so that they refresh.
                OnPropertiesChanged(nameof(ComponentImage), 
                                    nameof(ComponentDetails));
            }
        }

        public System.Collections.Generic.IEnumerable<IAboutDialogComponentViewModel> Components => _components;

        public ImageSource ComponentImage => _selectedComponent.Image;

        public string ComponentDetails => _selectedComponent.Details;
    }
}
