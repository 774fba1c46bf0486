/*
 * Binds the generic service view model to the client implementation, client implementation view
 * model and client service properties types.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ActionImplementations;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    /// <summary>
    /// The AddNew attribute supplies the resource key, the name suffix for new items and the icon
    /// file used when one is created.
    /// </summary>
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "ClientActionImplementationService", NameSuffix = "NewClientActionService", IconFileName = "action-service-client")]
    public sealed class ClientActionImplementationServiceViewModel :
        ActionImplementationServiceViewModel<ClientActionImplementationService, ClientActionImplementation, ClientActionImplementationViewModel, ClientActionImplementationServiceProperties>
    {
        public ClientActionImplementationServiceViewModel(ClientActionImplementationService model, SolveLix.CodeCruiser.ViewModels.IActionImplementationServiceAreaViewModelFactory areaFactory)
            : base(model, areaFactory) {}

        /// <summary>
        /// Same icon name as the attribute's IconFileName.
        /// </summary>
        public override string DefaultIconName => "action-service-client";
    }
}
