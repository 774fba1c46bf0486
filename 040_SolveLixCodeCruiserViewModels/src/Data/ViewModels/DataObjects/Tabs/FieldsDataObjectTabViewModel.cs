/*
 * A list tab for the fields of a data object. Its items are an observable projection of the
 * parent's children, filtered to property view models. Two commands are offered: one replaces the
 * data object's key with the selected plain properties, and one opens the resource manager dialog.
 * New fields are created by CreateModel under a unique name, and the tab is read-only whenever the
 * parent is a system object.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class FieldsDataObjectTabViewModel :
        TreeItemListViewModel<IDataObjectPropertyViewModel, IDataObjectViewModel>
    {
        /// <summary>
        /// In the projection passed to the base, the third lambda keeps only children that are
        /// IDataObjectPropertyViewModel. The first casts those kept children, and the second maps
        /// each one back to itself.
        /// </summary>
        public FieldsDataObjectTabViewModel(IDataObjectViewModel parent,
                                            ITreeViewModelFactory treeItemViewModelFactory,
                                            ICommandFactory commandFactory,
                                            IWindowsService windowsService,
                                            IExceptionLogService exceptionService,
                                            IResourceManagerDialogViewModelFactory resourceManagerDialogFactory)
            : base(parent,
                   treeItemViewModelFactory,
                   commandFactory,
                   windowsService,
                   exceptionService,
                   parent.Children.ToObservable(model => (IDataObjectPropertyViewModel)model,
                                                model => model,
                                                model => model is IDataObjectPropertyViewModel))
        {
            ResourceManagerDialogFactory = resourceManagerDialogFactory;
            RegisterFieldsCommands(commandFactory);
        }

        private IResourceManagerDialogViewModelFactory ResourceManagerDialogFactory { get; }

        public ICommand                        SetPrimaryKeyCommand     {
                                                                            get;
                                                                            private set;
                                                                        }

        /// <summary>
        /// Opens the resource manager dialog: the solution's images and icons.
        /// </summary>
        public ICommand                        ResourcesManagerCommand  {
                                                                            get;
                                                                            private set;
                                                                        }

        private void RegisterFieldsCommands(ICommandFactory commandFactory)
        {
            // The command name comes from nameof, so renaming the property also changes the
            // command's registered name.
            SetPrimaryKeyCommand                      = commandFactory.CreateCommand(nameof(SetPrimaryKeyCommand), DoSetPrimaryKey, CanSetPrimaryKey);
            ResourcesManagerCommand                   = commandFactory.CreateCommand(ConstHelper.FieldsCommands.ManageRes, DoManageResources);
        }

        private void DoManageResources() => WindowsService.ShowDialog(ResourceManagerDialogFactory.Create());

        private void DoSetPrimaryKey()
        {
            // The selection becomes the whole key, replacing the old one. CanSetPrimaryKey has
            // already ensured every selected item is a plain property, so OfType removes nothing.
            // An empty selection passes an empty array.
            Parent.Model.ChangeKey(SelectedItems.OfType<IPlainDataObjectPropertyViewModel>().Select(p=>p.Model).ToArray());

            // Every plain property is refreshed, not just the selected ones, because properties
            // that have just left the key must also update their name, icon and glyph.
            foreach (var property in Parent.FindChildren<IPlainDataObjectPropertyViewModel>())
            {
                property.Properties.RaiseNameChanged();
                property.RefreshIcon();
                property.RefreshBottomGlyph();
            }
        }

        /// <summary>
        /// All returns true on an empty selection, so the command stays enabled with nothing
        /// selected as long as the parent is not a system object.
        /// </summary>
        private bool CanSetPrimaryKey()       => !IsSystem && SelectedItems.All(p=>p is IPlainDataObjectPropertyViewModel);

        public override bool                   IsSystem                 => Parent.IsSystem;


        protected override ITreeItemModel CreateModel()
        {
            // The base name "Field" is made unique against the names of all current items,
            // including ones that are not selected.
            var fieldName = NameHelper.GenerateUniqueName(AllItems.Select(vm => vm.Model.Name), "Field");

            // The parent model creates the property. The returned model is what the base list then
            // adds.
            return Parent.Model.CreatePlainProperty(fieldName);
        }
    }
	}
