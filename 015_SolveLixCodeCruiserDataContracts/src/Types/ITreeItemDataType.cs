/*
 * Defines a data type, equatable with any IDataType, whose Definition is a tree-item type
 * definition; IEntityDataType builds on it.
 */
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface ITreeItemDataType : System.IEquatable<SolveLix.DatatypeSystem.Contracts.IDataType>, SolveLix.DatatypeSystem.Contracts.IDataType
    {
        ITreeItemTypeDefinition Definition { get; }
    }
}
