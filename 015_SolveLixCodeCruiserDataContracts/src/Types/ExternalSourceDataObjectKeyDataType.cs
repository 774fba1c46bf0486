/*
 * Key data type of an external source entity; a single-field key uses that field's type in code.
 */
using SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects;

namespace SolveLix.CodeCruiser.Data.Contracts.Types;

public sealed class ExternalSourceDataObjectKeyDataType : EntityKeyDataType<IExternalSourceDataObject>
{
    public ExternalSourceDataObjectKeyDataType(IExternalSourceDataObject entity) : base(
        entity)
    {
    }
}
