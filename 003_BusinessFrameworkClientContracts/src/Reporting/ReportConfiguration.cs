/*
 * Static report-system settings: where reports are written, where configuration files live,
 * whether the current user may edit reports, and an event for path changes. The output directory
 * resolves in three levels: an explicit current value, then a custom directory, then Reports under
 * the documents folder.
 */
using System;
using System.Diagnostics;
using System.IO;

using BusinessFramework.Client.Contracts.Services.Security;
using BusinessFramework.Contracts.Utils.IO;

namespace BusinessFramework.Client.Contracts.Reporting
{
    public class ReportConfiguration
    {
        /// <summary>
        /// Static event, raised only through OnReportsPathChanged with a null sender; handlers stay
        /// attached until removed.
        /// </summary>
        public static event EventHandler ReportsPathChanged;

        public static void OnReportsPathChanged()
        {
            ReportsPathChanged?.Invoke(null, EventArgs.Empty);
        }

        private const string DefaultReportsConfigurationFolder = @"Reporting\Excel";

        #region Properties

        /// <summary>
        /// Re-evaluated on every read by asking the session security service for UpdateReports;
        /// true when that permission is denied.
        /// </summary>
        public static bool ReportSystemReadOnly => 
            !SessionGlobalServices.GetRequiredService<ISecurityService>().AuthorizeSystemPermission(SystemPermissions.UpdateReports);

        private static string _customReportOutputDirectory;

        public static string CustomReportOutputDirectory
        {
            [DebuggerStepThrough]
            get { return _customReportOutputDirectory; }
            [DebuggerStepThrough]
            set
            {
                _customReportOutputDirectory = value;
                // Clearing the current directory makes CurrentReportOutputDirectory fall back to
                // the new custom value on its next read.
                _currentReportOutputDirectory = null;
            }
        }

        public static string DefaultReportOutputDirectory
        {
            [DebuggerStepThrough]
            get { return Path.Combine(GlobalServices.Environment.MyDocumentsDirectory, "Reports"); }
        }

        // каталог для сохранения отчетов
        private static string _currentReportOutputDirectory;

        public static string CurrentReportOutputDirectory
        {
            get
            {
                // Empty strings count as unset. Example: with both unset, the result is
                // documents\Reports; with only custom set to X, the result is X; a current value
                // wins until the custom setter clears it.
                if (string.IsNullOrEmpty(_currentReportOutputDirectory))
                {
                    if (string.IsNullOrEmpty(CustomReportOutputDirectory))
                        return DefaultReportOutputDirectory;
                    else
                        return CustomReportOutputDirectory;
                }
                else
                {
                    return _currentReportOutputDirectory;
                }
            }
            set { _currentReportOutputDirectory = value; }
        }

        // Используется для файлов конфигурации
        public static string DefaultWorkingDirectory => Path.Combine(GlobalServices.Environment.AppDataDirectory, DefaultReportsConfigurationFolder);

        public static string GetWorkingDirectory()
        {
            // Combines the AppData directory with Reporting\Excel and returns whatever
            // PathHelper.CreateDirectory returns for that path.
            return PathHelper.CreateDirectory(DefaultWorkingDirectory);
        }

        #endregion
    }
}
