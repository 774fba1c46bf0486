using System;
using System.Threading;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public static class ExportModuleManagerExtensions
    {
        /// <summary>
        /// Sets current module instance to one that correspond to <see cref="IExportModule.Name"/> = 'Remote'.
        /// </summary>
        /// <param name="exportModuleManager">The <see cref="IExportModuleManager"/> instance.</param>
        /// <param name="signInService">The <see cref="ISignInService"/> instance</param>
        /// <param name="preview">Flag indicating preview state of the 'Remote' module instance.</param>
        public static void SetCurrentRemote(this IExportModuleManager exportModuleManager, ISignInService signInService, bool preview = false)
        {
            // Takes the credentials from the sign-in service as they are at this call; later
            // sign-in changes are not propagated.
            SetCurrentRemote(exportModuleManager, signInService.Login, signInService.Password, preview);
        }

        /// <summary>
        /// Sets current module instance to one that correspond to <see cref="IExportModule.Name"/> = 'Remote'.
        /// </summary>
        /// <param name="exportModuleManager">The <see cref="IExportModuleManager"/> instance.</param>
        /// <param name="login">The user name.</param>
        /// <param name="password">The password.</param>
        /// <param name="preview">Flag indicating preview state of the 'Remote' module instance.</param>
        public static void SetCurrentRemote(this IExportModuleManager exportModuleManager, string login, string password, bool preview = false)
        {
            // The module must be switched first, because the settings below are applied to
            // whichever module is Current afterwards.
            exportModuleManager.SetCurrent("Remote");
            exportModuleManager.Current.Settings.Preview = preview;
            exportModuleManager.Current.Settings.Login = login;
            exportModuleManager.Current.Settings.Password = password;
        }

        /// <summary>
        /// Sets current module instance to one that correspond to <see cref="IExportModule.Name"/> = 'Local'.
        /// </summary>
        /// <param name="exportModuleManager">The <see cref="IExportModuleManager"/> instance.</param>
        public static void SetCurrentLocal(this IExportModuleManager exportModuleManager)
        {
            exportModuleManager.SetCurrent("Local");
        }

        /// <summary>
        /// Runs the current module's export once the server has authorized it (a new operation
        /// id, the module's key as the export type), and reports the end of the run with whether
        /// it gave a result. A refusal throws with the server's message and exports nothing.
        /// </summary>
        public static IExportResult ExportAuthorized(this IExportModuleManager exportModuleManager, ISignInService signInService, ISolution solution,
                                                     SolutionExportSettings settings, ITrace trace, IProgress progress, CancellationToken cancellationToken)
        {
            var module = exportModuleManager.Current;
            var operationId = Guid.NewGuid().ToString("N");
            if (!signInService.TryAuthorizeExport(operationId, module.Key, out var authorizationId, out var message))
            {
                throw new InvalidOperationException(message);
            }

            IExportResult result = null;
            try
            {
                return result = module.Export(solution, settings, trace, progress, cancellationToken);
            }
            finally
            {
                signInService.CompleteExport(authorizationId, operationId, module.Key, result != null);
            }
        }
    }
}
