/*
 * Advanced data type defined by its key: name, serialization name and generic arguments all come
 * from the key, while each new instance gets a fresh random Guid.
 */
using System;
using System.Collections.Generic;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class AdvDataType : DataType
    {
        public AdvDataType(AdvDataTypeKey key) : base(Guid.NewGuid())
        {
            Key = key;
        }

        public AdvDataTypeKey Key { get; }
        public override string Name => Key.Name;
        public override string GetSerializationName(IDataTypeManager typeManager) => Key.GetSerializationName(typeManager);
        public IReadOnlyCollection<DataTypeHandle> GenericArgs => Key.GenericArgs;
    }
}
