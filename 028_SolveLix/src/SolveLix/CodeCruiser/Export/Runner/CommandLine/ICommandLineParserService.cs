/*
 * Turns the program's raw argument array into parsed option values.
 */
namespace SolveLix.CodeCruiser.Export.Runner.CommandLine
{
    public interface ICommandLineParserService
    {
        ICommandLineArguments Parse(string[] args);
    }
}
