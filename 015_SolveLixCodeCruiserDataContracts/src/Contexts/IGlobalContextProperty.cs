using System;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Contexts
{
    /// <summary>
    /// Property of a global context, identified by a Guid and typed through a data type handle.
    /// </summary>
    public interface IGlobalContextProperty: ITreeItemModel, IUniqueTypedMember
    {
        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        Guid Guid { get; }

        /// <summary>
        /// Gets the data type.
        /// </summary>
        DataTypeHandle DataType { get; }
    }
}
