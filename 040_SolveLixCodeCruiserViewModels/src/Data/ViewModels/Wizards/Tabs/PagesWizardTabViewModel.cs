/*
 * Backs a wizard's pages tab. It lists the parent's children that are IWizardItemViewModel and
 * offers four add-new entries: a pages group, a step page, a welcome page and a finish page.
 * AddChildCommand creates the chosen kind under the parent and selects it. Each change to the item
 * list asks the add-children service to re-evaluate which add entries are visible.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.ViewModels.TreeView;
using System.Collections.Specialized;
using System.Windows.Input;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView.AddChildren;
using SolveLix.ViewModels.TreeView.Tabs;
using SolveLix.ViewModels.Services;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class PagesWizardTabViewModel : TreeItemListViewModel<IWizardItemViewModel, BaseTreeViewModel>
    {
        /// <summary>
        /// Kept so that RefreshAddItemsVisibility can be called again after construction, whenever
        /// the item list changes.
        /// </summary>
        private readonly IAddChildrenService _addChildrenService;

        /// <summary>
        /// The base list is a live projection of parent.Children, filtered to IWizardItemViewModel
        /// items and cast to that interface, so the tab shows only wizard pages and groups.
        /// </summary>
        public PagesWizardTabViewModel(BaseTreeViewModel parent, 
            ITreeViewModelFactory treeItemViewModelFactory, 
            ICommandFactory commandFactory, 
            IWindowsService windowsService, 
            IExceptionLogService exceptionService,
            IAddChildrenService addChildrenService)
            : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, 
                parent.Children.ToObservable(m => (IWizardItemViewModel)m, vm => vm, item => item is IWizardItemViewModel))
        {
            _addChildrenService = addChildrenService;
            RegisterCommands(commandFactory);

            // Each entry is built by the service from a view-model type and later passed, as an
            // AddNewViewModel, to AddChildCommand.
            AddNewItemModels = new AddNewByViewModelTypeViewModel[]
            {
                addChildrenService.GetAddNewItem(typeof(WizardPagesGroupViewModel)),
                addChildrenService.GetAddNewItem(typeof(StepWizardPageViewModel)),
                addChildrenService.GetAddNewItem(typeof(WelcomeWizardPageViewModel)),
                addChildrenService.GetAddNewItem(typeof(FinishWizardPageViewModel))
            };

            // Must run after AddNewItemModels is assigned, because the refresh reads that array
            // together with Parent.
            RefreshAddItemsVisibility();
        }

        public AddNewByViewModelTypeViewModel[] AddNewItemModels
        {
            get;
            private set;
        }

        public ICommand AddChildCommand
        {
            get;
            private set;
        }

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            AddChildCommand = commandFactory.CreateCommand<AddNewViewModel>("AddChild", DoAddChild);
        }

        /// <summary>
        /// The new child is created under Parent, the wizard tree item, not under this tab. It is
        /// selected straight away.
        /// </summary>
        private void DoAddChild(AddNewViewModel addItem)
        {
            addItem.CreateNewChild(Parent).IsSelected = true;
        }

        /// <summary>
        /// Visibility is recomputed before the base class handles the change, because which items
        /// already exist may decide which add entries apply.
        /// </summary>
        protected override void OnAllItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            RefreshAddItemsVisibility();

            base.OnAllItemsChanged(e);
        }

        private void RefreshAddItemsVisibility()
        {
            _addChildrenService.RefreshVisibility(AddNewItemModels, Parent);
        }
    }
}
