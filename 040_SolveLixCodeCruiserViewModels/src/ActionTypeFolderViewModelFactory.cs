/*
 * Fills the tree view model factory contract for action-type folder view models, but both Create
 * overloads throw NotSupportedException, so no view model is produced through it.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ActionTypeFolderViewModelFactory : ITreeViewModelFactory<ActionTypeFolderViewModel>
    {
        private readonly IServiceProvider			_provider;



		public ActionTypeFolderViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }


        ActionTypeFolderViewModel ITreeViewModelFactory<ActionTypeFolderViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The model argument is ignored. A caller reaching this overload through the interface
        /// gets NotSupportedException instead of a view model.
        /// </summary>
        ActionTypeFolderViewModel ITreeViewModelFactory<ActionTypeFolderViewModel>.Create(ITreeItemModel model)
        {
            throw new NotSupportedException();
        }
    }
}
