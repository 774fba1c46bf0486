/*
 * Option classes for export modules, filled by configuration binding in BaseExportModule.
 * ExportModuleOptions defaults Enabled to true and creates its Maintenance and Diagnostics objects
 * at construction. Among the diagnostics flags, only RunEfAddMigrationAfterExport defaults to
 * true.
 */
namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public sealed class DiagnosticsOptions
    {
        public bool RunEfAddMigrationAfterExport { get; set; } = true;

        public bool WaitBeforeImportCustomCode { get; set; }

        public bool RunDotnetRestoreAfterExport { get; set; }

        public bool ShowPostProcessingExecution { get; set; }

        public bool LeaveTemporaryExport { get; set; }
    }

    /// <summary>
    /// The protected constructor lets only derived option types be created; BaseExportModule
    /// requires them to have a parameterless constructor.
    /// </summary>
    public abstract class ExportModuleOptions : IExportOptions
    {
        protected ExportModuleOptions() {}
        public bool Enabled { get; set; } = true;

        public MaintenanceOptions Maintenance { get; set; } = new();

        public DiagnosticsOptions Diagnostics { get; set; } = new();
    }

    public sealed class MaintenanceOptions
    {
        public bool PrepareTemplateOrigin { get; set; }
    }
}
