/*
 * Reads the ShowAdvancedExportSettings flag from the application's config appSettings once, at
 * construction.
 */
using System.Configuration;

namespace SolveLix.CodeCruiser.Services.Contracts.Settings
{
    public sealed class ApplicationSettings
    {
        public ApplicationSettings()
        {
            // A missing or unparsable value leaves the property at false; TryParse accepts "true"
            // or "false" in any case.
            if (bool.TryParse(ConfigurationManager.AppSettings["ShowAdvancedExportSettings"], out bool showAdvances))
            {
                ShowAdvancedExportSettings = showAdvances;
            }
        }

        public bool ShowAdvancedExportSettings { get; private set; }
    }
}
