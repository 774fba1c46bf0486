/*
 * Concrete global context for the client side: it passes itself as TViewModel and hands the area
 * factory to GlobalContextViewModel, which supplies the children, the area and the type names.
 */
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Contexts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts
{
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "ClientGlobalContext", NameSuffix = "NewClientGlobalContext", IconFileName = "context-client")]
    public sealed class ClientGlobalContextViewModel : GlobalContextViewModel<ClientGlobalContext, ClientGlobalContextViewModel, ClientGlobalContextProperties>
    {
        public ClientGlobalContextViewModel(ClientGlobalContext model, IGlobalContextAreaViewModelFactory areaFactory) : base(model, areaFactory) {}

        /// <summary>
        /// This is the same icon name as in the attribute above.
        /// </summary>
        public override string DefaultIconName => "context-client";
    }
}
