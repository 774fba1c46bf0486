/*
 * Creates a MappedExtractor for a given platform manager and resolves the converter switcher from
 * the container on each call; GetRequiredService throws when the switcher is not registered.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.Database.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Compare
{
    internal sealed class MappedExtractorFactory : IMappedExtractorFactory
    {
        private readonly IServiceProvider _provider;

        public MappedExtractorFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        MappedExtractor IMappedExtractorFactory.Create(IDatabasePlatformManager manager) =>
            new MappedExtractor(manager,
                _provider.GetRequiredService<IDatabaseSwitcher<ITreeModelToDatabaseItemConverter>>());
    }
}
