namespace SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations
{
    /// <summary>
    /// Implementation that runs on the client.
    /// </summary>
    public interface IClientActionImplementation : IActionImplementation
    {
    }
}
