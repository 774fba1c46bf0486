using System.Windows;
using System.Windows.Input;
using SolveLix.ViewModels.TreeView;
using Telerik.Windows.Controls;

namespace SolveLix.Windows.Controls
{
    /// <summary>
    /// A combo box of tree items showing their display names. Ctrl+click runs GotoCommand with the
    /// selected item, which navigates to it.
    /// </summary>
    public class TreeItemViewModelComboBox : RadComboBox
    {
        public static readonly DependencyProperty GotoCommandProperty = DependencyProperty.Register(
            nameof(GotoCommand), typeof(ICommand), typeof(TreeItemViewModelComboBox), new PropertyMetadata(null));

        public TreeItemViewModelComboBox()
        {
            // Items show their DisplayName.
            DisplayMemberPath = nameof(ITreeItemViewModel.DisplayName);
            ToolTip = "Ctrl+Click goes to the selected item";
        }

        public ICommand GotoCommand
        {
            get { return (ICommand)GetValue(GotoCommandProperty); }
            set { SetValue(GotoCommandProperty, value); }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Only Ctrl on its own counts, and only with a selection the command accepts. Any
            // other click falls through to the normal combo box handling.
            if (Keyboard.Modifiers == ModifierKeys.Control && SelectedItem != null && GotoCommand?.CanExecute(SelectedItem) == true)
            {
                GotoCommand.Execute(SelectedItem);
                // Marking the click handled keeps the combo box from treating it as its own.
                e.Handled = true;
                return;
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
