using System;
using System.Linq;
using System.Linq.Expressions;
using BusinessFramework.Client.Common.DomainModel.Dao;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Services.Dialogs;

namespace BusinessFramework.Client.Common.DomainModel
{
    /// <summary>
    /// Web API collection manager of data objects keyed by an Id.
    /// </summary>
    public abstract class ClassicWebApiCollectionManager<T, TKey> : ObjectWebApiCollectionManager<T, TKey>, IClassicCollectionManager<T, TKey>
        where T : ClassicDataObject<TKey, T>
    {
        protected ClassicWebApiCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false) :
            base(clientFactory, messageBoxService, cacheEnabled)
        {
        }

        protected ClassicWebApiCollectionManager(AbstractDao<T, TKey> daoObject, bool cacheEnabled = false) :
            base(daoObject, cacheEnabled)
        {
        }

        /// <summary>
        /// The object with the given Id, or null; the match is built as an expression, so a server query
        /// sends it as a filter.
        /// </summary>
        public override T GetReadOnlyObjectByKey(TKey key)
        {
            var o = Expression.Parameter(typeof(T), "o");
            var idEquals = Expression.Lambda<Func<T, bool>>(
                Expression.Equal(Expression.Property(o, nameof(ClassicDataObject<TKey, T>.Id)), Expression.Constant(key, typeof(TKey))), o);
            return GetAllObjects().Where(idEquals).FirstOrDefault();
        }
    }
}
