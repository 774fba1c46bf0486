using System.Windows;
using System.Windows.Input;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs.Relations;
using SolveLix.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataObjects.Tabs
{
    /// <summary>
    /// Interaction logic for RelationsDataObjectTabView.xaml
    /// </summary>
    public partial class RelationsDataObjectTabView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelationsDataObjectTabView"/> class.
        /// </summary>
        public RelationsDataObjectTabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        private RelationsDataObjectTabViewModel ViewModel => (RelationsDataObjectTabViewModel)DataContext;

        /// <summary>
        /// Handles the PreviewMouseDoubleClick event of the RadGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void RadGridView_PreviewMouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to its grid row; a header or empty area yields
            // null.
            var row = ((FrameworkElement)e.OriginalSource).ParentOfType<GridViewRow>();
            // Marked handled only on a row, so the grid's own double-click still runs elsewhere.
            e.Handled = row != null;

            // Rows bound to anything other than a relation are left alone.
            if (row == null || !(row.DataContext is RelationViewModel))
            {
                return;
            }

            ViewModel.SelectedItem = ((RelationViewModel)row.DataContext);

            // System relations are selected but never opened for editing.
            if (ViewModel.SelectedItem == null || ViewModel.SelectedItem.IsSystem)
            {
                return;
            }

            // Edits the item just selected, so the selection must be set first.
            ViewModel.DoEdit();
        }
    }
}
