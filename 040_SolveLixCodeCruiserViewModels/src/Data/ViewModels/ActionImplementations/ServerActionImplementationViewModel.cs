/*
 * Binds the generic implementation view model to server implementations and their properties, with
 * an AddNew entry for creating them.
 */
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.ActionImplementations;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations
{
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "ServerActionImplementation", NameSuffix = "NewServerAction", IconFileName = "action-server")]
    public sealed class ServerActionImplementationViewModel : ActionImplementationViewModel<ServerActionImplementation, ServerActionImplementationProperties>
    {
        public ServerActionImplementationViewModel(ServerActionImplementation model) : base(model) {}

        /// <summary>
        /// Matches the attribute's IconFileName.
        /// </summary>
        public override string DefaultIconName => "action-server";
    }
}
