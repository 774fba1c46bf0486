using System;
using BusinessFramework.Client.Common.DomainModel;
using BusinessFramework.Client.Common.DomainModel.Dao;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;

// THIS IS OWNED BY SCAFFOLDING; DO NOT EDIT!
// TO EXTEND DOMAIN MODEL FUNCTIONALITY, USE THE SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel NAMESPACE! NEVER DIRECTLY EXTEND BusinessFramework.Client.Common.DomainModel AND BusinessFramework.Client.Common.DomainModel.Dao NAMESPACES!
namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind
{
    /// <summary>
    /// represents the actual CodeBehindBuildOptionCollectionManager class (non DI-capable).
    /// </summary>
    public abstract class CodeBehindBuildOptionCollectionManager : ClassicWebApiCollectionManager<BuildOption, Int32>
    {
        #region constructors
        /// <summary>
        /// initializes a new instance of the <see cref="CodeBehindBuildOptionCollectionManager" /> class.
        /// </summary>
        /// <param name="clientFactory">the client factory instance to use</param>
        /// <param name="messageBoxService">the message box service to use</param>
        /// <param name="cacheEnabled">whether or not caching is enabled</param>
        protected CodeBehindBuildOptionCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, Boolean cacheEnabled = false) : base(clientFactory, messageBoxService, cacheEnabled) { }

        /// <summary>
        /// initializes a new instance of the <see cref="CodeBehindBuildOptionCollectionManager" /> class.
        /// </summary>
        /// <param name="daoObject">the dao to use</param>
        /// <param name="cacheEnabled">whether or not caching is enabled</param>
        protected CodeBehindBuildOptionCollectionManager(AbstractDao<BuildOption, Int32> daoObject, Boolean cacheEnabled = false) : base(daoObject, cacheEnabled) { }
        #endregion
    }
}
