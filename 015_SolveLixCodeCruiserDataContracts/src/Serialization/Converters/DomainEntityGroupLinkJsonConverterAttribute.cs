/*
 * Sealed attribute that serializes an IDomainEntityGroup reference as its name via
 * TreeModelItemLinkConverter.
 */
using SolveLix.CodeCruiser.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public sealed class
    DomainEntityGroupLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<IDomainEntityGroup>
{
}
