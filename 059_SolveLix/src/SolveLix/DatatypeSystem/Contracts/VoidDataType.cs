/*
 * Data type for no value, whose name and serialization name are both "void".
 */
using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class VoidDataType : DataType
    {
        public VoidDataType(System.Guid guid) : base(guid)
        {

        }

        public override string Name { get { return "void"; } }

        public override string GetSerializationName(IDataTypeManager typeManager)
        {
            return "void";
        }
    }
}
