/*
 * Code-behind for a wizard page that shows objects in a tree grid whose selected rows the space
 * bar toggles. Unlike the dialog views, the ViewModel property binds to the Overview property of
 * the page's DataContext. The extra name columns are therefore rebuilt whenever the binding
 * delivers a different overview, not only when the DataContext changes. Keyboard focus is not
 * moved after the rebuild.
 */
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using SolveLix.CodeCruiser.ViewModels.Contracts.Import;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.CodeCruiser.Windows.v2.Controls;
using SolveLix.Windows.Controls;
using Telerik.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Wizards.Import
{
    /// <summary>
    /// Interaction logic for SelectObjectsPageView.xaml
    /// </summary>
    public partial class SelectObjectsPageView : BaseUserControl
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            "ViewModel", typeof(SelectedObjectsOverviewViewModel), typeof(SelectObjectsPageView), new PropertyMetadata(default(SelectedObjectsOverviewViewModel), PropertyChangedCallback));

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SelectObjectsPageView) d).RefreshColumns();
        }

        public SelectedObjectsOverviewViewModel ViewModel
        {
            get { return (SelectedObjectsOverviewViewModel) GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public SelectObjectsPageView()
        {
            InitializeComponent();
            // The view model, and with it the extra name columns, follows the page's overview.
            SetBinding(ViewModelProperty, new Binding(nameof(SelectObjectsPageViewModel.Overview)));
        }

        /// <summary>
        /// This does nothing while the overview is null, for example before the DataContext is set
        /// or when the page has no overview.
        /// </summary>
        private void RefreshColumns()
        {
            if (ViewModel != null)
            {
                // BeginInit and EndInit group the column changes so the tree grid processes them
                // once.
                TreeView.BeginInit();
                TreeView.Columns.InitializeExtraColumns(3, ViewModel.ObjectExtraNameColumns);
                TreeView.EndInit();
            }
        }

        private void TreeView_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                TreeView.SelectedItems.Cast<ImportPairViewModel>().Toggle();
            }
        }
    }
}
