/*
 * Specializes the entity key data type for data queries; the constructor only forwards the entity.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataQueries;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

public sealed class DataQueryKeyDataType : EntityKeyDataType<IDataQuery>
{
    public DataQueryKeyDataType(IDataQuery entity) : base(
        entity)
    {
    }
}
