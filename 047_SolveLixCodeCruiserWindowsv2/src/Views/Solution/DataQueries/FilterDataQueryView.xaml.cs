using System.Windows;
using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataQueries
{
    /// <summary>
    /// Interaction logic for FilterDataQueryView.xaml
    /// </summary>
    public partial class FilterDataQueryView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterDataQueryView"/> class.
        /// </summary>
        public FilterDataQueryView()
        {
            // Builds the controls declared in the XAML. Handlers the markup names, such as
            // DataFilter_OnLostFocus, must keep those names or loading fails.
            InitializeComponent();
        }

        /// <summary>
        /// Handles the OnLostFocus event of the DataFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void DataFilter_OnLostFocus(object sender, RoutedEventArgs e)
        {
        }
    }
}
