using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs
{
    /// <summary>
    /// A declared input of an action, pairing the member it fills with the value bound to it;
    /// cloned through a clone context.
    /// </summary>
    public interface IInput : IContextCloneable<IInput>
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="IInput"/> is system defined.
        /// </summary>
        bool IsSystemDefined { get; }

        /// <summary>
        /// Reports whether the input's value has been initialized; no rule for it is stated in this
        /// contract.
        /// </summary>
        bool InitializedValue { get; }

        /// <summary>
        /// Gets the member.
        /// </summary>
        IInputMember Member { get; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        IInputValue Value { get; set; }


    }
}
