/*
 * Represents a split container that holds two panels, and chooses its icon from its orientation.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    [AddNew(typeof(Resources), "SplitContainer", NameSuffix = "NewSplitContainer", IconFileName = "split-container-vertical")]
    public sealed class SplitContainerViewModel : ScreenItemViewModel<SplitContainer, SplitContainerProperties>
    {
        public SplitContainerViewModel(SplitContainer model) : base(model)
        {
        }

        public override string DefaultIconName => "split-container-vertical";

        /// <summary>
        /// Children cannot be added or reordered here. Panel1 and Panel2 rely on the order of the
        /// existing children.
        /// </summary>
        public override bool CanAddChild => false;

        public override bool CanChildrenMove => false;

        /// <summary>
        /// Panel1 casts child 0 and Panel2 casts child 1. A missing child throws an out-of-range
        /// exception, and a child of another type throws InvalidCastException.
        /// </summary>
        public SplitPanel1ViewModel Panel1 => (SplitPanel1ViewModel)Children[0];
        public SplitPanel2ViewModel Panel2 => (SplitPanel2ViewModel)Children[1];

        public override void RefreshIcon()
        {
            // A horizontal orientation selects the horizontal icon. Every other orientation
            // restores the default vertical icon.
            if (Properties.Orientation == SplitContainerOrientation.Horizontal)
                IconName = "split-container-horizontal";
            else
                RestoreDefaultIcon();
        }

        #region Override

        public override string TypeName => Resources.SplitContainerTypeName;
        public override string TypePluralName => Resources.SplitContainerTypePluralName;

        #endregion Override
    }
}
