/*
 * Lists a screen's parameters as tree items: the base receives an observable view of the screen
 * model's Parameters, mapping each ScreenParameter to a ScreenParameterViewModel parented to the
 * screen and back again through its Model. Delete and CreateNew act only on AllItems.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class ParametersScreenTabViewModel : TreeItemListViewModel<ScreenParameterViewModel, ScreenViewModel>
    {
        /// <exclude />
        public ParametersScreenTabViewModel(ScreenViewModel parent, ITreeViewModelFactory treeItemViewModelFactory, ICommandFactory commandFactory, IWindowsService windowsService, IExceptionLogService exceptionService)
            : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, parent.Model.Parameters.ToObservable(m => new ScreenParameterViewModel(m)
            {
                Parent = parent
            }, vm => vm.Model))
        {}

        /// <inheritdoc />
        protected override bool Delete(ScreenParameterViewModel item)
        {
            // Reports false when the item was not in AllItems.
            return AllItems.Remove(item);
        }

        /// <inheritdoc />
        protected override ScreenParameterViewModel CreateNew()
        {
            // Takes the base CreateModel result when it is not null, otherwise asks the tree
            // factory for a model of the parameter view model type, then casts it to
            // ScreenParameter, which throws if the object is of another type.
            var newItem = new ScreenParameterViewModel((ScreenParameter)(CreateModel() ?? TreeItemViewModelFactory.CreateModel(typeof(ScreenParameterViewModel))))
            {
                Parent = Parent
            };
            // HandleName gets the screen model's existing parameter names before the new item is
            // added to AllItems.
            BaseTreeViewModel.HandleName(newItem, Parent.Model.Parameters.Select(p => p.Name));
            AllItems.Add(newItem);
            return newItem;
        }
    }
}
