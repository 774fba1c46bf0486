/*
 * Builds an EnumTypeAreaViewModel under a given tree parent. Its tree factory, command factory,
 * windows service and exception log service are resolved from the service provider each time
 * Create runs.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class EnumTypeAreaViewModelFactory : IEnumTypeAreaViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public EnumTypeAreaViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        EnumTypeAreaViewModel IEnumTypeAreaViewModelFactory.Create(BaseTreeViewModel parent)
        {
            // GetRequiredService throws InvalidOperationException for any of the four services
            // that is not registered, so no area is built with a dependency missing. Because
            // lookup happens per call, each area gets whatever the container's registered lifetime
            // yields.
            return new EnumTypeAreaViewModel(parent, _provider.GetRequiredService<ITreeViewModelFactory>(),
                _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>());
        }
#endregion
    }
