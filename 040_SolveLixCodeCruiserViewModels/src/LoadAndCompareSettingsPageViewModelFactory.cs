/*
 * Creates the load-and-compare settings page view model and hands it the AppOptions object
 * resolved from the service provider.
 */
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class LoadAndCompareSettingsPageViewModelFactory : ILoadAndCompareSettingsPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public LoadAndCompareSettingsPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// AppOptions is requested as a concrete type, so it must be registered under that type
        /// itself or GetRequiredService throws.
        /// </summary>
        LoadAndCompareSettingsPageViewModel ILoadAndCompareSettingsPageViewModelFactory.Create()
        {
            return new LoadAndCompareSettingsPageViewModel(_provider.GetRequiredService<AppOptions>());
        }
    }
}
