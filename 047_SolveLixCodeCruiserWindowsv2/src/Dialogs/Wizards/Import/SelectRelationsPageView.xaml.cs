/*
 * Code-behind for a wizard page that lists relations in a tree grid whose selected rows the space
 * bar toggles. The ViewModel property is bound to the Overview property of the page's DataContext.
 * Each overview the binding delivers fires the change callback, which rebuilds the extra name
 * columns from it. Unlike the relations dialog, this page leaves keyboard focus where it is.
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
    /// Interaction logic for SelectRelationsPageView.xaml
    /// </summary>
    public partial class SelectRelationsPageView : BaseUserControl
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            "ViewModel", typeof(SelectedRelationsOverviewViewModel), typeof(SelectRelationsPageView), new PropertyMetadata(default(SelectedRelationsOverviewViewModel), PropertyChangedCallback));

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SelectRelationsPageView) d).RefreshColumns();
        }

        public SelectedRelationsOverviewViewModel ViewModel
        {
            get { return (SelectedRelationsOverviewViewModel) GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public SelectRelationsPageView()
        {
            InitializeComponent();
            // The view model, and with it the extra name columns, follows the page's overview.
            SetBinding(ViewModelProperty, new Binding(nameof(SelectRelationsPageViewModel.Overview)));
        }

        /// <summary>
        /// A null overview, such as before the DataContext is set, leaves the current columns
        /// untouched.
        /// </summary>
        private void RefreshColumns()
        {
            if (ViewModel != null)
            {
                TreeView.BeginInit();
                TreeView.Columns.InitializeExtraColumns(3, ViewModel.ObjectExtraNameColumns);
                TreeView.EndInit();
            }
        }

        private void TreeView_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles all selected rows as one group. The selection is cast to
            // ImportPairViewModel, so each selected item must be of that type.
            if (e.Key == Key.Space)
            {
                TreeView.SelectedItems.Cast<ImportPairViewModel>().Toggle();
            }
        }
    }
}
