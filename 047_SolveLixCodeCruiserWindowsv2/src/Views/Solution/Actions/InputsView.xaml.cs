using SolveLix.Windows.Controls;
using Telerik.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Actions
{
    /// <summary>
    /// Interaction logic for InputsView.xaml
    /// </summary>
    public partial class InputsView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InputsView"/> class.
        /// </summary>
        public InputsView()
        {
            // Builds the grid from its XAML, which attaches the Deleting handler below.
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Deleting event of the RadGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridViewDeletingEventArgs" /> instance containing the event data.</param>
        private void Deleting(object sender, GridViewDeletingEventArgs e)
        {
            // Cancels every delete, so the grid never removes an input by its own delete command.
            e.Cancel = true;
        }
    }
}
