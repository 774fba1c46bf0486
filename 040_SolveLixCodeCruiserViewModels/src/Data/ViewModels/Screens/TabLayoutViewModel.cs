/*
 * Represents a tab layout and tracks which of its child tabs is active, so the active tab follows
 * the child selected in the tree.
 */
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens
{
    [AddNew(typeof(Resources), "TabLayout", NameSuffix = "NewTabLayout", IconFileName = "tab-layout")]
    public sealed class TabLayoutViewModel : ScreenItemViewModel<TabLayout, TabLayoutProperties>
    {
        private int _activeTabIndex;

        public TabLayoutViewModel(TabLayout model) : base(model)
        {
        }

        public override string DefaultIconName => "tab-layout";

        public int ActiveTabIndex
        {
            get { return _activeTabIndex; }
            set
            {
                // Notifications are raised only when the value actually changes, so setting the
                // same index again stays silent.
                if (_activeTabIndex == value) return;
                _activeTabIndex = value;
                OnPropertyChanged(nameof(ActiveTabIndex));
            }
        }

        public override void ChildIsSelected(ITreeItemViewModel child)
        {
            // The active index is the selected child's position among the children. Selecting the
            // third child gives 2, and a child not found in the list gives IndexOf's -1.
            ActiveTabIndex = Children.IndexOf(child);
        }

        #region Override

        public override string TypeName => Resources.TabLayoutTypeName;
        public override string TypePluralName => Resources.TabLayoutTypePluralName;

        #endregion Override
    }
}
