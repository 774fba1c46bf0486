using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    /// <summary>
    /// Export of an enumeration; it is named after the enumeration's code name unless a name is
    /// given, and uses the enumeration's base type.
    /// </summary>
    public abstract class BaseEnumTypeExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        protected BaseEnumTypeExport(EnumType data) : this(data, data.CodeName)
        {
        }

        protected BaseEnumTypeExport(EnumType data, string name) : base(name)
        {
            Data = data;
        }

        public EnumType Data { get; }

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            yield return typesManager.Manager.GetHandle(Data.BaseDataTypeKey);
        }
    }
}
