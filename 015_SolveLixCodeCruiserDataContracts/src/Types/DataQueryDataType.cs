/*
 * Specializes the entity data type for data queries; the constructor only forwards the entity.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

public sealed class DataQueryDataType : EntityDataType<IDataQuery>
{
    public DataQueryDataType(IDataQuery entity) : base(
        entity)
    {
    }
}
