using System;

namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// Result of an update check: the installed and the latest version.
    /// </summary>
    public interface IUpdateInfo
    {
        Version CurrentVersion { get; }

        Version UpdateVersion { get; }

        DateTime LastUpdated { get; }

        Uri UpdateUri { get; }

        Uri ChangeLog { get; }

        bool IsUpdateRequired();

        bool IsUpToDate();

        /// <summary>
        /// Also true while the latest version is postponed by the settings.
        /// </summary>
        bool IsUpToDate(IUpdateSettings updateSettings);
    }
}
