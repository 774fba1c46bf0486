using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.ActionImplementations
{
    /// <summary>
    /// Panel of an action implementation service: name and description.
    /// </summary>
    public abstract class ActionImplementationServiceProperties<T, TImplementation, TViewModel> : BaseProperties<T, TViewModel>
        where T : ActionImplementationService<TImplementation>
        where TImplementation : ActionImplementation
        where TViewModel : ITreeItemViewModel
    {
        /// <summary>
        /// Description is the only property this panel adds, placed first in the Basic group.
        /// </summary>
        [Display(ResourceType = typeof(DisplayResources), Name = "Description", Description = "DescriptionDesc", GroupName = "Basic", Order = 1)]
        public string Description
        {
            get { return Model.Description; }
            set { Model.Description = value; OnPropertyChanged(nameof(Description)); }
        }
    }

    /// <summary>
    /// TImplementation ties each service panel to the implementation kind that its service holds.
    /// </summary>
    public sealed class ClientActionImplementationServiceProperties :
        ActionImplementationServiceProperties<ClientActionImplementationService, ClientActionImplementation, ClientActionImplementationServiceViewModel>
    {
    }

    /// <summary>
    /// The server variant fills the same three type parameters with the server service,
    /// implementation and view model.
    /// </summary>
    public sealed class ServerActionImplementationServiceProperties :
        ActionImplementationServiceProperties<ServerActionImplementationService, ServerActionImplementation, ServerActionImplementationServiceViewModel>
    {
    }
}
