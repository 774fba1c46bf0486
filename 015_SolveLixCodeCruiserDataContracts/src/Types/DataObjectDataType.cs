/*
 * Specializes the entity data type for data objects; the constructor only forwards the entity.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

public sealed class DataObjectDataType : EntityDataType<IDataObject>
{
    public DataObjectDataType(IDataObject entity) : base(
        entity)
    {
    }
}
