namespace SolveLix.CodeCruiser.Data.Contracts.Contexts
{
    /// <summary>
    /// A global context that lives on the client.
    /// </summary>
    public interface IClientGlobalContext : IGlobalContext
    {
    }
}
