/*
 * Contract for querying all entities of a type, with an optional filter string.
 */
using System.Linq;

namespace BusinessFramework.Client.Contracts.Connection
{
    public interface IODataReader
    {
        IQueryable<T> GetAll<T>(string filter = null);
    }
}
