/*
 * Builds the area view model under a global context view model. The tree factory, command factory,
 * windows service and exception log service are resolved from the provider on each call.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class GlobalContextAreaViewModelFactory : IGlobalContextAreaViewModelFactory
    {
        private readonly IServiceProvider _provider;
        public GlobalContextAreaViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        GlobalContextAreaViewModel IGlobalContextAreaViewModelFactory.Create(IGlobalContextViewModel parent)
        {
            // The parent is typed as the IGlobalContextViewModel interface, so any implementation
            // is accepted without a cast. An unregistered service throws
            // InvalidOperationException.
            return new GlobalContextAreaViewModel(parent,
                _provider.GetRequiredService<ITreeViewModelFactory>(), _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<IExceptionLogService>());
        }
#endregion
    }
