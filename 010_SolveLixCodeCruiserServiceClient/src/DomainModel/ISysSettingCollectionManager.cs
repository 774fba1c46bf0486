using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;

namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel
{
    /// <summary>
    /// Adds a per-user settings lookup on top of the int-keyed SysSetting collection manager.
    /// </summary>
    public interface ISysSettingCollectionManager : IClassicCollectionManager<SysSetting, int>
    {
        #region Methods

        /// <summary>
        /// The userId is nullable, so callers may pass null; which settings that returns is up to
        /// the implementation.
        /// </summary>
        IList<SysSetting> GetUserSettings(int? userId);

        #endregion
    }
}
