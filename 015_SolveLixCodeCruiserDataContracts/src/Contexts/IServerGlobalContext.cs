namespace SolveLix.CodeCruiser.Data.Contracts.Contexts
{
    /// <summary>
    /// A global context that lives on the server.
    /// </summary>
    public interface IServerGlobalContext : IGlobalContext
    {
    }
}
