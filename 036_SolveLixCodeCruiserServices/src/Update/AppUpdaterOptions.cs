/*
 * Settings bound from the AppUpdater configuration section. Properties absent there keep the
 * defaults set here, such as updating enabled and a 15-second request timeout.
 */
namespace SolveLix.CodeCruiser.Services.Update
{
    public sealed class AppUpdaterOptions
    {
        public bool Enabled { get; set; } = true;

        public bool ForceUpdate { get; set; } = true;
        public bool AutoInstall { get; set; } = true;

        public bool BlockWhenCheckFails { get; set; }

        public int RequestTimeoutSeconds { get; set; } = 15;

        public string VersionUrl { get; set; }

        public string DownloadUrl { get; set; }

    }
}
