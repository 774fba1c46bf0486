/*
 * Generic base for controller exports over an entity export. A subclass supplies the name, and the
 * base exposes the entity's code name and security settings and reports the data types the
 * controller needs.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Controllers
{
    public abstract class ControllerExport<T> : NamedTextTransformExportData, IExportDataTypeConsumer
        where T : IEntityExport
    {
        protected ControllerExport(T data, string name) : base(name)
        {
            Data = data;
        }

        public string EntityName => Data.CodeName;

        public T Data { get; }

        /// <summary>
        /// The entity export itself serves as the security description, which compiles only because
        /// IEntityExport is ISecured.
        /// </summary>
        public ISecured Security => Data;

        /// <summary>
        /// Lazily yields the key's data type handle first when the entity has a key, then the
        /// entity's own data type.
        /// </summary>
        public IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            if (Data.Data.HasKey)
            {
                yield return typesManager.Manager.GetHandle(Data.Data.KeyDataTypeKey);
            }

            yield return typesManager.Manager.GetHandle(Data.Data.DataType);
        }
    }
}
