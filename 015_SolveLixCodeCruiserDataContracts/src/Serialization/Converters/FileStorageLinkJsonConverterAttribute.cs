/*
 * Attribute that serializes an IFileStorage reference as its name through
 * TreeModelItemLinkConverter.
 */
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization.Converters;

public class FileStorageLinkJsonConverterAttribute :
    TreeModelItemLinkJsonConverterAttribute<IFileStorage>
{
}
