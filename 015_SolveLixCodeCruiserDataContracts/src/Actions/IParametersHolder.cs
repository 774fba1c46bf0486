/*
 * Contract that gives the index of a parameter for a given input member.
 */
using JetBrains.Annotations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public interface IParametersHolder
    {
        int GetParameterIndex(IInputMember inputMember);
    }
}
