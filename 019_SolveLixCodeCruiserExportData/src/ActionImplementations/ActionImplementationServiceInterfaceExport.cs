/*
 * Wraps a service export as a named text-transform item and reports the data types that service
 * uses.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class ActionImplementationServiceInterfaceExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public ActionImplementationServiceInterfaceExport(IActionImplementationServiceExport service, bool includePrivate = false)
            : base($"I{service.Name}")
        {
            Service = service;
            IncludePrivate = includePrivate;
        }

        public IActionImplementationServiceExport Service { get; }

        public bool IncludePrivate { get; }

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager) => Service.GetUsedDataTypes(typesManager);
    }
}
