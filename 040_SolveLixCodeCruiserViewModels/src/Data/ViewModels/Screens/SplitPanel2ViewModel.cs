/*
 * Represents the second panel of a split container: it cannot be removed on its own, and its icon
 * follows the orientation of the container that holds it.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    [AddNew(typeof(Resources), "SplitPanel2", NameSuffix = "NewSplitPanel2", IconFileName = "split-panel2-vertical")]
    public sealed class SplitPanel2ViewModel : ScreenContentContainerItemViewModel<SplitPanel2, SplitPanel2ViewModel, SplitPanel2Properties>
    {
        public SplitPanel2ViewModel(SplitPanel2 model) : base(model)
        {
        }

        public override string DefaultIconName => "split-panel2-vertical";

        public override bool CanRemove => false;

        public override void RefreshIcon()
        {
            // As in the first panel, the icon comes from the enclosing SplitContainerViewModel's
            // orientation. Horizontal gives "split-panel2-horizontal"; anything else restores the
            // default.
            var parentViewModel = GetParent<SplitContainerViewModel>();
            if (parentViewModel.Properties.Orientation == SplitContainerOrientation.Horizontal)
                IconName = "split-panel2-horizontal";
            else
                RestoreDefaultIcon();
        }

        #region Override

        public override string TypeName => Resources.SplitPanelTypeName;
        public override string TypePluralName => Resources.SplitPanelTypePluralName;

        #endregion Override
    }
}
