/*
 * Provides a managed-code template with what it needs to generate a collection manager for one
 * entity. The export is named "<CodeName>CollectionManager" unless a subclass supplies another
 * name. It exposes the entity's child-collection relations, the C# expression that builds the
 * primary key from obj, and the key and entity data types to declare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Relations;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel
{
    [SimpleManagedCodeExportImportFormat]
    public class CollectionManagerExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        public CollectionManagerExport(IEntity entity)
            : this(entity, entity.GetCollectionManagerClassName())
        {
        }

        /// <summary>
        /// Protected so that a subclass can reuse all the members under a different name.
        /// </summary>
        protected CollectionManagerExport(IEntity entity, string name)
            : base(name)
        {
            Entity = entity;
        }


        public IEntity Entity { get; private set; }

        public IEnumerable<Relation> ChildInRelationsWithChildList
        {
            get
            {
                // Only a DataObject has relations; any other entity gets an empty sequence.
                DataObject data = Entity as DataObject;

                if(data == null)
                    return Array.Empty<Relation>();

                // Where is lazy, so the relations are filtered again each time the result is
                // enumerated. A relation counts only if its navigation to the child exists and is
                // a child collection.
                return data.Relations.Where(r =>
                {
                    var navigation = r.NavigationToChildProperty;

                    return navigation != null && navigation.FieldType == EntityFieldType.NavigationChildCollection;
                });
            }
        }

        public string GetCreatePKString(IExportDataTypeManager manager)
        {
            // No key gives an empty string. A single key field gives "obj.Id". Several fields call
            // the key type's constructor; for example, fields Id and Version with key type
            // OrderKey give "new OrderKey(obj.Id, obj.Version)".
            switch(Entity.Key.Count)
            {
                case 0:
                    return string.Empty;
                case 1:
                    return $"obj.{Entity.Key.Fields.First().Name}";
                default:
                    string args = string.Join(", ", Entity.Key.Fields.Select(f => "obj." + f.CodeName));

                    return $"new {manager.GetTypeCodeName(Entity.KeyDataTypeKey)}({args})";
            }
        }

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            // The key type is reported only when the entity has a key. The entity's own data type
            // is always reported.
            if(Entity.HasKey)
                yield return typesManager.Manager.GetHandle(Entity.KeyDataTypeKey);

            yield return typesManager.Manager.GetHandle(Entity.DataType);
        }
    }
}
