/*
 * Attribute that serializes an IEntity reference as its name via TreeModelItemLinkConverter.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public class EntityContractLinkJsonConverter :
    TreeModelItemLinkJsonConverterAttribute<IEntity>
{
}
