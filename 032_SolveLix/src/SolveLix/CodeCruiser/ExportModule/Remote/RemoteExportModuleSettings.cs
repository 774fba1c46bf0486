/*
 * Adapts the module-wide RemoteExportSettings and the per-solution RemoteExportSolutionSettings to
 * IExportModuleSettings. Login and Password read and write through to Settings, and Preview to
 * SolutionSettings. Edits made through this object therefore land in the same instances that
 * RemoteExportModule.SaveSettings passes to Serialize.
 */
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.ExportModule.Contracts;

namespace SolveLix.CodeCruiser.ExportModule.Remote;

sealed class RemoteExportModuleSettings: IExportModuleSettings
{
    public RemoteExportModuleSettings(
        RemoteExportSettings settings, 
        RemoteExportSolutionSettings solutionSettings)
    {
        Settings = settings;
        SolutionSettings = solutionSettings;
    }

    public string Login
    {
        get => Settings.Login; 
        set => Settings.Login = value;
    }
        
    public string Password
    {
        get => Settings.Password;
        set => Settings.Password = value;
    }

    public bool Preview
    {
        get => SolutionSettings.Preview;
        set => SolutionSettings.Preview = value;
    }
        
    public RemoteExportSettings Settings { get; }
    public RemoteExportSolutionSettings SolutionSettings { get; }
}
