using System.Globalization;
using BusinessFramework.Client.Contracts.Connection;
using Microsoft.Extensions.DependencyInjection;
using RemoteService;

namespace CodeCruiser.Tests.Remote;

public class SignInTests
{
    // The Remote module's server registrations (its DependencyInjectionConfig passes options.Url)
    // against the local stand-in; the session authenticates as RemoteExportModule.CheckPreRequirements does.
    [Theory]
    [InlineData("secret", true)]
    [InlineData("wrong", false)]
    public void SignInChecksThePassword(string password, bool signedIn)
    {
        CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
        using var host = RemoteServiceHost.Start(0, new RemoteServiceOptions { Login = "user", Password = "secret", Email = "user@example.org" });
        var services = new ServiceCollection();
        services.AddLogging();
        SolveLix.CodeCruiser.Service.Client.ServerServices.DependencyInjectionConfig.Configure(services, _ => host.Url, _ => "client", _ => "secret", _ => 30, true);
        using var scope = services.BuildServiceProvider().CreateScope();
        Assert.Equal(signedIn, scope.ServiceProvider.GetRequiredService<ISession>().Authenticate("user", password, out _));
    }
}
