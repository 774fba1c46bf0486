/*
 * A property of a custom type, unique as a typed and indexed member, with an optional description.
 */
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface ICustomTypeProperty : ITreeItemModel, IUniqueTypedMember, IUniqueIndexedMember
    {
        string? Description { get; }
    }
}
