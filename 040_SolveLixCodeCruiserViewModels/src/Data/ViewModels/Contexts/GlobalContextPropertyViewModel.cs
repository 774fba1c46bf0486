using SolveLix.CodeCruiser.Data.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts
{
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "ContextProperty", NameSuffix = "NewContextProperty", IconFileName = "context-property")]
    public sealed class GlobalContextPropertyViewModel : TypedViewModel<GlobalContextProperty, GlobalContextPropertyProperties>
    {
        public GlobalContextPropertyViewModel(GlobalContextProperty model) : base(model) {}

        public override string DefaultIconName => "context-property";
    }
}
