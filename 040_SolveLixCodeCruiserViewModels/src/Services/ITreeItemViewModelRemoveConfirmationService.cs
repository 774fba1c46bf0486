/*
 * Confirms the removal of tree items: it takes an array of candidate items and returns the
 * confirmed items as a sequence.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.ViewModels.TreeView;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.ViewModels.Services
{
    public interface ITreeItemViewModelRemoveConfirmationService
    {
        IEnumerable<ITreeItemViewModel> Confirm(ITreeItemViewModel[] items);
    }
}
