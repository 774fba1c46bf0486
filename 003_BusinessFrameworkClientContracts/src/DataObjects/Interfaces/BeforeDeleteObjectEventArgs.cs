using System.Collections.Generic;
using System.ComponentModel;

namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    /// <summary>
    /// Raised before an object is deleted; a handler sets Cancel and adds its reasons.
    /// </summary>
    public sealed class BeforeDeleteObjectEventArgs<T>(T obj) : CancelEventArgs
    {
        public T Object { get; } = obj;

        public IList<string> Reasons { get; } = new List<string>();
    }

    /// <summary>
    /// A state an object is in, as listed by IHasStatuses.
    /// </summary>
    public sealed class ObjectStatus
    {
    }
}
