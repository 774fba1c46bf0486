/*
 * Represents a single tab inside a tab layout, as a content container that always reports itself
 * visible.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    [AddNew(typeof(Resources), "Tab", NameSuffix = "NewTab", IconFileName = "tab")]
    public sealed class TabViewModel : ScreenContentContainerItemViewModel<Tab, TabViewModel, TabProperties>
    {
        public TabViewModel(Tab model) : base(model)
        {
        }

        public override string DefaultIconName => "tab";

        public bool IsVisible => true;

        #region Override

        public override string TypeName => Resources.TabTypeName;
        public override string TypePluralName => Resources.TabTypePluralName;

        #endregion Override
    }
}
