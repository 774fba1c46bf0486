/*
 * Central lookup contract for data types. It resolves descriptors, data types and handles from
 * members, keys or serialization names, and supplies converters between two handles. The JSON
 * handle converter round-trips handles through GetDataTypeHandleBySerializationName.
 */
using System;
using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts.Converters;

namespace SolveLix.DatatypeSystem.Contracts
{
    public interface IDataTypeManager
    {
        IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, DataTypeModifierFilter modifier = DataTypeModifierFilter.Single);

        DataTypeDescriptor GetDataTypeDescriptor(ITyped member);

        DataTypeDescriptor GetDataTypeDescriptor(DataTypeHandle dataType);

        IDataType GetDataType(ITyped member);

        IDataType GetDataType(Guid dataTypeKey);

        IDataType GetDataType(DataTypeHandle dataType);

        DataTypeHandle GetDataTypeHandleBySerializationName(string handleName);

        IDataTypeConverter GetConverter(DataTypeHandle from, DataTypeHandle to);
    }
}
