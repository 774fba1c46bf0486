/*
 * Checks that the common client registrations, given a session settings service, resolve the mail
 * notifier interface to the switcher implementation inside a service scope.
 */
using BusinessFramework.Client.Common;
using BusinessFramework.Client.Common.Services.MailNotifier;
using BusinessFramework.Client.Contracts.Services.MailNotifier;
using BusinessFramework.Client.Contracts.Services.Settings;
using CodeCruiser.Tests.Desktop;
using Microsoft.Extensions.DependencyInjection;

namespace CodeCruiser.Tests.BusinessFramework;

public class MailNotifierTests
{
    [Fact]
    public void TheMailNotifierIsTheSwitcherBetweenSmtpAndTheMailProgram()
    {
        var services = new ServiceCollection();
        services.AddBusinessFrameworkClientCommonDependencies();
        // Registers the session settings service as a proxy that throws NotSupportedException on
        // any call; this test only resolves services and never calls it.
        services.AddSingleton(DesktopStandIns.Absent<ISessionSettingsService>());
        using var provider = services.BuildServiceProvider();
        using var scope = provider.CreateScope();

        Assert.IsType<MailNotifierSwitcherService>(scope.ServiceProvider.GetRequiredService<IMailNotifierService>());
    }
}
