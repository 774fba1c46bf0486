/*
 * Provides the block-relations tab of a screen: a selectable list of relation view models over the
 * screen model's BlockRelations collection. Adding and editing go through the relation dialog from
 * the injected factory. Deleting also removes the wizard-default inputs that the relation added on
 * the screen.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Dialogs;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using System;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class BlockRelationsScreenTabViewModel
        : DataSelectionListViewModel<ScreenBlockRelationViewModel, ScreenViewModel>
    {
        /// <summary>
        /// Wraps an existing relation model, or a new empty ScreenBlockRelation when none is given.
        /// The view model's Parent is set to the owning screen.
        /// </summary>
        private static ScreenBlockRelationViewModel Create(ScreenViewModel parent, ScreenBlockRelation model = null)
        {
            return new ScreenBlockRelationViewModel(model ?? new ScreenBlockRelation()) { Parent = parent };
        }

        public BlockRelationsScreenTabViewModel(
            ScreenViewModel parent,
            IBlockRelationDialogViewModelFactory blockRelationDialogViewModelFactory,
            ICommandFactory commandFactory,
            IWindowsService windowsService,
            IExceptionLogService exceptionService,
            IDialogCommands dialogCommands
            )
            : base(
                parent, commandFactory, windowsService, exceptionService,
                parent.Model.BlockRelations.ToObservable(r => Create(parent, r), vm => vm.Model))
        {
            BlockRelationDialogViewModelFactory = blockRelationDialogViewModelFactory;
            DialogCommands = dialogCommands;
            RegisterCommands(commandFactory);
        }

        private IBlockRelationDialogViewModelFactory BlockRelationDialogViewModelFactory { get; set; }
        public IDialogCommands DialogCommands { get; private set; }
        public ICommand EditCommand { get; private set; }

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            // Edit is enabled only while an item is selected.
            EditCommand = commandFactory.CreateCommand("Edit", DoEdit, CanEdit);
        }

        public bool CanEdit()
        {
            return SelectedItem != null;
        }

        public void DoEdit()
        {
            // The dialog receives the owning screen and the whole relation list, and is loaded
            // with the selected relation before it is shown.
            var dialog = BlockRelationDialogViewModelFactory.Create(Parent, AllItems);
            dialog.LoadData(SelectedItem);
            WindowsService.ShowDialog(dialog);
        }

        /// <summary>
        /// The screen is handed the relation view model before the base removal runs.
        /// </summary>
        protected override bool Delete(ScreenBlockRelationViewModel item)
        {
            // Wizard defaults of the deleted item are removed, then the base delete runs.
            Parent.RemoveWizardDefaults(item);
            return base.Delete(item);
        }

        /// <summary>
        /// Shows the relation dialog with no item loaded, then returns null instead of a view
        /// model.
        /// </summary>
        protected override ScreenBlockRelationViewModel DoAdd()
        {
            var dialog = BlockRelationDialogViewModelFactory.Create(Parent, AllItems);
            WindowsService.ShowDialog(dialog);

            return null;
        }

        /// <summary>
        /// New relations are not created through this path; it throws NotSupportedException.
        /// </summary>
        protected override ScreenBlockRelationViewModel CreateNew()
        {
            throw new NotSupportedException();
        }
    }
}
