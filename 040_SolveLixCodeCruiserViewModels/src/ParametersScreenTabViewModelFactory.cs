/*
 * Creates the parameters tab for a screen and ties it to the given ScreenViewModel parent. It
 * supplies the tree view model factory, command factory, window service and exception logging
 * service from the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ParametersScreenTabViewModelFactory : IParametersScreenTabViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ParametersScreenTabViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Unlike the wizard parameters tab, this tab gets no solution service; each call resolves
        /// four services and returns a new tab.
        /// </summary>
        ParametersScreenTabViewModel IParametersScreenTabViewModelFactory.Create(ScreenViewModel parent)
        {
            return new ParametersScreenTabViewModel(parent,
                                                    _provider.GetRequiredService<ITreeViewModelFactory>(),
                                                    _provider.GetRequiredService<ICommandFactory>(),
                                                    _provider.GetRequiredService<IWindowsService>(),
                                                    _provider.GetRequiredService<IExceptionLogService>());

        }
    }
}
