using BusinessFramework.Client.Contracts.DataObjects;

namespace BusinessFramework.Client.Common.DomainModel.Dao
{
    public abstract partial class AbstractDao<TEntity, TKey>
    {
        /// <summary>
        /// Creates a new object and updates a changed one; an unchanged stored object is returned as
        /// it is.
        /// </summary>
        private TEntity SaveObject<U>(U obj) where U : TEntity, IAbstractDataObject
        {
            if (obj.IsNew())
            {
                return CreateObject(obj);
            }

            return obj.Changed ? UpdateObject(obj) : obj;
        }
    }
}
