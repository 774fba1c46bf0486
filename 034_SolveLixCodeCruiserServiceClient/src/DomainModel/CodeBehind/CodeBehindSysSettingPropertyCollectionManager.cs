namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind
{
    using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;

    using global::BusinessFramework.Client.Common.DomainModel;
    using global::BusinessFramework.Client.Common.DomainModel.Dao;
    using global::BusinessFramework.Client.Connection;

    using global::BusinessFramework.Client.Contracts.Connection;
    using global::BusinessFramework.Client.Contracts.Services.Dialogs;

    #region CodeBehindSysSettingPropertyCollectionManager

    /// <summary>
    /// CodeBehindSysSettingPropertyCollectionManager defines all generated code base
    /// implementations of the inherited members of the base class.
    /// </summary>
    public abstract class CodeBehindSysSettingPropertyCollectionManager : ClassicWebApiCollectionManager<SysSettingProperty, int>
    {
        /// <summary>
        /// Non-default constructor of CodeBehindSysSettingPropertyCollectionManager class.
        /// </summary>
        /// <param name="clientFactory">The client factory.</param>
        /// <param name="messageBoxService">The message box service.</param>
        /// <param name="cacheEnabled">Is cache enabled flag.</param>
        protected CodeBehindSysSettingPropertyCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, bool cacheEnabled = true)
            : base(clientFactory, messageBoxService, cacheEnabled)
        {
        }

        /// <summary>
        /// Non-default constructor of CodeBehindSysSettingPropertyCollectionManager class.
        /// </summary>
        /// <param name="daoObject">Data Access Object.</param>
        /// <param name="cacheEnabled">Is cache enabled flag.</param>
        protected CodeBehindSysSettingPropertyCollectionManager(AbstractDao<SysSettingProperty, int> daoObject, bool cacheEnabled = true)
            : base(daoObject, cacheEnabled)
        {
        }

    }

    #endregion
}
