/*
 * Wraps a relation-settings model in a new PostgreSQL relation-settings view model each time
 * Create is called.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Factories;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL
{
    internal sealed class PostgreSQLDataObjectRelationSettingsViewModelFactory : IDataObjectRelationSettingsViewModelFactory<PostgreSQLDataObjectRelationSettingsViewModel>
    {
        private readonly IServiceProvider _provider;

        public PostgreSQLDataObjectRelationSettingsViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Reachable only through the factory interface. No caching is done, so two calls with the
        /// same model return two separate view models.
        /// </summary>
        PostgreSQLDataObjectRelationSettingsViewModel IDataObjectRelationSettingsViewModelFactory<PostgreSQLDataObjectRelationSettingsViewModel>.Create(IDatabaseDataObjectRelationSettings model)
        {
            return new PostgreSQLDataObjectRelationSettingsViewModel(model);
        }
    }
}
