namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind
{
    using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;

    using global::BusinessFramework.Client.Common.DomainModel;
    using global::BusinessFramework.Client.Common.DomainModel.Dao;
    using global::BusinessFramework.Client.Connection;

    using global::BusinessFramework.Client.Contracts.Connection;
    using global::BusinessFramework.Client.Contracts.Services.Dialogs;

    #region CodeBehindSysPermissionCollectionManager

    /// <summary>
    /// CodeBehindSysPermissionCollectionManager defines all generated code base
    /// implementations of the inherited members of the base class.
    /// </summary>
    public abstract class CodeBehindSysPermissionCollectionManager : ClassicWebApiCollectionManager<SysPermission, int>
    {
        /// <summary>
        /// Non-default constructor of CodeBehindSysPermissionCollectionManager class.
        /// </summary>
        /// <param name="clientFactory">The client factory.</param>
        /// <param name="messageBoxService">The message box service.</param>
        /// <param name="cacheEnabled">Is cache enabled flag.</param>
        protected CodeBehindSysPermissionCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = false)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }

        /// <summary>
        /// Non-default constructor of CodeBehindSysPermissionCollectionManager class.
        /// </summary>
        /// <param name="daoObject">Data Access Object.</param>
        /// <param name="cacheEnabled">Is cache enabled flag.</param>
        protected CodeBehindSysPermissionCollectionManager(AbstractDao<SysPermission, int> daoObject, bool cacheEnabled = false)
            : base(daoObject, cacheEnabled)
        {
        }

    }

    #endregion
}
