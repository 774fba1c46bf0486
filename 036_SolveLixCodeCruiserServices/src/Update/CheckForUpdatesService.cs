/*
 * Compares the installed version with the designer component version reported by the version
 * service, and builds an update description that points to the configured download URL. Check does
 * this synchronously. It returns null when updating is disabled, no download URL is set, or no
 * designer version is reported. CheckAsync runs the same check on a background thread and reports
 * the outcome through events: up to date (which also covers a version skipped in the update
 * settings until a later time), update available, or error. No event is raised when Check returns
 * null.
 */
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.Common;
using SolveLix.Services.Contracts;
using System;
using System.Linq;
using System.Threading;

namespace SolveLix.CodeCruiser.Services.Update
{
    public class CheckForUpdatesService : ICheckForUpdatesService
    {
        private readonly AppUpdaterOptions _options;
        private readonly ISettingsService _settingsService;
        private readonly IVersionService _versionService;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check; handlers are
        /// invoked on the background thread.
        /// </summary>
        public event EventHandler<IUpdateInfo> OnUpToDate = delegate { };

        public event EventHandler<IUpdateInfo> OnUpdateAvailable = delegate { };

        public event EventHandler<Exception> OnError = delegate { };

        public CheckForUpdatesService(
            ISettingsService settingsService,
            IVersionService versionService,
            AppUpdaterOptions options)
        {
            _settingsService = settingsService;
            _versionService = versionService;
            _options = options;
        }

        public void CheckAsync()
        {
            if (!_options.Enabled || string.IsNullOrEmpty(_options.DownloadUrl))
            {
                return;
            }

            // A background thread does not keep the process alive, so a check still running at
            // shutdown is abandoned.
            var thread = new Thread(CheckAsyncThread) { IsBackground = true };
            thread.Start();
        }

        public IUpdateInfo Check()
        {
            if (_options == null ||
                !_options.Enabled ||
                _options.DownloadUrl == null ||
                string.IsNullOrEmpty(_options.DownloadUrl))
            {
                return null;
            }

            var remoteVersion = _versionService.GetComponents()
                .FirstOrDefault(component => component.Type == Versions.Contracts.ProductComponentType.Designer)?.Version;

            if (remoteVersion == null)
            {
                return null;
            }

            // The current version comes from the installed files, not from the version service.
            var currentVersion = InstalledVersionReader.Read();
            var update = new UpdateInfo(
                currentVersion,
                remoteVersion.Version,
                remoteVersion.LastUpdated.ToLocalTime(),
                new Uri(_options.DownloadUrl),
                remoteVersion.ChangeLog);

            StartupTrace.Write($"Update check: current={currentVersion}, remote={remoteVersion.Version}, required={update.IsUpdateRequired()}");
            return update;
        }

        private void CheckAsyncThread()
        {
            try
            {
                var updateInfo = Check();
                if (updateInfo == null)
                {
                    return;
                }

                if (updateInfo.IsUpToDate(_settingsService.Common.Update))
                {
                    OnUpToDate(this, updateInfo);
                }
                else
                {
                    OnUpdateAvailable(this, updateInfo);
                }
            }
            catch (Exception e)
            {
                // Any exception from the check or the settings lookup is passed to OnError instead
                // of ending the thread unhandled.
                OnError(this, e);
            }
        }
    }
}
