using System.Linq;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.AddChildren;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions
{
    /// <summary>
    /// Editing area of a block region's actions, sharing the folder's Children collection.
    /// </summary>
    public sealed class ActionTypeFolderAreaViewModel : TreeItemListViewModel<ITreeItemViewModel, BaseTreeViewModel>
    {
        public ActionTypeFolderAreaViewModel(
            BaseTreeViewModel parent,
            ITreeViewModelFactory treeItemViewModelFactory,
            ICommandFactory commandFactory,
            IWindowsService windowsService,
            IExceptionLogService exceptionService,
            IAddChildrenService addChildrenService,
            IInputsViewModelFactory inputsViewModelFactory) :
                base(parent: parent,
                     treeItemViewModelFactory: treeItemViewModelFactory,
                     commandFactory: commandFactory,
                     windowsService: windowsService,
                     exceptionService: exceptionService,
                     allItems: parent.Children)
        {
            AddChildrenService = addChildrenService;
            InputsViewModelFactory = inputsViewModelFactory;
        }

        /// <summary>
        /// Offers the action kinds the folder accepts (the view's add menu).
        /// </summary>
        public IAddChildrenService AddChildrenService { get; }

        /// <summary>
        /// Builds the inputs editor of the selected action.
        /// </summary>
        public IInputsViewModelFactory InputsViewModelFactory { get; }

        /// <summary>
        /// The inputs editor of the selected wizard action; null for other actions.
        /// </summary>
        public InputsViewModel Inputs
        {
            get;
            private set
            {
                field = value;
                OnPropertyChanged();
            }
        }

        public override ITreeItemViewModel SelectedItem
        {
            get => base.SelectedItem;
            set
            {
                base.SelectedItem = value;
                Inputs = value is WizardActionViewModel action ? CreateInputs(action) : null;
            }
        }

        private InputsViewModel CreateInputs(WizardActionViewModel action)
        {
            var inputs = InputsViewModelFactory.Create();
            inputs.Initialize(action, () => action.Model.Inputs, false, () => action.Model.Wizard);
            return inputs;
        }

        /// <summary>
        /// After a delete, selection goes to the first remaining action, or to the folder.
        /// </summary>
        protected override void ProcessSelectAfterDelete() => SelectedItem = AllItems.FirstOrDefault() ?? Parent;
    }
}
