using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.Services.Update;
using SolveLix.Services.Contracts;

namespace CodeCruiser.Tests.Services;

// A feed answer goes through ProductComponent (a WPF ImageSource) and SettingsService needs
// PresentationFramework, so neither runs here; the disabled path does.
public class UpdateCheckTests
{
    [Fact]
    public void DisabledUpdaterReportsNoUpdate()
    {
        // The update check's registrations of 036's AddCodeCruiserServicesDependencies (the
        // extension waits on 040 to compile); Check() never reads the settings.
        var services = new ServiceCollection();
        services.AddSingleton<ISettingsService>(_ => null!);
        services.AddSingleton(new AppUpdaterOptions { Enabled = false, VersionUrl = "http://127.0.0.1:1/", DownloadUrl = "http://127.0.0.1/setup.exe" });
        services.AddSingleton<IVersionService, VersionService>();
        services.AddSingleton<ICheckForUpdatesService, CheckForUpdatesService>();
        Assert.Null(services.BuildServiceProvider().GetRequiredService<ICheckForUpdatesService>().Check());
    }
}
