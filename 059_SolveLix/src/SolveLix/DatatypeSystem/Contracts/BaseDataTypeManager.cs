/*
 * Shared base for data type managers. Subclasses supply the raw type listing, the lookup by Guid
 * and the descriptor lookup. This class builds filtered listings, handle resolution from
 * serialized names and converter selection on top of them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts.Converters;

namespace SolveLix.DatatypeSystem.Contracts
{
    public abstract class BaseDataTypeManager : IDataTypeManager
    {
        protected abstract IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, bool collection = false);

        /// <summary>
        /// Maps the modifier flags onto the protected overload: Single gives the single listing,
        /// Collection the collection listing, and both give their union. Neither flag gives an
        /// empty sequence, never null.
        /// </summary>
        public IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, DataTypeModifierFilter modifier = DataTypeModifierFilter.Single)
        {
            IEnumerable<DataTypeDescriptor> e = null;

            if (modifier.HasFlag(DataTypeModifierFilter.Single))
                e = GetDataTypes(classes, false);

            if (modifier.HasFlag(DataTypeModifierFilter.Collection))
                e = e is null ? GetDataTypes(classes, true) : e.Union(GetDataTypes(classes, true));

            return e ?? Array.Empty<DataTypeDescriptor>();
        }

        public abstract IDataType GetDataType(Guid dataTypeKey);

        public IDataType GetDataType(ITyped member) => member is null ? null : GetDataType(member.DataTypeKey);

        public IDataType GetDataType(DataTypeHandle dataType) => dataType.IsEmpty ? null : GetDataType(dataType.Guid);

        public abstract DataTypeDescriptor GetDataTypeDescriptor(DataTypeHandle handle);

        public virtual DataTypeHandle GetDataTypeHandleBySerializationName(string handleName)
        {
            // The extension parses the name into prefix, moniker and flags and may resolve the
            // handle directly; an empty handle means the name must be looked up by prefix below.
            var h = handleName.GetDataTypeHandleBySerializationName(out (string Name, string Moniker, bool Nullable, bool Collection, bool) parsedHandle, out var dt);

            if (!h.IsEmpty) return h;

            DataType type;
            // For prefix custom: with moniker Order, the first single type of the Custom class
            // whose Name equals Order is taken; unknown prefixes resolve to nothing.
            switch (parsedHandle.Name)
            {
                case "custom:":
                    type = GetDataTypes(DataTypeClasses.Custom, DataTypeModifierFilter.Single).FirstOrDefault(x => x.Type.Name == parsedHandle.Moniker)?.Type;
                    break;

                case "entity:":
                    type = GetDataTypes(DataTypeClasses.Entity, DataTypeModifierFilter.Single).FirstOrDefault(x => x.Type.Name == parsedHandle.Moniker)?.Type;
                    break;

                case "entityKey:":
                    type = GetDataTypes(DataTypeClasses.EntityKey, DataTypeModifierFilter.Single).FirstOrDefault(x => x.Type.Name == parsedHandle.Moniker)?.Type;
                    break;

                case "enum:":
                    type = GetDataTypes(DataTypeClasses.Enum, DataTypeModifierFilter.Single).FirstOrDefault(x => x.Type.Name == parsedHandle.Moniker)?.Type;
                    break;

                default:
                    type = null;
                    break;
            }

            // An unresolved name throws instead of returning an empty handle; a match pairs the
            // found type's Guid with the parsed nullable and collection flags.
            return type == null
                ? throw new InvalidOperationException($"Unknown datatype handle '{handleName}'")
                : new DataTypeHandle(type.Guid, parsedHandle.Nullable, parsedHandle.Collection);
        }

        public IDataTypeConverter GetConverter(DataTypeHandle from, DataTypeHandle to) => GetConverter(GetDataTypeDescriptor(from), GetDataTypeDescriptor(to));

        protected virtual IDataTypeConverter GetConverter(DataTypeDescriptor from, DataTypeDescriptor to)
        {
            // CLR handlers can convert between each other
            return from.Type.IsClrType() && to.Type.IsClrType() ? new ClrTypesConverter(from, to) : (IDataTypeConverter)null;
        }

        /// <summary>
        /// Resolves the member's handle through this manager before building the descriptor; a null
        /// member yields null.
        /// </summary>
        public DataTypeDescriptor GetDataTypeDescriptor(ITyped member) => member is null ? null : GetDataTypeDescriptor(member.GetDataType(this));
    }
}
