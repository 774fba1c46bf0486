/*
 * Creates a RealExportManager on each Create call, built with new from the given path, platforms
 * and template flag alone.
 */
using System;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Services.Contracts.Export;

namespace SolveLix.CodeCruiser.Services.Contracts
{
    internal sealed class RealExportManagerFactory : IRealExportManagerFactory
    {
        private readonly IServiceProvider _provider;

        public RealExportManagerFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Explicit implementation, so Create is reachable only through IRealExportManagerFactory.
        /// </summary>
        RealExportManager IRealExportManagerFactory.Create(
            string exportPath,
            IPlatform platform,
            IPlatform sqlPlatform,
            bool prepareExportTemplate)
        {
            return new RealExportManager(exportPath, platform, sqlPlatform, prepareExportTemplate);
        }
    }
}
