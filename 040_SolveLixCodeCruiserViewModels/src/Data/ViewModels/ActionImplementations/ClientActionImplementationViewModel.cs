/*
 * Binds the generic implementation view model to client implementations and their properties, with
 * an AddNew entry for creating them.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ActionImplementations;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "ClientActionImplementation", NameSuffix = "NewClientAction", IconFileName = "action-client")]
    public sealed class ClientActionImplementationViewModel : ActionImplementationViewModel<ClientActionImplementation, ClientActionImplementationProperties>
    {
        public ClientActionImplementationViewModel(ClientActionImplementation model) : base(model) {}

        /// <summary>
        /// Matches the attribute's IconFileName.
        /// </summary>
        public override string DefaultIconName => "action-client";
    }
}
