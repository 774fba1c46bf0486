/*
 * Wraps a custom type for export and reports which data types its generated code depends on, so
 * the type manager can derive the namespaces it needs. GetUsedDataTypes lazily yields the base
 * type's handle when a base key is set, then each property's type. Repeated types are left in, and
 * GetUsings collapses the namespaces they produce.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Types
{
    [SimpleManagedCodeExportImportFormat]
    public class CustomTypeExport : NamedTextTransformExportData, IExportDataTypeConsumer
    {
        /// <summary>
        /// The custom type's code name becomes the name of the export item.
        /// </summary>
        public CustomTypeExport(CustomType data) : base(data.CodeName)
        {
            Data = data;
        }

        public CustomType Data { get; private set; }

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            if (Data.BaseDataTypeKey != null)
                yield return typesManager.Manager.GetHandle(Data.BaseDataTypeKey.Value);

            foreach (var dataTypeHandle in Data.Properties.Select(property => property.DataType))
                yield return dataTypeHandle;
        }
    }
}
