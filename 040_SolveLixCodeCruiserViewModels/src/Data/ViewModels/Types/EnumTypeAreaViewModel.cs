/*
 * Manages the list of enum values under an enum type node, using the parent's Children as the item
 * list. Adding creates an EnumTypeValueViewModel child of the parent. After a deletion, the first
 * remaining value is selected, or the parent itself once no values remain.
 */
using System.Linq;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class EnumTypeAreaViewModel :
        TreeItemListViewModel<ITreeItemViewModel, BaseTreeViewModel>
    {
        /// <summary>
        /// allItems is the parent's Children, so the area lists the enum values held by that parent
        /// node.
        /// </summary>
        public EnumTypeAreaViewModel(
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
                     allItems: parent.Children
                    )
        { }

        protected override ITreeItemViewModel DoAdd() => Parent.AddChild<EnumTypeValueViewModel>();

        /// <summary>
        /// FirstOrDefault returns null on an empty list, which the ?? turns into the parent; for
        /// example, deleting the only value selects the enum type node.
        /// </summary>
        protected override void ProcessSelectAfterDelete() => SelectedItem = AllItems.FirstOrDefault() ?? Parent;
    }
}
