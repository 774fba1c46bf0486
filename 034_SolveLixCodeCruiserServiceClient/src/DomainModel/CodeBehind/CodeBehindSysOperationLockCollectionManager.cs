namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind
{
    using System;
    using System.Linq;

    using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
    using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;
    using SolveLix.CodeCruiser.Service.Contracts.DataObjects;

    using global::BusinessFramework.Client.Common.DomainModel;
    using global::BusinessFramework.Client.Common.DomainModel.Dao;
    using global::BusinessFramework.Client.Connection;

    using global::BusinessFramework.Client.Contracts.Connection;
    using global::BusinessFramework.Client.Contracts.Services.Dialogs;

    #region CodeBehindSysOperationLockCollectionManager

    /// <summary>
    /// CodeBehindSysOperationLockCollectionManager defines all generated code base
    /// implementations of the inherited members of the base class.
    /// </summary>
    public abstract class CodeBehindSysOperationLockCollectionManager : ObjectWebApiCollectionManager<SysOperationLock, SysOperationLockKey>
    {
        /// <summary>
        /// Non-default constructor of CodeBehindSysOperationLockCollectionManager class.
        /// </summary>
        /// <param name="clientFactory">The client factory.</param>
        /// <param name="messageBoxService">The message box service.</param>
        /// <param name="cacheEnabled">Is cache enabled flag.</param>
        protected CodeBehindSysOperationLockCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }

        /// <summary>
        /// Non-default constructor of CodeBehindSysOperationLockCollectionManager class.
        /// </summary>
        /// <param name="daoObject">Data Access Object.</param>
        /// <param name="cacheEnabled">Is cache enabled flag.</param>
        protected CodeBehindSysOperationLockCollectionManager(AbstractDao<SysOperationLock, SysOperationLockKey> daoObject, bool cacheEnabled = false)
            : base(daoObject, cacheEnabled)
        {
        }

        /// <summary>
        /// Gets a read-only copy of an BusinessObject.
        /// </summary>
        /// <param name="key">The key of the search object.</param>
        /// <returns>The found copy of the BusinessObject.</returns>
        public override SysOperationLock GetReadOnlyObjectByKey(SysOperationLockKey key)
        {
            // Key fields are matched against the full list from GetAllObjects, so lookup cost
            // grows with the number of locks. Both OperationName and OperationContext must match.
            // Returns null when nothing matches, and the first match in list order if several do.
            // The key must not be null whenever the list has any entries.
            return this.GetAllObjects().Where(o => o.OperationName == key.OperationName && o.OperationContext == key.OperationContext).FirstOrDefault() ;
        }
    }

    #endregion
}
