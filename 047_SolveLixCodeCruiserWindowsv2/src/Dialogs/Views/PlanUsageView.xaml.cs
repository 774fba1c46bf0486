/*
 * Code-behind that turns button clicks into calls on the dialog's view model: two handlers switch
 * tabs, one opens a dashboard and one starts an upgrade checkout for a plan. Each handler first
 * checks that DataContext is the expected view model and otherwise does nothing, so clicks that
 * arrive before the context is set are ignored.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Views
{
    public partial class PlanUsageView : BaseUserControl
    {
        public PlanUsageView()
        {
            InitializeComponent();
        }

        private void OnPlanTabClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is PlanUsageDialogViewModel viewModel)
            {
                viewModel.ShowPlanTab();
            }
        }

        private void OnUsageTabClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is PlanUsageDialogViewModel viewModel)
            {
                viewModel.ShowUsageTab();
            }
        }

        private void OnDashboardClick(object sender, RoutedEventArgs e)
        {
            if (DataContext is PlanUsageDialogViewModel viewModel)
            {
                viewModel.OpenDashboard();
            }
        }

        private void OnUpgradeClick(object sender, RoutedEventArgs e)
        {
            // The plan name comes from the clicked button's Tag, so each upgrade button carries
            // its own plan. A sender that is not a Button, or a Tag that is not a string, ends the
            // handler without any call.
            var button = sender as Button;
            if (button == null)
            {
                return;
            }

            var plan = button.Tag as string;
            if (plan == null)
            {
                return;
            }

            if (DataContext is PlanUsageDialogViewModel viewModel)
            { 
                viewModel.OpenUpgradeCheckout(plan);
            }
        }
    }
}
