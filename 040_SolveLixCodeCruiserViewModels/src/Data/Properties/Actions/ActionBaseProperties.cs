using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.Data.Actions.Base;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Properties;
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

        [Display(ResourceType = typeof(DisplayResources), Name = "DisplayName", Description = "DisplayNameDesc", GroupName = "Basic")]
        public string DisplayName
        {
            get => Model.DisplayName;
            set { Model.DisplayName = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// A custom action shows the description and image of the implementation it runs.
        /// </summary>
        [Browsable(false)]
        public string Description => (Model as ICustomAction)?.Implementation?.Description;

        [Browsable(false)]
        public ResImagePackLink Image => (Model as ICustomAction)?.Implementation?.ImageLink ?? ResImagePackLink.Default;
    }
}
