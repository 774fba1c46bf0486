/*
 * Concrete collection manager for SysSettingProperty objects that switches caching on and adds a
 * name lookup over the full set the base class returns from GetAllObjects.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using SolveLix.CodeCruiser.Service.Client.Contracts.BusinessObjects;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel.CodeBehind;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;
using System.Linq;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel
{
  public sealed class SysSettingPropertyCollectionManager : CodeBehind.CodeBehindSysSettingPropertyCollectionManager, ISysSettingPropertyCollectionManager
  {
    /// <summary>
    /// Passes true as the third base argument, which is the cacheEnabled flag in the code-behind
    /// constructors.
    /// </summary>
    public SysSettingPropertyCollectionManager(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService)
      : base(clientFactory, messageBoxService, true)
    { }

    /// <summary>
    /// Name matching is case-sensitive, so "Theme" misses "theme". With duplicate names, the first
    /// one in GetAllObjects order wins. A miss sets settingProperty to null and returns false.
    /// </summary>
    public bool TryGetSettingProperty(string settingName, out SysSettingProperty settingProperty)
    {
      settingProperty = GetAllObjects().Where(o => o.Name == settingName).FirstOrDefault();

      return settingProperty != null;
    }
  }
}
