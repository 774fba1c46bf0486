/*
 * Wraps one entity export for a managed-code template named by the entity's code name. Its
 * data-type needs are passed on unchanged to the wrapped entity, so the types it reports always
 * match that entity's types.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel
{
    [SimpleManagedCodeExportImportFormat]
    public class BusinessEntityExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public BusinessEntityExport(IEntityExport data)
        : base(data.CodeName)
        {
            Data = data;
        }


        public IEntityExport Data { get; }


        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            // Delegates fully; this class adds no data types of its own.
            return Data.GetUsedDataTypes(typesManager);
        }
    }
}
