/*
 * Data type whose display name and serialization name are fixed when it is built. The constructor
 * is internal, so outside code uses the two instances in DataTypeExtensions.
 */
using System;

namespace SolveLix.DatatypeSystem.Contracts
{
    public sealed class FileDataType : DataType
    {
        private readonly string _serializationName;

        internal FileDataType(System.Guid guid, string name, string serializationName, Guid? baseDataTypeKey = null) : base(guid, baseDataTypeKey)
        {
            _serializationName = serializationName;
            Name = name;
        }

        public override string Name { get; }

        /// <summary>
        /// Returns the stored name regardless of the manager, so a null manager works.
        /// </summary>
        public override string GetSerializationName(IDataTypeManager typeManager)
        {
            return _serializationName;
        }
    }
}
