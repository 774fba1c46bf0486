/*
 * Creates the properties page for a new solution in the import wizard and passes it a database
 * view model switcher and the localization service, both resolved from the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class NewSolutionPropertiesPageViewModelFactory : INewSolutionPropertiesPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public NewSolutionPropertiesPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Each call builds a new page; if either service is not registered, GetRequiredService
        /// throws InvalidOperationException.
        /// </summary>
        NewSolutionPropertiesPageViewModel INewSolutionPropertiesPageViewModelFactory.Create()
        {
            return new NewSolutionPropertiesPageViewModel(_provider.GetRequiredService<IDatabaseViewModelSwitcher>(),
                                                          _provider.GetRequiredService<ILocalizationService>());
        }
    }
}
