/*
 * Code-behind for a dialog view holding a grid of default inputs, where pressing Space toggles the
 * checked state of the selected row.
 */
using System.Windows.Input;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Dialogs;
using SolveLix.Windows.Controls;
using Telerik.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class WizardActionDefaultsDialogView : BaseUserControl
    {
        public WizardActionDefaultsDialogView()
        {
            this.InitializeComponent();
        }

        private void GridView_OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // The casts expect the handler to be attached to a RadGridView whose rows are
                // DefaultInputViewModel items; with no row selected, the key press changes
                // nothing.
                var selected = (DefaultInputViewModel) ((RadGridView) sender).SelectedItem;

                if (selected != null)
                {
                    selected.IsChecked = !selected.IsChecked;
                }
            }
        }      
    }
}
