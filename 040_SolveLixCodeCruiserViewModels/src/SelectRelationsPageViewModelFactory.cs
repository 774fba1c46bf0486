/*
 * Creates the import wizard's relation-selection page. It depends on the same two services as the
 * object-selection page, and both are resolved fresh on every Create call.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SelectRelationsPageViewModelFactory : ISelectRelationsPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public SelectRelationsPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Wizards.Import.Pages.SelectRelationsPageViewModel ISelectRelationsPageViewModelFactory.Create()
        {
            // The switcher is resolved before AppOptions, so a missing switcher registration
            // throws before AppOptions is requested.
            return new Wizards.Import.Pages.SelectRelationsPageViewModel(_provider.GetRequiredService<Contracts.Database.Management.IDatabaseViewModelSwitcher>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Configuration.AppOptions>());
        }
    }
}
