using System.Collections.Generic;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Export
{
    /// <summary>
    /// Object that reports the data types its generated code uses.
    /// </summary>
    public interface IExportDataTypeConsumer
    {
        /// <summary>
        /// Gets the used data types.
        /// </summary>
        /// <param name="typesManager">The types manager.</param>
        /// <returns></returns>
        IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager);
    }
}
