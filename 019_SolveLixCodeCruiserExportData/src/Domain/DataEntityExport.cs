/*
 * Two entity exports that differ only in database objects: a data object passes its mapped
 * database object to the base export and resolves one for each plain field, while an external
 * source entity passes none and marks itself as external. The CreateProperty overrides build each
 * field's property export.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    /// <summary>
    /// Export of a database entity; the entity and its plain fields carry their database objects.
    /// </summary>
    public sealed class DataEntityExport : EntityExport<DataObject, EntityPropertyExport<EntityField>>
    {
        /// <summary>
        /// GetDbObject is reached only when DatabaseMapping exists; an unmapped data object passes
        /// null.
        /// </summary>
        public DataEntityExport(DataObject data, SysObjectKeysContext objectKeys, Func<IEntity, IKeysContext, IEnumerable<ICUDActionExport>> getCUDActions)
            : base(data, objectKeys, getCUDActions, data.DatabaseMapping?.GetDbObject(), data.Properties)
        {
        }

        protected override EntityPropertyExport<EntityField> CreateProperty(EntityField field, int id)
        {
            // Only a PlainDataObjectProperty with a mapping gets a database object, resolved
            // against the entity's own mapping; any other field gets null.
            return new EntityPropertyExport<EntityField>(this, field, (field as PlainDataObjectProperty)?.DatabaseMapping?.GetDbObject(Data.DatabaseMapping), id);
        }
    }

    /// <summary>
    /// Export of an entity read from an external source; it has no database objects.
    /// </summary>
    public sealed class ExternalSourceDataObjectExport : EntityExport<ExternalSourceDataObject, EntityPropertyExport<EntityField>>
    {
        public ExternalSourceDataObjectExport(ExternalSourceDataObject data, SysObjectKeysContext objectKeys, Func<IEntity, IKeysContext, IEnumerable<ICUDActionExport>> getCUDActions)
            : base(data, objectKeys, getCUDActions, null, data.Properties)
        {
        }

        public override bool IsExternalSource => true;

        protected override EntityPropertyExport<EntityField> CreateProperty(EntityField field, int id)
        {
            // No database object for any field.
            return new EntityPropertyExport<EntityField>(this, field, null, id);
        }
    }
}
