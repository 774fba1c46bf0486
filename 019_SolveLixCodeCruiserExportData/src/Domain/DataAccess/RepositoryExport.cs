/*
 * Base classes for repository exports over an entity export. The shared base stores the entity and
 * reports its data types, and two thin subclasses only fix the name, so Customer gives
 * CustomerRepository and ICustomerRepository.
 */
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Contracts;
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Domain.DataAccess
{
    public abstract class RepositoryBaseExport<T> : NamedTextTransformExportData, IExportDataTypeConsumer
        where T : IEntityExport
    {
        protected RepositoryBaseExport(T data, string name) : base(name)
        {
            Data = data;
        }

        public T Data { get; private set; }

        /// <summary>
        /// Lazily yields the entity's own data type first and then every type the entity export
        /// reports; duplicates between the two are not removed.
        /// </summary>
        public virtual IEnumerable<DataTypeHandle> GetUsedDataTypes(IExportDataTypeManager typesManager)
        {
            yield return typesManager.Manager.GetHandle(Data.Data.DataType);

            foreach (var dataType in Data.GetUsedDataTypes(typesManager))
            {
                yield return dataType;
            }
        }
    }

    public abstract class RepositoryExport<T> : RepositoryBaseExport<T>
        where T : IEntityExport
    {
        protected RepositoryExport(T data) : base(data, $"{data.CodeName}Repository")
        {
        }
    }

    public abstract class RepositoryInterfaceExport<T> : RepositoryBaseExport<T>
        where T : IEntityExport
    {
        protected RepositoryInterfaceExport(T data) : base(data, $"I{data.CodeName}Repository")
        {
        }
    }
}
