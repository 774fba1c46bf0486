/*
 * Builds ImportManager instances by combining the caller's solution, managers and connection
 * settings with three services resolved from the container: the mapped extractor factory, the
 * translator factory and the application options.
 */
using System;
using SolveLix.CodeCruiser.Compare.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.Database.Compare;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.Services.Contracts.Translation;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Compare
{
    internal sealed class ImportManagerFactory : IImportManagerFactory
    {
        /// <summary>
        /// The factory keeps the provider it was constructed with and resolves services from it on
        /// each Create call, not once at construction.
        /// </summary>
        private readonly IServiceProvider _provider;

        public ImportManagerFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// GetRequiredService throws InvalidOperationException when any of the three services is
        /// not registered; the caller's arguments are passed through unchecked.
        /// </summary>
        ImportManager IImportManagerFactory.Create(ISolution solution, IDatabasePlatformManager platformManager,
            IDatabaseSystemInitializationManager systemInitializationManager, IDatabaseLoadManager loadManager,
            IDatabaseCompareManager<ImportPair> compareManager,
            IDatabaseConnectionSettings connectionSettings)
        {
            return new ImportManager(
                solution,
                platformManager,
                systemInitializationManager,
                loadManager,
                compareManager,
                connectionSettings,
                _provider.GetRequiredService<IMappedExtractorFactory>(),
                _provider.GetRequiredService<ITranslatorFactory>(),
                _provider.GetRequiredService<AppOptions>());
        }
    }
}
