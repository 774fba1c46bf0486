/*
 * Builds the folder's document area only on the first read of Area, through a factory that
 * receives the folder itself.
 */
using System;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// The actions folder of a block region; its document area lists the actions.
    /// </summary>
    public class ActionTypeFolderViewModel : TypeFolderViewModel, IDocumentAreaHolderTreeItemViewModel
    {
        private readonly Lazy<ActionTypeFolderAreaViewModel> _area;

        public ActionTypeFolderViewModel(IActionTypeFolderAreaViewModelFactory areaFactory, string uniqueKey, Type resources, string resName, params Type[] supportedTypes)
            : base(uniqueKey, resources, resName, supportedTypes)
        {
            // Lazy defers the factory call until first access. With the default thread-safety
            // mode, the factory runs at most once.
            _area = new Lazy<ActionTypeFolderAreaViewModel>(() => areaFactory.Create(this));
        }

        /// <summary>
        /// The new modifier hides the base Area, so a caller holding the base type reaches the base
        /// member, not this lazy area.
        /// </summary>
        public new IDocumentAreaViewModel Area => _area.Value;
    }
}
