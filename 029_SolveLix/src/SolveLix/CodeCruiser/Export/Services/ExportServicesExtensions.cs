/*
 * Registers a scoped factory that builds ExportService objects on demand, combining a caller's
 * trace and progress with services taken from the container. Because the factory is scoped, the
 * IServiceProvider it receives belongs to the current scope, so scoped dependencies come from that
 * scope.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export.Services.Export;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;

namespace SolveLix.CodeCruiser.Export.Services
{
    public static class CodeCruiserExportServicesDependencyExtensions
    {
        public static void AddCodeCruiserExportServicesDependencies(this IServiceCollection services)
        {
            // Only the factory is registered here. Every service that Create resolves must be
            // registered elsewhere, such as by ExportDependencyConfiguration.Configure.
            services.Add(new ServiceDescriptor(typeof(IExportServiceFactory), typeof(ExportServiceFactory), ServiceLifetime.Scoped));
        }
    }

    internal sealed class ExportServiceFactory : IExportServiceFactory
    {
        private readonly IServiceProvider _provider;

        public ExportServiceFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// The explicit implementation means this is callable only through IExportServiceFactory.
        /// Each call builds a new ExportService. GetRequiredService throws if a dependency is
        /// missing, while the ITestDataAiFiller sequence is simply empty when none are registered.
        /// </summary>
        ExportService IExportServiceFactory.Create(SolveLix.Common.Logging.ITrace trace, SolveLix.Common.Progress.IProgress progress)
        {
            return new ExportService(trace, progress,
                _provider.GetRequiredService<SolveLix.Services.Contracts.Windows.IWindowsService>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.IGUIGenerator>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Export.Data.Services.ISolutionExportTemplateService>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Environment.IEnvironmentService>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Export.ICustomCodeService>(),
                _provider.GetRequiredService<SolveLix.Database.Contracts.IDatabaseSwitcher<SolveLix.CodeCruiser.Data.Contracts.Database.ITreeModelToDatabaseItemConverter>>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Database.Contracts.IOriginDatabaseSwitcher>(),
                _provider.GetRequiredService<SolveLix.Database.Contracts.IDatabaseScriptSwitcher>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Export.Data.Contracts.Database.IDatabaseMappingSwitcher>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Export.Data.Contracts.Images.IDefaultImageCreator>(),
                _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Export.IRealExportManagerFactory>(),
                _provider.GetRequiredService<IEnumerable<ITestDataAiFiller>>());
        }
    }
}
