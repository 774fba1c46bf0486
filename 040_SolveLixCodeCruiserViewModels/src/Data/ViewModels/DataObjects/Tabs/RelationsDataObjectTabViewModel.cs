/*
 * A list tab for the relations of a data object, showing only the RelationViewModel children of
 * the parent. Adding and editing both go through a modal RelationDialogViewModel. An add first
 * creates a relation model, and it inserts the child view model only when the dialog is confirmed.
 * AddRelationToItems builds a menu of data objects taken from the solution's modules. Editing is
 * blocked for system objects unless the application options allow it. A delete first removes the
 * relation's navigation properties and stops if that fails.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Relations;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class RelationsDataObjectTabViewModel : TreeItemListViewModel<RelationViewModel, IDataObjectViewModel>
    {
        public RelationsDataObjectTabViewModel(IDataObjectViewModel parent,
                                               ITreeViewModelFactory treeItemViewModelFactory,
                                               ICommandFactory commandFactory,
                                               IWindowsService windowsService,
                                               AppOptions appSettingsService,
                                               IExceptionLogService exceptionService,
                                               IDialogCommands dialogCommands) 
            : base(parent, 
                   treeItemViewModelFactory, 
                   commandFactory, 
                   windowsService, 
                   exceptionService, 
                   parent.Children.ToObservable(model => (RelationViewModel)model, model => model, model => model is RelationViewModel))
        {
            AppSettingsService   = appSettingsService;
            DialogCommands       = dialogCommands;
            RegisterCommands(commandFactory);
        }

        AppOptions                   AppSettingsService {
                                                                                    get;
                                                                                }

        public IDialogCommands                      DialogCommands {
                                                                                    get;
                                                                                }

        /// <summary>
        /// Rebuilt on every read, with no caching, so RefreshAddRelationToItems must be called to
        /// make a bound menu pick up changes.
        /// </summary>
        public ObservableCollection<MenuItem>       AddRelationToItems {
                                                                                    get
                                                                                    {
                                                                                        var solution = Parent.GetParent<SolutionViewModel>(false);
                                                                                        var modules  = solution.Children.OfType<ModuleViewModel>().ToArray();

                                                                                        // A solution with exactly one module gets a flat
                                                                                        // list of that module's data objects. With two
                                                                                        // modules, the result is two top-level entries, each
                                                                                        // listing its data objects as SubItems. With no
                                                                                        // modules, the loop returns an empty collection.
                                                                                        if (modules.Length == 1)
                                                                                        {
                                                                                            return GetModuleMenuItems(modules[0]);
                                                                                        }

                                                                                        var result = new ObservableCollection<MenuItem>();

                                                                                        foreach (var item in solution.Children.OfType<ModuleViewModel>())
                                                                                        {
                                                                                            var menuItem = new MenuItem()
                                                                                                           {
                                                                                                               ViewModel = item,
                                                                                                               SubItems  = GetModuleMenuItems(item)
                                                                                                           };
                                                                                            result.Add(menuItem);
                                                                                        }

                                                                                        return result;
                                                                                    }
                                                                                }

        private ObservableCollection<MenuItem> GetModuleMenuItems(ModuleViewModel module)
        {
            var result = new ObservableCollection<MenuItem>();

            foreach (var dataObjectVM in module.GetDataObjects()
                                               .Where(o => o.Model.Relations.All(r => r.ParentEntity != Parent.Model)))
            {
                // Each leaf carries the same command, which expects an IDataObjectViewModel as its
                // parameter.
                result.Add(new MenuItem { ViewModel = dataObjectVM, Command = AddRelationToCommand });
            }

            return result;
        }

        public ICommand                             AddRelationToCommand {
                                                                                    get;
                                                                                    private set;
                                                                                }

        public ICommand                             EditCommand {
                                                                                    get;
                                                                                    private set;
                                                                                }

        /// <summary>
        /// Editing is allowed when the options permit system objects or the parent is not a system
        /// object. Only both conditions false-and-true together make the tab read-only.
        /// </summary>
        public override bool                        IsSystem => !AppSettingsService.EditSystemObjects && Parent.IsSystem;


        private void                                RegisterCommands(ICommandFactory commandFactory)
        {
            // The parameter is ignored by the can-execute check. Only the read-only state matters.
            AddRelationToCommand = commandFactory.CreateCommand<IDataObjectViewModel>("AddRelationTo", DoAddRelationTo, _ => !IsSystem);
            // Edit also needs an active item, since DoEdit works on SelectedItem.
            EditCommand          = commandFactory.CreateCommand("Edit", DoEdit, () => HasActiveItem && !IsSystem);
        }

        /// <summary>
        /// SelectedItem is refreshed whether the dialog was confirmed or cancelled.
        /// </summary>
        public void                                 DoEdit()
        {
            EditRelation(SelectedItem);
            SelectedItem.Refresh();
        }

        public void                                 RefreshAddRelationToItems()                        => OnPropertyChanged(nameof(AddRelationToItems));

        /// <summary>
        /// An existing relation passes its own view model, so a confirmed edit can raise its data
        /// change.
        /// </summary>
        public bool                                 EditRelation(RelationViewModel relationViewModel)                 => ExecuteRelationForm(relationViewModel.Model, relationViewModel);


        /// <summary>
        /// A new relation has no view model yet, so null is passed and no data change is raised.
        /// </summary>
        public bool                                 AddRelation(IRelation relation)                    => ExecuteRelationForm(relation, null);


        /// <summary>
        /// The dialog is scoped to the module that contains this data object and offers every data
        /// object in it. A cancelled dialog returns false and writes nothing into the relation. A
        /// confirmed dialog saves into the relation and then notifies.
        /// </summary>
        private bool                                ExecuteRelationForm(IRelation relation,
                                                                        RelationViewModel relationViewModel)
        {
            var moduleVM        = Parent.GetParent<ModuleViewModel>(false);
            var dataObjects     = moduleVM.GetDataObjects().ToArray();
            var model           = moduleVM.Model;
            var relationDialog  = new RelationDialogViewModel(DialogCommands, WindowsService, model);
            relationDialog.Initialize(dataObjects, relation);
            // The child entity is locked, so the relation stays on this tab's data object.
            relationDialog.CanChangeChildEntity = false;

            if (WindowsService.ShowDialog(relationDialog) != DialogResult.Ok)
            {
                return false;
            }

            // The cast throws InvalidCastException for any IRelation that is not a Relation.
            relationDialog.SaveData((Relation)relation);
            relationViewModel?.Properties.RaiseDataChanged();

            // SelectedItem is announced so that bindings on the selection re-read the saved data.
            OnPropertyChanged(nameof(SelectedItem));

            return true;
        }

        public void                                 DoAddRelationTo(IDataObjectViewModel dataObject)
        {
            dataObject.GetParent<SolutionMapViewModel>(false);
        }

        protected override bool                     Delete(RelationViewModel item)
        {
            // When removing the navigation properties fails, the base delete is never called, and
            // the relation stays in the list.
            if (!item.RemoveNavigationProperties())
            {
                return false;
            }

            return base.Delete(item);
        }

        protected override RelationViewModel                   DoAdd()
        {
            // The relation is created from the parent's model with that same model passed as the
            // argument, before the dialog opens.
            var relation = Parent.Model.CreateRelation(Parent.Model);

            if (AddRelation(relation))
            {
                // Only a confirmed dialog adds the child. AddChild's result is cast, selected and
                // returned in one step. A cancelled dialog returns null instead.
                return SelectedItem = (RelationViewModel)Parent.AddChild(relation);
            }

            return null;
        }
    }
    }
