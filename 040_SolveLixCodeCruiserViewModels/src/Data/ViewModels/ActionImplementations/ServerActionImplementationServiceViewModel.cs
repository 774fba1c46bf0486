/*
 * Binds the generic service view model to the server implementation, server implementation view
 * model and server service properties types.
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
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "ServerActionImplementationService", NameSuffix = "NewServerActionService", IconFileName = "action-service-server")]
    public sealed class ServerActionImplementationServiceViewModel :
        ActionImplementationServiceViewModel<ServerActionImplementationService, ServerActionImplementation, ServerActionImplementationViewModel, ServerActionImplementationServiceProperties>
    {
        public ServerActionImplementationServiceViewModel(ServerActionImplementationService model, SolveLix.CodeCruiser.ViewModels.IActionImplementationServiceAreaViewModelFactory areaFactory)
            : base(model, areaFactory) {}

        /// <summary>
        /// Same icon name as the attribute's IconFileName.
        /// </summary>
        public override string DefaultIconName => "action-service-server";
    }
}
