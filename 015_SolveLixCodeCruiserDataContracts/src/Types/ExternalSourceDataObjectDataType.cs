/*
 * Data type of an external source entity, keyed by its Guid and named by its code name.
 */
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

public sealed class ExternalSourceDataObjectDataType : EntityDataType<IExternalSourceDataObject>
{
    public ExternalSourceDataObjectDataType(IExternalSourceDataObject entity) : base(
        entity)
    {
    }
}
