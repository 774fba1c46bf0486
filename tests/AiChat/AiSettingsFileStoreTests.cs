using System.Globalization;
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

    // The file stores creativity with a dot, and a user culture with a decimal comma must not read
    // 0.7 as 7.
    [Fact]
    public void CreativityIsReadTheSameUnderACommaDecimalCulture()
    {
        using var folder = new TempFolder();
        var path = Path.Combine(folder.Path, "appsettings.json");
        File.WriteAllText(path, """{ "Ai": { "Creativity": 0.7 } }""");
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        try
        {
            var options = new AiServiceOptions();
            AiSettingsFileStore.ApplyFromUserFile(options, path);
            Assert.Equal(0.7m, options.Creativity);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
