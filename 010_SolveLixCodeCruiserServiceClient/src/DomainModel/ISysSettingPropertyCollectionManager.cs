/*
 * Extends the int-keyed SysSettingProperty collection manager with a lookup by setting name.
 */
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;

namespace SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel
{
    public interface ISysSettingPropertyCollectionManager : IClassicCollectionManager<SysSettingProperty, int>
    {
        #region Methods

        /// <summary>
        /// Follows the Try pattern: the bool result reports success, and the out parameter carries
        /// the property found for that name.
        /// </summary>
        bool TryGetSettingProperty(string settingName, out SysSettingProperty settingProperty);

        #endregion
    }
}
