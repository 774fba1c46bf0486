/*
 * Edits one step page of a wizard. The page's property controls are the items, and commands add
 * controls for typed members taken from the enclosing wizard. ItemsToBeAdded asks the
 * WizardViewModel above the page for its binding members, passing the HideAddedFields flag. Each
 * chosen member becomes a PropertyControl built by the control set holder and added as a child of
 * the page. Whenever items change or the flag is set, ItemsToBeAdded and SelectedItemsToBeAdded
 * are re-announced so bound lists and command states refresh.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class StepWizardPageAreaViewModel :
        TreeItemListViewModel<PropertyControlViewModel, StepWizardPageViewModel>
        , IWizardPageEditorViewModel
    {
        /// <summary>
        /// Starts true, so the candidate list initially passes true to GetBindingMembers.
        /// </summary>
        private bool _hideAddedFields = true;
        private readonly ObservableCollection<ITypedMemberViewModel> _selectedItemsToBeAdded =
            new ObservableCollection<ITypedMemberViewModel>();

        /// <summary>
        /// The item list is built from the page's Children through ToObservable, casting each child
        /// to PropertyControlViewModel with a predicate that accepts only that type. Services are
        /// stored before the commands are created.
        /// </summary>
        public StepWizardPageAreaViewModel(
            StepWizardPageViewModel parent,
            ITreeViewModelFactory treeItemViewModelFactory,
            ICommandFactory commandFactory,
            IWindowsService windowsService,
            IExceptionLogService exceptionService,
            IControlSetHolder controlSetHolder,
            IControlPropertiesService controlPropertiesService) :
                base(parent: parent,
                     treeItemViewModelFactory: treeItemViewModelFactory,
                     commandFactory: commandFactory,
                     windowsService: windowsService,
                     exceptionService: exceptionService,
                     parent.Children.ToObservable(model => (PropertyControlViewModel) model,
                                                  model => model,
                                                  model => model is PropertyControlViewModel))
        {
            ControlSetHolder = controlSetHolder;
            ControlPropertiesService = controlPropertiesService;
            RegisterCommands(commandFactory);
        }

        private IControlSetHolder ControlSetHolder { get; }
        private IControlPropertiesService ControlPropertiesService { get; }

        public ICommand AddSelectedCommand { get; private set; }
        public ICommand AddAllCommand { get; private set; }
        public ICommand RemoveAllCommand { get; private set; }

        public ObservableCollection<ITypedMemberViewModel> SelectedItemsToBeAdded => _selectedItemsToBeAdded;
        /// <summary>
        /// Evaluated on every read rather than cached, so each access queries the enclosing
        /// WizardViewModel again with the current HideAddedFields value.
        /// </summary>
        public IEnumerable<ITypedMemberViewModel> ItemsToBeAdded => Parent.GetParent<WizardViewModel>(false).GetBindingMembers(HideAddedFields);
        public bool HideAddedFields
        {
            get => _hideAddedFields;
            // There is no equality check, so every assignment, even of the same value, re-raises
            // change notices for both candidate lists.
            set
            {
                _hideAddedFields = value;
                OnPropertiesChanged(nameof(ItemsToBeAdded),
                                    nameof(SelectedItemsToBeAdded));
            }
        }

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            // Commands can run only when there is something to act on. Adding needs at least one
            // selected or available member, and removing needs at least one existing control.
            AddSelectedCommand = commandFactory.CreateCommand("Add", DoAddSelected, () => SelectedItemsToBeAdded != null && SelectedItemsToBeAdded.Any());
            AddAllCommand = commandFactory.CreateCommand("AddAll", DoAddAll, () => ItemsToBeAdded != null && ItemsToBeAdded.Any());
            RemoveAllCommand = commandFactory.CreateCommand("RemoveAll", DoRemoveAll, () => AllItems != null && AllItems.Count > 0);
        }

        private void DoRemoveAll()
        {
            // ToArray snapshots the items first, since each Delete changes AllItems while the loop
            // would otherwise still be enumerating it.
            foreach (var controlPropertyViewModel in AllItems.ToArray()) Delete(item: controlPropertyViewModel);
        }

        private void DoAddSelected()
        {
            Add(SelectedItemsToBeAdded);
        }

        private void DoAddAll()
        {
            Add(ItemsToBeAdded);
        }

        private void Add(IEnumerable<ITypedMemberViewModel> added)
        {
            // The input is snapshotted, so the loop does not enumerate a sequence that adding
            // children to the page may alter.
            foreach (var viewModel in added.ToArray())
            {
                var wizardProperty = CreateWizardProperty(typedViewModel: viewModel);
                Parent.AddChild(model: wizardProperty);
            }
            // Newly added members may now be filtered out of the candidates, so both lists are
            // re-announced.
            OnPropertiesChanged(nameof(ItemsToBeAdded),
                                nameof(SelectedItemsToBeAdded));
            
        }
        
        private PropertyControl CreateWizardProperty(ITypedMemberViewModel typedViewModel)
        {
            // The member's own TypesManager is passed along, so the control is generated from the
            // member model together with the types known to its properties.
            return ControlSetHolder.CreateWizardProperty(controlPropertiesService: ControlPropertiesService,
                                                         typedMember: typedViewModel.Model,
                                                         typeManager: typedViewModel.Properties.TypesManager);
                                                        
        }

        protected override void OnAllItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Base handling runs first. Then the candidate lists are refreshed, so any change to
            // the page's controls also updates what can be added, including changes made outside
            // this class.
            base.OnAllItemsChanged(e: e);
            OnPropertiesChanged(nameof(ItemsToBeAdded),
                                nameof(SelectedItemsToBeAdded));
        }
    }
}
