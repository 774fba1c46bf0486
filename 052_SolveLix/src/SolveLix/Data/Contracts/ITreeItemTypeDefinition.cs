using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Data.Contracts;

/// <summary>
/// A tree item that defines a type with property members (entity, data source, custom type).
/// </summary>
public interface ITreeItemTypeDefinition : ITreeItemKeyHolder, ITypeDefinition
{
}
