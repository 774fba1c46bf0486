/*
 * Exports an entity's key under the code name of the entity's key data type. It exposes the key
 * fields and reports the data type handle of each field.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class ObjectKeyExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        /// <summary>
        /// The name is taken from the type manager at construction, in the non-collection,
        /// non-nullable form of KeyDataTypeKey.
        /// </summary>
        public ObjectKeyExport(IEntity entity, IExportDataTypeManager typesManager) : base(typesManager.GetTypeCodeName(entity.KeyDataTypeKey, false, false))
        {
            Entity = entity;
        }
        
        private IEntity Entity { get; set; }
        
        public IEnumerable<IEntityField> Fields { get { return Entity.Key.Fields; } }
        
        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            // Returns one handle per key field, in field order. A composite key gives several
            // handles, possibly repeated.
            return Fields.Select(f => f.GetDataType(typesManager.Manager));
        }
    }
}
