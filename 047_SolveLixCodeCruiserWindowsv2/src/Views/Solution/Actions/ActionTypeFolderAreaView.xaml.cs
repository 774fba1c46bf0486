using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Actions
{
    /// <summary>
    /// Interaction logic for ActionTypeFolderAreaView.xaml
    /// </summary>
    public partial class ActionTypeFolderAreaView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionTypeFolderAreaView"/> class.
        /// </summary>
        public ActionTypeFolderAreaView()
        {
            // Builds the view from its XAML; this class adds no behaviour of its own.
            InitializeComponent();
        }
    }
}
