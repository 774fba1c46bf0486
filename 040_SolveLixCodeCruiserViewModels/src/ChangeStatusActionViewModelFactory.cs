/*
 * Builds the tree view model for a change-status action by casting the supplied tree item model to
 * ChangeStatusAction; no services are resolved.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ChangeStatusActionViewModelFactory : ITreeViewModelFactory<ChangeStatusActionViewModel>
    {
        private readonly IServiceProvider			_provider;



		public ChangeStatusActionViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        /// <summary>
        /// Only creation from an existing model is supported; this overload throws
        /// NotSupportedException.
        /// </summary>
        ChangeStatusActionViewModel ITreeViewModelFactory<ChangeStatusActionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        ChangeStatusActionViewModel ITreeViewModelFactory<ChangeStatusActionViewModel>.Create(ITreeItemModel model)
        {
            return new ChangeStatusActionViewModel((ChangeStatusAction)model);
        }
    }
}
