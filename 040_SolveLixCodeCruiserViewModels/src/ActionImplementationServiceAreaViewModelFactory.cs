/*
 * Creates the service-area view model that belongs under an action implementation service. The
 * caller's parent is passed through, and the other collaborators come from the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ActionImplementationServiceAreaViewModelFactory : IActionImplementationServiceAreaViewModelFactory
    {
        private readonly IServiceProvider			_provider;



		public ActionImplementationServiceAreaViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }

        /// <summary>
        /// The parent is passed on unchecked. The parameters view model factory is passed as a
        /// factory rather than as a built view model, so the area view model decides when a
        /// parameters view model is made. ClientActionImplementationServiceViewModelFactory
        /// resolves this interface for its view models.
        /// </summary>
        ActionImplementationServiceAreaViewModel IActionImplementationServiceAreaViewModelFactory.Create(IActionImplementationServiceViewModel parent)
        {
            return(new ActionImplementationServiceAreaViewModel(
                parent,
                _provider.GetRequiredService<ITreeViewModelFactory>(),
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>(),
                _provider.GetRequiredService<IActionImplementationParametersViewModelFactory>()));
        }
    }
}
