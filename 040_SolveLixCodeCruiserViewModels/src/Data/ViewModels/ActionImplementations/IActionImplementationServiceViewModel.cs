/*
 * Tree item that can add an action, returning the new tree item, and can list its action
 * implementation view models.
 */
using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    public interface IActionImplementationServiceViewModel : ITreeItemViewModel
    {
        ITreeItemViewModel AddAction();
        IEnumerable<IActionImplementationViewModel> GetImplementations();
    }
}
