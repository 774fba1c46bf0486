/*
 * Attribute that serializes an IDatabaseConnection reference as just its name, using
 * TreeModelItemLinkConverter.
 */
using SolveLix.CodeCruiser.Data.Contracts.Connections;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public class DatabaseConnectionLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<IDatabaseConnection>
{
}
