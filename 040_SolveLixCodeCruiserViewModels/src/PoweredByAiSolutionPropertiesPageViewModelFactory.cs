/*
 * Creates the PoweredByAiSolutionPropertiesPageViewModel page and supplies the command factory,
 * the open dialog service and the AiServiceOptions settings object from the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PoweredByAiSolutionPropertiesPageViewModelFactory : IPoweredByAiSolutionPropertiesPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public PoweredByAiSolutionPropertiesPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// AiServiceOptions is requested as a concrete type, so it must be registered as itself;
        /// each call returns a new page with its three dependencies resolved at call time.
        /// </summary>
        PoweredByAiSolutionPropertiesPageViewModel IPoweredByAiSolutionPropertiesPageViewModelFactory.Create()
        {
            return new PoweredByAiSolutionPropertiesPageViewModel(_provider.GetRequiredService<ICommandFactory>(),
                                                                  _provider.GetRequiredService<IOpenDialogService>(),
                                                                  _provider.GetRequiredService<AiServiceOptions>());
        }
    }
}
