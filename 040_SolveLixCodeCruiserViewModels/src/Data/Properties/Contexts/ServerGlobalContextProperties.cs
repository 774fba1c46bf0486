/*
 * Lets the property panel switch a server global context between private and public, writing the
 * flag to the model.
 */
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
using SolveLix.CodeCruiser.ViewModels.Properties;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Contexts
{
    /// <summary>
    /// Panel of a server global context; a private context is kept from the clients.
    /// </summary>
    public sealed class ServerGlobalContextProperties : BaseProperties<ServerGlobalContext, ServerGlobalContextViewModel>
    {
        [Display(ResourceType = typeof(DisplayResources), Name = "IsPrivate", Description = "IsPrivateDesc", GroupName = "Basic", Order = 2)]
        public bool IsPrivate
        {
            get { return Model.IsPrivate; }
            set
            {
                Model.IsPrivate = value;
                OnPropertyChanged(nameof(IsPrivate));
                // The tree item's icon is refreshed after each change so the tree shows the new
                // flag state.
                ViewModel.RefreshIcon();
            }
        }
    }
}
