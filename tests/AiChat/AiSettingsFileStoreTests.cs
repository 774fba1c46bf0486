using SolveLix.CodeCruiser.AiChat;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;

namespace CodeCruiser.Tests.AiChat;

public class AiSettingsFileStoreTests
{
    // The AI models dialog's choice is written beside what the file already holds and read back
    // at the next start.
    [Fact]
    public void ModelsChoiceIsSavedBesideTheProjectRootAndReadBack()
    {
        using var folder = new TempFolder();
        var path = Path.Combine(folder.Path, "appsettings.json");
        AiSettingsFileStore.SaveNewProjectRoot(path, folder.Path);

        AiSettingsFileStore.SaveModels(path, "model-b", new[] { "model-a", "model-b" });

        var options = new AiServiceOptions();
        AiSettingsFileStore.ApplyFromUserFile(options, path);
        Assert.Equal("model-b", options.Model);
        Assert.Equal(new[] { "model-a", "model-b" }, options.EnabledModels);
        Assert.Equal(folder.Path, AiSettingsFileStore.TryReadNewProjectRoot(path));
    }
}
