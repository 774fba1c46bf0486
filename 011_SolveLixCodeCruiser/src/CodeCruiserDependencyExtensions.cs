/*
 * Registers the application's services: configuration from appsettings.json, the MCP host and tool
 * pipeline, the authoring and review services, export module management, and the AI chat. Several
 * concrete singletons are exposed under more than one interface through forwarding factories, so
 * each of those interfaces resolves to the same instance. The TryAdd calls leave earlier
 * registrations in place, which lets the designer's solution services win over the headless ones.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.AiChat;
using SolveLix.CodeCruiser.Export;
using SolveLix.CodeCruiser.Mcp;
using SolveLix.CodeCruiser.Mcp.Authoring;
using SolveLix.CodeCruiser.Mcp.Headless;
using SolveLix.CodeCruiser.Mcp.Tools;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.ViewModels.Services;

namespace SolveLix.CodeCruiser;

/// <summary>
/// The application's own registrations; AddDependencies calls this after every module.
/// </summary>
internal static class CodeCruiserDependencyExtensions
{
    public static void AddCodeCruiserDependencies(this IServiceCollection services)
    {
        // appsettings.json ships beside the executable.
        var configuration = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json", optional: true)
            .Build();
        // The configuration is built once, at registration time, and the Mcp and Ai sections below
        // are read from this same object.
        services.AddSingleton<IConfiguration>(configuration);
        services.AddLogging();

        // TryAdd keeps any McpStartupContext registered earlier; its IsConsoleRun later decides
        // which review service is used.
        services.TryAddSingleton(new McpStartupContext());
        // Bound once, now; a missing Mcp section gives default McpOptions.
        services.AddSingleton(configuration.GetSection("Mcp").Get<McpOptions>() ?? new McpOptions());
        services.AddSingleton<McpRuntimeStatus>();
        // Both interfaces forward to the one McpRuntimeStatus singleton instead of creating
        // separate instances.
        services.AddSingleton<IMcpRuntimeStatus>(sp => sp.GetRequiredService<McpRuntimeStatus>());
        services.AddSingleton<IMcpConnectionDetailsProvider>(sp => sp.GetRequiredService<McpRuntimeStatus>());
        services.AddSingleton<IProjectMutationGate, ProjectMutationGate>();
        services.AddSingleton<CodeCruiserMcpToolRegistry>();
        services.AddSingleton<McpToolExecutor>();
        services.AddSingleton<CodeCruiserMcpJsonRpcHandler>();
        services.AddSingleton<CodeCruiserMcpHost>();
        services.AddSingleton<IMcpHostStarter>(sp => sp.GetRequiredService<CodeCruiserMcpHost>());

        // The authoring service works on the project open in Desktop; without the designer's
        // solution service (console run) it works on projects it loads itself.
        services.TryAddSingleton<IViewModelSolutionServiceContext, HeadlessViewModelSolutionService>();
        // ISolutionService resolves to whichever IViewModelSolutionServiceContext won
        // registration, headless or the designer's.
        services.TryAddSingleton<ISolutionService>(sp => sp.GetRequiredService<IViewModelSolutionServiceContext>());
        services.TryAddSingleton<ITreeItemViewModelResolver, HeadlessTreeItemViewModelResolver>();
        services.AddSingleton<McpPendingMutationSession>();
        // A console run gets the null review service; otherwise ActivatorUtilities builds
        // McpMutationReviewService from the container's services.
        services.AddSingleton<IMcpMutationReviewService>(sp => sp.GetRequiredService<McpStartupContext>().IsConsoleRun
            ? new NullMcpMutationReviewService()
            : ActivatorUtilities.CreateInstance<McpMutationReviewService>(sp));
        services.AddSingleton<CodeCruiserAuthoringService>();
        services.AddSingleton<IMcpPendingMutationFinalizer>(sp => sp.GetRequiredService<CodeCruiserAuthoringService>());
        // The Lazy defers resolving the authoring service until Value is first read, which is how
        // AiChatMutationCoordinator takes the finalizer.
        services.AddSingleton(sp => new Lazy<IMcpPendingMutationFinalizer>(sp.GetRequiredService<IMcpPendingMutationFinalizer>));
        // Each group is added under IMcpToolGroup, so a consumer resolving all groups receives all
        // nine, in this order.
        services.AddSingleton<IMcpToolGroup, ProjectTools>();
        services.AddSingleton<IMcpToolGroup, QueryTools>();
        services.AddSingleton<IMcpToolGroup, ActionTools>();
        services.AddSingleton<IMcpToolGroup, PermissionTools>();
        services.AddSingleton<IMcpToolGroup, ScreenTools>();
        services.AddSingleton<IMcpToolGroup, ArtifactTools>();
        services.AddSingleton<IMcpToolGroup, EntityTools>();
        services.AddSingleton<IMcpToolGroup, TypeTools>();
        services.AddSingleton<IMcpToolGroup, WizardTools>();

        // The export modules that Configure accepted are registered under IExportModule.
        services.AddSingleton<ExportModuleManager>();
        // One ExportModuleManager instance serves both as the module manager and as a solution
        // observer.
        services.AddSingleton<IExportModuleManager>(sp => sp.GetRequiredService<ExportModuleManager>());
        services.AddSingleton<ISolutionObserver>(sp => sp.GetRequiredService<ExportModuleManager>());

        // The AI chat: the Ai section of appsettings.json, then the user's own settings file over it.
        services.AddSingleton(sp =>
        {
            // Runs once, when AiServiceOptions is first resolved; that single object is then
            // shared by every AI service below, so a change to it is seen by all of them.
            var options = configuration.GetSection("Ai").Get<AiServiceOptions>() ?? new AiServiceOptions();
            AiSettingsFileStore.ApplyFromUserFile(options, sp.GetRequiredService<IEnvironmentService>().UserAppsettingsFilePath);
            return options;
        });
        // Registered by concrete type; the orchestrator, the model catalog and the test data
        // filler all receive this one instance.
        services.AddSingleton<AiProviderHttpClient>();
        services.AddSingleton<IAiChatOrchestrator, AiChatOrchestrator>();
        services.AddSingleton<IAiChatMutationCoordinator, AiChatMutationCoordinator>();
        services.AddSingleton<IAiChatAttachmentTextExtractor, AiChatAttachmentTextExtractor>();
        services.AddSingleton<IAiChatTranscriptionClient, AiChatWhisperTranscriptionClient>();
        services.AddSingleton<IAiChatSpeechRecognizer, AiChatSpeechRecognizer>();
        services.AddSingleton<IAiModelsCatalogClient, AiModelsCatalogClient>();
        services.AddSingleton<IAiSettingsStore, AiSettingsStore>();
        services.AddSingleton<IAiChatProjectLocationService, AiChatProjectLocationService>();
        services.AddSingleton<ITestDataAiFiller, AiTestDataFiller>();
    }
}
