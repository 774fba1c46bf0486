using SolveLix.Windows.Controls;

namespace SolveLix.CodeCruiser.Windows.v2.Views.Solution.ActionImplementations
{
    /// <summary>
    /// Interaction logic for ActionImplementationServiceAreaView.xaml
    /// </summary>
    public partial class ActionImplementationServiceAreaView : BaseUserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionImplementationServiceAreaView"/> class.
        /// </summary>
        public ActionImplementationServiceAreaView()
        {
            // Builds the view from its XAML; this class adds no behaviour of its own.
            InitializeComponent();
        }
    }
}
