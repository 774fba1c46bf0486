/*
 * Creates the load-and-compare process page of the import wizard and gives it a factory for SQL
 * script deployment services, together with the database script and origin database switchers from
 * the provider.
 */
using SolveLix.Database.Contracts;
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class LoadAndCompareProcessPageViewModelFactory : ILoadAndCompareProcessPageViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public LoadAndCompareProcessPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// The deploy service arrives as a factory, not as an instance; each call returns a new
        /// page whose three dependencies are resolved at call time.
        /// </summary>
        LoadAndCompareProcessPageViewModel ILoadAndCompareProcessPageViewModelFactory.Create()
        {
            return new LoadAndCompareProcessPageViewModel(_provider.GetRequiredService<IDeploySqlScriptServiceFactory>(),
                                                          _provider.GetRequiredService<IDatabaseScriptSwitcher>(),
                                                          _provider.GetRequiredService<IOriginDatabaseSwitcher>());
        }
    }
}
