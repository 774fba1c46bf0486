/*
 * Attribute that serializes an IAzureConnection reference as its name through
 * TreeModelItemLinkConverter.
 */
using SolveLix.CodeCruiser.Data.Contracts.Connections;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public class AzureConnectionLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<IAzureConnection>
{
}
