/*
 * Copies the common settings into editable properties on load and writes them back on save, so the
 * dialog edits a detached copy until it saves. LoadPanelSettings has to run before the panel is
 * shown, because the constructor leaves every property at its default. SavePanelSettings
 * overwrites all six common fields and persists them through the settings service. The three Show*
 * checkboxes share one flags value, VisibleLogSeverity, and each of them reads or toggles only its
 * own bit.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.Common.Logging;
using SolveLix.ViewModels;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs.Settings
{
    /// <summary>
    /// The settings dialog's general panel: theme, start-up, recent list, the validation pane's
    /// visible severities, debug mode and project versioning. Edits are held here until the
    /// dialog saves them; a changed theme is applied at once on save.
    /// </summary>
    public sealed class GeneralSettingsPanelViewModel : NotifyObject, ISettingsPanel
    {
        private readonly ISettingsService _settingsService;
        private readonly IThemeService _themeService;

        public GeneralSettingsPanelViewModel(ISettingsService settingsService, IThemeService themeService)
        {
            _settingsService = settingsService;
            _themeService = themeService;
        }

        /// <summary>
        /// Enum.GetValues lists every declared ThemeSelector once, ordered by underlying value, and
        /// the array is built once per panel instance.
        /// </summary>
        public IReadOnlyList<ThemeSelector> Themes { get; } = Enum.GetValues<ThemeSelector>();

        public ThemeSelector Theme { get; set; }

        public bool OpenLastSolution { get; set; }

        public int RecentCount { get; set; }

        public LogSeverity VisibleLogSeverity { get; set; }

        public bool ShowErrors
        {
            get => VisibleLogSeverity.HasFlag(LogSeverity.Error);
            set => SetSeverity(value, LogSeverity.Error);
        }

        public bool ShowWarnings
        {
            get => VisibleLogSeverity.HasFlag(LogSeverity.Warning);
            set => SetSeverity(value, LogSeverity.Warning);
        }

        public bool ShowInformation
        {
            get => VisibleLogSeverity.HasFlag(LogSeverity.Information);
            set => SetSeverity(value, LogSeverity.Information);
        }

        public bool DebugMode { get; set; }

        public bool AutoincrementProjectVersion { get; set; }

        public void LoadPanelSettings()
        {
            var common = _settingsService.Common;
            Theme = common.Theme;
            OpenLastSolution = common.OpenLastSolution;
            RecentCount = common.RecentCount;
            VisibleLogSeverity = common.VisibleLogSeverity;
            DebugMode = common.DebugMode;
            AutoincrementProjectVersion = common.AutoincrementProjectVersion;
            // An empty property name tells listeners that every property changed, so this one call
            // refreshes all the values copied above, including the Show* flags derived from
            // VisibleLogSeverity.
            OnPropertyChanged(string.Empty);
        }

        public void SavePanelSettings()
        {
            var common = _settingsService.Common;
            // This comparison must come before common.Theme is overwritten; read afterwards, the
            // values would always match and the theme would never be applied.
            var themeChanged = common.Theme != Theme;
            common.Theme = Theme;
            common.OpenLastSolution = OpenLastSolution;
            common.RecentCount = RecentCount;
            common.VisibleLogSeverity = VisibleLogSeverity;
            common.DebugMode = DebugMode;
            common.AutoincrementProjectVersion = AutoincrementProjectVersion;
            _settingsService.SaveSettings(common);

            if (themeChanged)
                _themeService.ApplyTheme(Theme);
        }

        private void SetSeverity(bool value, LogSeverity flag)
        {
            // Only the given bit changes. Example: with Error|Warning and flag Warning, false
            // leaves Error. With Error|Warning and flag Information, true gives
            // Error|Warning|Information.
            VisibleLogSeverity = value ? VisibleLogSeverity | flag : VisibleLogSeverity & ~flag;
        }
    }
}
