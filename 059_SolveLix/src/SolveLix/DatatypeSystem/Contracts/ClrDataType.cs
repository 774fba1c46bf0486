/*
 * Wraps a CLR System.Type as a data type, using its type code name for both display and
 * serialization and taking value-type status from it.
 */
using System;
using SolveLix.Common;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class ClrDataType : DataType
    {
        public ClrDataType(Guid guid, Type type) : base(guid)
        {
            ClrType = type;
            Name = type.GetTypeCodeName();
        }

        public Type ClrType { get; }

        public Type ResolveHandle(DataTypeHandle handle) => Resolve(handle.IsNullable, handle.IsCollection); 

        /// <summary>
        /// Nullable wraps only value types and is applied before the collection step, so int with
        /// both flags becomes int?[] while string stays string[].
        /// </summary>
        private Type Resolve(bool isNullable, bool isCollection = false)
        {
            Type type = null;

            type = ClrType;
            if (isNullable && IsValueType())
                type = typeof(System.Nullable<>).MakeGenericType(type);

            if (isCollection)
                type = type.MakeArrayType();

            return type;
        }

        public override string Name { get; }

        public override string GetSerializationName(IDataTypeManager typeManager) => ClrType.GetTypeCodeName();

        public override bool IsValueType(IDataTypeManager manager = null) => ClrType.IsValueType;
    }
}
