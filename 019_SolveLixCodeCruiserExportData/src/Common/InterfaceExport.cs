/*
 * Wraps interface data for export, names the export after the data's InterfaceCodeName, and
 * forwards data-type queries to the wrapped object.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Common
{
    [SimpleManagedCodeExportImportFormat]
    public sealed class InterfaceExport<T> : NamedTextTransformExportData, IExportDataTypeConsumer where T : IInterfaceExport
    {
        /// <summary>
        /// The constructor is internal, so other assemblies create instances through ToInterface;
        /// data is dereferenced for the base name, so a null reference throws.
        /// </summary>
        internal InterfaceExport(T data) : base(data.InterfaceCodeName)
        {
            Data = data;
        }

        public T Data { get; private set; }

        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            return Data.GetUsedDataTypes(typesManager);
        }
    }
}
