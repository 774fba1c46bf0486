/*
 * Code-behind for a dialog where the user picks a data source property from a Telerik tree view. A
 * mouse press anywhere inside a tree item selects that item's data, so the user does not have to
 * hit the item's header exactly. Checking a field's button writes that field into the dialog view
 * model's SelectedField, which the view model then holds as the pick.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using SolveLix.Windows.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class DataSourcePropertySelectorDialogView : BaseUserControl
    {
        public DataSourcePropertySelectorDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the preview, tunneling press, so it runs before child elements inside the item
        /// can handle the press themselves.
        /// </summary>
        private void TreeView_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Sources that are not FrameworkElements are ignored, because ParentOfType needs a
            // FrameworkElement to start from.
            if (e.OriginalSource is not FrameworkElement frameworkElement)
            {
                return;
            }

            // Walks up from the pressed element to the nearest enclosing tree item; a press
            // outside every item leaves the selection unchanged.
            var parentItem = frameworkElement.ParentOfType<RadTreeViewItem>();
            if (parentItem is not null)
            {
                TreeView.SelectedItem = parentItem.DataContext;
            }
        }

        /// <summary>
        /// In selected mode, the field whose button is checked is the one the dialog gives back.
        /// </summary>
        private void Field_OnChecked(object sender, RoutedEventArgs e)
        {
            ((DataSourcePropertySelectorDialogViewModel)DataContext).SelectedField = (DataSourcePropertySelectorDialogViewModel.PropertyViewModel)((FrameworkElement)sender).DataContext;
        }
    }
}
