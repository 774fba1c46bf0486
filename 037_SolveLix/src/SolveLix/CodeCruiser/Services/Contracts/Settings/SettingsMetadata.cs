using System;
using System.ComponentModel;
using System.Windows;
using SolveLix.Common.Logging;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    /// <summary>
    /// Persisted main-window and studio settings. Left and Top are kept within the primary screen
    /// bounds that were read once at type load.
    /// </summary>
    public sealed class SettingsMetadata : ISettingsData
    {
        #region Properties

        private double _left;

        private static readonly double PrimaryScreenWidth;

        private static readonly double PrimaryScreenHeight;

        private double _top;

        private UpdateSettings _updateSettings;

        /// <summary>
        ///     Initializes the <see cref="PrimaryScreenWidth" />, <see cref="PrimaryScreenHeight" /> for later use.
        /// </summary>
        static SettingsMetadata()
        {
            // The primary screen size is read once per process, so changes to the screen layout
            // afterwards are not reflected in the wrap limits.
            PrimaryScreenWidth = SystemParameters.PrimaryScreenWidth;
            PrimaryScreenHeight = SystemParameters.PrimaryScreenHeight;
        }

        #endregion

        #region ISettingsData Implementation

        /// <summary>
        /// type version
        /// </summary>
        public Version Version { get; set; }

        /// <summary>
        /// Flag indicating debug mode
        /// </summary>
        [DefaultValue(false)]
        public bool DebugMode { get; set; }

        /// <summary>
        /// Flag indicating whether to auto increment project version on save
        /// </summary>
        [DefaultValue(false)]
        public bool AutoincrementProjectVersion { get; set; }

        /// <summary>
        /// Last known window state
        /// </summary>
        public WindowState WindowState { get; set; }

        /// <summary>
        /// Name of the theme
        /// </summary>
        [DefaultValue(ThemeSelector.Blue)]
        public ThemeSelector Theme { get; set; }

        /// <summary>
        /// Last known dialog directory
        /// </summary>
        public string OpenDialog { get; set; }


        [DefaultValue(500)]
        public double Height { get; set; }


        [DefaultValue(900)]
        public double Width { get; set; }


        [DefaultValue(50)]
        public double Left
        {
            get => _left;
            set
            {
                // Negative values clamp to 0, and values past the screen width wrap around. For
                // example, with a width of 1920, setting 2000 gives 80.
                _left = value;

                while (_left < 0) _left = 0;
                while (_left >= PrimaryScreenWidth) _left -= PrimaryScreenWidth;
            }
        }


        [DefaultValue(150)]
        public double Top
        {
            get => _top;
            set
            {
                // Same rule as Left, using the screen height. For example, with a height of 1080,
                // setting 1200 gives 120, and setting -5 gives 0.
                _top = value;

                while (_top < 0) _top = 0;
                while (_top >= PrimaryScreenHeight) _top -= PrimaryScreenHeight;
            }
        }

        /// <summary>
        /// Gets or sets recent count.
        /// </summary>
        [DefaultValue(10)]
        public int RecentCount { get; set; }

        /// <summary>
        ///     Information about default Log Severity visible in studio.
        /// </summary>
        [DefaultValue(LogSeverity.All &
                      ~(LogSeverity.Performance | LogSeverity.Trace | LogSeverity.Notice | LogSeverity.None))]
        public LogSeverity VisibleLogSeverity { get; set; }

        /// <summary>Flag indicator what open last solution on successful start</summary>
        [DefaultValue(false)]
        public bool OpenLastSolution { get; set; }

        /// <summary>
        /// Created on first read, so callers never see null, even after a null was assigned or a
        /// file without this section was loaded.
        /// </summary>
        public UpdateSettings Update
        {
            get => _updateSettings ?? (_updateSettings = new UpdateSettings());
            set => _updateSettings = value;
        }

        #endregion
    }
}
