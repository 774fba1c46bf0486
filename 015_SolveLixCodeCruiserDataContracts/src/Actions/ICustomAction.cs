/*
 * Action contract exposing the implementation it refers to and an implementation service that
 * lists implementations.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using JetBrains.Annotations;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public interface ICustomAction : IAction
    {
        IActionImplementation Implementation { [UsedImplicitly] get; }

        IActionImplementationService Service { get; }
    }
}
