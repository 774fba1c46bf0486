/*
 * Describes one update check result and decides whether the installed version is older than the
 * offered one, optionally honouring a skip setting.
 */
using SolveLix.Services.Contracts;
using System;

namespace SolveLix.CodeCruiser.Services
{
    public class UpdateInfo : IUpdateInfo
    {
        public UpdateInfo(Version _currentVersion, Version _latestVersion, DateTime _latestDate, Uri _latestUri, Uri _changeLog)
        {
            CurrentVersion = _currentVersion;
            UpdateVersion = _latestVersion;
            LastUpdated = _latestDate;
            UpdateUri = _latestUri;
            ChangeLog = _changeLog;
        }

        public Version CurrentVersion { get; }

        public Version UpdateVersion { get; }

        public DateTime LastUpdated { get; }

        public Uri UpdateUri { get; }

        public Uri ChangeLog { get; }

        public bool IsUpdateRequired()
        {
            // If either version is missing, no update is required, so the info counts as up to
            // date.
            if (CurrentVersion == null || UpdateVersion == null)
            {
                return false;
            }

            return CurrentVersion.CompareTo(UpdateVersion) < 0;
        }

        public bool IsUpToDate()
        {
            return !IsUpdateRequired();
        }

        public bool IsUpToDate(IUpdateSettings updateSettings)
        {
            // && binds tighter than ||, so a newer version still counts as up to date when it
            // equals the skipped version and SkipUntil is later than now.
            return IsUpToDate() || updateSettings.Skip != null && updateSettings.Skip == UpdateVersion && updateSettings.SkipUntil > DateTime.Now;
        }
    }
}
