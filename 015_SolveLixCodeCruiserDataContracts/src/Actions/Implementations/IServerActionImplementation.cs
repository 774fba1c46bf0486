/*
 * Implementation contract that adds a read-only wait message text.
 */
using JetBrains.Annotations;

namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations
{
    public interface IServerActionImplementation : IActionImplementation
    {
        string WaitMessage { [UsedImplicitly]get; }
    }
}
