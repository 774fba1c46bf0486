/*
 * Builds several export views over one server global context. ServerGlobalContextExport wraps the
 * context, and each other export takes that wrapper and takes its name from it: the client-side
 * export uses the wrapper's name, the controller export uses the context code name plus
 * Controller, and the DTO export uses the DTO code name. The client-side and DTO exports keep the
 * wrapper and pass data type queries on to it. The controller export keeps the unwrapped context
 * and its route name and asks the context directly for its types.
 */
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Contexts
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class ClientSideServerGlobalContextExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public ClientSideServerGlobalContextExport(ServerGlobalContextExport data)
            : base(data.Name)
        {
            Data = data;
        }

        public ServerGlobalContextExport Data { get; private set; }

        public IEnumerable<DatatypeSystem.Contracts.DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            return Data.GetUsedDataTypes(typesManager);
        }
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class ServerGlobalContextControllerExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        /// <summary>
        /// For a context with code name Orders the export is named OrdersController.
        /// </summary>
        public ServerGlobalContextControllerExport(ServerGlobalContextExport data)
            : base($"{data.Data.CodeName}Controller")
        {
            Data = data.Data;
            // Read once here, so a route name set on the context afterwards is not reflected.
            Route = data.Data.RouteName;
        }

        public ServerGlobalContext Data { get; private set; }

        public string Route { get; private set; }

        /// <summary>
        /// typesManager is not used; the types come straight from the context.
        /// </summary>
        public IEnumerable<DatatypeSystem.Contracts.DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            return Data.GetUsedDataTypes();
        }
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class ServerGlobalContextDtoExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public ServerGlobalContextDtoExport(ServerGlobalContextExport data)
            : base(data.Data.DtoCodeName)
        {
            Data = data;
        }

        public ServerGlobalContextExport Data { get; private set; }

        public IEnumerable<DatatypeSystem.Contracts.DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            return Data.GetUsedDataTypes(typesManager);
        }
    }

    [SimpleManagedCodeExportImportFormat]
    public sealed class ServerGlobalContextExport : GlobalContextExport<ServerGlobalContext>
    {
        public ServerGlobalContextExport(ServerGlobalContext data)
            : base(data)
        {
        }
    }
}
