/*
 * List view of the properties of one global context, shown as a document area.
 */
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

using System.Linq;

using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Services.Contracts.ExceptionJournal;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class GlobalContextAreaViewModel : TreeItemListViewModel<ITreeItemViewModel, IGlobalContextViewModel>, IDocumentAreaViewModel
    {
        /// <summary>
        /// The item list is the parent's own Children projected with identity mappings, so each
        /// listed item is the parent's child view model itself.
        /// </summary>
        public GlobalContextAreaViewModel(
            IGlobalContextViewModel parent,
            ITreeViewModelFactory treeItemViewModelFactory,
            ICommandFactory commandFactory,
			IWindowsService windowsService,
			IExceptionLogService exceptionService
		) : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, parent.Children.ToObservable(m => m, vm => vm)) {}
        
        /// <summary>
        /// Adding goes through the parent context, which creates a GlobalContextPropertyViewModel
        /// among its children; the list sees it through the projected children.
        /// </summary>
        protected override ITreeItemViewModel DoAdd()
        {
            return Parent.AddChild<GlobalContextPropertyViewModel>();
		}

		/// <summary>
		/// After a delete, the first remaining item is selected; when none is left, for example
		/// after deleting the last property, the selection moves back to the parent context.
		/// </summary>
		protected override void ProcessSelectAfterDelete()
		{
			SelectedItem = AllItems.FirstOrDefault() ?? Parent;
		}
	}
}
