/*
 * Builds the export model of an entity. The constructor takes the entity's object id, builds a
 * property export for each given field with ids from a key context scoped to that id, and splits
 * the properties into key and non-key lists. It then collects the CUD action exports from the same
 * key source. A subclass supplies the property type through CreateProperty. The other members read
 * the entity's flags or filter the property array, which does not change after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.Database.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    /// <summary>
    /// Export of an entity with its properties and CUD actions. The entity takes the next object
    /// id, its properties the following ids, then its CUD actions.
    /// </summary>
    [SimpleManagedCodeExportImportFormat]
    public abstract class EntityExport<T, TProperty> : SysObjectExport<T>, IEntityExport<T>
        where T : IEntity, ISysObject
        where TProperty : IObjectPropertyExport
    {
        private readonly TProperty[] _properties;

        protected EntityExport(T data, SysObjectKeysContext objectKeys, Func<IEntity, IKeysContext, IEnumerable<ICUDActionExport>> getCUDActions, IDbObject dbObject, IEnumerable<EntityField> fields)
            : base(data, objectKeys.GetNextId(), dbObject, null)
        {
            // Property ids come from a context tied to this object's id, not from the object-id
            // sequence itself.
            var fieldKeys = objectKeys.GetFieldKeyContext(ObjectId);
            // ToArray runs the lazy Select now, so the field ids are taken here, in field order,
            // before the CUD actions draw theirs.
            _properties = fields.Select(f => CreateProperty(f, fieldKeys.GetNextId())).ToArray();

            // An entity without a key gives an empty list, which puts every property in
            // ObjectNonPKProperties.
            var keyFields = data.HasKey ? data.Key.Fields.ToArray() : Array.Empty<IEntityField>();
            // The two filters are complementary, so each property lands in exactly one list and
            // both lists keep the field order.
            ObjectPKProperties = _properties.Where(p => keyFields.Contains(p.Data)).Cast<IObjectPropertyExport>().ToArray();
            ObjectNonPKProperties = _properties.Where(p => !keyFields.Contains(p.Data)).Cast<IObjectPropertyExport>().ToArray();
            // This runs after the properties, so the actions take the ids that follow them;
            // ToArray stops ids from being drawn again when the list is read later.
            CUDActions = getCUDActions(data, objectKeys).ToArray();
        }

        /// <summary>
        /// Called once per field from the base constructor chain, before the subclass constructor
        /// body has run, so it must not depend on state set in that body.
        /// </summary>
        protected abstract TProperty CreateProperty(EntityField field, int id);

        IEntity IEntityExport.Data => Data;

        public IReadOnlyList<IObjectPropertyExport> ObjectPKProperties { get; }
        public IReadOnlyList<IObjectPropertyExport> ObjectNonPKProperties { get; }
        public IReadOnlyCollection<ICUDActionExport> CUDActions { get; }

        /// <summary>
        /// Recomputed on every read, over a fresh array copy.
        /// </summary>
        public IEnumerable<IObjectPropertyExport> FileLinkProperties => GetAllObjectProperties().Where(p => p.DataTypeKey == DataTypeGuids.FileLink);

        public bool HasClassicId => Data.HasClassicId;
        public bool HasMultiKey => Data.HasMultiKey;
        public bool HasFileLinks => Data.HasFileLinks;
        /// <summary>
        /// Checks the property data types, whereas HasFileLinks is read from the entity data.
        /// </summary>
        public bool IsFileHolder => FileLinkProperties.Any();
        public virtual bool IsExternalSource => false;

        public override IEnumerable<ISysFieldExport> Children => _properties.Cast<ISysFieldExport>();

        public IEnumerable<TProperty> GetAllProperties() => _properties;

        /// <summary>
        /// Returns a new array on each call, so callers may keep or change it freely.
        /// </summary>
        public IReadOnlyCollection<IObjectPropertyExport> GetAllObjectProperties() => _properties.Cast<IObjectPropertyExport>().ToArray();

        public string GetKeyType(IExportDataTypeManager manager) => manager.GetTypeCodeName(Data.KeyDataTypeKey);

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            // Handles without a value are dropped, so only resolved data types come back.
            return Data.GetUsedDataTypes(typesManager.Manager).Where(h => h.HasValue).Select(h => h.Value);
        }
    }

    /// <summary>
    /// Export of one field of an exported entity.
    /// </summary>
    public class EntityPropertyExport<T> : ObjectPropertyExport<T> where T : EntityField
    {
        public EntityPropertyExport(IEntityExport parent, T data, IDbObject dbObject, int id) : base(parent, data, dbObject, id)
        {
        }

        public override bool IsHidden => false;

        /// <summary>
        /// Plain fields are ignored only when private; navigation fields follow the base rule.
        /// </summary>
        public override bool IsJsonIgnore => Data is INavigationDataObjectProperty ? base.IsJsonIgnore : Data.IsPrivate();
    }
}
