/*
 * Creates the screens tab that belongs to a screen group view model. ScreenGroupViewModelFactory
 * passes this factory, through its interface, into each ScreenGroupViewModel. The parent arrives
 * from the caller, and five services are resolved from the container on each call.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ScreensScreenGroupTabViewModelFactory : IScreensScreenGroupTabViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ScreensScreenGroupTabViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Reachable only through IScreensScreenGroupTabViewModelFactory. The parent is passed
        /// through unchecked. GetRequiredService throws InvalidOperationException if any of the
        /// five services is not registered.
        /// </summary>
        Data.ViewModels.Screens.ScreensScreenGroupTabViewModel IScreensScreenGroupTabViewModelFactory.Create(Data.ViewModels.Screens.ScreenGroupViewModel parent)
        {
            return new Data.ViewModels.Screens.ScreensScreenGroupTabViewModel(parent, _provider.GetRequiredService<ITreeViewModelFactory>(), _provider.GetRequiredService<SolveLix.Services.Contracts.Commands.ICommandFactory>(), _provider.GetRequiredService<SolveLix.Services.Contracts.Windows.IWindowsService>(), _provider.GetRequiredService<SolveLix.Services.Contracts.ExceptionJournal.IExceptionLogService>(), _provider.GetRequiredService<SolveLix.ViewModels.Services.IAddChildrenService>());
        }
    }
}
