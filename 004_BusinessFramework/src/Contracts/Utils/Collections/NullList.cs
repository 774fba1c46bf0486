using System;
using System.Collections.ObjectModel;

namespace BusinessFramework.Contracts.Utils.Collections
{
    /// <summary>
    /// An always-empty, read-only list with one shared instance per T.
    /// </summary>
    [Serializable]
    public sealed class NullList<T> : ReadOnlyCollection<T>
    {
        private NullList() : base(Array.Empty<T>())
        {
        }

        public static NullList<T> Instance { get; } = new NullList<T>();
    }
}
