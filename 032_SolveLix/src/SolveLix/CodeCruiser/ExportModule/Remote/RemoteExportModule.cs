/*
 * Remote export module, discovered through MEF as an IExportModule, that signs in to a server and
 * hands the solution to IRemoteExportService. Configure registers services only when a URL is set.
 * LoadSettings builds _moduleSettings, which Settings exposes and CheckPreRequirements reads, so
 * LoadSettings must run first. CheckPreRequirements validates the preview input, opens a DI scope
 * and authenticates. Export then uses and disposes that scope, so each export needs a fresh
 * CheckPreRequirements call.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading;
using BusinessFramework.Client.Contracts.Connection;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.Common;
using SolveLix.Common.Logging;
using SolveLix.Common.Progress;
using SolveLix.CodeCruiser.ExportModule.Remote.Services;
using SolveLix.CodeCruiser.ExportModule.Remote.Service;
using SolveLix.CodeCruiser.Export.Data.Services;
using Microsoft.Extensions.DependencyInjection;
using Data = SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Export.Services;


namespace SolveLix.CodeCruiser.ExportModule.Remote;

[Export(typeof(IExportModule))]
sealed class RemoteExportModule : BaseExportModule<RemoteExportModuleOptions> 
{
    /// <summary>
    /// Null until LoadSettings runs; Settings, SaveSettings and CheckPreRequirements all read it.
    /// </summary>
    private RemoteExportModuleSettings _moduleSettings;
    private string _settingsDirectory;

    public RemoteExportModule() : 
        base("Remote", Properties.Resources.ModuleName)
    {
    }

    private string SettingsDirectory
    {
        get
        {
            if (string.IsNullOrEmpty(_settingsDirectory))
            {
                return null;
            }
            if (Directory.Exists(_settingsDirectory))
            {
                return PathHelper.CreateDirectory(_settingsDirectory);
            }
            return _settingsDirectory;
        }
    }
    /// <summary>
    /// Scope opened by CheckPreRequirements and consumed by Export; null means no scope is ready.
    /// </summary>
    private IServiceScope _currentScope;

    /// <summary>
    /// Returns false without registering anything when Options.Url is empty. Otherwise it keeps the
    /// directory for the settings files and registers the module's services.
    /// </summary>
    protected override bool Configure( string settingsDirectory, IServiceCollection services, bool isConsoleRun)
    {
        if (string.IsNullOrEmpty(Options.Url))
        {
            return false;
        }
        _settingsDirectory = settingsDirectory;
            
        DependencyInjectionConfig.Configure(services, isConsoleRun, Options);
        return true;
    }

    private IServiceScope GetScope()
    {
        return Resolver.CreateScope();
    }
        
    /// <summary>
    /// Without a settings directory both settings objects keep their defaults. Otherwise a global
    /// settings.json and a per-solution file named by GetSolutionSettingFileName are read from that
    /// directory.
    /// </summary>
    public override void LoadSettings(ISolution solution)
    {
        var settings = new RemoteExportSettings();
        var solutionSettings = new RemoteExportSolutionSettings();
        if (!string.IsNullOrEmpty(SettingsDirectory))
        {
            settings = RemoteExportSettings.Deserialize(
                Path.Combine(SettingsDirectory, "settings.json")
            );
            solutionSettings = RemoteExportSolutionSettings.Deserialize(
               Path.Combine(SettingsDirectory, GetSolutionSettingFileName((Data.Solution)solution))
            );
        }
        _moduleSettings = new RemoteExportModuleSettings(settings, solutionSettings);
    }

    public override void SaveSettings(ISolution solution)
    {
        if (string.IsNullOrEmpty(SettingsDirectory))
        {
            return;
        }
        RemoteExportSettings.Serialize(Path.Combine(SettingsDirectory, "settings.json"), _moduleSettings.Settings);
        RemoteExportSolutionSettings.Serialize(Path.Combine(SettingsDirectory,  GetSolutionSettingFileName((Data.Solution)solution)), _moduleSettings.SolutionSettings);
    }

    public override IExportModuleSettings Settings => _moduleSettings;

    public override bool CheckPreRequirements(ISolution solution, out string message)
    {
        if (_moduleSettings.Preview)
        {
            // Flattens the screens of every screen group. Preview is refused when the module has
            // no screens at all, for example two groups with zero screens each.
            bool hasUiElementsOrScreens = ((Data.Module)solution.Module).ScreenGroups.SelectMany(screenGroup => screenGroup.Screens).Any();
            if (!hasUiElementsOrScreens)
            {
                message = "Can't preview without UI elements. Add at least one Screen.";

                return false;
            }
        }

        // The scope is created before authentication, so the ISession that signs in and the
        // IRemoteExportService used later by Export are resolved from the same scope. The out
        // message carries the sign-in outcome back to the caller.
        _currentScope = GetScope();

        var session = _currentScope.ServiceProvider.GetRequiredService<ISession>();
        return session.Authenticate(_moduleSettings.Login, _moduleSettings.Password, out message);
    }

    public override IExportResult Export(
        ISolution solution,
        SolutionExportSettings settings,
        ITrace trace,
        IProgress progress,
        CancellationToken cancellationToken)
    {
        if (_currentScope == null)
        {
            throw new Exception("Run CheckPreRequirements first");
        }

        // Disposing the scope at the end releases its scoped services. Clearing the field makes
        // the next Export throw until CheckPreRequirements opens a new scope.
        using (_currentScope)
        {
            var exportService = _currentScope.ServiceProvider.GetRequiredService<IRemoteExportService>();
            var exportResult = exportService.Export((Data.Solution)solution, settings, _moduleSettings.Settings, _moduleSettings.SolutionSettings, trace, progress, cancellationToken);

            _currentScope = null;
            return exportResult;
        }
    }
}
