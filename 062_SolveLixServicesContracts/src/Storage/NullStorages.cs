using System.Collections.Generic;
using System.Diagnostics;

// ReSharper disable CheckNamespace
namespace SolveLix.Services.Contracts.Storage
{
    /// <summary>
    /// Container for Null implementation of storages
    /// </summary>

    public static class NullStorages
    {
        /// <summary>
        /// Class implementing "no-effect" storage
        /// </summary>
        [DebuggerDisplay("{Description}")]
        public sealed class NullDataStorage : IDataStorage
        {
            /// <inheritdoc />
            public void Store<T>(T item) where T : class
            {
            }

            /// <inheritdoc />
            public IEnumerable<T> Query<T>()
            {
                // Returns null rather than an empty sequence, so a caller that enumerates the
                // result directly, for example with foreach or a LINQ operator, gets an exception
                // (NullReferenceException or ArgumentNullException). Callers that may receive this
                // storage must check for null before use.
                return null;
            }

            /// <inheritdoc />
            public void Delete<T>() where T : class
            {

            }

            /// <inheritdoc />
            public string Description => "Null Data Storage";

            /// <inheritdoc />
            public string FullPathToDataStorage => string.Empty;

            /// <inheritdoc />
            public bool IsDataStorageExist => false;

            /// <inheritdoc />
            public double DataStorageLength => 0;

            /// <inheritdoc />
            public double DataStorageLengthMb => 0;
        }
    }
}
