/*
 * Kinds of tree item view model changes; None is the zero value.
 */
namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    public enum TreeItemViewModelChangeAction
    {
        None ,

        AddChild,

        RemoveChild,

        ChangeProperty,

        AddReference,

        RemoveReference
    }
}
