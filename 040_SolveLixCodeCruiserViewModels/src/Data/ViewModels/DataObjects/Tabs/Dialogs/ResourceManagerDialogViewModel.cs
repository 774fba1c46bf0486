/*
 * Dialog for the solution's image and icon resources. Both bound lists are the resource manager's
 * own observable collections, returned directly rather than copied. Add asks for one file through
 * the open dialog and passes its path on. Remove gathers the links of the selected previews and
 * hands them over in one call. Only an OK button is offered.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Contracts.Resources;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Dialogs
{
    /// <summary>
    /// Adds image/icon files to the solution's resources and removes the selected ones.
    /// </summary>
    public sealed class ResourceManagerDialogViewModel : StandardDialogContentViewModel
    {
        private readonly IOpenDialogService _openDialogService;
        private readonly IViewModelSolutionService _solutionService;

        public ResourceManagerDialogViewModel(IDialogCommands commands, ICommandFactory commandFactory, IOpenDialogService openDialogService, IViewModelSolutionService solutionService)
            : base(commands, DialogButtons.Ok)
        {
            _openDialogService = openDialogService;
            _solutionService = solutionService;
            AddCommand = commandFactory.CreateCommand("Add", Add);
            // Remove is enabled only for a non-null, non-empty selection, so Remove never receives
            // a null or empty list.
            RemoveCommand = commandFactory.CreateCommand<IList>("Remove", Remove, items => items != null && items.Count > 0);
        }

        public ObservableCollection<ResLinkImagePreview> Images => _solutionService.ResourceManager.Images;

        public ObservableCollection<ResLinkImagePreview> Icons => _solutionService.ResourceManager.Icons;

        public ICustomCommand AddCommand { get; }

        /// <summary>
        /// Takes the selected previews (a list's SelectedItems).
        /// </summary>
        public ICustomCommand RemoveCommand { get; }

        private void Add()
        {
            var file = _openDialogService.OpenFile("Add resource", ".png", "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.ico;*.svg|All files|*.*", currentPathKey: "Resources");
            // A cancelled dialog gives a null or empty path, and nothing is added then.
            if (!string.IsNullOrEmpty(file))
                _solutionService.ResourceManager.AddResources(file);
        }

        private void Remove(IList items)
        {
            // Selected items that are not previews are dropped by OfType before the links are
            // taken.
            _solutionService.ResourceManager.RemoveResources(items.OfType<ResLinkImagePreview>().Select(p => p.Link).ToArray());
        }
    }
}
