using System.Linq;
using System.Windows.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataObjects.Tabs
{
    /// <summary>
    /// Interaction logic for FieldsDataObjectTabView.xaml
    /// </summary>
    public partial class FieldsDataObjectTabView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsDataObjectTabView"/> class.
        /// </summary>
        public FieldsDataObjectTabView()
        {
            // Builds the tab from its XAML; this class sets no DataContext of its own.
            InitializeComponent();
        }

        /// <summary>
        /// The grid's selected rows become the view model's SelectedItems, which Set primary key
        /// and Delete act on.
        /// </summary>
        private void Fields_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is not FieldsDataObjectTabViewModel viewModel) return;
            viewModel.SelectedItems.Clear();
            viewModel.SelectedItems.AddRange(((DataGrid)sender).SelectedItems.OfType<IDataObjectPropertyViewModel>());
        }
    }
}
