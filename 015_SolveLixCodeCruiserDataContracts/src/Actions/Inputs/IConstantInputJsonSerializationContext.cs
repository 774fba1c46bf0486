using System;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    /// <summary>
    /// Provides type information and enumeration constant resolution required to convert constant input values.
    /// </summary>
    public interface IConstantInputJsonSerializationContext
    {
        /// <summary>
        /// Type manager passed to the conversion of constant values.
        /// </summary>
        IDataTypeManager TypeManager { get; }

        /// <summary>
        /// Returns the boxed enum entry, or <c>null</c> if unknown.
        /// </summary>
        Func<string, object?>? TryResolveEnumMemberConstantByGuid { get; }
    }
}
