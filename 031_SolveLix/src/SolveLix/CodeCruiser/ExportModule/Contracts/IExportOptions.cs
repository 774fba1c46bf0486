/*
 * Read-only view of the export options that ExportModuleOptions implements.
 */
namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public interface IExportOptions
    {
        bool Enabled { get; }
        MaintenanceOptions Maintenance { get; }
        DiagnosticsOptions Diagnostics { get; }
    }

}
