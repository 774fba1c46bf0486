using System.Collections.ObjectModel;

namespace SolveLix.Common.Collections
{
    /// <summary>
    /// A plain list of data items that views can wrap read-only.
    /// </summary>
    public class DataCollectionNew<T> : Collection<T>
    {
    }
}
