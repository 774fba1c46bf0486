/*
 * Registers the export module's services in a Microsoft dependency injection container and
 * provides the standard entry point that starts an export. Configure must run on the collection
 * before the provider is built. It adds the SQL services first, then the caller's options, the
 * export engine, template handling, five platform controllers and the legacy wizard helpers. At
 * export time StandardExportService turns a solution into an ExportConfiguration, fixed to the
 * WinForms platform and the SQL platform of the solution's default connection. It then hands that
 * configuration to the registered IExportRunnerService, which produces the ExportResult.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Sql;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.Database.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Images;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;
using SolveLix.CodeCruiser.Export.Data.Services;
using SolveLix.CodeCruiser.Export.Data.Images;
using SolveLix.CodeCruiser.Export.Database.MSSQL;
using SolveLix.CodeCruiser.Export.Database.MySQL;
using SolveLix.CodeCruiser.Export.Database.Oracle;
using SolveLix.CodeCruiser.Export.Database.PostgreSQL;
using SolveLix.CodeCruiser.Export.Services.Export;
using SolveLix.CodeCruiser.Export.Services.Templates;
using SolveLix.CodeCruiser.Export.Templates;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Export.Database;
using SolveLix.CodeCruiser.Services.CustomCode;

namespace SolveLix.CodeCruiser.Export.Services
{
    public static class ExportDependencyConfiguration
    {
        public static void Configure(IServiceCollection services, IExportOptions options)
        {
            SqlDependencyConfiguration.Configure(services);

            // Export options.
            services.AddSingleton(options);
            // Diagnostics and Maintenance are registered as instances under their declared
            // property types, so services can depend on them directly without going through
            // IExportOptions.
            services.AddSingleton(options.Diagnostics);
            services.AddSingleton(options.Maintenance);

            // Export engine.
            services.AddSingleton<IStandardExportService, StandardExportService>();

            // Template handling.
            services.AddSingleton<ITemplateService, TemplateService>();

            // Core platform (WinForms).
            services.AddSingleton<IPlatformController, TemplatesPlatformController>();


            // Built-in database platform controllers (MSSQL, MySQL, Oracle and PostgreSQL).
            services.AddSingleton<IPlatformController, MSSQLTemplatesPlatformController>();
            // All IPlatformController registrations, including the core one above, are kept side
            // by side. TemplateService receives them together as an IEnumerable in registration
            // order and keeps one controller per platform.
            services.AddSingleton<IPlatformController, MySQLTemplatesPlatformController>();
            services.AddSingleton<IPlatformController, OracleTemplatesPlatformController>();
            services.AddSingleton<IPlatformController, PostgreSQLTemplatesPlatformController>();

            services.AddSingleton<ISolutionExportTemplateService, SolutionExportTemplateService>();
            services.AddSingleton<IDefaultImageCreator, DefaultImageCreator>();
            services.AddSingleton<IExportRunnerService, ExportRunnerService>();
            services.AddSingleton<ICustomCodeService, CustomCodeService>();
            // IExportService is transient, so each resolution builds a new instance.
            services.AddTransient<IExportService, ExportService>();
            services.AddTransient<ICustomCodeService, CustomCodeService>();

            // Legacy export wizard services.
            services.AddSingleton<IControlSetHolder>(ResourceControlSetHolder.Instance);
            services.AddSingleton<IControlPropertiesService, ControlPropertiesService>();
            services.AddSingleton<IGUIGenerator, GUIGenerator>();
        }
    }

    /// <summary>
    /// Resolved as IStandardExportService; it holds no state of its own beyond the three injected
    /// collaborators.
    /// </summary>
    public class StandardExportService : IStandardExportService
    {
        private readonly IDatabaseMappingSwitcher _databaseMappingSwitcher;

        public StandardExportService(
            IExportRunnerService exportRunnerService,
            IInitializationExportContextFactory initializationExportContextFactory,
            IDatabaseMappingSwitcher databaseMappingSwitcher)
        {
            _databaseMappingSwitcher = databaseMappingSwitcher;

            ExportRunnerService = exportRunnerService;
            InitializationExportContextFactory = initializationExportContextFactory;
        }

        private IExportRunnerService ExportRunnerService { get; set; }

        private IInitializationExportContextFactory InitializationExportContextFactory { get; set; }

        /// <summary>
        /// The cancellation token is not checked here. It is passed on through the configuration's
        /// Token property. The options are the calling module's own (every module registers its
        /// options as the container's one IExportOptions, so the container's can be another's).
        /// </summary>
        public ExportResult Export(
            IExportOptions options,
            SolveLix.Common.Logging.ITrace trace,
            SolveLix.Common.Progress.IProgress progress,
            SolveLix.CodeCruiser.Data.Solution solution, 
            SolveLix.CodeCruiser.Data.Contracts.Solution.SolutionExportSettings solutionExportSettings,
            System.Threading.CancellationToken cancellationToken = default)
        {
            // The initialization context is built from the solution before the configuration,
            // because the configuration carries it.
            var context =
                    InitializationExportContextFactory.Create(solution);

            // The UI platform is always WinForms here; only the SQL platform varies per solution.
            var platform = WinFormsPlatform.Instance;

            // The mapping is looked up by the database platform of the solution's default
            // connection, so solution.Module.DefaultConnection.Settings must be set. Only the
            // mapping's SqlPlatform is kept for the configuration.
            var sqlPlatform = _databaseMappingSwitcher.Get(solution.Module.DefaultConnection.Settings.Platform).SqlPlatform;

            var configuration =
                    new SolveLix.CodeCruiser.Services.Contracts.Export.ExportConfiguration(
                        platform,
                        sqlPlatform,
                        context,
                        options,
                        solutionExportSettings,
                        solution.Settings)
                    {
                        Token = cancellationToken
                    };

            // Export work, tracing and progress reporting happen inside the runner, and its result
            // is returned unchanged.
            return ExportRunnerService.Export(solution, configuration, trace, progress);
        }
    }
}
