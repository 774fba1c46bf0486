using System;

namespace SolveLix.Services.Contracts
{
    public interface IAppUpdateInstallerService
    {
        /// <summary>
        /// Downloads and starts the installer; false when no update is required.
        /// </summary>
        bool TryDownloadAndInstall(IUpdateInfo updateInfo, Action<string> reportProgress = null);
    }
}
