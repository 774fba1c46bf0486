/*
 * Builds the sign-in service the Remote module registers, on the session it holds, against a
 * RemoteServiceHost, and follows the tariff status through sign-in and a tariff grant. Before
 * authentication no status can be read. After sign-in the status reads unpaid, with an empty
 * tariff name. The plan view model built on the service shows that state as no active plan with a
 * zero balance. Once the host grants a tariff, the next status read allows remote export.
 */
using System.Globalization;
using BusinessFramework.Client.Contracts.Connection;
using CodeCruiser.Tests.Desktop;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RemoteService;
using SolveLix.CodeCruiser.Export;
using SolveLix.CodeCruiser.ExportModule.Remote.Services;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts;

namespace CodeCruiser.Tests.Remote;

public class SignInTests
{
    // The sign-in service the Remote module registers, on the session it holds, against the local
    // stand-in. Its sign-in dialog and saved settings are WPF-bound and not called here.
    [Fact]
    public void TheTariffStatusAndThePlanReadUnpaidUntilATariffIsGranted()
    {
        // en-US keeps the plan texts asserted below in English.
        CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
        using var host = RemoteServiceHost.Start(0, new RemoteServiceOptions { Login = "user", Password = "secret" });
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["ExportModules:Remote:Url"] = host.Url }).Build();
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddDesktopStandIns();
        // Settings resolve to NoSettings, so nothing is read from or written to saved settings.
        services.AddSingleton<ISettingsService, DesktopStandIns.NoSettings>();
        services.AddCodeCruiserViewModelsDependencies();
        // Registering the modules into the collection before the build puts the Remote module's
        // sign-in service in the provider.
        new ExportModuleManagerInit(services, new EnvironmentService()).ConfigureModules(true, configuration.GetSection("ExportModules"));
        using var provider = services.BuildServiceProvider();
        // The cast fails if the registered ISignInService is not SignInService.
        var signIn = (SignInService)provider.GetRequiredService<ISignInService>();
        // Without a signed-in session no tariff status can be read.
        Assert.False(signIn.TryGetTariffStatus(out _));
        // Authenticating the session from the same provider is what lets the sign-in service read
        // a status next.
        Assert.True(provider.GetRequiredService<ISession>().Authenticate("user", "secret", out _));

        Assert.True(signIn.TryGetTariffStatus(out var status));
        Assert.False(status.CanExportRemote);
        // An account without a tariff reads as an empty tariff name with no remote export.
        Assert.Equal(string.Empty, status.TariffName);
        // What the plan and usage dialog shows of it (the dialog itself, WPF's Cursor, can't load here).
        var plan = new PlanUsageStatusViewModel(signIn);
        Assert.True(plan.HasStatus);
        Assert.False(plan.IsPaid);
        // An empty tariff name shows as No active plan.
        Assert.Equal("No active plan", plan.PlanName);
        Assert.Equal("0", plan.TokenBalanceText);
        Assert.False(plan.HasAiSubscription || plan.CanExportRemote);
        host.GrantTariff("Pro", 100);
        // A fresh status read after the grant allows remote export, with no second sign-in.
        Assert.True(signIn.TryGetTariffStatus(out status) && status.CanExportRemote);
    }
}
