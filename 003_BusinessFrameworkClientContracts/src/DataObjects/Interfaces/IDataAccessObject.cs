/*
 * Contract for basic create, read, update and delete operations on reference-type objects
 * addressed by an integer id.
 */
namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    using System.Collections.Generic;

    public interface IDataAccessObject<T>
        where T : class
    {
        IList<T> GetAllObjects();

        void CreateObject(T obj);

        void UpdateObject(T obj);

        T GetObjectById(int id);

        void DeleteObjectById(int id);
    }
}
