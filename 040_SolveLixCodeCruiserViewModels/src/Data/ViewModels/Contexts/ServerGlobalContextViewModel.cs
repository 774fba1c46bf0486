/*
 * Concrete global context for the server side; unlike the client one, it also shows a lock glyph
 * on private contexts.
 */
using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Contexts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts
{
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "ServerGlobalContext", NameSuffix = "NewServerGlobalContext", IconFileName = "context-server")]
    public sealed class ServerGlobalContextViewModel : GlobalContextViewModel<ServerGlobalContext, ServerGlobalContextViewModel,
        ServerGlobalContextProperties>
    {
        public ServerGlobalContextViewModel(ServerGlobalContext model, IGlobalContextAreaViewModelFactory areaFactory) : base(model, areaFactory) {}

        public override string DefaultIconName => "context-server";

        /// <summary>
        /// Sets the lock icon when IsPrivate is true and null when it is false, so a context made
        /// public again loses the glyph instead of keeping the old one.
        /// </summary>
        public override void RefreshBottomGlyph()
        {
            BottomGlyphIconName = Properties.IsPrivate? "lock" : null;
        }
    }
}
