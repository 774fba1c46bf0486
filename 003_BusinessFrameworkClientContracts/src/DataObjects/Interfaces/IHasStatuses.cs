/*
 * Contract for an object that returns a sequence of object statuses.
 */
using System.Collections.Generic;

namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    public interface IHasStatuses
    {
        IEnumerable<ObjectStatus> GetStatuses();
    }
}
