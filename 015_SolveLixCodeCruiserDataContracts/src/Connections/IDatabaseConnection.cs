/*
 * A connection whose database settings can be read and replaced.
 */
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.Connections
{
    public interface IDatabaseConnection : IConnection
    {
        IDatabaseConnectionSettings Settings { get; set; }
    }
}
