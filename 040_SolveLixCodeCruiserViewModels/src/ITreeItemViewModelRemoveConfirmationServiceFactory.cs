/*
 * Creates a new service that confirms the removal of tree items.
 */
using SolveLix.CodeCruiser.ViewModels.Services;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ITreeItemViewModelRemoveConfirmationServiceFactory
    {
        TreeItemViewModelRemoveConfirmationService Create();
    }
}
