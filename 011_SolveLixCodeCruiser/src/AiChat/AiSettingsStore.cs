using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Environment;

namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// The AI choices are kept in the Ai section of the user appsettings file.
/// </summary>
internal sealed class AiSettingsStore : IAiSettingsStore
{
    private readonly IEnvironmentService _environmentService;

    public AiSettingsStore(IEnvironmentService environmentService)
    {
        _environmentService = environmentService;
    }

    public void SaveModels(AiServiceOptions options) =>
        AiSettingsFileStore.SaveModels(_environmentService.UserAppsettingsFilePath, options.Model, options.EnabledModels);
}
