/*
 * A connection defined by a single Azure connection string.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Connections
{
    public interface IAzureConnection : IConnection
    {
        string ConnectionString { get; }
    }
}
