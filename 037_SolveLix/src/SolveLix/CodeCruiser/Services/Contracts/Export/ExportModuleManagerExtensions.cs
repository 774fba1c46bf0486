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
    }
}
