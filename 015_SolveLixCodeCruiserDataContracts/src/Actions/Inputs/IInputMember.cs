using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    /// <summary>
    /// Describes the target of an input: its link type and an optional default value.
    /// </summary>
    public interface IInputMember : ITypedMember
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        LinkType Type { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has default value.
        /// </summary>
        bool HasDefaultValue { get; }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        IInputValue DefaultValue { get; }
    }
}
