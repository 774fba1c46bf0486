using System.ComponentModel;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions
{
    /// <summary>
    /// Shared panel of the block actions; system actions keep their settings.
    /// </summary>
    public abstract class ActionBaseProperties<T, TViewModel> : BaseProperties<T, TViewModel>
        where T : ActionBase
        where TViewModel : ITreeItemViewModel
    {
        /// <summary>
        /// Bound by the editors that only user-defined actions may change.
        /// </summary>
        [Browsable(false)]
        public bool IsUserDefined => !Model.IsSystem;
    }
}
