/*
 * Wraps a single enum value as a tree node with the enum value icon and resource-based singular
 * and plural type names. The AddNew attribute supplies the display name, new-item suffix and icon
 * used when a value is created.
 */
using SolveLix.CodeCruiser.Data.Types;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Types;
using SolveLix.ViewModels.TreeView.Attributes;
using SolveLix.ViewModels.TreeView;
using Resources = SolveLix.CodeCruiser.ViewModels.Properties.Resources;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types
{
    [AddNew(typeof(Resources),
            nameof(Resources.EnumTypeValue),
            NameSuffix = nameof(Resources.NewEnumTypeValue),
            IconFileName = "data-type-enum-value")]

    public sealed class EnumTypeValueViewModel
     : BaseTreeViewModel<EnumTypeValue, EnumTypeValueProperties>
        {
        public EnumTypeValueViewModel(EnumTypeValue model)
            : base(model) {}
        /// <summary>
        /// Matches the icon file named in the AddNew attribute above.
        /// </summary>
        public override string DefaultIconName => "data-type-enum-value";
        public override string TypeName => Resources.EnumTypeValueTypeName;
        public override string TypePluralName => Resources.EnumTypeValueTypePluralName;
    }
}
