using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataObjects
{
    /// <summary>
    /// Interaction logic for DataObjectView.xaml
    /// </summary>
    public partial class DataObjectView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataObjectView"/> class.
        /// </summary>
        public DataObjectView()
        {
            // Builds the controls declared in the XAML before Data can be assigned.
            InitializeComponent();
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public object Data
        {
            // Write-only. Assigning replaces DataContext, so every binding in this view
            // re-evaluates against the new object.
            set { DataContext = value; }
        }
    }
}
