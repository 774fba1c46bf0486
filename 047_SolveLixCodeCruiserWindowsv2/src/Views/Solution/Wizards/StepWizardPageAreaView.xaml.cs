using System.Linq;
using System.Windows.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Wizards
{
    /// <summary>
    /// A step page's fields, and the wizard's members that Add makes fields of.
    /// </summary>
    public partial class StepWizardPageAreaView : BaseUserControl
    {
        public StepWizardPageAreaView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The members selected here are what Add adds.
        /// </summary>
        private void Members_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DataContext is not StepWizardPageAreaViewModel viewModel) return;
            viewModel.SelectedItemsToBeAdded.Clear();
            foreach (var member in ((DataGrid)sender).SelectedItems.OfType<ITypedMemberViewModel>())
            {
                viewModel.SelectedItemsToBeAdded.Add(member);
            }
        }
    }
}
