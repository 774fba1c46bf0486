using System.Windows;
using SolveLix.Services.Contracts.Utils;

namespace SolveLix.Services.Contracts.Windows
{
    /// <summary>
    /// Opens the main window at start-up.
    /// </summary>
    public interface IMainWindowRunner
    {
        /// <summary>
        /// Disposes the splash once the main window is shown.
        /// </summary>
        void Run(StartupEventArgs startupEventArgs, AnonymousDisposable splash);
    }
}
