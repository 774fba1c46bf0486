/*
 * Code-behind for a dialog that lists relations in one grid whose selected rows the space bar
 * toggles. The ViewModel dependency property is bound to the DataContext itself, so a new context
 * runs Refresh. Refresh rebuilds the grid's extra name columns from the view model and gives the
 * grid keyboard focus.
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
    /// Interaction logic for SelectedRelationsDialogView.xaml
    /// </summary>
    public partial class SelectedRelationsDialogView : BaseUserControl
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            "ViewModel", typeof(SelectedRelationsDialogViewModel), typeof(SelectedRelationsDialogView), new PropertyMetadata(default(SelectedRelationsDialogViewModel), PropertyChangedCallback));

        /// <summary>
        /// This runs only on an actual change of value, and Refresh skips all work when the new
        /// view model is null.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SelectedRelationsDialogView) d).Refresh();
        }

        public SelectedRelationsDialogViewModel ViewModel
        {
            get { return (SelectedRelationsDialogViewModel) GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }

        public SelectedRelationsDialogView()
        {
            InitializeComponent();
            // The view model, and with it the extra name columns, is the DataContext itself.
            SetBinding(ViewModelProperty, new Binding());
        }

        private void Refresh()
        {
            if (ViewModel != null)
            {
                // Rebuilding inside BeginInit and EndInit lets the grid handle all the column
                // changes as one batch.
                RelationsView.BeginInit();
                RelationsView.Columns.InitializeExtraColumns(3, ViewModel.ObjectExtraNameColumns);
                RelationsView.EndInit();
                RelationsView.Focus();
            }
        }

        private void RelationsView_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Space toggles every selected row together. The selection is cast to
            // ImportPairViewModel, so each selected item must be of that type.
            if (e.Key == Key.Space)
            {
                RelationsView.SelectedItems.Cast<ImportPairViewModel>().Toggle();
            }
        }
    }
}
