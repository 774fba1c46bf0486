/*
 * Creates the import wizard's object-selection page. Each call resolves the database view model
 * switcher and AppOptions from the container and builds a new page.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SelectObjectsPageViewModelFactory : ISelectObjectsPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public SelectObjectsPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Wizards.Import.Pages.SelectObjectsPageViewModel ISelectObjectsPageViewModelFactory.Create()
        {
            // GetRequiredService throws InvalidOperationException for either service if it is not
            // registered.
            return new Wizards.Import.Pages.SelectObjectsPageViewModel(_provider.GetRequiredService<Contracts.Database.Management.IDatabaseViewModelSwitcher>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Configuration.AppOptions>());
        }
    }
}
