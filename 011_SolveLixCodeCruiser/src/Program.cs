using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Export.Runner;
using SolveLix.CodeCruiser.Mcp;
using SolveLix.CodeCruiser.Windows.v2.WpfSplashScreen.Helpers;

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
        var isConsoleRun = args.Any(a => a.StartsWith('-'));
        var splash = isConsoleRun ? null : SplashHelper.ShowSplashScreen();

        var services = new ServiceCollection();
        services.AddSingleton(new McpStartupContext { IsConsoleRun = isConsoleRun });
        services.AddDependencies();
        using var provider = services.BuildServiceProvider();

        if (isConsoleRun)
        {
            ConsoleRunnerProgram.RunConsole(args, provider);
            return 0;
        }

        var app = new App(provider, splash);
        app.InitializeComponent();
        return app.Run();
    }
}
