/*
 * Boots the WPF application from a service provider and a splash handle passed into the
 * constructor. OnStartup installs exception logging, sets up the jump list, loads images, applies
 * the saved theme and merges window resource dictionaries, then runs a mandatory update check that
 * can stop startup. Only if that check allows it does startup show the main window through the
 * runner, begin sign-in, start the optional update notification and request the optional MCP host
 * start. An exception thrown inside OnStartup's try block, or one reaching the dispatcher
 * unhandled, is traced, shown in a message box and ends the app with exit code -1.
 */
using System;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Windows;
using System.Windows.Shell;
using System.Windows.Threading;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.Services.Update;
using SolveLix.CodeCruiser.ViewModels.Dialogs.Settings;
using SolveLix.Common;
using SolveLix.CodeCruiser.Mcp;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Utils;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Windows;
using SolveLix.Windows.Contracts.Images;
using SolveLix.Windows.Dialogs;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser;

public partial class App : Application
{
    private IServiceProvider scope;
    private AnonymousDisposable splash;

    public App(IServiceProvider _scope, AnonymousDisposable _splash)
    {
        scope = _scope;
        splash = _splash;
    }

    static App()
    {
        // Registered once per AppDomain in the static constructor, this only traces exceptions
        // from any thread; it does not mark them handled or keep the process alive.
        AppDomain.CurrentDomain.UnhandledException += (_, args) =>
        {
            StartupTrace.Write("UnhandledException: " + args.ExceptionObject?.ToString());
        };
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        // Subscribed outside the try block, so the handler stays attached even when startup fails.
        DispatcherUnhandledException += OnDispatcherUnhandledException;

        try
        {
            StartupTrace.Write("OnStartup: begin");

            ShowJumpListRecentCategory();

            StartupTrace.Write("OnStartup: imageLoader");
            scope.GetRequiredService<IImageLoader>().Load();

            StartupTrace.Write("OnStartup: ApplyTheme");
            var themeService = scope.GetRequiredService<IThemeService>();
            var settings = scope.GetRequiredService<ISettingsService>();
            // Subscribed before ApplyTheme, so a ThemeChanged raised by the initial apply also
            // reaches DialogTheme.
            themeService.ThemeChanged += (_, _) => DialogTheme.Apply();
            themeService.ApplyTheme(settings.Common.Theme);

            StartupTrace.Write("OnStartup: resources");
            var mainWindowResources = scope.GetServices<IMainWindowResources>();
            // Dictionaries are appended in service registration order; in WPF lookup a later
            // merged dictionary wins a duplicate key.
            foreach (var resource in mainWindowResources.SelectMany(r => r.GetResources()))
            {
                Resources.MergedDictionaries.Add(resource);
            }

            StartupTrace.Write("OnStartup: mandatory update check");
            // If the check returns false with the flag unset, startup stops here with exit code
            // -1. With the flag set, Shutdown(-1) is skipped here.
            if (!EnsureMandatoryUpdate(out var updateTookOverShutdown))
            {
                if (!updateTookOverShutdown)
                    Shutdown(-1);
                return;
            }

            StartupTrace.Write("OnStartup: resolve runner");
            var runner = scope.GetRequiredService<IMainWindowRunner>();
            StartupTrace.Write("OnStartup: runner.Run");
            runner.Run(e, splash);

            SignInService();
            UpdateNotification();

            // GetService yields null when no starter is registered, so the MCP host is optional.
            var mcpStarter = scope.GetService<IMcpHostStarter>();
            mcpStarter?.RequestStart();

            StartupTrace.Write("OnStartup: complete");

            base.OnStartup(e);
        }
        catch (Exception ex)
        {
            StartupTrace.Write("OnStartup failed: " + ex);
            MessageBox.Show(
                "Code Cruiser failed to start:\n\n" + ex.Message,
                "Code Cruiser",
                MessageBoxButton.OK,
                MessageBoxImage.Error);
            Shutdown(-1);
        }
    }

    private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        StartupTrace.Write("DispatcherUnhandledException: " + e.Exception?.ToString());
        MessageBox.Show(
            "Code Cruiser encountered an error:\n\n" + e.Exception.Message,
            "Code Cruiser",
            MessageBoxButton.OK,
            MessageBoxImage.Error);
        // Marking the exception handled stops the default WPF crash, but the app still shuts down
        // with -1.
        e.Handled = true;
        Shutdown(-1);
    }

    protected override void OnLoadCompleted(System.Windows.Navigation.NavigationEventArgs e)
    {
        base.OnLoadCompleted(e);
    }

    private static void ShowJumpListRecentCategory()
    {
        var jumpList = new JumpList
        {
            ShowRecentCategory = true
        };

        JumpList.SetJumpList(Current, jumpList);
    }

    private void SignInService()
    {
        var signInService = scope.GetRequiredService<ISignInService>();

        // SignInAsync is not awaited, so startup continues while sign-in runs.
        if (signInService.Enabled)
            signInService.SignInAsync();
    }

    private bool EnsureMandatoryUpdate(out bool shuttingDownForUpdate)
    {
        shuttingDownForUpdate = false;

        var options = scope.GetRequiredService<AppUpdaterOptions>();

        // Returning true means startup continues, for example Enabled=true with ForceUpdate=false.
        if (!options.Enabled || !options.ForceUpdate)
            return true;

        var checker = scope.GetRequiredService<ICheckForUpdatesService>();
        var info = checker.Check();

        // A null result from Check leads to a block only when BlockWhenCheckFails is set; the flag
        // stays false, so the caller calls Shutdown(-1).
        if (info is null)
            return !options.BlockWhenCheckFails;

        if (!info.IsUpdateRequired())
        {
            StartupTrace.Write(
                $"Startup update skipped: current={info.CurrentVersion}, remote={info.UpdateVersion}");
            return true;
        }

        if (options.AutoInstall)
        {
            var updater = scope.GetRequiredService<IMandatoryUpdateService>();
            var applied = updater.TryApply(info);

            // When TryApply reports false, the flag makes the caller return without calling
            // Shutdown(-1).
            if (!applied)
                shuttingDownForUpdate = true;

            return applied;
        }

        // Without auto-install, the mandatory dialog is shown and false is returned with the flag
        // unset, so the caller then calls Shutdown(-1).
        var dialog = scope.GetRequiredService<ICheckForUpdatesDialogService>();
        dialog.Show(info, mandatory: true);

        return false;
    }

    private void UpdateNotification()
    {
        var updateOptions = scope.GetRequiredService<AppUpdaterOptions>();

        // Skipped under ForceUpdate because EnsureMandatoryUpdate already handled the check.
        if (!updateOptions.Enabled || updateOptions.ForceUpdate)
            return;

        var checkForUpdatesService = scope.GetRequiredService<ICheckForUpdatesService>();
        checkForUpdatesService.OnUpdateAvailable += (_, updateInfo) =>
        {
            // Invoke marshals onto the UI dispatcher, since the event may be raised off the UI
            // thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var checkForUpdatesDialogService = scope.GetRequiredService<ICheckForUpdatesDialogService>();
                checkForUpdatesDialogService.Show(updateInfo, mandatory: false);
            });
        };
        // CheckAsync is not awaited; the dialog appears only if OnUpdateAvailable fires later.
        checkForUpdatesService.CheckAsync();
    }
}
