/*
 * Generates a complete solution from a module model into a temporary folder, then copies it to the
 * configured export path. The public Export wraps the private pipeline and turns every exception
 * into a failed result. The pipeline runs in this order: it backs up custom code from a previous
 * export, copies and parameterizes the solution template, and runs ExportProject once per standard
 * project. Each project gets its own per-project export method and resource initializer. It then
 * snapshots the clean generation, copies NuGet packages, reapplies custom code, reconciles package
 * versions, and copies the result out. Module names swapped for template-origin mode and the
 * temporary folder are restored or removed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using BusinessFramework.Contracts.Security.Hash;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.AppOptions;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Database.Contracts;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Actions.GuiSettings;
using SolveLix.CodeCruiser.Export.Data.Actions.Service;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Client;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;
using SolveLix.CodeCruiser.Export.Data.Audit;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Configuration;
using SolveLix.CodeCruiser.Export.Data.Contexts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Database;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Images;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Controllers;
using SolveLix.CodeCruiser.Export.Data.Domain;
using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;
using SolveLix.CodeCruiser.Export.Data.Domain.OData;
using SolveLix.CodeCruiser.Export.Data.ExportContainers;
using SolveLix.CodeCruiser.Export.Data.FileStorage;
using SolveLix.CodeCruiser.Export.Data.GuiSettings;
using SolveLix.CodeCruiser.Export.Data.Images;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;
using SolveLix.CodeCruiser.Export.Data.Mcp;
using SolveLix.CodeCruiser.Export.Data.Metadata;
using SolveLix.CodeCruiser.Export.Data.MSBuild;
using SolveLix.CodeCruiser.Export.Data.Notifiers;
using SolveLix.CodeCruiser.Export.Data.OpenApi;
using SolveLix.CodeCruiser.Export.Data.Reporting;
using SolveLix.CodeCruiser.Export.Data.Resources;
using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
using SolveLix.CodeCruiser.Export.Data.Security;
using SolveLix.CodeCruiser.Export.Data.Services;
using SolveLix.CodeCruiser.Export.Data.Sql;
using SolveLix.CodeCruiser.Export.Data.Types;
using SolveLix.CodeCruiser.Export.Data.Validation;
using SolveLix.CodeCruiser.Export.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;
using SolveLix.CodeCruiser.Export.Data.Wizards.WinClient;
using SolveLix.CodeCruiser.Export.Data.WebAngular;
using SolveLix.CodeCruiser.Export.Data.WebAngular.DomainModel;
using SolveLix.CodeCruiser.Export.Data.WebAngular.PackageJson;
using SolveLix.CodeCruiser.Export.Data.WebAngular.Screens;
using SolveLix.CodeCruiser.Export.Data.WebAngular.Scss;
using SolveLix.CodeCruiser.Export.Data.WebAngular.Tests;
using SolveLix.CodeCruiser.Export.Data.WebApiServer;
using SolveLix.CodeCruiser.Export.Data.WebApiTests.Crud;
using SolveLix.CodeCruiser.Export.Data.WebApiTests.TestDataProvider;
using SolveLix.CodeCruiser.Export.Data.WinClient;
using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.Common;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.Common.Resources;
using static SolveLix.Data.Contracts.Utils.StringHelper;
using SolveLix.Database.Contracts;
using SolveLix.Services.Contracts.Windows;
using TemplateBuilder;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using Microsoft.Extensions.Logging;
using ILogger = SolveLix.Common.Logging.ILogger;
using Module = SolveLix.CodeCruiser.Data.Module;
using AngularActions = SolveLix.CodeCruiser.Export.Data.WebAngular.Actions;
using AngularContexts = SolveLix.CodeCruiser.Export.Data.WebAngular.Contexts;
using AngularTypes = SolveLix.CodeCruiser.Export.Data.WebAngular.Types;
using AngularWizards = SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;
using WinClientWizards = SolveLix.CodeCruiser.Export.Data.Wizards.WinClient;

namespace SolveLix.CodeCruiser.Export.Services.Export;

/// <summary>
/// Resolved once per dependency scope; trace and progress come from the resolve call as factory
/// parameters, and the other services are injected.
/// </summary>
[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class ExportService : IExportService
{
    /// <summary>
    /// Receives stage messages, including the per-step messages emitted while test seed data is
    /// composed.
    /// </summary>
    private readonly IProgress _progress;
    /// <summary>
    /// Used only for the confirmation dialog shown when the diagnostics option to wait before
    /// importing custom code is on.
    /// </summary>
    private readonly IWindowsService _windowsService;
    /// <summary>Optional AI filler for seed data — null when no AI provider is registered.</summary>
    private readonly ITestDataAiFiller? _testDataAiFiller;

    /// <summary>
    /// Stores the injected services and builds the helpers that depend on them: a logger over the
    /// trace and an extractor over this assembly's embedded resources.
    /// </summary>
    public ExportService([ResolveFactoryParameter] ITrace trace,
        [ResolveFactoryParameter] IProgress progress,
        IWindowsService windowsService,
        IGUIGenerator guiGenerator,
        ISolutionExportTemplateService solutionExportTemplateService,
        IEnvironmentService environmentService,
        ICustomCodeService customCodeService,
        IDatabaseSwitcher<ITreeModelToDatabaseItemConverter> treeModelToDatabaseItemConverterSwitcher,
        IOriginDatabaseSwitcher originDatabaseSwitcher,
        IDatabaseScriptSwitcher databaseScriptSwitcher,
        IDatabaseMappingSwitcher databaseMappingSwitcher,
        IDefaultImageCreator defaultImageCreator,
        IRealExportManagerFactory exportManagerFactory,
        IEnumerable<ITestDataAiFiller>? testDataAiFillers = null)
    {
        _progress = progress;
        _windowsService = windowsService;
        // Only the first registered filler is used; with a null or empty sequence the field stays
        // null and seed composition runs without it.
        _testDataAiFiller = testDataAiFillers?.FirstOrDefault();
        Trace = trace;
        // Logger and Trace write to the same trace sink; the logger is handed to ExportContext
        // while Trace is used directly here.
        Logger = new TraceLogger(trace);
        GUIGenerator = guiGenerator;
        EnvironmentService = environmentService;
        CustomCodeService = customCodeService;
        TreeModelToDatabaseItemConverterSwitcher = treeModelToDatabaseItemConverterSwitcher;
        OriginDatabaseSwitcher = originDatabaseSwitcher;
        DatabaseScriptSwitcher = databaseScriptSwitcher;
        DatabaseMappingSwitcher = databaseMappingSwitcher;
        DefaultImageCreator = defaultImageCreator;
        SolutionExportTemplateService = solutionExportTemplateService;
        ExportManagerFactory = exportManagerFactory;
        // Reads embedded resource files whose names contain ".Resources." from this assembly; the
        // batch-file templates written by PrepareTemplateOrigin and PrepareExtractCustomCode come
        // from here.
        ResourceExtractor = new ResourceFileExtractor(Assembly.GetExecutingAssembly(), ".Resources.");
    }

    /// <summary>
    /// Creates the export manager bound to the temporary generation folder; one manager serves both
    /// the temporary and the final solution lookup.
    /// </summary>
    private IRealExportManagerFactory ExportManagerFactory { get; set; }
    private IGUIGenerator GUIGenerator { get; }
    private ISolutionExportTemplateService SolutionExportTemplateService { get; }
    private IEnvironmentService EnvironmentService { get; }
    private ICustomCodeService CustomCodeService { get; }

    private IDatabaseSwitcher<ITreeModelToDatabaseItemConverter> TreeModelToDatabaseItemConverterSwitcher { get; }
    private IOriginDatabaseSwitcher OriginDatabaseSwitcher { get; }
    private IDatabaseScriptSwitcher DatabaseScriptSwitcher { get; }
    /// <summary>
    /// Returns the mapping manager for a database platform; it drives entity mapping generation and
    /// the DateTimeOffset-compatible type template parameter.
    /// </summary>
    private IDatabaseMappingSwitcher DatabaseMappingSwitcher { get; }
    private IDefaultImageCreator DefaultImageCreator { get; }
    private ILogger Logger { get; }
    private ITrace Trace { get; }
    /// <summary>
    /// Holds the resource extractor created in the constructor.
    /// </summary>
    private ResourceFileExtractor ResourceExtractor { get; }

    /// <summary>
    /// Cancellation and any other failure both come back as Failed; only non-cancellation errors
    /// are written to the console and the trace.
    /// </summary>
    public ExportResult Export(ISolution solution, ExportConfiguration configuration)
    {
        try
        {
            // The cast to Module means a solution whose module is another implementation fails
            // with an exception, which the catch below turns into Failed.
            return Export((Module)solution.Module, configuration);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception exception)
        {
            // The full exception goes to the console, and only its message goes to the trace; the
            // private Export has already written the full text to the trace before rethrowing.
            Console.WriteLine(exception);
            Trace.WriteLine("Export error: " + exception.Message);
        }

        // Reached after either catch block; successful and user-cancelled runs return from inside
        // the try instead.
        return ExportResult.Failed;
    }

    /// <summary>
    /// Runs the whole generation against a temporary folder and only touches the export path near
    /// the end, so a failure before the final copy leaves the previous export untouched. Returns
    /// Canceled only from the wait-before-import dialog, and returns a success result otherwise;
    /// errors are logged and rethrown.
    /// </summary>
    private ExportResult Export(Module module, ExportConfiguration configuration)
    {
        _progress.Update("Exporting");

        // Repair runs before Validate so the validation sees the repaired system entity columns;
        // anything Validate throws reaches the public Export and becomes Failed.
        SystemEntityDatabaseColumnRepair.Repair(module);
        SystemEntityDatabaseColumnRepair.Validate(module);

        var exportOptions = configuration.Options;

        // The Android hybrid shell is built from the Angular client, so this mutates the shared
        // settings to force Angular on; CopySolution, the Angular project export and
        // WriteMobileExportArtifacts all read the changed flag later.
        if (configuration.SolutionExportSettings.ExportAndroidHybridClient)
        {
            configuration.SolutionExportSettings.ExportWebAngularClient = true;
        }

        var exportPath = configuration.SolutionExportSettings.ExportPath;
        var originPath = configuration.SolutionExportSettings.OriginPath;
        // The temporary folder has three parts: "r" holds the generated tree, "c" receives the
        // custom code backed up from the previous export, and "origin-snapshot" keeps a copy of
        // the clean generation used as the merge base.
        var tempPath = configuration.GetTempPath();
        var destinationPath = Path.Combine(tempPath, "r");
        var customCodePath = Path.Combine(tempPath, "c");
        var originPathForSnapshot = Path.Combine(tempPath, "origin-snapshot");

        // The manager is created for the temporary "r" folder, not for the export path; the
        // template-origin flag is passed through so the manager can act on placeholder names.
        var exportManager = ExportManagerFactory
            .Create(destinationPath, configuration.Platform, configuration.SQLPlatform, exportOptions.Maintenance.PrepareTemplateOrigin);

        // Called twice: once on the temporary folder to build the export context, and once on the
        // export path after the copy, to report the final solution file path.
        ISolutionExport GetExportSolution(string path) => GetSolution(configuration, path, exportManager);

        exportManager.Trace = Trace;

        // Wrapped once so the same cancellation check can be called between steps and passed into
        // every per-project export method.
        var checkCancellation = new Action(configuration.CheckCancellation);

        // These hold the module's real names while template-origin placeholders are applied; the
        // finally block puts them back.
        string? originalName = null;
        string? originalNamespacePrefix = null;
        string? originalSolutionFileName = null;
        var templateOriginNamesApplied = false;

        try
        {
            // True when the previous export at exportPath has custom code that can be extracted;
            // this one value decides both the backup step and the later reapplication.
            var resul = CustomCodeService.CanBeExported(exportPath, originPath);

            PrintExportParameters(module, configuration, exportPath, resul, exportOptions);

            // Extraction runs before the template is copied so the user's changes are saved into
            // the "c" folder before anything new is generated.
            if (CustomCodeService.CanBeExported(exportPath, originPath))
            {
                Trace.WriteLine(null);
                Trace.WriteLine($"Extracting custom code from older export to backup folder '{customCodePath}'...");
                CustomCodeService.Export(Trace, exportPath, originPath, customCodePath);
                Trace.WriteLine("Completed");
                Trace.WriteLine(null);
            }

            // Template-origin mode swaps in the placeholder names for module, namespace prefix and
            // solution file. All three are restored in finally.
            if (exportOptions.Maintenance.PrepareTemplateOrigin)
            {
                originalName = module.Name;
                originalNamespacePrefix = module.NamespacePrefix;
                originalSolutionFileName = module.SolutionFileName;
                templateOriginNamesApplied = true;
                // These placeholder values match the "__AppName__" folder names that CopySolution
                // lists, so in this mode the template keeps its placeholder layout.
                module.Name = "__ModuleName__";
                module.NamespacePrefix = "__AppName__";
                module.SolutionFileName = "__SlnName__";
            }

            Trace.WriteStartHeader($"Starting export to '{destinationPath}'");
            Trace.WriteStartHeader("Preparing solution template");

            // The generation folder must exist before the template is copied into it.
            PathHelper.CreateDirectory(destinationPath);

            checkCancellation();
            Trace.WriteLine("Copying and transforming solution template...");
            // Copies the template with substituted parameters; the project files that
            // ExportProject looks up must exist after this call.
            CopySolution(module, configuration, destinationPath);
            checkCancellation();
            Trace.WriteLine("Completed");
            Trace.WriteLine(null);
            checkCancellation();
            Trace.WriteEndHeader("Prepare solution template");
            checkCancellation();

            // Built only after the template copy, because GetExportSolution resolves the .sln file
            // that the copy created inside destinationPath.
            var context = new ExportContext(
                module,
                destinationPath,
                GetExportSolution(destinationPath),
                configuration,
                Logger,
                Trace);

            Trace.WriteStartHeader("Export msbuild");
            // Writes the database build properties into the shared Sources folder before any
            // project is generated.
            ExportMSBuild(context.Solution, context);
            Trace.WriteEndHeader("Export msbuild");

            // Server-side projects are always generated, in this order; each call fills and then
            // clears its project's resources before the next project starts.
            ExportProject(StandardProjects.WebApi, context, ExportWebApi, initResources: InitWebApiResources);

            ExportProject(StandardProjects.WebApiControllers, context, ExportWebApiControllers, initResources: InitWebApiControllersResources);

            ExportProject(StandardProjects.WebApiDataAccess, context, ExportWebApiDataAccess, initResources: InitWebApiDataAccessResources);

            ExportProject(StandardProjects.Contracts, context, ExportContracts);
            ExportProject(StandardProjects.WebApiContracts, context, ExportWebApiContracts);
            ExportProject(StandardProjects.WebApiServer, context, ExportWebApiServer);

            if (configuration.SolutionExportSettings.ExportCRUDTests)
            {
                // CRUD tests are generated only when the template copy kept the test projects
                // folder, which is gated by the same setting.
                ExportProject(StandardProjects.WebApiTests, context, ExportWebApiTests);
            }

            if (configuration.SolutionExportSettings.ExportWindowsClient)
            {
                ExportProject(StandardProjects.ClientContracts, context, ExportClientContracts, initResources: InitClientContractsResources);
                ExportProject(StandardProjects.ClientServicesContracts, context, ExportClientServicesContracts);
                ExportProject(StandardProjects.ClientServerServices, context, ExportClientServerServices, initResources: InitClientServerServicesResources);
                // Common's resources are exported as public, and its container becomes the parent
                // of the Client and Console containers, so those two projects can reach Common's
                // strings.
                var resources = ExportProject(StandardProjects.Common, context, ExportCommon, initResources: InitCommonResources, isResourcePublic: true);
                // If Common was missing from the template, the returned container is null, and
                // Client and Console then run without a parent container.
                ExportProject(StandardProjects.Client, context, ExportClient, resources, InitClientResources);
                ExportProject(StandardProjects.Console, context, ExportConsole, resources);
            }

            if (configuration.SolutionExportSettings.ExportWebAngularClient)
            {
                // The Angular project gets no parent container; instead its own container is
                // filled by the four Windows-client initializers, and its resources are written as
                // string asset files by ExportWebAngularResources rather than the default resource
                // export.
                ExportProject(StandardProjects.WebAngular, context, ExportWebAngular, null,
                    (exportContext, container) =>
                    {
                        InitCommonResources(exportContext, container);
                        InitClientResources(exportContext, container);
                        InitClientContractsResources(exportContext, container);
                        InitClientServerServicesResources(exportContext, container);
                    },
                    false,
                    ExportWebAngularResources);
            }

            // Persists the solution and project changes made by all the ExportProject calls before
            // the solution files are repaired on disk.
            context.Solution.Save();

            // Solution fixing runs three times: here on the raw generation, after package
            // reconciliation with version replacement, and in PostProcessing on the final folder.
            SolutionFixer.FixAllSolutions(destinationPath);

            checkCancellation();

            Trace.WriteLine("Copy origin export...");
            // Snapshots the generation before packages and custom code are added; this snapshot is
            // the base for the three-way import below and is copied to OriginPath at the end for
            // the next run.
            CustomCodeService.CopyExportOrigin(Trace, destinationPath, originPathForSnapshot);
            Trace.WriteLine("Completed");
            Trace.WriteLine(null);

            checkCancellation();

            Trace.WriteLine("Copying NuGet packages...");
            // Copies the framework packages into the generated tree; it runs again after custom
            // code import, because imported files can change package references.
            CopyPackages(configuration, destinationPath);
            Trace.WriteLine("Framework packages source: " + SolutionExportTemplateService.PackagesPath);
            Trace.WriteLine("Completed" + Environment.NewLine);
            checkCancellation();

            // At most one root is produced here: for example, when resul is true the list is just
            // the "c" backup folder, and otherwise it is empty and the custom code section is
            // skipped.
            var customCodeRoots = resul
                ? [customCodePath]
                : new List<string>();

            if (customCodeRoots.Count > 0)
            {
                Trace.WriteStartHeader("Custom code");

                if (resul)
                {
                    Trace.WriteLine("Reapplying Sources customizations onto the new generation.");
                }

                // A missing backup folder is reported as an error in the trace, but the export
                // continues without importing custom code.
                var missingRoots = customCodeRoots.Where(path => !Directory.Exists(path)).ToArray();
                if (missingRoots.Length > 0)
                {
                    foreach (var missing in missingRoots)
                    {
                        Trace.WriteLine($"Export error: Custom code path '{missing}' doesn't exists");
                    }
                }
                else
                {
                    Trace.WriteLine($"Importing custom code from {customCodeRoots.Count} roots");
                    // With a single root this only returns; with several it warns about files that
                    // appear under more than one root.
                    LogCustomCodeRootConflicts(customCodeRoots);

                    // Opens the backup folder and waits for the user; declining deletes the
                    // temporary folder and returns Canceled, and the finally block still restores
                    // the module names.
                    if (exportOptions.Diagnostics.WaitBeforeImportCustomCode)
                    {
                        PathHelper.OpenFileFolder(customCodeRoots[0]);
                        if (!_windowsService.ShowConfirm("Click OK to continue exporting", "Wait before import Custom Code"))
                        {
                            CleanTemporaryPath(destinationPath);
                            return ExportResult.Canceled;
                        }
                    }

                    foreach (var customCodeRoot in customCodeRoots)
                    {
                        Trace.WriteLine($"Custom code root: {customCodeRoot}");
                        // Merges the root into the new generation, using the clean snapshot as the
                        // base; every non-informational message is added to ImportantMessages,
                        // prefixed with its root, so the caller can show it.
                        var customCodeReport = CustomCodeService.ImportWithReport(Trace, destinationPath, originPathForSnapshot, customCodeRoot);
                        Trace.WriteLine(
                            $"Custom code import summary for '{customCodeRoot}': found={customCodeReport.FoundFiles}, copied={customCodeReport.CopiedFiles}, patches={customCodeReport.AppliedPatches}, skipped={customCodeReport.SkippedFiles}, warnings={customCodeReport.Warnings}, errors={customCodeReport.Errors}");
                        if (customCodeReport.NonInfoMessages.Count > 0)
                        {
                            foreach (var message in customCodeReport.NonInfoMessages)
                            {
                                configuration.ImportantMessages.Add($"Custom Code [{customCodeRoot}]: {message}");
                            }
                        }
                    }

                    // Writes ExtractCustomCode.bat straight into the export path, and only on this
                    // import path; runs without custom code never write it.
                    PrepareExtractCustomCode(configuration);

                    Trace.WriteLine("Reconciling Framework NuGet packages after custom code import...");
                    CopyPackages(configuration, destinationPath);
                    Trace.WriteLine("Framework packages source: " + SolutionExportTemplateService.PackagesPath);
                    Trace.WriteLine("Completed");
                    Trace.WriteLine(null);
                }

                Trace.WriteEndHeader("Custom code");
            }

            Trace.WriteStartHeader("SDK-style Compile item cleanup");
            // Runs after custom code import so that files added by the import are also covered.
            SdkStyleProjectItemCleanup.Cleanup(Trace, destinationPath);
            Trace.WriteEndHeader("SDK-style Compile item cleanup");

            Trace.WriteStartHeader("Central Package Management reconcile");
            // Also scans the custom code roots; any package whose version cannot be resolved
            // aborts the export with an exception, which the catch below logs and rethrows.
            var centralVersionReport = CentralPackageVersionReconciler.Reconcile(Trace, destinationPath, customCodeRoots);
            if (centralVersionReport.UnresolvedPackages.Count > 0)
            {
                throw new InvalidOperationException(
                    $"Central Package Management reconcile failed. Missing package versions: {string.Join(", ", centralVersionReport.UnresolvedPackages)}");
            }

            Trace.WriteEndHeader("Central Package Management reconcile");

            // This second pass also replaces versions, now that central package versions have been
            // reconciled.
            SolutionFixer.FixAllSolutions(destinationPath, replaceVersions: true);

            // Any failure in the OpenAPI export is only written to the trace; the export
            // continues.
            ExportOpenApi(context);

            checkCancellation();

            // Does nothing unless template-origin mode is on.
            PrepareTemplateOrigin(destinationPath, exportOptions);

            // The artifacts are written into the temporary folder, so they reach the export path
            // with the copy below.
            WriteMobileExportArtifacts(destinationPath, configuration.SolutionExportSettings, module.NamespacePrefix);

            Trace.WriteStartHeader($"Copying generation result to destination folder '{exportPath}'");

            PathHelper.CreateDirectory(exportPath);

            // Overwrites existing files in the export path; files already there that the new
            // generation lacks are left untouched by this copy.
            PathHelper.CopyDirectory(destinationPath, exportPath, true);
            // Copies the clean snapshot over OriginPath, so the next run's CanBeExported and
            // custom code import compare against this generation.
            CustomCodeService.CopyExportOrigin(Trace, originPathForSnapshot, configuration.SolutionExportSettings.OriginPath);

            Trace.WriteEndHeader($"Coping result to '{exportPath}' completed.");

            // Deletes the temporary folder here unless the diagnostics option asks to keep it.
            if (!exportOptions.Diagnostics.LeaveTemporaryExport)
            {
                CleanTemporaryPath(destinationPath);
            }

            // Resolved again on the export path so that the result and the post-processing refer
            // to the copied solution, not the temporary one.
            var destinationSolution = GetExportSolution(exportPath);
            PostProcessing(exportOptions, destinationSolution);
            return new ExportResult(true, exportPath, destinationSolution.FilePath);
        }
        catch (Exception exception)
        {
            // Logs the full exception text before rethrowing; the public Export then returns
            // Failed.
            Trace.WriteLine(BusinessFramework.Contracts.Utils.StringHelper.ExceptionToString(exception));
            throw;
        }
        finally
        {
            // The name is restored only when a non-empty original was saved; the namespace prefix
            // and solution file name are restored by the flag, even if their saved values were
            // empty.
            if (!string.IsNullOrEmpty(originalName))
            {
                module.Name = originalName;
            }

            if (templateOriginNamesApplied)
            {
                module.NamespacePrefix = originalNamespacePrefix!;
                module.SolutionFileName = originalSolutionFileName!;
            }

            // Runs on every exit, including Canceled and exceptions, so the generation folder is
            // removed in the end.
            if (destinationPath != null)
            {
                PathHelper.DeleteDirectory(destinationPath);
            }
        }
    }

    /// <summary>
    /// Only writes warnings and changes nothing on disk. For example, with roots A and B that both
    /// contain "Web/x.cs", the dictionary keeps A as the first owner and logs one warning naming A
    /// and B. Relative paths are compared case-insensitively, and change-tracker files are ignored.
    /// </summary>
    private void LogCustomCodeRootConflicts(IReadOnlyList<string> customCodeRoots)
    {
        if (customCodeRoots == null || customCodeRoots.Count < 2)
        {
            return;
        }

        var selectedByRelativePath = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        foreach (var root in customCodeRoots)
        {
            foreach (var filePath in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
            {
                // Tracker files sit beside real files under every root, so counting them would
                // report false duplicates.
                if (IsChangeTrackerFile(filePath))
                {
                    continue;
                }

                var relative = PathHelper.EvaluateRelativePath(root, filePath);
                if (selectedByRelativePath.TryGetValue(relative, out var firstRoot))
                {
                    Trace.WriteLine(
                        $"Warning: duplicate custom code file '{relative}' found in '{firstRoot}' and '{root}'. Last root in list wins.");
                    continue;
                }

                selectedByRelativePath[relative] = root;
            }
        }
    }

    /// <summary>
    /// Works on the copied solution: it fixes the solution files again, then runs the optional
    /// restore and EF migration steps that the diagnostics options enable.
    /// </summary>
    private void PostProcessing(IExportOptions options, ISolutionExport destinationSolution)
    {
        SolutionFixer.FixAllSolutions(destinationSolution.Dir);

        if (options.Diagnostics.RunDotnetRestoreAfterExport)
        {
            Trace.WriteLine("Run dotnet restore --force");
            // The solution path is quoted so paths with spaces stay one argument.
            PathHelper.RunProcess("dotnet", $"restore --force \"{destinationSolution.FilePath}\" ");
        }

        if (options.Diagnostics.RunEfAddMigrationAfterExport)
        {

            Trace.WriteLine($"Run add migration");
            // Runs from the export root, using the solution's name and namespace prefix to locate
            // the migration project; the flag controls whether the process execution is shown.
            ExportEfMigrationRunner.RunAddMigrationFromExportRoot(
                destinationSolution.Dir,
                destinationSolution.Name,
                destinationSolution.NamespacePrefix,
                options.Diagnostics.ShowPostProcessingExecution);
        }
    }

    /// <summary>
    /// Detects a second extension inside the file name. For example, "Foo.cc-base.cs" has the stem
    /// "Foo.cc-base", whose extension ".cc-base" matches, while "Foo.cs" gives the stem "Foo" with
    /// no extension. The comparison ignores case.
    /// </summary>
    private static bool IsChangeTrackerFile(string filePath)
    {
        var stem = Path.GetFileNameWithoutExtension(filePath);
        var secondary = Path.GetExtension(stem);
        return string.Equals(secondary, ".cc-base", StringComparison.OrdinalIgnoreCase)
               || string.Equals(secondary, ".cc-origin", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Writes a summary of the run to the trace. The destinationPath parameter receives the final
    /// export path, not the temporary folder.
    /// </summary>
    private void PrintExportParameters(Module module, ExportConfiguration configuration, string destinationPath, bool importCustomCodeFromOlderExport, IExportOptions options)
    {
        Trace.WriteStartHeader("Export parameters");
        Trace.WriteLine("Export destination: " + destinationPath);
        Trace.WriteLine($"Domain version: {module.DomainVersion}");
        if (importCustomCodeFromOlderExport)
        {
            Trace.WriteLine("Reapply Sources customizations: true");
        }

        if (options.Maintenance.PrepareTemplateOrigin)
        {
            Trace.WriteLine("Prepare template origin: true");
        }
        // Private entities, private queries, excluded screens and excluded wizards are each listed
        // only when at least one exists, so empty sections produce no heading.
        var privateObjects = module.DataObjects.Where(o => o.IsPrivate())
            .ToArray();
        if (privateObjects.Length != 0)
        {
            Trace.WriteLine("Private entities:");
            foreach (var privateEntity in privateObjects)
            {
                Trace.WriteLine("   " + privateEntity.Name);
            }
        }

        var privateQueries = module.DataQueries.Where(o => o.IsPrivate()).ToArray();
        if (privateQueries.Length != 0)
        {
            Trace.WriteLine("Private queries:");
            foreach (var privateEntity in privateQueries)
            {
                Trace.WriteLine("   " + privateEntity.Name);
            }
        }

        // Screens are flattened out of every screen group before the exclusion flag is checked.
        var excludedScreens = module.ScreenGroups.SelectMany(g => g.Screens).Where(s => s.ExcludeFromExport).ToArray();
        if (excludedScreens.Length != 0)
        {
            Trace.WriteLine("Excluded screens:");
            foreach (var privateEntity in excludedScreens)
            {
                Trace.WriteLine("   " + privateEntity.Name);
            }
        }

        var excludedWizards = module.Wizards.Where(w => w.ExcludeFromExport).ToArray();
        if (excludedWizards.Length != 0)
        {
            Trace.WriteLine("Excluded wizards:");
            foreach (var privateEntity in excludedWizards)
            {
                Trace.WriteLine("   " + privateEntity.Name);
            }
        }
        Trace.WriteEndHeader("Export parameters");
    }

    /// <summary>
    /// Kept as a separate step so the cancel path and the normal cleanup delete the temporary
    /// folder the same way.
    /// </summary>
    private static void CleanTemporaryPath(string path)
    {
        PathHelper.DeleteDirectory(path);
    }

    /// <summary>
    /// In template-origin mode, marks generated artifacts with empty ".delete" sibling files and
    /// writes UpdateTemplate.bat. The batch text is the embedded resource formatted with the
    /// application path and the template path.
    /// </summary>
    private void PrepareTemplateOrigin(string destinationPath, IExportOptions options)
    {
        if (!options.Maintenance.PrepareTemplateOrigin)
            return;

        // The marker is written only when the template copy produced a _FrameworkRepo folder.
        var templateOriginPath = Path.Combine(destinationPath, "_FrameworkRepo");
        if (Directory.Exists(templateOriginPath))
        {
            File.WriteAllText(Path.Combine(templateOriginPath, ".delete"), string.Empty);
        }

        var updateTemplateBatch = ResourceExtractor.ReadFileFromResFormat(
            "UpdateTemplate.bat",
            EnvironmentService.ApplicationPath,
            SolutionExportTemplateService.TemplatePath);

        var updateTemplateBatchPath = Path.Combine(destinationPath, "UpdateTemplate.bat");
        File.WriteAllText(updateTemplateBatchPath, updateTemplateBatch);
        // The batch file itself also gets a ".delete" marker beside it.
        File.WriteAllText($"{updateTemplateBatchPath}.delete", string.Empty);
    }

    /// <summary>
    /// Three gates apply: the batch-file setting, custom code import, and at least one configured
    /// root. When there are several roots, only the first is used, and a warning says so. The batch
    /// is written into the final export path.
    /// </summary>
    private void PrepareExtractCustomCode(ExportConfiguration configuration)
    {
        if (!configuration.SolutionExportSettings.ExportExtractCustomCodeBatchFile)
            return;

        if (!configuration.SolutionExportSettings.ImportCustomCode)
            return;

        var customCodeRoots = configuration.SolutionExportSettings.GetCustomCodeRoots();
        if (customCodeRoots.Count == 0)
            return;

        if (customCodeRoots.Count > 1)
        {
            Trace.WriteLine($"Warning: ExtractCustomCode.bat uses the first custom code root only: '{customCodeRoots[0]}'.");
        }

        // The batch template is formatted with the application path, the root, and the service's
        // excluded folders, extensions and file names, each list joined with semicolons.
        var extractCustomCodeBatch = ResourceExtractor.ReadFileFromResFormat(
            "ExtractCustomCode.bat",
            EnvironmentService.ApplicationPath,
            customCodeRoots[0],
            string.Join(";", CustomCodeService.GetExcludedFolders()),
            string.Join(";", CustomCodeService.GetExcludedExtensions()),
            string.Join(";", CustomCodeService.GetExcludedFiles()));

        var extractCustomCodeBatchPath = Path.Combine(configuration.SolutionExportSettings.ExportPath, "ExtractCustomCode.bat");
        File.WriteAllText(extractCustomCodeBatchPath, extractCustomCodeBatch);

        // In template-origin mode the batch file also gets a ".delete" marker.
        if (configuration.Options.Maintenance.PrepareTemplateOrigin)
        {
            File.WriteAllText($"{extractCustomCodeBatchPath}.delete", string.Empty);
        }
    }

    /// <summary>
    /// Looks up the project in the solution and builds its resource container, chained to the
    /// parent container when one is given. It fills the container, runs the export delegate, and
    /// writes any collected resources. A missing project is only logged, and null is returned
    /// through the null-forgiving operator. Cancellation is checked on entry and exit.
    /// </summary>
    private ResourcesContainer ExportProject(StandardProjects project, IExportContext context, Action<IExportContainer, IExportContext, ResourcesContainer, Action> export,
        ResourcesContainer? parentResources = null,
        Action<IExportContext, ResourcesContainer>? initResources = null,
        bool isResourcePublic = false,
        Action<IExportContainer, IEnumerable<Resource>, string>? resourceExportHandler = null)
    {
        Trace.WriteStartHeader($"Export {context.Solution.GetProjectName(project)}");

        context.Configuration.CheckCancellation();

        ResourcesContainer? resources = null;
        IProjectExport? exportProject = context.Solution.GetProject(project);
        if (exportProject == null)
        {
            Trace.WriteLine($"Project '{context.Solution.GetProjectName(project)}' doesn't found in template. Please check template integrity" + Environment.NewLine);
        }
        else
        {
            // The container uses the project's root namespace; lookups can fall back to the parent
            // container when one is passed.
            resources = new ResourcesContainer(exportProject.RootNamespace, parentResources);
            try
            {
                // Initializers run before SetResources and the export delegate, so the resources
                // they add are present while files are generated.
                initResources?.Invoke(context, resources);

                exportProject.SetResources(resources);
                export(exportProject, context, resources, context.Configuration.CheckCancellation);

                // Nothing is written for a project that collected no resources. A custom handler
                // replaces the default writer and receives the default culture.
                if (resources.HasResources)
                {
                    if (resourceExportHandler != null)
                    {
                        resourceExportHandler(exportProject, resources, context.Configuration.SolutionSettings.DefaultCulture);
                    }
                    else
                    {
                        ResourcesContainer.Export(exportProject, resources, isResourcePublic);
                    }
                }
            }
            finally
            {
                // Runs even when the export throws, so resources and handlers registered for one
                // project never leak into the next.
                exportProject.ClearResources();
                exportProject.ClearHandlers();
            }
        }

        Trace.WriteEndHeader($"Export {context.Solution.GetProjectName(project)}");
        context.Configuration.CheckCancellation();
        return resources!;
    }

    /// <summary>
    /// The solution file name comes from the configuration's module plus ".sln"; in template-origin
    /// mode this is the "__SlnName__" placeholder, because the module was renamed earlier.
    /// </summary>
    private static ISolutionExport GetSolution(ExportConfiguration configuration, string destinationPath, IExportManager exportManager)
    {
        var solutionName = ((Module)configuration.Context.Solution.Module).SolutionFileName + ".sln";
        var slnPath = ExportSolutionPathResolver.ResolveSolutionFilePath(destinationPath, solutionName);
        return new RealSolutionExport(slnPath, configuration.Context, exportManager);
    }

    /// <summary>
    /// Builds the placeholder parameters and the list of optional template folders, then copies the
    /// template. Folders are listed when their feature is off, and the list is passed to the
    /// template copier along with a copy-performer factory. Afterwards, the Angular CDN list file
    /// is deleted when local JavaScript libraries are used.
    /// </summary>
    private void CopySolution(Module module, ExportConfiguration configuration, string destinationPath)
    {
        var prepareOrigin = configuration.Options.Maintenance.PrepareTemplateOrigin;
        var parameters = GetExportParameters(module, configuration);

        var optionalRepoFolders = new List<string>();

        // The six Windows-client folders are listed together, matching the six projects exported
        // under the same setting.
        if (!configuration.SolutionExportSettings.ExportWindowsClient)
        {
            optionalRepoFolders.Add(@"Sources\__AppName__.Client");
            optionalRepoFolders.Add(@"Sources\__AppName__.Client.Contracts");
            optionalRepoFolders.Add(@"Sources\__AppName__.Client.ServerServices");
            optionalRepoFolders.Add(@"Sources\__AppName__.Client.Services.Contracts");
            optionalRepoFolders.Add(@"Sources\__AppName__.Common");
            optionalRepoFolders.Add(@"Sources\__AppName__.Console");
        }

        // Any hybrid client needs the Angular sources. For example, a Linux hybrid export with the
        // Angular client off still keeps the Angular folder but lists its src\lib subfolder.
        var shouldExportWebAngularSource = configuration.SolutionExportSettings.ExportWebAngularClient
                                           || configuration.SolutionExportSettings.ExportWindowsHybridClient
                                           || configuration.SolutionExportSettings.ExportLinuxHybridClient
                                           || configuration.SolutionExportSettings.ExportAndroidHybridClient;

        if (!shouldExportWebAngularSource)
        {
            optionalRepoFolders.Add(@"Sources\__AppName__.Web.Angular");
        }
        else
        {
            // The local library folder is listed when libraries come from a CDN or when the
            // Angular client itself is off.
            if (configuration.SolutionExportSettings.UseCdnForJsLibraries || !configuration.SolutionExportSettings.ExportWebAngularClient)
            {
                optionalRepoFolders.Add(@"Sources\__AppName__.Web.Angular\src\lib");
            }

            // The electron folder is kept for either desktop hybrid shell; the cordova folder only
            // for the Android shell.
            if (!configuration.SolutionExportSettings.ExportWindowsHybridClient 
                && !configuration.SolutionExportSettings.ExportLinuxHybridClient)
            {
                optionalRepoFolders.Add(@"Sources\__AppName__.Web.Angular\electron");
            }

            if (!configuration.SolutionExportSettings.ExportAndroidHybridClient)
            {
                optionalRepoFolders.Add(@"Sources\__AppName__.Web.Angular\cordova");
            }
        }

        if (!configuration.SolutionExportSettings.ExportCRUDTests)
        {
            optionalRepoFolders.Add(@"Sources\__AppName__.TestProjects");
        }

        // The mobile and React folders are listed unconditionally, whatever the settings.
        optionalRepoFolders.Add(@"Sources\__AppName__.Mobile.Maui");
        optionalRepoFolders.Add(@"Sources\__AppName__.Mobile.Core");
        optionalRepoFolders.Add(@"Sources\__AppName__.Mobile.Data");
        optionalRepoFolders.Add(@"Sources\__AppName__.Mobile.Contracts");
        optionalRepoFolders.Add(@"Sources\__AppName__.Web.React");

        Trace.WriteLine("Using export template: " + SolutionExportTemplateService.TemplatePath);
        SolutionExportTemplateService.CopyTemplate(destinationPath, parameters, GetCopyPerformerFactory(configuration), optionalRepoFolders.ToArray(), prepareOrigin);

        // This is the module's namespace prefix, so in template-origin mode the path below uses
        // "__AppName__".
        var appName = parameters["AppName"];

        // With local libraries the CDN list is not needed, so the file is removed if the template
        // produced it.
        if (configuration.SolutionExportSettings.ExportWebAngularClient && !configuration.SolutionExportSettings.UseCdnForJsLibraries)
        {
            var libraryCdnListJsonPath = Path.Combine(destinationPath, $"Sources\\{appName}.Web.Angular\\libraryCdnList.json");
            if (File.Exists(libraryCdnListJsonPath))
            {
                File.Delete(libraryCdnListJsonPath);
            }
        }
    }

    /// <summary>
    /// The Azure package is excluded unless Azure modules are exported; every other framework
    /// package is copied.
    /// </summary>
    private void CopyPackages(ExportConfiguration configuration, string destinationPath)
    {
        var excludedPackages = new List<string>();

        if (!configuration.SolutionExportSettings.ExportAzureModules)
            excludedPackages.Add("BusinessFramework.WebAPI.Common.Azure");

        SolutionExportTemplateService.CopyPackages(destinationPath, excludedPackages);
    }

    /// <summary>
    /// Registers a performer for the Web API server project file, built from the configuration, so
    /// that file is handled during the template copy.
    /// </summary>
    private static ICopyPerformerFactory GetCopyPerformerFactory(ExportConfiguration configuration)
    {
        var copyPerformerFactory = new CopyPerformerFactory();
        copyPerformerFactory.AddPerformer(new WebApiServerCsprojCopyPerformer(configuration));

        return copyPerformerFactory;
    }

    /// <summary>
    /// Generates client business objects and custom types. Only non-private entities are included,
    /// and system entities go into a "System" subfolder under both the code-behind and main
    /// folders.
    /// </summary>
    private static void ExportClientContracts(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        solution.ApplyData(new CSharpMetadataKeysExport(context.GetMetadataKeys(false)));
        foreach (var entity in context.GetEntities(false))
        {
            checkCancellation();
            var folderName = entity.Data.IsSystem ? "System" : string.Empty;

            var businessEntity = new BusinessEntityExport(entity);

            solution.ApplyData(businessEntity.ToCodeBehind(), @"BusinessObjects\CodeBehind", folderName);
            solution.ApplyData(businessEntity, @"BusinessObjects", folderName);
        }

        foreach (var type in context.Module.CustomTypes)
        {
            var export = new WinClientCustomTypeExport(type);
            solution.ApplyData(export.ToCodeBehind(), @"Types\CodeBehind");
            solution.ApplyData(export, @"Types");
        }

        checkCancellation();
    }

    /// <summary>
    /// Collects strings for the client contracts: data objects with the shared common resources,
    /// plus queries and external-source objects, all non-private.
    /// </summary>
    private static void InitClientContractsResources(IExportContext context, ResourcesContainer resources)
    {
        foreach (var item in context.GetDataObjects(false))
        {
            resources.AddResources(item.Data, context.CommonResources);
        }

        foreach (var item in context.GetDataQueries(false))
        {
            resources.AddResources(item.Data);
        }

        foreach (var item in context.GetExternalSourceDataObjects(false))
        {
            resources.AddResources(item.Data);
        }
    }

    /// <summary>
    /// Generates default icons for data objects without a custom image, legacy wizard views with
    /// their presenters and pages, client action services, client contexts, and the reporting
    /// controller. Each reporting-support object also gets an object controller and a list
    /// controller.
    /// </summary>
    private void ExportClient(IExportContainer container, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        checkCancellation();
        foreach (var item in context.GetDataObjects(false))
        {
            checkCancellation();
            var data = item.Data;
            // Icons
            var res = data.ImageLink;
            if (res.IsDefault)
            {
                // Placeholder images are created only when the object's image link is the default
                // one.
                foreach (var image in DefaultImageCreator.CreateEmptyImages(data))
                {
                    container.ApplyData(image);
                }
            }
        }

        checkCancellation();
        // Converts the wizards to legacy Windows-client exports using the GUI generator.
        var classWizards = WizardLegacyHelper.GetWizardExports(context.ExportWizards, context.Module.DataObjects, GUIGenerator);
        foreach (var wizard in classWizards)
        {
            container.Apply(wizard);
            container.Apply(wizard.Presenter);
            container.ApplyData(wizard.Presenter.ToCodeBehind(), wizard.ExportImportConfiguration.Path, wizard.ExportImportConfiguration.ExtraPath);

            var model = wizard.OriginWizard.Model;

            foreach (var group in wizard.Groups)
            {
                foreach (var page in group.Pages)
                {
                    // Read-only pages are skipped, so they get neither a view nor a designer.
                    if (page.IsReadOnlyPage)
                        continue;

                    container.Apply(page);
                    container.Apply(page.GetDesigner(model));

                    foreach (var control in page.GetDesigner(model).Controls)
                    {
                    }
                }
            }
        }

        checkCancellation();
        foreach (var service in context.ClientActionServices)
        {
            container.ApplyData(service, @"ActionServices\Client");
            container.ApplyData(service.ToCodeBehind(), @"ActionServices\Client\CodeBehind");
        }

        foreach (var context1 in context.ClientContexts)
        {
            container.ApplyData(context1, @"Contexts\Client");
        }

        // The reporting controller goes into "Reporting", and its per-object controllers into
        // "Reporting\Controllers\Object".
        const string systemFolderName = "Reporting";

        var reportingController = new ReportingControllerExport(context.Module);
        container.ApplyData(reportingController, systemFolderName);

        var controllersFolderName = $"{systemFolderName}\\Controllers\\Object";

        foreach (var entity in reportingController.ReportSupportObjects)
        {
            container.ApplyData(new DataObjectControllerExport(entity), controllersFolderName);
            container.ApplyData(new DataObjectListControllerExport(entity), controllersFolderName);
        }
    }

    /// <summary>
    /// Client action service strings are added; the Angular initializer reuses this method as well.
    /// </summary>
    private static void InitClientResources(IExportContext context, ResourcesContainer resources)
    {
        foreach (var item in context.ClientActionServices)
        {
            resources.AddResources(item.Data);
        }
    }

    /// <summary>
    /// Generates the client-side proxies for server features: collection managers per non-private
    /// entity, public server action services, server global contexts, and the OData client. It also
    /// generates the dependency-injection registrations for managers and services.
    /// </summary>
    private static void ExportClientServerServices(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        foreach (var entity in context.GetEntities(false))
        {
            checkCancellation();

            var obj = entity.Data;
            var folderName = obj.IsSystem ? "System" : string.Empty;

            var result = new CollectionManagerExport(obj);

            solution.ApplyData(result.ToCodeBehind(), @"DomainModel\CodeBehind", folderName);
            solution.ApplyData(result, @"DomainModel", folderName);
        }

        foreach (var service in context.ServerActionServicesPublic)
        {
            solution.ApplyData(
                new ClientSideServerActionImplementationServiceExport(service), @"ActionServices\Server");
            solution.ApplyData(service.ToCodeBehind(), @"ActionServices\Server\CodeBehind");
        }

        foreach (var context1 in context.GetServerContexts(false))
        {
            solution.ApplyData(
                new ClientSideServerGlobalContextExport(context1), @"Contexts\Server");
        }

        // Materialized once, because the same entity list feeds both the OData client and the
        // collection manager registration.
        var entities = context.GetEntities(false).ToList();

        solution.ApplyData(
            new DomainODataClientExport(entities));
        solution.ApplyData(
            new DependencyInjectionCollectionManagersExport(entities));
        solution.ApplyData(
            new DependencyInjectionClientSideServerServicesExport(context.ServerActionServicesPublic.Select(s => s.Data).ToArray()));

        checkCancellation();
    }

    /// <summary>
    /// Uses every server action service, not just the public ones that ExportClientServerServices
    /// generates proxies for.
    /// </summary>
    private static void InitClientServerServicesResources(IExportContext context, ResourcesContainer resources)
    {
        foreach (var item in context.ServerActionServices)
        {
            resources.AddResources(item.Data);
        }
    }

    /// <summary>
    /// Generates interfaces only: collection managers, client and server action services, and
    /// contexts. The true argument marks client action service interfaces, and server global
    /// contexts also get a DTO.
    /// </summary>
    private static void ExportClientServicesContracts(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        foreach (var entity in context.GetEntities(false))
        {
            checkCancellation();

            var obj = entity.Data;
            var folderName = obj.IsSystem ? "System" : string.Empty;

            var result = new CollectionManagerInterfaceExport(obj);

            solution.ApplyData(result, @"DomainModel", folderName);
        }

        foreach (var service in context.ClientActionServices)
        {
            solution.ApplyData(new ActionImplementationServiceInterfaceExport(service, true), @"ActionServices");
        }

        foreach (var service in context.ServerActionServices)
        {
            solution.ApplyData(new ActionImplementationServiceInterfaceExport(service), @"ActionServices");
        }

        foreach (var context1 in context.GetServerContexts(false))
        {
            solution.ApplyData(context1.ToInterface(), @"Contexts");
            solution.ApplyData(new ServerGlobalContextDtoExport(context1), @"Contexts");
        }

        foreach (var context1 in context.ClientContexts)
        {
            solution.ApplyData(context1.ToInterface(), @"Contexts");
        }

        checkCancellation();
    }

    /// <summary>
    /// Generates the wizard list, each wizard's initialization code, parameter classes for wizards
    /// that have parameters, and a view model plus code-behind for every exported screen.
    /// </summary>
    private static void ExportCommon(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        solution.ApplyData(new DomainWizardsExport(context.ExportWizards), @"Wizards");
        foreach (var wizard in context.ExportWizards)
        {
            var initDslExport = new WinClientWizards.WizardInitializationExport(wizard, context.WinClientInputsConverter);

            solution.ApplyData(initDslExport, @"Wizards\Initialization");
            solution.ApplyData(initDslExport.ToCodeBehind(), @"Wizards\Initialization\CodeBehind");
        }

        foreach (var wizard in context.ExportWizards.Where(w => w.HasParameters))
        {
            solution.ApplyData(new WizardParametersExport(wizard), @"Wizards");
        }

        var wctx = new WinClientServiceWorkActionExportContext(context);

        // Flattens groups into one entry per screen; only the screen is used below.
        foreach (var screenGroup in context.ExportScreenGroups.SelectMany(g => g.Screens, (g, s) => new { Group = g.Group, Screen = s }))
        {
            var codeBehindExport = new CodeBehindScreenViewModelExport(screenGroup.Screen, wctx);
            solution.ApplyData(codeBehindExport, @"Screens\CodeBehind");
            solution.ApplyData(new ScreenViewModelExport(codeBehindExport), @"Screens");
        }

        checkCancellation();
    }

    /// <summary>
    /// Screen strings are added with the shared common resources, and group strings without them.
    /// </summary>
    private static void InitCommonResources(IExportContext context, ResourcesContainer resources)
    {
        foreach (var screen in context.ExportScreens)
        {
            resources.AddResources(screen, context.CommonResources);
        }

        foreach (var group in context.ExportScreenGroups)
        {
            resources.AddResources(group.Group);
        }
    }

    /// <summary>
    /// Generates dependency-injection registrations for screens, wizards, client contexts and
    /// client services, then the splash image, the application icon and the image pack as
    /// resources.
    /// </summary>
    private void ExportConsole(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        solution.ApplyData(new DependencyInjectionScreensExport(context.ExportScreens));
        solution.ApplyData(new DependencyInjectionWizardsExport(context.ExportWizards));
        solution.ApplyData(new DependencyInjectionClientGlobalContextsExport(context.ClientContexts));

        solution.ApplyData(
            new DependencyInjectionClientServicesExport(context.ClientActionServices.Select(s => s.Data).ToArray()));
            
        var image = context.Module.SplashBackgroundRes;
        // The delegate runs only when the module has no usable splash image; it draws a default
        // splash from the application name, description and color.
        var imageData = context.GetResource(
            image,
            () => DefaultImageCreator.CreateDefaultSplashByteArray(context.Module.ApplicationName, context.Module.Description, context.Module.ModuleColor));

        solution.ApplyData(ImagePngResourceFile.CreateImageResource(imageData, "SplashBackground", ImageFormat.Native));

        // The icon is skipped in template-origin mode. A null from the fallback means no icon is
        // written.
        if (!context.Configuration.Options.Maintenance.PrepareTemplateOrigin)
        {
            var iconData = context.GetResource(
                context.Module.ApplicationIconRes,
                () => null!);
            if (iconData != null)
            {
                var generated = IconResourceFile.CreateIcon(iconData, "app", null, true);
                solution.Apply(generated);
            }
        }

        // Image-pack entries that resolve to no data are skipped.
        foreach (var imageRes in context.GetImagePackResources())
        {
            var imageObjData = context.GetResource(
                imageRes,
                () => null!);
            if (imageObjData != null)
            {
                solution.ApplyData(ImagePngResourceFile.CreateImageResource(imageObjData, imageRes.GetFileName(), ImageFormat.Native));
            }
        }
    }

    /// <summary>
    /// Key classes are generated for multi-key entities, private ones included. Enums, the OData
    /// model and public permissions use only non-private entities.
    /// </summary>
    private static void ExportContracts(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        foreach (var entity in context.GetEntities(true).Where(e => e.HasMultiKey))
        {
            solution.ApplyData(new ObjectKeyExport(entity.Data, solution.TypesManager), @"DataObjects");
        }

        foreach (var item in context.Module.Enums)
        {
            solution.ApplyData(new EnumTypeExport(item), @"Enums");
        }

        var entities = context.GetEntities(false).ToArray();
        solution.ApplyData(new XmlEdmModelExport(entities), @"OData");
        solution.ApplyData(new PublicDomainPermissionsExport(context.Security));
    }

    /// <summary>
    /// Generates an enum with one member per entity name, private entities included.
    /// </summary>
    private static void ExportDomainObjectType(IExportContainer solution, IExportContext context)
    {
        solution.ApplyData(new DomainObjectEnumExport(context.GetEntities(true).Select(o => o.Name).ToArray()));
    }

    /// <summary>
    /// Routes every Angular file name through the shared name handler, so the file names and the
    /// service list entries agree.
    /// </summary>
    private static string? HandleFileName(string name)
    {
        return WebClientNameHandler.Instance.FileName(name);
    }

    /// <summary>
    /// Generates the Angular client: package files, metadata, the icon, action services, screens,
    /// wizards, validation, contexts, enums and image assets. Each generated service is recorded in
    /// existsServices, which feeds the domain module written last.
    /// </summary>
    private static void ExportWebAngular(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        List<string> includedScripts = new();

        // The handler records the path of every .js or .ts file applied to this project;
        // ExportProject clears it when the project is done.
        solution.RegisterHandler((string path, IExportImportConfiguration _) =>
        {
            switch (Path.GetExtension(path))
            {
                case ".js":
                case ".ts":
                    includedScripts.Add(path);
                    break;
            }
        });

        // The electron package file is generated only for the Linux hybrid client, and the cordova
        // package file only for the Android one.
        var linuxScriptsGenerated = context.Configuration.SolutionExportSettings.ExportLinuxHybridClient;
        var androidScriptsGenerated = context.Configuration.SolutionExportSettings.ExportAndroidHybridClient;

        solution.ApplyData(new ImportExternalLibrariesExport(context.Configuration.SolutionExportSettings.UseCdnForJsLibraries), @"src\app");

        solution.ApplyData(new MainPackageJsonExport(androidScriptsGenerated, linuxScriptsGenerated, context.Configuration.SolutionExportSettings.UseCdnForJsLibraries));

        if (linuxScriptsGenerated)
        {
            solution.ApplyData(new PackageJsonElectronExport(context.Configuration.SolutionExportSettings.UseCdnForJsLibraries), @"electron");
        }

        if (androidScriptsGenerated)
        {
            solution.ApplyData(new PackageJsonCordovaExport(context.Configuration.SolutionExportSettings.UseCdnForJsLibraries), @"cordova");
        }
        solution.ApplyData(new JsMetadataKeysExport(context.GetMetadataKeys(false)), @"src\app\services");

        solution.ApplyData(new AuditEntitiesTsExport(context.Module), @"src\app\services");

        // As in the console project, the icon is skipped in template-origin mode; here it becomes
        // the favicon under "src".
        if (!context.Configuration.Options.Maintenance.PrepareTemplateOrigin)
        {
            var iconData = context.GetResource(
                context.Module.ApplicationIconRes,
                () => null!);
            if (iconData != null)
            {
                var generated = IconResourceFile.CreateIcon(iconData, "favicon", @"src", false);
                solution.Apply(generated);
            }
        }

        var wctx = new WebAngularServiceWorkActionExportContext(context);

        // Each entry is (folder, file name, class name); AddToServiceListIfNeed fills the list and
        // DomainServiceExport consumes it.
        var existsServices = new List<(string, string, string)>();
        foreach (var service in context.ClientActionServices)
        {
            var serviceName = wctx.CreateClientActionServiceName(service.Name);
            var angularService = new AngularActions.ClientActionImplementationServiceExport(
                HandleFileName(serviceName), service.Data, service.Implementations);
            var codeBehind = new JsCodeBehindExport<AngularActions.ClientActionImplementationServiceExport>(angularService);
            solution.ApplyData(codeBehind, @"src\app\domain\clientActionServices\codeBehind");
            solution.ApplyData(angularService, @"src\app\domain\clientActionServices");

            AddToServiceListIfNeed(existsServices, "clientActionServices", serviceName);
        }

        foreach (var service in context.ServerActionServicesPublic)
        {
            var serviceName = wctx.CreateServerActionServiceName(service.Name);
            var angularService = new AngularActions.ServerActionImplementationServiceExport(
                HandleFileName(serviceName), service.Data, service.Implementations);
            var codeBehind = new JsCodeBehindExport<AngularActions.ServerActionImplementationServiceExport>(angularService);
            solution.ApplyData(codeBehind, @"src\app\domain\serverActionServices\codeBehind");
            solution.ApplyData(angularService, @"src\app\domain\serverActionServices");
            AddToServiceListIfNeed(existsServices, "serverActionServices", serviceName);
        }

        solution.ApplyData(new ScreenTestsMetadataExport(context.ExportScreens), @"e2e");

        foreach (var screenGroup in context.ExportScreenGroups.SelectMany(g => g.Screens, (g, s) => new { Group = g.Group, Screen = s }))
        {
            var serviceName = wctx.CreateScreenServiceName(screenGroup.Screen.Name);
            var screenService = new ScreenServiceExport(screenGroup.Screen, wctx, solution.TypesManager.Manager, HandleFileName(serviceName));
            solution.ApplyData(screenService, @"src\app\domain\screens");
            var codeBehind = new JsCodeBehindExport<ScreenServiceExport>(screenService);
            solution.ApplyData(codeBehind, @"src\app\domain\screens\codeBehind");
            var screenWebTemplate = new ScreenWebTemplateExport(screenGroup.Screen);
            solution.ApplyData(screenWebTemplate, @"src\assets\ui\screens");

            AddToServiceListIfNeed(existsServices, "screens", serviceName);
        }

        var wictx = new WebAngularWizardExportContext(context, solution.TypesManager.Manager);

        // Data-object wizards are processed before data-query wizards, so their entries come first
        // in the domain module list.
        WizardServices<DataObject>(solution, context, wictx, existsServices);
        WizardServices<DataQuery>(solution, context, wictx, existsServices);

        var vctx = new WebAngularValidationExportContext(context);

        ValidationServices(solution, context, vctx, existsServices);

        foreach (var globalContext in context.ClientContexts)
        {
            // Client contexts use the camel-cased code name, while server contexts below use the
            // raw data name.
            var contextName = NameNormalization.ToCamelCase(globalContext.Data.CodeName);
            var clientGlobalContext = new AngularContexts.ClientGlobalContextExport(globalContext.Data, HandleFileName(contextName));
            solution.ApplyData(new JsCodeBehindExport<AngularContexts.ClientGlobalContextExport>(clientGlobalContext), @"src\app\domain\contexts\codeBehind");
            solution.ApplyData(clientGlobalContext, @"src\app\domain\contexts");
            AddToServiceListIfNeed(existsServices, "contexts", contextName);
        }

        foreach (var globalContext in context.GetServerContexts(false))
        {
            var contextName = globalContext.Data.Name;
            var clientSideServerGlobalContext = new AngularContexts.ClientSideServerGlobalContextExport(globalContext, HandleFileName(contextName));
            solution.ApplyData(new JsCodeBehindExport<AngularContexts.ClientSideServerGlobalContextExport>(clientSideServerGlobalContext), @"src\app\domain\globalcontexts\codeBehind");
            solution.ApplyData(clientSideServerGlobalContext, @"src\app\domain\globalcontexts");
            AddToServiceListIfNeed(existsServices, "globalcontexts", contextName);
        }

        // Each enum gets its own file, then a single enums service lists all exported enum names.
        var exportedEnums = new List<string>();
        foreach (var enumType in context.Module.Enums)
        {
            var enumName = NameNormalization.ToCamelCase(enumType.CodeName);
            solution.ApplyData( new AngularTypes.EnumTypeExport(enumType, HandleFileName(enumName)), @"src\app\domain\enums");
            exportedEnums.Add(enumName);
            AddToServiceListIfNeed(existsServices, "enums", enumName);
        }

        solution.ApplyData(new AngularTypes.EnumsServiceExport(exportedEnums, HandleFileName("enumsService")), @"src\app\domain\enums");
        AddToServiceListIfNeed(existsServices, "enums", "enumsService");

        var existsIconSvg = new List<string>();
        foreach (var image in context.GetImagePackResources())
        {
            var data = context.GetResource(
                image,
                () => null!);
            if (data != null)
            {
                // SVG images keep their vector form, and their names are collected for the icon
                // stylesheet; other formats are written as native image files.
                if (image.GetFileExtension().ToLowerInvariant() == ".svg")
                {
                    solution.ApplyData(ImageSvgResourceFile.Create(data, image.GetFileName()), @"src\assets\img\icons");
                    existsIconSvg.Add(image.GetFileName());
                }
                else
                {
                    solution.ApplyData(ImagePngResourceFile.CreateImageResource(data, image.GetFileName(), ImageFormat.Native), @"src\assets\img\icons");
                }
            }
        }

        solution.ApplyData(new IconsScssMetadataExport(existsIconSvg), @"src\app\css");

        // Written last because it needs the complete list of generated services.
        solution.ApplyData(new DomainServiceExport(existsServices, "domain.module", "app.domain"), @"src\app\domain");
    }

    /// <summary>
    /// For each wizard whose model is T, generates the wizard service, its initialization service,
    /// a business object factory, and the form template. All three services are added to the domain
    /// module list.
    /// </summary>
    private static void WizardServices<T>(IExportContainer solution, IExportContext context, WebAngularWizardExportContext wizardContext,
        List<(string, string, string)> existsServices) where T : IDomainObject
    {
        const string folderPath = @"src\app\domain\wizards";
        foreach (var wizard in context.ExportWizards.Where(w => w.Model is T))
        {
            var serviceName = wizardContext.CreateWizardServiceName(wizard);
            var service = WizardServiceExport.Create(wizard, wizardContext, HandleFileName(serviceName));
            solution.ApplyData(service, folderPath);
            solution.ApplyData(new JsCodeBehindExport<WizardServiceExport>(service), $"{folderPath}\\codeBehind");

            var initServiceName = wizardContext.CreateWizardInitializationServiceName(wizard);
            var initService = new AngularWizards.WizardInitializationExport(wizard, context.WebAngularClientInputsConverter, HandleFileName(initServiceName));
            var codeBehind = initService.GetCodeBehindFileName();
            solution.ApplyData(new JsCodeBehindExport<AngularWizards.WizardInitializationExport>(initService), $"{folderPath}\\initialization\\codeBehind");
            solution.ApplyData(initService, $"{folderPath}\\initialization");

            var objectFactoryName = wizardContext.CreateBusinessObjectFactoryName(wizard);
            // The cast cannot fail, because the filter above keeps only wizards whose model is T.
            var objectFactoryService = new BusinessEntityInitializationExport<T>((T)wizard.Model, HandleFileName(objectFactoryName));
            solution.ApplyData(objectFactoryService, @"src\app\domain/wizards/objectFactories");
            solution.ApplyData(new JsCodeBehindExport<BusinessEntityInitializationExport<T>>(objectFactoryService), @"src\app\domain/wizards/objectFactories/codeBehind");

            var templateExport = new WizardWebTemplateExport(wizard, wizardContext);

            solution.ApplyData(templateExport, @"src\assets\ui\forms");

            AddToServiceListIfNeed(existsServices, "wizards/objectFactories", objectFactoryName);
            AddToServiceListIfNeed(existsServices, "wizards", serviceName);
            AddToServiceListIfNeed(existsServices, "wizards/initialization", initServiceName!);
        }
    }

    private static void ValidationServices(IExportContainer solution, IExportContext context, WebAngularValidationExportContext validationContext,
        List<(string, string, string)> existsServices)
    {
        // Only wizards whose model is a data source get a validation service, one per such model.
        foreach (var item in context.ExportWizards.Where(w => w.Model is IDataSource).Select(w => (IDataSource)w.Model))
        {
            var serviceName = WebAngularValidationExportContext.CreateValidationServiceName(item);
            solution.ApplyData(ValidationServiceExport.Create(item, solution.TypesManager, validationContext, HandleFileName(serviceName)), @"src\app\domain\validation");

            AddToServiceListIfNeed(existsServices, "validation", serviceName);
        }
    }

    /// <summary>
    /// A name is added only when no existing entry's second item equals it, ignoring case. The
    /// stored file and class names both come from the web client name handler.
    /// </summary>
    private static void AddToServiceListIfNeed(List<(string, string, string)> generatedServices, string path, string serviceName)
    {
        if (!generatedServices.Any(s => s.Item2.ToUpper().Equals(serviceName.ToUpper())))
        {
            generatedServices.Add((path, HandleFileName(serviceName)!,
                WebClientNameHandler.Instance.ClassName(serviceName)!));
        }
    }

    /// <summary>
    /// Angular resources become string files under src\assets\strings, with the default culture
    /// passed along.
    /// </summary>
    private void ExportWebAngularResources(IExportContainer container, IEnumerable<Resource> resources, string defaultCulture)
    {
        container.ApplyData(new StringResourceExport(resources, defaultCulture), @"src\assets\strings");
    }

    /// <summary>
    /// Generates an API controller per non-private entity and an OData controller when the entity
    /// is readable publicly. It also generates GUI settings controllers for the main menu, screens
    /// and wizards, controllers for public server actions and server contexts, and a check
    /// controller.
    /// </summary>
    private void ExportWebApiControllers(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        foreach (var entity in context.GetEntities(false))
        {
            checkCancellation();
            var folderName = entity.IsSystem ? "System" : string.Empty;
            solution.ApplyData(new EntityControllerExport(entity), @"Api", folderName);
            // ReSharper disable once PossibleNullReferenceException
            if (entity.IsPrivate(SecurityPermission.Read) == false)
            {
                solution.ApplyData(new EntityODataControllerExport(entity), "OData", folderName);
            }
        }

        // Screen and menu actions are resolved against this project's resource container.
        var actionExportContext = new GuiWorkActionExportContext(context, resources);

        solution.ApplyData(GuiMainMenuSettingsControllerExport.Create(context.MainToolbar, context.ExportScreenGroups, actionExportContext), "GuiSettings");
        foreach (var screen in context.ExportScreens)
        {
            solution.ApplyData(GuiScreenSettingsControllerExport.Create(screen, actionExportContext, context.FormatsService), "GuiSettings\\Screens");
        }

        var wctx = new WinClientWizardExportContext(context, solution.TypesManager.Manager);
        var vctx = new WinClientValidationExportContext(context);
        foreach (var wizard in context.ExportWizards)
        {
            solution.ApplyData(new GuiWizardSettingsControllerExport(wizard, context, wctx, vctx), "GuiSettings\\Wizards");
        }

        foreach (var service in context.ServerActionServices.Where(s => s.IsPrivate == false))
        {
            solution.ApplyData(new ServerActionImplementationServiceControllerExport(service), "Actions");
        }

        foreach (var globalContext in context.GetServerContexts(false))
        {
            solution.ApplyData(new ServerGlobalContextControllerExport(globalContext), "Contexts");
        }

        // The check controller is given the module's system version.
        solution.ApplyData(new CheckControllerExport(context.Module.SystemVersion));
    }

    /// <summary>
    /// Adds strings for screens, screen groups and wizards, plus validator messages for every plain
    /// property of every data object, private ones included.
    /// </summary>
    private static void InitWebApiControllersResources(IExportContext context, ResourcesContainer resources)
    {
        foreach (var item in context.ExportScreens)
        {
            resources.AddResources(item, context.CommonResources);
        }

        foreach (var group in context.ExportScreenGroups)
        {
            resources.AddResources(group.Group);
        }

        foreach (var item in context.ExportWizards)
        {
            resources.AddResources(item);
        }

        foreach (var item in context.GetDataObjects(true))
        {
            // Initializer
            foreach (var dataProperty in item.Data.GetPlainProperties())
            {
                resources.AddValidatorsResources(item.Data, dataProperty, context.CommonResources);
            }
        }
    }

    /// <summary>
    /// Generates every server action service with its code-behind and all server contexts, private
    /// ones included. It also writes the security and formats services, and a save-options resolver
    /// for each file-holding data object.
    /// </summary>
    private void ExportWebApi(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        foreach (var service in context.ServerActionServices)
        {
            solution.ApplyData(service, @"ActionServices");

            var serviceWebApi = new WebApiServerImplementationServiceExport(service);
            solution.ApplyData(serviceWebApi.ToCodeBehind(), @"ActionServices\CodeBehind");
        }

        foreach (var contextExport in context.GetServerContexts(true))
        {
            solution.ApplyData(contextExport, @"Contexts");
        }

        solution.ApplyData(new SecurityServiceExport(context.Security));
        solution.ApplyData(context.FormatsService);
        var fileStorageResolver = new FileStorageExportResolver(context.Module);
        // Materialized once, because the list is applied item by item and then passed whole to the
        // switcher.
        var fileStorageSaveOptionsResolvers = context.GetDataObjects(true)
            .Where(e => e.IsFileHolder)
            .Select(e => new FileStorageSaveOptionsResolverExport(fileStorageResolver, e))
            .ToList();

        foreach (var item in fileStorageSaveOptionsResolvers)
        {
            solution.ApplyData(item, @"File");
            solution.ApplyData(item.ToCodeBehind(), @"File\CodeBehind");
        }

        solution.ApplyData(new FileStorageSaveOptionsSwitcherExport(fileStorageSaveOptionsResolvers), @"File");
    }

    /// <summary>
    /// Adds the same validator messages as the controllers project, for every plain property of
    /// every data object, including private ones.
    /// </summary>
    private static void InitWebApiResources(IExportContext context, ResourcesContainer resources)
    {
        foreach (var item in context.GetDataObjects(true))
        {
            // Initializer
            foreach (var dataProperty in item.Data.GetPlainProperties())
            {
                resources.AddValidatorsResources(item.Data, dataProperty, context.CommonResources);
            }
        }
    }

    /// <summary>
    /// Generates SQL scripts, change-tracking maps, the SysFile link mapping, and repositories plus
    /// database mappings for data objects. It also generates query repositories and external-source
    /// repositories, with system items in "System" subfolders.
    /// </summary>
    private void ExportWebApiDataAccess(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        // Scripts are generated first, before any repository or mapping file.
        ExportWebApiDataAccess_DatabaseScripts(solution, context);

        foreach (var r in AuditMapsCodegen.Emit(context.Module))
        {
            solution.ApplyData(r, @"ChangeTracking");
        }

        // The mapping manager is chosen by the default connection's platform and is reused for
        // every entity below.
        var mappingManager = DatabaseMappingSwitcher.Get(context.Module.DefaultConnection.Settings.Platform);
        var fileEntity = context.Module.DataObjects.FirstOrDefault(o => o.IsSystem && o.Name == "SysFile");
        // A module without the SysFile system entity still exports; only the file link mapping is
        // skipped, with a trace note.
        if (fileEntity == null)
        {
            context.Trace?.WriteLine("SysFile system entity was not found. File link mapping export skipped.");
        }
        else
        {
            var fileLinkMappingExport = new FileLinkMappingExport(mappingManager, context.Module.DefaultConnection.Settings, fileEntity);
            solution.ApplyData(fileLinkMappingExport, @"Mapping", @"System");
        }

        foreach (var data in context.GetDataObjects(true))
        {
            checkCancellation();
            // Repository
            var repositoryExport = new DataObjectRepositoryExport(data);

            var folderName = data.IsSystem ? "System" : string.Empty;

            solution.ApplyData(repositoryExport.ToCodeBehind(), @"Repositories\CodeBehind", folderName);

            solution.ApplyData(repositoryExport, @"Repositories", folderName);

            // Database mapping
            var databasePropertyMapping = mappingManager.Convert(data.Data);
            solution.ApplyData(databasePropertyMapping.ToCodeBehind(), @"Mapping\CodeBehind", folderName);
            solution.ApplyData(databasePropertyMapping, @"Mapping", folderName);
        }

        // The entities context lists every data object, private ones included.
        solution.ApplyData(new ApiEntitiesContextExport(context.GetDataObjects(true).ToList()));

        foreach (var query in context.GetDataQueries(true))
        {
            checkCancellation();
            var repositoryExport = new DataQueryRepositoryExport(query);

            var folderName = query.IsSystem ? "System" : string.Empty;

            solution.ApplyData(repositoryExport.ToCodeBehind(), @"Repositories\CodeBehind", folderName);
            solution.ApplyData(repositoryExport, @"Repositories", folderName);
        }

        foreach (var data in context.GetExternalSourceDataObjects(true))
        {
            checkCancellation();
            // Repository
            var repositoryExport = new ExternalSourceDataObjectRepositoryExport(data);

            var folderName = data.IsSystem ? "System" : string.Empty;

            solution.ApplyData(repositoryExport.ToCodeBehind(), @"Repositories\CodeBehind", folderName);

            solution.ApplyData(repositoryExport, @"Repositories", folderName);
        }
    }

    /// <summary>
    /// Adds the same validator messages as the Web API project, for every plain property of every
    /// data object.
    /// </summary>
    private static void InitWebApiDataAccessResources(IExportContext context, ResourcesContainer resources)
    {
        foreach (var item in context.GetDataObjects(true))
        {
            // Initializer
            foreach (var dataProperty in item.Data.GetPlainProperties())
            {
                resources.AddValidatorsResources(item.Data, dataProperty, context.CommonResources);
            }
        }
    }

    /// <summary>
    /// Writes the domain initialization script and the seed-data script into a subfolder per SQL
    /// platform type, and the admin credentials script into the shared system folder.
    /// </summary>
    private void ExportWebApiDataAccess_DatabaseScripts(IExportContainer solution, IExportContext context)
    {
        var sqlFolderPath = @"Migrations\_Sql\Resources\_System";

        // For example, a platform type named Postgres yields
        // "Migrations\_Sql\Resources\_System\Postgres".
        var sqlDestinationFolderPath = $@"{sqlFolderPath}\{context.Configuration.SQLPlatform.Type}";

        var licensing = context.Module.DefaultConnection.Settings;

        // System objects and permissions are sorted by id and then by a second key, so the
        // script's row order does not depend on model order.
        var domainInitScriptExport = new DomainInitializationScriptExport(
            context.DomainVersion,
            context.GetSysObjects(includePrivate: true, recursive: true).OrderBy(o => o.ObjectId)
                .ThenBy(o => o.ParentId).ToList(),
            context.Security.Permissions.OrderBy(p => p.Id).ThenBy(p => p.ObjectId).ToList(),
            context.Module.AdminLogin, context.Module.AdminPassword, context.Module.GetAdminPasswordHash(),
            licensing);

        solution.ApplyData(domainInitScriptExport, sqlDestinationFolderPath);
        var updateAdminCredentialsExport = new UpdateAdminCredentialsScriptExport(
            context.Module.AdminLogin, context.Module.AdminPassword, context.Module.GetAdminPasswordHash(),
            licensing);
        solution.ApplyData(updateAdminCredentialsExport, sqlFolderPath);

        // Composes seed data for all data objects. Whether it runs depends on the SeedTestData
        // setting, and a pre-generated script may be supplied. The optional AI filler is passed as
        // is, progress messages go to both the progress service and the trace, and the
        // configuration's token allows cancellation.
        var testDataScript = TestDataSeedComposer.Compose(
            context.GetDataObjects(true).Select(entity => entity.Data).ToList(),
            new TestDataSqlGeneratorOptions
            {
                Enabled = context.Configuration.SolutionExportSettings.SeedTestData,
                Platform = context.Configuration.SQLPlatform.Type,
                ApplicationName = context.Module.Name,
                ApplicationDisplayName = context.Module.ApplicationName,
                ApplicationDescription = context.Module.Description,
                Culture = context.Configuration.SolutionSettings.DefaultCulture,
                PreGeneratedSql = context.Configuration.SolutionExportSettings.SeedTestDataScript
            },
            _testDataAiFiller,
            msg => { _progress.Update(msg); context.Trace?.WriteLine(msg); },
            context.Configuration.Token);
        solution.ApplyData(new SqlScriptExport("TestData.Apply", testDataScript), sqlDestinationFolderPath);
    }

    /// <summary>
    /// Only wizards over data objects get CRUD tests and test data providers, each with a
    /// code-behind.
    /// </summary>
    private void ExportWebApiTests(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        foreach (var wizard in context.ExportWizards.Where(w => w.Model is DataObject))
        {
            var crudTests = new CrudTestExport(wizard);
            solution.ApplyData(new CodeBehindExport<CrudTestExport>(crudTests), "APITests\\CRUDTests\\CodeBehind");
            solution.ApplyData(crudTests, "APITests\\CRUDTests");

            var testDataProvider = new TestDataProviderExport(wizard);
            solution.ApplyData(new CodeBehindExport<TestDataProviderExport>(testDataProvider), "APITests\\DataProviders\\CodeBehind");

            solution.ApplyData(testDataProvider, "APITests\\DataProviders");
        }
    }

    /// <summary>
    /// Generates contracts that include private items: metadata keys and objects, custom action and
    /// object action metadata, entity DTOs and repository interfaces, and custom types. It also
    /// generates server action and context interfaces, permissions, and notifiers.
    /// </summary>
    private static void ExportWebApiContracts(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        solution.ApplyData(new CSharpMetadataKeysExport(context.GetMetadataKeys(true)));
        solution.ApplyData(new CSharpMetadataObjectsExport(context.GetMetadataObjects(true)));

        // Flattens all server action services into one array of implementations, which feeds both
        // the custom action key metadata and the custom action metadata.
        var actions = context.ServerActionServices
            .SelectMany(s => s.Implementations).ToArray();

        solution.ApplyData(new CSharpMetadataCustomActionKeysExport(actions));
        solution.ApplyData(new CSharpMetadataCustomActionsExport(actions));

        var entities = context.GetEntities(true).ToList();
        solution.ApplyData(new CSharpMetadataObjectActionKeysExport(entities));
        solution.ApplyData(new CSharpMetadataObjectActionsExport(entities));

        foreach (var entity in context.GetEntities(true))
        {
            checkCancellation();
            var folderName = entity.IsSystem ? "System" : string.Empty;
            solution.ApplyData(entity, @"DataObjects", folderName);

            solution.ApplyData(new EntityRepositoryInterfaceExport(entity), @"Repositories", folderName);
        }

        solution.ApplyData(new ApiEntityManagerInterfaceExport(context.GetDataObjects(true).ToList()));

        foreach (var type in context.Module.CustomTypes)
        {
            var export = new CustomTypeExport(type);
            solution.ApplyData(export.ToCodeBehind(), @"Types\CodeBehind");
            solution.ApplyData(export, @"Types");
        }

        foreach (var service in context.ServerActionServices)
        {
            solution.ApplyData(
                new ActionImplementationServiceInterfaceExport(new WebApiServerImplementationServiceExport(service), true), @"ActionServices");
        }

        foreach (var context1 in context.GetServerContexts(true))
        {
            solution.ApplyData(context1.ToInterface(true), @"Contexts");
            solution.ApplyData(new ServerGlobalContextDtoExport(context1), @"Contexts");
        }

        solution.ApplyData(new DomainPermissionsExport(context.Security));

        var notifiers = context.Module.Notifiers;
        solution.ApplyData(new NotifiersExport(notifiers, context.Module.SystemEmailNotifier));
    }

    /// <summary>
    /// Writes the production and development appsettings files, generated MCP registry files,
    /// dependency-injection registrations for external-source repositories, and a language
    /// controller listing the supported cultures.
    /// </summary>
    private static void ExportWebApiServer(IExportContainer solution, IExportContext context, ResourcesContainer resources, Action checkCancellation)
    {
        var mainAppsettingsJson = context.Module.GetAppsettingsJson(false);
        solution.ApplyData(new AppsettingsConfigExport(@"appsettings", mainAppsettingsJson));

        var devAppsettingsJson = context.Module.GetAppsettingsJson(true);
        solution.ApplyData(new AppsettingsConfigExport(@"appsettings.Development", devAppsettingsJson));

        // Works on the module directly rather than on the export container, creating the
        // user-secrets settings only when they do not exist yet.
        AppOptionsExtensions.CreateIfNotExistsUserSecretsAppsettings(context.Module);

        foreach (var r in McpRegistryCodegen.Emit(context.Module))
        {
            solution.ApplyData(r, @"Mcp/Generated");
        }

        solution.ApplyData(
            new DependencyInjectionConfigExternalSourceRepositories(context.Module.GetTypesManager(),
                context.GetExternalSourceDataObjects(true).Select(o => o.Data).ToList()), "App_Start");

        solution.ApplyData(new LanguageControllerExport(context.SupportedCultures.Select(c => new Language(c)).ToArray()), "Controllers");
    }

    /// <summary>
    /// Runs only for the Android hybrid export. It writes a report under export-report and a README
    /// at the export root. The Android line is therefore always "yes", and because Export forces
    /// the Angular flag on for Android, the Cordova line is "yes" as well.
    /// </summary>
    private void WriteMobileExportArtifacts(string exportRoot, SolutionExportSettings settings, string appNamespacePrefix)
    {
        var androidHybrid = settings.ExportAndroidHybridClient;
        if (!androidHybrid)
        {
            return;
        }

        // The report folder is created inside the temporary generation tree, so the final copy
        // carries it to the export path.
        var reportDir = Path.Combine(exportRoot, "export-report");
        Directory.CreateDirectory(reportDir);
        var angular = settings.ExportWebAngularClient;
        var sb = new StringBuilder();
        sb.AppendLine("# Mobile export report");
        sb.AppendLine();
        sb.AppendLine("## Generated");
        sb.AppendLine();
        sb.AppendLine($"Mobile app Android: {(androidHybrid ? "yes" : "no")}");
        sb.AppendLine($"Angular Web client: {(angular ? "yes" : "no")}");
        sb.AppendLine($"Cordova/WebView shell: {(androidHybrid && angular ? "yes" : "no")}");
        sb.AppendLine("Backend/API required: yes");
        sb.AppendLine("Data stored locally: no");
        sb.AppendLine("Offline mode: no");
        sb.AppendLine("MAUI/native client: no");
        sb.AppendLine();
        sb.AppendLine($"- Application (namespace prefix): `{appNamespacePrefix}`");
        sb.AppendLine();
        sb.AppendLine("## Warnings");
        sb.AppendLine(
            "- Cordova loads `config.mobile.json` for the API URL; desktop web keeps `config.json` (for example `/be/`). Edit only `config.mobile.json` for a physical device (LAN IP) or non-default emulator URL.");
        sb.AppendLine("- Android emulator cannot reach PC backend through `localhost`; the export template uses `http://10.0.2.2:<port>` when the module API host is localhost.");
        sb.AppendLine("- For physical device use LAN IP or public HTTPS URL in `config.mobile.json`.");
        sb.AppendLine("- Backend/API must be reachable from the device or emulator.");
        sb.AppendLine("- Data is stored on the server, not on the device.");
        sb.AppendLine("- Offline mode is not included in v1.");
        sb.AppendLine();
        sb.AppendLine("## Errors");
        sb.AppendLine("(none recorded by the generator in this export.)");
        // Overwrites any earlier report at the same path.
        File.WriteAllText(Path.Combine(reportDir, "mobile-export-report.md"), sb.ToString());

        var readme = new StringBuilder();
        readme.AppendLine("# Mobile export (CodeCruiser)");
        readme.AppendLine();
        readme.AppendLine("See also: `export-report/mobile-export-report.md`.");
        readme.AppendLine();
        readme.AppendLine(
            "This mobile app is generated from the **Angular** web client and packaged into an **Android WebView** shell (Cordova).");
        readme.AppendLine();
        readme.AppendLine(
            "**There is no separate AngularJS mobile shell.** The same `ng build` / `build:web` browser bundle powers the desktop web client, mobile browser, and APK; Cordova only hosts that static output.");
        readme.AppendLine();
        readme.AppendLine("It requires **Backend/API** to be running and reachable over the network.");
        readme.AppendLine();
        readme.AppendLine("## Network / API URL");
        readme.AppendLine();
        readme.AppendLine(
            "**Desktop web** uses `Sources/{App}.Web.Angular/src/config.json` (for example `/be/` behind nginx or the dev proxy). **Do not change it for mobile.**");
        readme.AppendLine();
        readme.AppendLine(
            "**Cordova APK / WebView** loads `config.mobile.json` first (absolute URL to your WebApi). At export time, if the module API host is localhost, the template defaults to **`http://10.0.2.2:<port>/`** for the **Android emulator**.");
        readme.AppendLine();
        readme.AppendLine(
            "For a **physical phone**, edit **only** `src/config.mobile.json`: set `baseUrl` to `http://<your-pc-lan-ip>:<api-port>/` (same machine that runs WebApi). Rebuild the web bundle and run `npm run mobile:prepare` before `cordova build android`.");
        readme.AppendLine();
        readme.AppendLine(
            "To open the **same SPA in the phone browser** (not APK) against that API, add **`?mobileConfig=1`** to the URL so the client prefers `config.mobile.json`.");
        readme.AppendLine();
        readme.AppendLine("Data is stored on the **server database** behind Backend/API.");
        readme.AppendLine();
        readme.AppendLine("**No** offline or local SQLite mode is included in v1.");
        readme.AppendLine();
        readme.AppendLine("## Prerequisite npm steps (from `Sources/{YourApp}.Web.Angular`)");
        readme.AppendLine();
        readme.AppendLine("Use **Node.js 18+**, npm, **JDK**, **Android SDK**, and Cordova CLI (`npm install -g cordova`).");
        readme.AppendLine();
        readme.AppendLine("```bash");
        readme.AppendLine("npm ci");
        readme.AppendLine("npm run build:web");
        readme.AppendLine("npm run mobile:prepare");
        readme.AppendLine("```");
        readme.AppendLine();
        readme.AppendLine(
            "If `npm ci` fails because `package-lock.json` does not match `package.json`, run **`npm install`** once in the Angular folder to refresh the lockfile, then continue with `npm ci` on clean clones.");
        readme.AppendLine();
        readme.AppendLine("After `mobile:prepare`, `cordova/www/index.html` must exist (copied from the Angular `dist/browser` output).");
        readme.AppendLine();
        readme.AppendLine("## Cordova Android platform (one-time)");
        readme.AppendLine();
        readme.AppendLine("Run **`cordova platform add android` once** per clone when the Android platform is not yet added. If the platform already exists, skip this step (repeating `add` typically fails with a Cordova error).");
        readme.AppendLine();
        readme.AppendLine("From the Angular project folder:");
        readme.AppendLine();
        readme.AppendLine("```bash");
        readme.AppendLine("cd cordova");
        readme.AppendLine("cordova platform ls");
        readme.AppendLine("cordova platform add android");
        readme.AppendLine("cordova build android");
        readme.AppendLine("```");
        readme.AppendLine();
        readme.AppendLine(
            "Or use the convenience script once (same caveat if the platform is already present): `npm run mobile:platform:android`.");
        readme.AppendLine();
        readme.AppendLine("## Build APK from repo root scripts");
        readme.AppendLine();
        readme.AppendLine("After the platform exists:");
        readme.AppendLine();
        readme.AppendLine("```bash");
        readme.AppendLine("npm run mobile:build:android");
        readme.AppendLine("```");
        readme.AppendLine();
        readme.AppendLine("## Shell (ADR summary)");
        readme.AppendLine(
            "- **v1:** Cordova. **Future:** Capacitor may be evaluated in a separate decision.");

        // The README goes to the root of the generation tree, beside the solution.
        File.WriteAllText(Path.Combine(exportRoot, "README_MOBILE_EXPORT.md"), readme.ToString());
    }

    /// <summary>
    /// The properties file is placed relative to the solution container, at
    /// "..\Sources\.msbuild.cc", and is built from the configured SQL platform.
    /// </summary>
    private static void ExportMSBuild(IExportContainer solution, IExportContext context)
    {
        var path = Path.Combine(@"..", @"Sources", ".msbuild.cc");
        solution.ApplyData(new BuildDbProps(context.Configuration.SQLPlatform), path);
    }

    /// <summary>
    /// OpenAPI export is best-effort: errors go to the trace as message and stack trace, and the
    /// header is closed in every case.
    /// </summary>
    private void ExportOpenApi(IExportContext context)
    {
        try
        {
            Trace.WriteStartHeader("Export Swagger/OpenAPI definition");
            OpenApiExport.Export(context);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
            Trace.WriteLine(e.StackTrace);
        }
        finally
        {
            Trace.WriteEndHeader("Export Swagger/OpenAPI definition");
        }
    }

    /// <summary>
    /// Builds the placeholder values for the template copy. The URL keys differ in how they trim
    /// trailing slashes. The mobile base URL maps a loopback API host to the emulator address over
    /// http. Admin credentials are passed as the raw value, the salt, and a hex digest.
    /// </summary>
    private Dictionary<string, string> GetExportParameters(Module module, ExportConfiguration configuration)
    {
        var uriWebApi = new UriBuilder(module.DevelopmentApiHost) { Port = module.ApiPort };
        var uriWebBaseApi = new UriBuilder(uriWebApi.Scheme, uriWebApi.Host);

        var uriWebClient = new UriBuilder(module.DevelopmentWebClientHost) { Port = module.WebClientAngularPort };

        // Mobile WebView config.mobile.json: Android emulator cannot reach host via localhost.
        var apiHostForMobile = uriWebApi.Host;
        var apiHostForMobileLower = apiHostForMobile.ToLowerInvariant();
        var apiHostLoopback = apiHostForMobileLower == "localhost" || apiHostForMobileLower == "127.0.0.1";
        var mobileConfigHost = apiHostLoopback ? "10.0.2.2" : apiHostForMobile;
        var mobileScheme = apiHostLoopback ? "http" : uriWebApi.Scheme;
        var webApiMobileBaseUrl = $"{mobileScheme}://{mobileConfigHost}:{module.ApiPort}/";

        return new Dictionary<string, string>
        {
            { "ModuleName", module.Name },
            { "AppName", module.NamespacePrefix },
            { "AppPackageId", BuildAndroidApplicationId(module.NamespacePrefix) },
            { "SlnName", module.SolutionFileName },
            { "UserSecretsId", module.UserSecretsId },
            { "DomainVersion", module.DomainVersion.ToString() },
            { "AppTitle", module.ApplicationName },
            { "AppCompany", module.ApplicationCompany ?? "SolveLix" },
            { "AppCopyright", $"Copyright © {DateTime.Today.Year}" },
            { "DefaultDecimalSeparator", module.DefaultDecimalSeparator },
            { "SysDbConnectionName", module.DefaultConnection.Name },
            { "ApiDbConnectionName", module.DefaultConnection.Name },
            { "WebApiFullUrl", Regex.Replace(uriWebApi.ToString(), @"/$", string.Empty) ?? "" },
            { "WebApiMobileBaseUrl", Regex.Replace(webApiMobileBaseUrl, @"/$", string.Empty) + "/" },
            { "WebApiHost", Regex.Replace(uriWebBaseApi.ToString(), @"/$", string.Empty) ?? "" },
            { "ExternalPort", module.IngressPort.ToString("D") },
            { "WebApiPort", module.ApiPort.ToString("D") },
            { "WebClientAngularPort", module.WebClientAngularPort.ToString("D") },
            { "WebServerUrl", uriWebApi.ToString().TrimEnd(' ', '/') },
            { "WebClientUrl", uriWebClient.ToString().TrimEnd(' ', '/') },
            { "WinClientCulture", configuration.SolutionSettings.DefaultCulture },
            { "WinClientReportModuleGuid", module.ReportingModuleGuid.ToString("D").ToUpper() },
            { "ReportsOriginServerPath", module.ReportsOriginServerPath },

            { "UseEmailVerification", module.UseEmailVerification.ToString() },
            { "AllowRegistration", module.AllowRegistration.ToString() },
            { "AllowPasswordRestore", module.AllowPasswordRestore.ToString() },
            { "McpEnabled", module.McpAppsettingsEnabled.ToString() },
            { "McpEnableWriteTools", module.McpAppsettingsEnableWriteTools.ToString() },
            { "CSP_NONCE", "__CSP_NONCE__" },
            { "UseCDN", configuration.SolutionExportSettings.UseCdnForJsLibraries.ToString() },

            { "PasswordSalt", module.PasswordSalt },
            { "AdminLogin", module.AdminLogin },
            { "AdminPasswordRaw", module.AdminPassword },
            { "AdminPassword", HexProcessor.ToHex(PasswordDigest.Hash(module.AdminPassword), true) },

            { "DateTimeOffsetCompatibleType", DatabaseMappingSwitcher.Get(module.DefaultConnection.Settings.Platform).ResolveCompatibleType(typeof(DateTimeOffset)).ToString() }
        };
    }

    /// <summary>Namespace prefix → Android-safe <c>com.companyname.{app}.mobile</c> style id.</summary>
    private static string BuildAndroidApplicationId(string namespacePrefix)
    {
        // Blank input falls back to "app". Otherwise each dot-separated segment is lowercased and
        // stripped of characters outside a-z, 0-9 and underscore. For example, "My-App.Core" gives
        // segments "myapp" and "core", and so "com.companyname.myapp.core.mobile".
        var raw = string.IsNullOrWhiteSpace(namespacePrefix) ? "app" : namespacePrefix.Trim();
        var segments = raw.ToLowerInvariant().Split(['.'], StringSplitOptions.RemoveEmptyEntries);
        var parts = new List<string>(segments.Length);
        foreach (var segment in segments)
        {
            // Segments that become empty after stripping are dropped, so an input such as "..." or
            // "-.-" ends up as "app".
            var token = Regex.Replace(segment.Trim(), @"[^a-z0-9_]", string.Empty);
            if (token.Length > 0)
            {
                parts.Add(token);
            }
        }

        var pkg = parts.Count > 0 ? string.Join(".", parts) : "app";
        return $"com.companyname.{pkg}.mobile";
    }
}
