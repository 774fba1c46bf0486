using System.Collections.Generic;

namespace SolveLix.Services.Contracts.Storage
{
    /// <summary>
    /// Interface defining object store.
    /// </summary>
    public interface IStorage
    {
        /// <summary>
        /// Short description of storage
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Stores object to storage.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="item">Object to store.</param>
        void Store<T>(T item) where T : class;

        /// <summary>
        /// Deletes object from storage.
        /// </summary>
        /// <typeparam name="T">Type of objects</typeparam>
        void Delete<T>() where T : class;

        /// <summary>
        /// Gets object from storage.
        /// </summary>
        /// <typeparam name="T">Type of objects to receive.</typeparam>
        /// <returns>List of objects.</returns>
        IEnumerable<T> Query<T>();
    }
}
