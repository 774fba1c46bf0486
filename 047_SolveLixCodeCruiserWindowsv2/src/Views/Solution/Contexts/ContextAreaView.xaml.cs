using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.Contexts
{
    /// <summary>
    /// Interaction logic for ContextAreaView.xaml
    /// </summary>
    public partial class ContextAreaView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextAreaView"/> class.
        /// </summary>
        public ContextAreaView()
        {
            // Builds the view from its XAML; this class adds no behaviour of its own.
            InitializeComponent();
        }
    }
}
