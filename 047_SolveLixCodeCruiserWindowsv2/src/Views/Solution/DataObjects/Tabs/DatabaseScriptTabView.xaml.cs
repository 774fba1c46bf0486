using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.DataObjects.Tabs
{
    /// <summary>
    /// Interaction logic for DatabaseScriptTabView.xaml
    /// </summary>
    public partial class DatabaseScriptTabView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseScriptTabView"/> class.
        /// </summary>
        public DatabaseScriptTabView()
        {
            // Builds the tab from its XAML; this class sets no DataContext of its own.
            InitializeComponent();
        }
    }
}
