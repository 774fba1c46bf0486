/*
 * Contract for loading a database schema and for testing that the connection works.
 */
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Contracts
{
    public interface IDatabaseLoadManager
    {
        IDatabaseSchema Load();
        bool CheckConnection();
    }
}
