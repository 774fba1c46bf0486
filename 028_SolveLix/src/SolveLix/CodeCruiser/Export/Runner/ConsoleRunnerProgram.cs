/*
 * Drives one command-line export from start to finish. It parses the arguments, checks that the
 * solution path and the settings file exist, loads the solution and picks an export module. It
 * then checks the module's prerequisites and runs the export with console tracing. Every service
 * comes from the supplied provider, so the parser, ISolutionManager, IExportModuleManager and
 * ISettingsService must be registered before the call. Failures inside the main block are printed
 * to the console and then rethrown.
 */
namespace SolveLix.CodeCruiser.Export.Runner
{
    using System;
    using System.IO;
    using System.Threading;

    using CommandLine;

    using Common;
    using Common.Logging;
    using Common.Progress;

    using SolveLix.CodeCruiser.Data.Contracts;
    using SolveLix.CodeCruiser.Data.Contracts.Solution;
    using SolveLix.CodeCruiser.Data.Serialization;

    using SolveLix.CodeCruiser.ExportModule.Contracts;

    using Microsoft.Extensions.DependencyInjection;

    using SolveLix.CodeCruiser.Services.Contracts;
    using SolveLix.CodeCruiser.Services.Contracts.Export;
    using SolveLix.CodeCruiser.Services.Contracts.Settings;

    using SolveLix.ViewModels.Progress;

    public static class ConsoleRunnerProgram
    {
        /// <summary>
        /// Runs one export from command-line arguments. Parse failures return quietly; missing
        /// paths, missing modules, bad credentials, failed prerequisites and a failed export throw.
        /// </summary>
        public static void RunConsole(string[] args, IServiceProvider scope)
        {
            // GetRequiredService throws if nothing is registered, so
            // AddCodeCruiserExportRunnerDependencies or an equivalent registration must run first.
            var parser = scope.GetRequiredService<ICommandLineParserService>();
            var parsedArg = parser.Parse(args);
            if (parsedArg == null)
            {
                return;
            }

            var solutionPath = parsedArg.SolutionPath;
            // A solution may be a single file or a directory, and either one passes this check.
            var isValid = File.Exists(solutionPath) || Directory.Exists(solutionPath);
            if (!isValid)
            {
                // These path checks sit outside the try block, so their exceptions propagate
                // without being printed to the console first.
                throw new FileNotFoundException($"Solution path '{solutionPath}' doesn't exist", solutionPath);
            }

            if (!File.Exists(parsedArg.ExportSettingsFile))
            {
                throw new FileNotFoundException(
                    $"Export settings file '{parsedArg.ExportSettingsFile}' doesn't exists",
                    parsedArg.ExportSettingsFile);
            }

            try
            {
                // A directory is always loaded as JSON. For a file, SolutionSerialization derives
                // the format from the path.
                var solutionType = Directory.Exists(solutionPath)
                                       ?
                                       SerializationType.Json
                                       : SolutionSerialization.GetTypeFromSolutionPath(solutionPath);
                var solutionManager = scope.GetRequiredService<ISolutionManager>();
                var solution = solutionManager.Load(solutionPath, solutionType);

                var settings = SolutionExportSettings.Deserialize(parsedArg.ExportSettingsFile);

                // Console mode offers no way to cancel, so the export runs until it completes or
                // fails.
                var cancellationToken = CancellationToken.None;

                var progress = new NotifedProgress();
                
                var exportModuleManager = scope.GetRequiredService<IExportModuleManager>();
                if (!exportModuleManager.HasModules)
                {
                    throw new ApplicationException("Can't find export modules");
                }

                // The loaded solution reaches the manager before any module is selected, checked
                // or run.
                exportModuleManager.UpdateSolution(solution);

                // With a single module, the module, login and password arguments are ignored and
                // that module is used directly.
                if (!exportModuleManager.IsSingleModule)
                {
                    // Module is optional on the command line; if it is omitted while several
                    // modules exist, an error naming the missing module option is thrown.
                    if (string.IsNullOrEmpty(parsedArg.Module))
                    {
                        throw new ApplicationException(
                            "Parameter module is missed; it is required when several export modules exist");
                    }

                    // Matching ignores case, so "Remote" and "LOCAL" are accepted as well.
                    switch (parsedArg.Module.ToLowerInvariant())
                    {
                        case "local":
                            exportModuleManager.SetCurrentLocal();
                            break;
                        case "remote":
                            var login = parsedArg.Login;
                            var password = parsedArg.Password;
                            // Login and password must be given together or not at all. For
                            // example, a login given without a password fails here; it does not
                            // fall back to the stored sign-in.
                            if (string.IsNullOrEmpty(login) != string.IsNullOrEmpty(password))
                            {
                                throw new ApplicationException(
                                    "One of parameters login or password are missed");
                            }

                            // When neither value is given, the stored sign-in login is used, along
                            // with its password after UnprotectPassword.
                            if (string.IsNullOrEmpty(login))
                            {
                                var settingsService = scope.GetRequiredService<ISettingsService>();
                                login = settingsService.SignIn.Login;
                                password = settingsService.SignIn.UnprotectPassword();
                            }

                            // This catches stored sign-in settings that lack a login or a
                            // password, since the earlier check only compared the two command-line
                            // values.
                            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
                            {
                                throw new ApplicationException(
                                    "One or both of parameters login or password are missed");
                            }

                            exportModuleManager.SetCurrentRemote(login, password, false);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException($"Unknown export module arg: '{parsedArg.Module}'");
                    }
                }

                // Current is either the only module or the one selected by the switch above.
                var exportModule = exportModuleManager.Current;

                // The module's explanation of the unmet prerequisite becomes the exception text.
                if (!exportModule.CheckPreRequirements(solution, out var message))
                {
                    throw new ApplicationException(message);
                }

                // A module gives no result when its export failed; the trace holds why.
                var result = exportModule.Export(
                    solution,
                    settings,
                    new ConsoleTrace(),
                    progress,
                    cancellationToken);
                if (result == null)
                {
                    throw new ApplicationException("Export failed");
                }
            }
            catch (Exception ex)
            {
                // The full exception, including its stack trace, is written to standard output;
                // the bare throw keeps the original stack trace for the caller.
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
