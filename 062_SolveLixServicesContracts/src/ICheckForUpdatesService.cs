using System;

namespace SolveLix.Services.Contracts
{
    public interface ICheckForUpdatesService
    {
        /// <summary>
        /// Raised by CheckAsync when a newer version is available and not postponed.
        /// </summary>
        event EventHandler<IUpdateInfo> OnUpdateAvailable;

        /// <summary>
        /// Null when updates are off or the check failed.
        /// </summary>
        IUpdateInfo Check();

        /// <summary>
        /// Checks on a background thread.
        /// </summary>
        void CheckAsync();
    }
}
