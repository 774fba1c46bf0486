/*
 * Specializes the entity key data type for data objects; the constructor only forwards the entity.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

public sealed class DataObjectKeyDataType : EntityKeyDataType<IDataObject>
{
    public DataObjectKeyDataType(IDataObject entity) : base(
        entity)
    {
    }
}
