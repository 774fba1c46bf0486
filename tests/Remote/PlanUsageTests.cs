using System.Globalization;
using BusinessFramework.Client.Contracts.Connection;
using CodeCruiser.Tests.Desktop;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RemoteService;
using SolveLix.CodeCruiser.Export;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts;

namespace CodeCruiser.Tests.Remote;

public class PlanUsageTests
{
    // The plan and usage dialog shows the status that its view model reads through the Remote
    // module's registered sign-in service; the dialog itself (WPF's Cursor) can't load here.
    [Fact]
    public void PlanAndUsageShowTheUnpaidPlanOfTheService()
    {
        CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
        using var host = RemoteServiceHost.Start(0, new RemoteServiceOptions { Login = "user", Password = "secret" });
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["ExportModules:Remote:Url"] = host.Url }).Build();
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddDesktopStandIns();
        services.AddSingleton<ISettingsService, DesktopStandIns.NoSettings>();
        services.AddCodeCruiserViewModelsDependencies();
        new ExportModuleManagerInit(services, new EnvironmentService()).ConfigureModules(true, configuration.GetSection("ExportModules"));
        using var provider = services.BuildServiceProvider();
        Assert.True(provider.GetRequiredService<ISession>().Authenticate("user", "secret", out _));

        var status = new PlanUsageStatusViewModel(provider.GetRequiredService<ISignInService>());

        Assert.True(status.HasStatus);
        Assert.False(status.IsPaid);
        Assert.Equal("No active plan", status.PlanName);
        Assert.Equal("0", status.TokenBalanceText);
        Assert.False(status.HasAiSubscription || status.CanExportRemote);
    }
}
