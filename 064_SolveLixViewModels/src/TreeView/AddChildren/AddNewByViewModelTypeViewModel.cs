/*
 * Offers an "add new" entry that creates a child of one fixed view model type by asking the parent
 * tree item to add it.
 */
using System;
using SolveLix.ViewModels.TreeView.Folders;

namespace SolveLix.ViewModels.TreeView.AddChildren
{
    /// <summary>
    /// Adds a child of one view model type through the tree factory.
    /// </summary>
    public class AddNewByViewModelTypeViewModel : AddNewViewModel
    {
        public AddNewByViewModelTypeViewModel(Type viewModelType, string header, string iconName = null)
            : base(header, iconName)
        {
            ViewModelType = viewModelType;
        }

        public Type ViewModelType { get; }

        /// <summary>
        /// Also true for subclasses of FolderViewModel, since IsAssignableFrom accepts derived
        /// types.
        /// </summary>
        public bool IsFolder => typeof(FolderViewModel).IsAssignableFrom(ViewModelType);

        public override ITreeItemViewModel CreateNewChild(ITreeItemViewModel parent)
        {
            // The inherited CanExecute returns false for a null parent, so callers check it before
            // this call.
            return parent.AddChild(ViewModelType);
        }
    }
}
