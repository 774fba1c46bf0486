/*
 * Defines a data type, equatable with any IDataType, that carries an IEntity but does not extend
 * ITreeItemDataType.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;

using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Types
{
    public interface IEntityKeyDataType : System.IEquatable<SolveLix.DatatypeSystem.Contracts.IDataType>, SolveLix.DatatypeSystem.Contracts.IDataType
    {
        IEntity Entity { get; }
    }
}
