/*
 * Lets internal property objects replace their tree item model.
 */
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView.Properties
{
    internal interface IReplaceableModelProperties
    {
        void ReplaceModel(ITreeItemModel model);
    }
}
