/*
 * Creates the action-type folder area view model beneath a given tree parent. Six services,
 * including the tree view model factory and the inputs view model factory, are resolved from the
 * provider on each call.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.Services;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ActionTypeFolderAreaViewModelFactory : IActionTypeFolderAreaViewModelFactory
    {
        private readonly IServiceProvider			_provider;



		public ActionTypeFolderAreaViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }

        /// <summary>
        /// BlockRegionViewModelFactory resolves IActionTypeFolderAreaViewModelFactory and passes it
        /// into each BlockRegionViewModel it builds. A lookup failure for any of the six services
        /// surfaces here as InvalidOperationException.
        /// </summary>
        ActionTypeFolderAreaViewModel IActionTypeFolderAreaViewModelFactory.Create(BaseTreeViewModel parent)
        {
            return(new ActionTypeFolderAreaViewModel(
                parent,
                _provider.GetRequiredService<ITreeViewModelFactory>(),
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>(),
                _provider.GetRequiredService<IAddChildrenService>(),
                _provider.GetRequiredService<IInputsViewModelFactory>()));
        }
    }
}
