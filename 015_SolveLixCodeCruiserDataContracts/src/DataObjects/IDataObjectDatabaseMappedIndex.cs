/*
 * A data object index mapped to database index settings; its Fields narrow the index's fields to
 * database-mapped plain properties.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.Data.Contracts.Solution;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    public interface IDataObjectDatabaseMappedIndex : IDataObjectIndex, IDatabaseMapped<IDatabaseDataObjectIndexSettings>
    {
        IEnumerable<IPlainDataObjectPropertyDatabaseMapped> Fields { get; }
    }
}
