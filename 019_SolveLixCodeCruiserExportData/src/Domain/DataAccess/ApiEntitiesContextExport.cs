/*
 * Holds the entity exports for a text transform named "ApiDbContext.Entities" and reports one data
 * type handle per entity to the type manager, in list order.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class ApiEntitiesContextExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public ApiEntitiesContextExport(IList<DataEntityExport> dataObjects) : base("ApiDbContext.Entities")
        {
            DataObjects = dataObjects;
        }
        
        public IList<DataEntityExport> DataObjects { get; private set; }
        
        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            // Each handle is requested as neither collection nor nullable. The query is lazy, so
            // DataObjects is read only when the result is enumerated. Repeated types are not
            // removed.
            return DataObjects.Select(d => typesManager.Manager.GetHandle(d.Data.DataType, false, false));
        }
    }
}
