/*
 * Tree area view model for a Control with ControlProperties, built from the model alone; it adds
 * only the icon and type names.
 */
using SolveLix.CodeCruiser.Data.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Controls;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls
{
    [AddNew(typeof(CodeCruiser.ViewModels.Properties.Resources), "Control", NameSuffix = "NewControl", IconFileName = "control")]
    public class ControlViewModel : BaseTreeAreaViewModel<Control, ControlProperties>
    {
        public ControlViewModel(Control model) : base(model) {}

        public override string DefaultIconName => "control";
        public override string TypeName => CodeCruiser.ViewModels.Properties.Resources.ControlTypeName;
        public override string TypePluralName => CodeCruiser.ViewModels.Properties.Resources.ControlTypePluralName;
    }
}
