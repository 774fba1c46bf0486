/*
 * Creates a new TreeItemViewModelRemoveConfirmationService on each call. It is given the solution
 * map view model and the windows service, both taken from the service provider.
 */
using System;

using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Services;
using SolveLix.Services.Contracts.Windows;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class TreeItemViewModelRemoveConfirmationServiceFactory(IServiceProvider provider) : ITreeItemViewModelRemoveConfirmationServiceFactory
    {
        private readonly IServiceProvider _provider = provider;

        TreeItemViewModelRemoveConfirmationService ITreeItemViewModelRemoveConfirmationServiceFactory.Create()
        {
            // SolutionMapViewModel is resolved by its concrete type, so it must be registered as
            // that type. Either lookup throws InvalidOperationException if the service is missing.
            return new TreeItemViewModelRemoveConfirmationService(
                _provider.GetRequiredService<SolutionMapViewModel>(),
                _provider.GetRequiredService<IWindowsService>());
        }
    }
}
