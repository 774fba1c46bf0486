/*
 * Generic base that wraps a global context for export. It keeps the typed context, exposes it as a
 * plain GlobalContext through the export interface, and forwards the interface code name and used
 * data types to the context.
 */
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Contexts
{
    public abstract class GlobalContextExport<T> : NamedTextTransformExportData, IGlobalContextExport, IInterfaceExport, IExportDataTypeConsumer
        where T : GlobalContext
    {
        /// <summary>
        /// Names the export after the context's code name, so a null context fails here before any
        /// field is set.
        /// </summary>
        protected GlobalContextExport(T data) : this(data, data.CodeName)
        {
        }

        protected GlobalContextExport(T data, string name) : base(name)
        {
            Data = data;
        }

        public T Data { get; private set; }

        GlobalContext IGlobalContextExport.Data => Data;

        public string InterfaceCodeName => Data.InterfaceCodeName;

        /// <summary>
        /// typesManager is ignored; the context reports its own types.
        /// </summary>
        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            return Data.GetUsedDataTypes();
        }

        /// <summary>
        /// True when at least one property's data type resolves to an entity data type; a context
        /// with no properties gives false.
        /// </summary>
        public bool HasEntityProperties(IDataTypeManager typeManager)
        {
            return Data.Properties.Any(p => typeManager.GetDataType(p.DataType) is IEntityDataType);
        }
    }
}
