/*
 * Manages the list of custom type properties under a tree node. The list is the parent node's own
 * Children. New entries are created as CustomTypePropertyViewModel children of that parent. After
 * a deletion, the selection moves to the first remaining entry or back to the parent.
 */
using System.Linq;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class CustomTypeAreaViewModel :
        TreeItemListViewModel<ITreeItemViewModel, BaseTreeViewModel>
    {
        /// <summary>
        /// The parent's Children collection is handed to the base as allItems, so the entries
        /// listed here are that parent node's children.
        /// </summary>
        public CustomTypeAreaViewModel(
            BaseTreeViewModel parent,
            ITreeViewModelFactory treeItemViewModelFactory,
            ICommandFactory commandFactory,
            IWindowsService windowsService,
            IExceptionLogService exceptionService) :
            base(parent: parent,
                 treeItemViewModelFactory: treeItemViewModelFactory,
                 commandFactory: commandFactory,
                 windowsService: windowsService,
                 exceptionService: exceptionService,
                 allItems: parent.Children)
        {
        }
        protected override ITreeItemViewModel DoAdd()
        {
            return Parent.AddChild<CustomTypePropertyViewModel>();
        }

        protected override void ProcessSelectAfterDelete()
        {
            // With no entries left, FirstOrDefault yields null and the ?? falls back to the parent
            // node, so deleting the last property selects the type itself.
            SelectedItem = AllItems.FirstOrDefault() ?? Parent;
        }
    }
}
