/*
 * Shows a data query's properties as a selectable list and provides the commands that edit them:
 * choosing fields through a selector dialog, adding a computed field and changing a path field's
 * path. The list is built over the parent query's Children. New items are added through the
 * parent's AddChild, because this list's CreateModel throws. Selecting fields and adding a
 * computed field raise FieldsChanged, which the parent query uses to rebuild its filter's left
 * operands. Selecting an item also initializes the parent's Area with it.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SolveLix.CodeCruiser.Services.Validation;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Common;
using SolveLix.Common.Resources;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class FieldsDataSourceViewModel : TreeItemListViewModel<ITreeItemViewModel, DataQueryViewModel>
    {
        private void OnFieldsChanged()
        {
            FieldsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Starts with an empty handler, so OnFieldsChanged can raise it without a null check even
        /// when no one has subscribed.
        /// </summary>
        public event EventHandler FieldsChanged = new EventHandler((a, b) => { });

        public FieldsDataSourceViewModel(
            DataQueryViewModel parent,
            IDataSourcePropertySelectorDialogViewModelFactory selectorDialogFactory,
            ITreeViewModelFactory treeItemViewModelFactory,
            ICodeCruiserDialogCommands dialogCommands,
            ICommandFactory commandFactory,
            IWindowsService windowsService,
            IExceptionLogService exceptionService)
            : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, parent.Children)
        {
            SelectorDialogFactory = selectorDialogFactory;
            DialogCommands = dialogCommands;

            RegisterCommands(commandFactory);

        }

        private IDataSourcePropertySelectorDialogViewModelFactory SelectorDialogFactory { get; set; }

        private ICodeCruiserDialogCommands DialogCommands { get; set; }

        /// <summary>
        /// Gets the fields command.
        /// </summary>
        public ICommand SelectFieldsCommand { get; private set; }

        /// <summary>
        /// Gets the add computed field command.
        /// </summary>
        public ICustomCommand AddComputedFieldCommand { get; private set; }

        /// <summary>
        /// Gets the change path field command.
        /// </summary>
        public ICustomCommand ChangeFieldPathCommand { get; set; }

        public override ITreeItemViewModel SelectedItem
        {
            get => base.SelectedItem;
            set
            {
                // Re-assigning the current item returns early, so Parent.Area.Init runs only on an
                // actual change.
                if (SelectedItem == value)
                {
                    return;
                }

                base.SelectedItem = value;

                Parent.Area.Init(value);
            }
        }

        protected override ITreeItemModel CreateModel()
        {
            // New fields are created through Parent.AddChild by the commands below, so the list's
            // own creation path is not supported.
            throw new NotSupportedException();
        }

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            SelectFieldsCommand = commandFactory.CreateCommand("SelectFields", DoSelectDataSourceFields, CanSelectDataSourceFields);
            AddComputedFieldCommand = commandFactory.CreateCommand("CreateComputedField", DoAddComputedField, CanAddComputedField);
            ChangeFieldPathCommand = commandFactory.CreateCommand(nameof(ChangeFieldPathCommand), DoChangeFieldPath, CanChangeFieldPath);
        }

        private bool CanChangeFieldPath()
        {
            return SelectedItem is PathDataQueryPropertyViewModel;
        }

        private void DoChangeFieldPath()
        {
            // Does nothing unless the selection is a path field, matching CanChangeFieldPath.
            if (!(SelectedItem is PathDataQueryPropertyViewModel selected))
            {
                return;
            }

            var viewModel = SelectorDialogFactory.Create(Parent.Model, true);
            var result = WindowsService.ShowDialog(viewModel);

            // Cancelling the dialog leaves the path untouched.
            if (result != DialogResult.OK)
            {
                return;
            }

            selected.Model.Path = viewModel.SelectedField.GetPath();
            // Raising the path change lets views of the field pick up the new path; it is the same
            // notification the parent sends when its primary entity changes.
            selected.Properties.RaisePathChanged();
        }

        private bool CanSelectDataSourceFields()
        {
            return Parent.Properties.HasPrimaryEntity;
        }

        private bool CanAddComputedField()
        {
            // Adding a computed field requires a primary entity and at least one existing item in
            // the list.
            return Parent.Properties.HasPrimaryEntity && AllItems.Count != 0;
        }

        private void DoSelectDataSourceFields()
        {
            var selectFields = SelectorDialogFactory.Create(Parent.Model);
            var result = WindowsService.ShowDialog(selectFields);
            if (result != DialogResult.OK)
            {
                return;
            }

            var resultFields = selectFields.ResultFields;
            // Path fields not returned by the dialog are deleted, and ToArray snapshots them first
            // so deleting does not change the sequence being enumerated. With A and B present and
            // a result of B and C, A is deleted here and C is added below.
            foreach (var r in AllItems.OfType<PathDataQueryPropertyViewModel>().Where(vm => !resultFields.Contains(vm.Model)).ToArray())
            {
                Delete(r);
            }

            // Only result fields not already present are added, so existing fields keep their view
            // models.
            foreach (var item in resultFields.Except(AllItems.Cast<IDataQueryPropertyViewModel>().Select(vm => vm.Model).ToArray()).ToArray())
            {
                Parent.AddChild(item);
            }

            OnFieldsChanged();
        }

        private void DoAddComputedField()
        {
            // find free name for new automatically created property
            var computed = Parent.AddChild<ComputedDataQueryPropertyViewModel>();
            // The name is made unique against every name already in the list, starting from
            // Computed.
            computed.Properties.Name = NameHelper.GenerateUniqueName(AllItems.Select(p => p.Properties.Name), "Computed", false);
            computed.Properties.ExpressionType = ExpressionType.StringConcatenation;
            // Assigning SelectedItem also initializes the parent's Area with the new field through
            // the setter.
            SelectedItem = computed;
            OnFieldsChanged();
        }
    }
}
