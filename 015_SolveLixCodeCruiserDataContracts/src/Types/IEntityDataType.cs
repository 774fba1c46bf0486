/*
 * Defines a tree-item data type that also carries an IEntity.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;


namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface IEntityDataType : ITreeItemDataType
    {
        IEntity Entity { get; }
    }
}
