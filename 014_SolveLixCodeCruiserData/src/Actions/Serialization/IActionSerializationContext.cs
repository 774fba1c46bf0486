using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Actions.Serialization
{
    /// <summary>
    /// Resolves the members and values of inputs while they are written or read.
    /// </summary>
    public interface IInputJsonSerializationContext : IInputValueJsonSerializationContext, IConstantInputJsonSerializationContext
    {
        IDataTypeManager TypesManager { get; }

        IInputMember GetInputMember(LinkType type, string name);

        string GetInputMemberSerializationName(IInputMember member);

        IInputValue CreateDefaultValue(IInputMember member);
    }

    /// <summary>
    /// Context of the owner of actions (a screen); each action derives its own input context from it.
    /// </summary>
    public interface IActionSerializationContext : IInputJsonSerializationContext
    {
    }

    /// <summary>
    /// A context made for one action, pointing back at its owner's context.
    /// </summary>
    public interface IActionSerializationContextParent
    {
        IActionSerializationContext ParentSerializationContext { get; }
    }
}
