/*
 * Base for exports of entity fields. It wraps the field data together with the owning entity
 * export and reads the field's type, field kind, file storage and database mapping from it. File
 * storage and database mapping values come only from PlainDataObjectProperty data and are null for
 * other data. Subclasses decide IsHidden.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.Database.Contracts;
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Domain
{
    public abstract class ObjectPropertyExport<T> : SysObjectExport<T>, IObjectPropertyExport where T : IEntityField, ISysObject
    {
        public abstract bool IsHidden { get; }

        protected ObjectPropertyExport(IEntityExport parent, T data, IDbObject dbObject, int id) : base(data, id, dbObject, parent)
        {
            Parent = parent;
        }

        public virtual Guid DataTypeKey
        {
            get
            {
                try
                {
                    var data = Data;
                    // Missing data, or any exception while reading it, gives Guid.Empty, so
                    // comparisons against known type guids simply do not match.
                    return data == null ? Guid.Empty : data.DataTypeKey;
                }
                catch
                {
                    return Guid.Empty;
                }
            }
        }
        
        public virtual DataTypeHandle GetDataType(IDataTypeManager manager)
        {
            // Unlike DataTypeKey, this reads Data directly, with no null check or catch.
            return Data.GetDataType(manager);
        }
        public virtual EntityFieldType FieldType { get { return Data.FieldType; } }
        public string FileStorageName
        {
            // Null when the data is not a PlainDataObjectProperty or has no file storage.
            get { return (Data as PlainDataObjectProperty)?.FileStorage?.Name; }
        }

        public string FileStoragePathPostfix
        {
            get { return (Data as PlainDataObjectProperty)?.FileStorageDirectoryPostfix; }
        }
        public IDatabaseFieldSettings DatabaseField
        {
            get { return (Data as PlainDataObjectProperty)?.DatabaseMapping; }
        }
        public IEntityExport Parent { get; }

        public virtual bool IsJsonIgnore
        {
            // True for private fields and for every field that is not a child navigation
            // collection. Only a non-private child navigation collection gives false.
            get { return Data.IsPrivate() || Data.FieldType != EntityFieldType.NavigationChildCollection; }
        }
        /// <summary>
        /// This explicit implementation exposes the typed data as IEntityField through
        /// ISysFieldExport.
        /// </summary>
        IEntityField ISysFieldExport.Data { get { return Data; } }
    }
}
