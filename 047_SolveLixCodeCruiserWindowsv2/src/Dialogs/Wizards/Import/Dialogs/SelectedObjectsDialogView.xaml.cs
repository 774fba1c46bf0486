/*
 * Code-behind for a dialog with two grids, one of objects and one of their children, whose
 * selected rows are toggled with the space bar. The ViewModel dependency property is bound to the
 * DataContext, so each new context fires the change callback. That callback rebuilds the objects
 * grid's extra name columns and focuses the grid. Focus events on each grid set a matching flag on
 * the view model.
 */
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.Windows.v2.Controls;
using SolveLix.Windows.Controls;
using Telerik.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectedObjectsDialogView.xaml
    /// </summary>
    public partial class SelectedObjectsDialogView : BaseUserControl
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            "ViewModel", typeof(SelectedObjectsDialogViewModel), typeof(SelectedObjectsDialogView), new PropertyMetadata(default(SelectedObjectsDialogViewModel), PropertyChangedCallback));

        /// <summary>
        /// WPF calls this only when the bound value actually changes. A null view model leaves the
        /// columns as they are.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SelectedObjectsDialogView) d).Refresh();
        }

        public SelectedObjectsDialogViewModel ViewModel
        {
            get { return (SelectedObjectsDialogViewModel) GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public SelectedObjectsDialogView()
        {
            InitializeComponent();
            // The view model, and with it the extra name columns, is the DataContext itself.
            SetBinding(ViewModelProperty, new Binding());
        }

        private void Refresh()
        {
            if (ViewModel != null)
            {
                // The column changes sit between BeginInit and EndInit, so the grid processes them
                // as one batch rather than once per column.
                ObjectsView.BeginInit();
                ObjectsView.Columns.InitializeExtraColumns(3, ViewModel.ObjectExtraNameColumns);
                ObjectsView.EndInit();
                // Focusing the grid raises its GotFocus handler, which marks the objects grid as
                // focused on the new view model.
                ObjectsView.Focus();
            }
        }

        private void ObjectsView_OnGotFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.IsObjectsFocused = true;
        }

        private void ObjectsView_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles every selected row at once, and each selected item must be an
            // ImportPairViewModel for the cast to succeed.
            if (e.Key == Key.Space)
            {
                ObjectsView.SelectedItems.Cast<ImportPairViewModel>().Toggle();
            }
        }

        private void ChildrenView_OnGotFocus(object sender, RoutedEventArgs e)
        {
            ViewModel.IsObjectChildrenFocused = true;
        }

        private void ChildrenView_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                ChildrenView.SelectedItems.Cast<ImportPairViewModel>().Toggle();
            }
        }
    }
}
