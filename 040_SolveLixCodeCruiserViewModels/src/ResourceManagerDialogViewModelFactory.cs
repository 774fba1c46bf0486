/*
 * Creates the resource manager dialog view model used from data object tabs. Every call builds a
 * new instance with four services taken from the container, and the caller supplies no input.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ResourceManagerDialogViewModelFactory : IResourceManagerDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ResourceManagerDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.DataObjects.Tabs.Dialogs.ResourceManagerDialogViewModel IResourceManagerDialogViewModelFactory.Create()
        {
            // The arguments are resolved in order: dialog commands, command factory, open-dialog
            // service, solution service. A missing registration throws InvalidOperationException
            // at that point in the list.
            return new Data.ViewModels.DataObjects.Tabs.Dialogs.ResourceManagerDialogViewModel(_provider.GetRequiredService<SolveLix.Services.Contracts.Windows.IDialogCommands>(), _provider.GetRequiredService<SolveLix.Services.Contracts.Commands.ICommandFactory>(), _provider.GetRequiredService<SolveLix.Services.Contracts.Windows.IOpenDialogService>(), _provider.GetRequiredService<Data.IViewModelSolutionService>());
        }
    }
}
