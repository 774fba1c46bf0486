/*
 * Tree item for a ValueFormatting model that adds nothing to the base class except its icon key
 * and its singular and plural type names, both taken from Resources. The AddNew attribute points
 * to the same "format" icon file.
 */
using SolveLix.CodeCruiser.Data.Formatting;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Formatting;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Formatting
{
    [AddNew(typeof(Resources), nameof(Resources.ValueFormatting), NameSuffix = "NewValueFormatting", IconFileName = "format")]
    public sealed class ValueFormattingViewModel
        : BaseTreeViewModel<ValueFormatting, ValueFormattingProperties>
    {
        public ValueFormattingViewModel(ValueFormatting model)
            : base(model)
        {
        }

        public override string DefaultIconName => /* icon key */ "format";

        public override string TypeName => Resources.ValueFormattingTypeName;

        public override string TypePluralName => Resources.ValueFormattingTypePluralName;
    }
}
