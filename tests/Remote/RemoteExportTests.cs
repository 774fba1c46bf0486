/*
 * Sets up export modules as the program does, from an ExportModules configuration section whose
 * Remote:Url points at a RemoteServiceHost on the local machine. ConfigureModules registers into
 * the service collection, so it runs before the provider is built; InitializeModules then runs
 * with the built provider. One test checks that the remote module's prerequisite check follows the
 * credentials set on it. The other checks that with no URL configured, no Remote module is
 * offered.
 */
using System.Globalization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RemoteService;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Serialization;
using SolveLix.CodeCruiser.Export;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Export;

namespace CodeCruiser.Tests.Remote;

public class RemoteExportTests
{
    // The export module manager finds and configures the module as the program does; the
    // ExportModules:Remote:Url setting points it at the local stand-in.
    [Fact]
    public void RemoteExportChecksTheSignInOnTheConfiguredService()
    {
        // Both cultures are set to en-US so the remote service's messages match the English text
        // asserted below.
        CultureInfo.CurrentUICulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
        using var host = RemoteServiceHost.Start(0, new RemoteServiceOptions { Login = "user", Password = "secret", Email = "user@example.org" });
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["ExportModules:Remote:Url"] = host.Url }).Build();
        var services = new ServiceCollection();
        services.AddLogging();
        services.AddCodeCruiserServicesContractsDependencies();
        // Module registration goes into the same collection, so it must happen before
        // BuildServiceProvider.
        var init = new ExportModuleManagerInit(services, new EnvironmentService());
        init.ConfigureModules(true, configuration.GetSection("ExportModules"));
        using var provider = services.BuildServiceProvider();
        // Initialization needs the built provider, so it comes after BuildServiceProvider.
        init.InitializeModules(provider);
        var manager = new ExportModuleManager(provider.GetServices<IExportModule>());
        using var folder = new TempFolder();
        using var solution = Solution.CreateJsonProject(new SolutionSerializationContext(null, null), folder.Combine("Shop"));
        // The solution is handed to the manager before any prerequisite check runs.
        manager.UpdateSolution(solution);

        // SetCurrentRemote makes Remote the current module, with these credentials; a wrong
        // password fails the check and fills in the message.
        manager.SetCurrentRemote("user", "wrong");
        Assert.False(manager.Current.CheckPreRequirements(solution, out var message));
        Assert.Contains("The user name or password is incorrect.", message);
        // On the same manager the right credentials pass the check, here with no tariff granted.
        manager.SetCurrentRemote("user", "secret");
        Assert.True(manager.Current.CheckPreRequirements(solution, out _));
    }

    [Fact]
    public void WithoutAServiceUrlNoRemoteExportIsOffered()
    {
        var services = new ServiceCollection();
        var init = new ExportModuleManagerInit(services, new EnvironmentService());
        // The section is empty, so no Remote:Url is set.
        init.ConfigureModules(true, new ConfigurationBuilder().Build().GetSection("ExportModules"));
        using var provider = services.BuildServiceProvider();

        Assert.False(new ExportModuleManager(provider.GetServices<IExportModule>()).Contains("Remote"));
    }
}
