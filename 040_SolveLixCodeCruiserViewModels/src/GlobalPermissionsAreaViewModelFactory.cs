/*
 * Builds the global permissions area view model for a tree parent. It resolves four shared tree
 * services plus the settings service from the provider.
 */
using System;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Security;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class GlobalPermissionsAreaViewModelFactory : IGlobalPermissionsAreaViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public GlobalPermissionsAreaViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Actions
        
        GlobalPermissionsAreaViewModel IGlobalPermissionsAreaViewModelFactory.Create(BaseTreeViewModel parent)
        {
            // The interface types the parent as BaseTreeViewModel, but it is cast to
            // GlobalPermissionsViewModel here. Any other tree view model throws
            // InvalidCastException, while a null parent passes the cast unchanged.
            return new GlobalPermissionsAreaViewModel((GlobalPermissionsViewModel)parent,
            _provider.GetRequiredService<ITreeViewModelFactory>(), _provider.GetRequiredService<ICommandFactory>(),
            _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<IExceptionLogService>(),
            _provider.GetRequiredService<ISettingsService>());
        }
#endregion
    }
