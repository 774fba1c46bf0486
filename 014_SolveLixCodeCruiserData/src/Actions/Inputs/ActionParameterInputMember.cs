/*
 * Wraps an action implementation parameter as an input member tagged with the ActionParameter link
 * type, so an input can target that parameter.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Link;

namespace SolveLix.CodeCruiser.Data.Actions.Inputs
{
    [Serializable]
    public sealed class ActionParameterInputMember : InputMemberBase<IActionImplementationParameter>
    {
        public ActionParameterInputMember(IActionImplementationParameter value)
            : base(value, LinkType.ActionParameter)
        {
        }
    }
}
