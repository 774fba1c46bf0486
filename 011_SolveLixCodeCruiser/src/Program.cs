using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export;
using SolveLix.CodeCruiser.Export.Runner;
using SolveLix.CodeCruiser.Mcp;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Windows.v2.WpfSplashScreen.Helpers;
using SolveLix.Common.CSharp;

namespace SolveLix.CodeCruiser;

/// <summary>
/// The start: arguments that begin with '-' (the console export's -s, -e, -m, -l, -p) run the
/// export without a window; anything else starts the designer, where args[0] may name a project.
/// </summary>
public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        // Before anything loads Microsoft.Build (the build service, the change tracker's patchers).
        MicrosoftBuildEngine.Prepare();
        var isConsoleRun = args.Any(a => a.StartsWith('-'));
        var splash = isConsoleRun ? null : SplashHelper.ShowSplashScreen();

        var services = new ServiceCollection();
        services.AddSingleton(new McpStartupContext { IsConsoleRun = isConsoleRun });
        services.AddDependencies();
        // The export modules found beside the program register their services before the provider
        // is built, and are initialized from it.
        var configuration = (IConfiguration)services.Last(d => d.ServiceType == typeof(IConfiguration)).ImplementationInstance;
        var exportModules = new ExportModuleManagerInit(services, new EnvironmentService());
        exportModules.ConfigureModules(isConsoleRun, configuration.GetSection("ExportModules"));
        using var provider = services.BuildServiceProvider();
        exportModules.InitializeModules(provider);

        if (isConsoleRun)
        {
            // A failed console export ends with its message and exit code 1.
            try
            {
                ConsoleRunnerProgram.RunConsole(args, provider);
                return 0;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception.Message);
                return 1;
            }
        }

        var app = new App(provider, splash);
        app.InitializeComponent();
        return app.Run();
    }
}
