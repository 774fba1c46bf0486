/*
 * A custom type definition in the tree: a class or struct with an optional description, an
 * optional base data type key, and its read-only properties.
 */
using System;
using System.Collections.Generic;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface ICustomType : ITreeItemModel, ITreeItemTypeDefinition, ITypeDefinition, ICodeObject
    {
        bool IsStruct { get; }

        string? Description { get; }

        Guid? BaseDataTypeKey { get; }

        IReadOnlyCollection<ICustomTypeProperty> Values { get; }
    }
}
