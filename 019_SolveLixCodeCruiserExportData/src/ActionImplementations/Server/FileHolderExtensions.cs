using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.ActionImplementations.Server;

public static class FileHolderExtensions
{
    /// <summary>
    /// True when the member's type is an entity that stores files.
    /// </summary>
    public static bool IsFileHolder(this IDataTypeManager manager, ITyped member)
    {
        return manager.GetDataType(member) is IEntityDataType { Entity.IsFileContainer: true };
    }
}
