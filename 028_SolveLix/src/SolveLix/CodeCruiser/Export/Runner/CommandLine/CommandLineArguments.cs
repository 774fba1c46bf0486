/*
 * Declares the options the CommandLine library binds from the argument array. The solution path
 * and the export settings file are required. The module, login and password are optional and only
 * matter when several export modules exist or a remote export is chosen.
 */
namespace SolveLix.CodeCruiser.Export.Runner.CommandLine
{
    using global::CommandLine;

    public class CommandLineArguments : ICommandLineArguments
    {
        [Option('s', "solution", Required = true, HelpText = "Solution for exporting")]
        public string SolutionPath { get; set; }

        [Option('e', "settings", Required = true, HelpText = "Export settings file")]
        public string ExportSettingsFile { get; set; }

        [Option('m', "module", Required = false, HelpText = "Export module. Values local and remote are allowed")]
        public string Module { get; set; }

        [Option('l', "login", Required = false, HelpText = "Remote export module. Login")]
        public string Login { get; set; }

        /// <summary>
        /// The long name starts with a capital P, unlike the other long option names.
        /// </summary>
        [Option('p', "Password", Required = false, HelpText = "Remote export module. Password")]
        public string Password { get; set; }
    }
}
