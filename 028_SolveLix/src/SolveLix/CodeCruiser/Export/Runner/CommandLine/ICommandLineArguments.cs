/*
 * Holds the option values parsed from the command line, which RunConsole reads to drive one
 * export.
 */
namespace SolveLix.CodeCruiser.Export.Runner.CommandLine
{
    public interface ICommandLineArguments
    {
        string SolutionPath { get; set; }

        string ExportSettingsFile { get; set; }

        string Module { get; set; }

        string Login { get; set; }

        string Password { get; set; }
    }
}
