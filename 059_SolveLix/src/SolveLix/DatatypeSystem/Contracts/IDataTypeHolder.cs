using System;
using System.Collections.Generic;

namespace SolveLix.DatatypeSystem.Contracts
{

    /// <summary>
    /// Contains info about current datatypes
    /// </summary>
    public interface IDataTypeHolder
    {

        IDataType GetDataType(Guid dataTypeKey);


        /// <summary>
        /// Unlike IDataTypeManager, this takes a plain collection flag in place of a modifier
        /// filter.
        /// </summary>
        IEnumerable<DataTypeDescriptor> GetDataTypes(DataTypeClasses classes, bool collection = false);
    }
}
