using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    /// <summary>
    /// Editing area of an action implementation service: the list of its implementations and the
    /// parameters of the selected one.
    /// </summary>
    public sealed class ActionImplementationServiceAreaViewModel : TreeItemListViewModel<ITreeItemViewModel, IActionImplementationServiceViewModel>
    {
        public ActionImplementationServiceAreaViewModel(
            IActionImplementationServiceViewModel parent,
            ITreeViewModelFactory treeItemViewModelFactory,
            ICommandFactory commandFactory,
            IWindowsService windowsService,
            IExceptionLogService exceptionService,
            IActionImplementationParametersViewModelFactory parametersViewModelFactory)
            : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, parent.Children.ToObservable(m => m, vm => vm))
        {
            Parameters = parametersViewModelFactory.Create();
        }

        /// <summary>
        /// Parameters of the selected implementation; empty while nothing is selected.
        /// </summary>
        public ActionImplementationParametersViewModel Parameters { get; }

        public override ITreeItemViewModel? SelectedItem
        {
            get => base.SelectedItem;
            set
            {
                base.SelectedItem = value;
                Parameters.Initialize(value as IActionImplementationViewModel);
            }
        }

        /// <summary>
        /// New implementations are added through the service, so they land in its model list.
        /// </summary>
        protected override ITreeItemViewModel DoAdd() => SelectedItem = Parent.AddAction();

        protected override void ProcessSelectAfterDelete() => SelectedItem = AllItems.FirstOrDefault() ?? Parent;
    }
}
