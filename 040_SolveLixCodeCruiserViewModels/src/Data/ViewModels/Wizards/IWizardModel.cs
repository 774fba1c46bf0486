/*
 * Tree node contract for a wizard model. Beyond the shared tree roles, it only yields the typed
 * members that are available for binding.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView;
using System.Collections.Generic;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards
{
    public interface IWizardModel : ITreeItemViewModel, ITreeItemKeyHolder, INotifyPropertyChanged, IMovableChildrenContainer, ISystem
    {
        IEnumerable<ITypedMemberViewModel> GetBindingMembers();
    }
}
