/*
 * Downloads an update installer package and hands it to a batch script. The script waits for the
 * running application to exit, runs msiexec, and, when the install directory is known, restarts
 * the application after certain exit codes. TryDownloadAndInstall is the entry point: it returns
 * false without downloading when no update is required. Otherwise it downloads to a per-version
 * file in the temp folder, writes and starts the script, and returns true once the script process
 * has been started. Download failures surface as exceptions, and a failed script launch becomes an
 * InvalidOperationException.
 */
using SolveLix.Common;
using SolveLix.Services.Contracts;
using System;
using System.Diagnostics;
using System.Net.Http;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Update
{
    public sealed class AppUpdateInstallerService : IAppUpdateInstallerService
    {
        /// <summary>
        /// Options shared through the container; this class reads only RequestTimeoutSeconds.
        /// </summary>
        private AppUpdaterOptions options;
        private const string ExecutableName = "SolveLix.CodeCruiser.exe";
        /// <summary>
        /// MSI property name that carries the install directory on the msiexec command line.
        /// </summary>
        private const string InstallDirectoryProperty = "PFDIRECTORY";

        public AppUpdateInstallerService(AppUpdaterOptions _options)
        {
            this.options = _options;
        }

        public bool TryDownloadAndInstall(IUpdateInfo updateInfo, Action<string> reportProgress = null)
        {
            if (!updateInfo.IsUpdateRequired())
            {
                StartupTrace.Write(string.Format("Update install skipped: current={0}, remote={1}",
                    updateInfo.CurrentVersion,
                    updateInfo.UpdateVersion));
                return false;
            }

            // The download completes before this returns, so the call blocks until the whole file
            // is written or an exception is thrown.
            var msiPath = DownloadInstaller(updateInfo, reportProgress);
            // Null when the entry assembly location is unknown; the installer then runs without an
            // install directory, and the script does not relaunch the app.
            var installDirectory = GetInstallDirectory();

            if (reportProgress != null)
            {
                reportProgress(installDirectory == null
                    ? "Starting installer..."
                    : $"Starting installer in {installDirectory}...");
            }

            if (!LaunchInstaller(msiPath, installDirectory))
            {
                throw new InvalidOperationException("The update installer could not be started.");
            }

            return true;
        }

        private string DownloadInstaller(IUpdateInfo updateInfo, Action<string> reportProgress)
        {
            var downloadUrl = updateInfo.UpdateUri.ToString();
            var updateDirectory = Path.Combine(Path.GetTempPath(), "CodeCruiser", "updates");
            Directory.CreateDirectory(updateDirectory);

            var msiPath = Path.Combine(updateDirectory, $"CodeCruiserSetup-{updateInfo.UpdateVersion}.msi");
            if (reportProgress != null)
            {
                reportProgress($"Downloading update {updateInfo.UpdateVersion}...");
            }

            // DownloadFile runs on a thread-pool task while the caller waits; GetResult rethrows
            // the original exception rather than an AggregateException.
            Task.Run(()=>DownloadFile(downloadUrl, msiPath)).GetAwaiter().GetResult();

            if (reportProgress != null)
            {
                reportProgress("Download complete.");
            }

            return msiPath;
        }

        private void DownloadFile(string downloadUrl, string destinationPath)
        {
            using (var httpClient = new HttpClient())
            {
                // The timeout never drops below 30 seconds: the default of 15 becomes 30, while
                // 120 stays 120.
                httpClient.Timeout = TimeSpan.FromSeconds(Math.Max(30, options.RequestTimeoutSeconds));
                // ResponseHeadersRead lets the body be streamed straight to disk instead of being
                // buffered in memory first.
                using (var response = httpClient.GetAsync(downloadUrl, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false).GetAwaiter().GetResult())
                {
                    // A non-success status throws before the output file is opened, so no file is
                    // created for it.
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new InvalidOperationException(
                            $"Failed to download update. HTTP {(int)response.StatusCode} {response.ReasonPhrase}.");
                    }

                    using var downloadStream = response.Content.ReadAsStreamAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                    using var outputStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None);
                    downloadStream.CopyTo(outputStream);
                }
            }
        }

        private static string GetInstallDirectory()
        {
            // An empty Location is treated the same as having no entry assembly.
            var path = Assembly.GetEntryAssembly()?.Location;
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }

            return Path.GetDirectoryName(path);
        }

        private static bool LaunchInstaller(string msiPath, string installDirectory)
        {
            var msiDirectory = Path.GetDirectoryName(msiPath);
            if (msiDirectory == null)
            {
                throw new InvalidOperationException("Update package directory was not found.");
            }

            var logPath = Path.Combine(msiDirectory, "update.log");
            var scriptPath = Path.Combine(msiDirectory, "apply-update.cmd");
            var appExecutablePath = installDirectory == null
                ? null
                : Path.Combine(installDirectory, ExecutableName);

            // For C:\App this yields a leading space, then PFDIRECTORY= and the quoted path
            // C:\App\, ready to append right after the quoted MSI path; the result is empty when
            // the directory is unknown.
            string installDirProperty = installDirectory == null ? string.Empty : $" {InstallDirectoryProperty}=\"{EnsureTrailingDirectorySeparator(installDirectory)}\"";
            var script = new StringBuilder();
            script.AppendLine("@echo off");
            // Switches the console code page to UTF-8 to match the encoding the script is written
            // in, so non-ASCII paths are read correctly.
            script.AppendLine("chcp 65001 >NUL");
            script.AppendLine($"echo [%date% %time%] Waiting for Code Cruiser to exit...>>\"{logPath}\"");
            script.AppendLine(":wait");
            // Polls once per second while a process with the application's image name is listed.
            // find sets errorlevel 0 on a match, so "not errorlevel 1" means the app is still
            // running.
            script.AppendLine("tasklist /FI \"IMAGENAME eq SolveLix.CodeCruiser.exe\" 2>NUL | find /I \"SolveLix.CodeCruiser.exe\" >NUL");
            script.AppendLine("if not errorlevel 1 (");
            script.AppendLine("  timeout /t 1 /nobreak >NUL");
            script.AppendLine("  goto wait");
            script.AppendLine(")");
            script.AppendLine($"echo [%date% %time%] Starting msiexec...>>\"{logPath}\"");
            // /passive runs without prompts, /norestart suppresses a reboot, and /l*v writes a
            // verbose log to the same update.log path that the echo lines use.
            script.AppendLine($"msiexec /i \"{msiPath}\"{installDirProperty} /passive /norestart /l*v \"{logPath}\"");
            script.AppendLine("set EXITCODE=%ERRORLEVEL%");
            script.AppendLine($"echo [%date% %time%] msiexec finished with exit code %EXITCODE%>>\"{logPath}\"");

            if (appExecutablePath != null)
            {
                // The app is relaunched only for exit codes 0, 1638 and 3010, and only if the
                // executable still exists; any other code jumps to the end.
                script.AppendLine("if %EXITCODE% EQU 0 goto relaunch");
                script.AppendLine("if %EXITCODE% EQU 1638 goto relaunch");
                script.AppendLine("if %EXITCODE% EQU 3010 goto relaunch");
                script.AppendLine("goto end");
                script.AppendLine(":relaunch");
                script.AppendLine($"if exist \"{appExecutablePath}\" (");
                script.AppendLine($"  start \"\" \"{appExecutablePath}\"");
                script.AppendLine(")");
                script.AppendLine(":end");
            }

            // The file is written without a byte-order mark, since cmd would otherwise read the
            // BOM bytes as part of the first command.
            File.WriteAllText(scriptPath, script.ToString(), new UTF8Encoding(false));

            try
            {
                // With UseShellExecute on, the .cmd file is opened through its shell file
                // association.
                var startInfo = new ProcessStartInfo
                {
                    FileName = scriptPath,
                    UseShellExecute = true,
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                Process.Start(startInfo);
                StartupTrace.Write($"Update installer scheduled via {scriptPath}");
                return true;
            }
            catch (Exception ex)
            {
                // Launch errors are logged and reported as false; TryDownloadAndInstall turns that
                // into an exception.
                StartupTrace.Write($"Update installer launch failed: {ex.Message}");
                return false;
            }
        }

        private static string EnsureTrailingDirectorySeparator(string path)
        {
            // An empty path is returned unchanged, and a path already ending in either slash is
            // kept; C:\App gains the platform separator.
            if (path.Length == 0)
            {
                return path;
            }

            var last = path[path.Length - 1];
            if (last == '\\' || last == '/')
            {
                return path;
            }

            return path + System.IO.Path.DirectorySeparatorChar;
        }
    }
}
