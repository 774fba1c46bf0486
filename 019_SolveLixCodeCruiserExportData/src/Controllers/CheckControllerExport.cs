/*
 * Export data for a controller named CheckController, carrying the version supplied by the caller
 * and the UTC time at which the export was created.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using System;

namespace SolveLix.CodeCruiser.Export.Data.Controllers
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class CheckControllerExport : NamedTextTransformExportData
    {
        public CheckControllerExport(Version systemVersion)
            : base("CheckController")
        {
            SystemVersion = systemVersion;
            // Set once in the constructor, so every read returns the same value.
            Initialization = DateTime.UtcNow;
        }

        public Version SystemVersion { get; }

        public DateTime Initialization { get; }
    }
}
