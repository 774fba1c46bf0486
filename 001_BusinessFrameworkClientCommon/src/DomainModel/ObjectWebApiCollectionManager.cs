/*
 * A collection manager base that builds an AbstractWebApiDao from a controller client factory and
 * a message box service. The second constructor accepts any DAO instead. Caching is off unless
 * requested.
 */
using BusinessFramework.Client.Common.DomainModel.Dao;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.DataObjects;
using BusinessFramework.Client.Contracts.Services.Dialogs;

namespace BusinessFramework.Client.Common.DomainModel
{
    public abstract class ObjectWebApiCollectionManager<T, TKey> : ObjectCollectionManager<T, TKey> where T : BaseObject<TKey>
    {
        /// <summary>
        /// Passes null as the DAO's third constructor argument.
        /// </summary>
        protected ObjectWebApiCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false) :
            base(new AbstractWebApiDao<T, TKey>(clientFactory, messageBoxService, null), cacheEnabled)
        {
        }

        protected ObjectWebApiCollectionManager(AbstractDao<T, TKey> daoObject, bool cacheEnabled = false) :
            base(daoObject, cacheEnabled)
        {
        }
    }
}
