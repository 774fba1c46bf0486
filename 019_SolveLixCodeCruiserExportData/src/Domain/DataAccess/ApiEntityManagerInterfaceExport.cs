/*
 * Carries the entity exports for a text transform named "IApiEntityManager" and gives the type
 * manager the data type handle of every entity in the list.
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
    public sealed class ApiEntityManagerInterfaceExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public ApiEntityManagerInterfaceExport(IList<DataEntityExport> dataObjects) : base("IApiEntityManager")
        {
            DataObjects = dataObjects;
        }
        
        public IList<DataEntityExport> DataObjects { get; private set; }
        
        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            // The handles use the non-collection, non-nullable form of each entity's type. They
            // are produced lazily from DataObjects, and duplicates stay in the sequence.
            return DataObjects.Select(d => typesManager.Manager.GetHandle(d.Data.DataType, false, false));
        }
    }
}
