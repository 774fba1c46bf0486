/*
 * Takes all lookups of types and type lists from an injected IDataTypeHolder; only the
 * serialization-name lookup is left to the base manager.
 */
using System.Collections.Generic;

namespace SolveLix.DatatypeSystem.Contracts
{
    public class DataTypeManager : BaseDataTypeManager
    {
        private readonly IDataTypeHolder _holder;

        /// <summary>
        /// Protected, so only a derived class can create an instance and supply the holder.
        /// </summary>
        protected DataTypeManager(IDataTypeHolder holder)
        {
            _holder = holder;
        }
        public override DataTypeHandle GetDataTypeHandleBySerializationName(string handleName)
        {
            return base.GetDataTypeHandleBySerializationName(handleName);
        }

        public override IDataType GetDataType(System.Guid dataTypeKey)
        {
            return _holder.GetDataType(dataTypeKey);
        }

        protected override IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, bool collection = false)
        {
            return _holder.GetDataTypes(classes, collection);
        }
        public override DataTypeDescriptor GetDataTypeDescriptor(DataTypeHandle handle)
        {
            // If the holder returns null for the GUID, the GetDataTypeDescriptor extension returns
            // null instead of throwing.
            return _holder.GetDataType(handle.Guid).GetDataTypeDescriptor(handle, this);
        }
    }
}
